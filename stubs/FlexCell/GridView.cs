// Stand-in for the FlexCell grid control, which can't be had here: drawing, scrolling, mouse and
// keyboard, and editing a cell in place.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FlexCell
{
	public partial class Grid
	{
		private const int ButtonWidth = 14;
		private TextBox editor;
		private bool dragging;
		private Line resizing;
		private bool resizingRow;
		private int resizeOrigin;

		private void InitEditor()
		{
			editor = new TextBox();
			editor.Visible = false;
			editor.BorderStyle = BorderStyle.None;
			editor.KeyDown += new KeyEventHandler(EditorKeyDown);
			editor.Leave += delegate { EndEdit(true); };
			Controls.Add(editor);
		}

		/// <summary>
		/// The edges of the lines from first on: edges[i] is where line first+i starts, the last
		/// one where the last line ends.
		/// </summary>
		private static int[] Edges(List<Line> lines, int first)
		{
			int[] edges = new int[lines.Count - first + 1];
			for(int i = first; i < lines.Count; i++) edges[i - first + 1] = edges[i - first] + lines[i].Size;
			return edges;
		}

		private void UpdateScrollSize()
		{
			AutoScrollMinSize = new Size(Edges(colLines, 0)[Cols], Edges(rowLines, 0)[Rows]);
		}

		/// <summary>
		/// An area of cells (X and Width columns, Y and Height rows) as a rectangle on the control.
		/// </summary>
		internal Rectangle AreaBounds(Rectangle area)
		{
			int[] xs = Edges(colLines, 0), ys = Edges(rowLines, 0);
			Rectangle bounds = Rectangle.FromLTRB(xs[area.Left], ys[area.Top], xs[area.Right], ys[area.Bottom]);
			bounds.Offset(AutoScrollPosition);
			return bounds;
		}

		private bool HitTest(Point point, out int row, out int col)
		{
			int[] xs = Edges(colLines, 0), ys = Edges(rowLines, 0);
			int x = point.X - AutoScrollPosition.X, y = point.Y - AutoScrollPosition.Y;
			row = Array.FindLastIndex(ys, e => e <= y);
			col = Array.FindLastIndex(xs, e => e <= x);
			return row >= 0 && row < Rows && col >= 0 && col < Cols;
		}

		/// <summary>
		/// The row whose lower edge in the fixed column, or the column whose right edge in the fixed
		/// row, lies within a few pixels of the point; null if none.
		/// </summary>
		private Line HeaderEdgeAt(Point point, out bool isRow)
		{
			int[] xs = Edges(colLines, 0), ys = Edges(rowLines, 0);
			int x = point.X - AutoScrollPosition.X, y = point.Y - AutoScrollPosition.Y;
			isRow = x >= 0 && x < xs[1];
			if(!isRow && (y < 0 || y >= ys[1])) return null;
			int at = isRow ? y : x;
			int i = Array.FindIndex(isRow ? ys : xs, 1, e => Math.Abs(e - at) <= 3);
			return i > 0 ? (isRow ? rowLines : colLines)[i - 1] : null;
		}

		private static Rectangle ButtonBounds(Rectangle cell)
		{
			return new Rectangle(cell.Right - ButtonWidth - 1, cell.Top + 2, ButtonWidth, Math.Max(cell.Height - 4, 4));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(!autoRedraw) return;
			e.Graphics.Clear(SystemColors.AppWorkspace);
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			DrawCells(e.Graphics, 0, Rows - 1, 0, Cols - 1, true);
		}

		/// <summary>
		/// Draws the cells of the given rows and columns from (0,0) on. In design the fixed row and
		/// column, grid lines, hotspot buttons and the selection are drawn too; in print a cell that
		/// is not Printable keeps its text back.
		/// </summary>
		internal void DrawCells(Graphics g, int firstRow, int lastRow, int firstCol, int lastCol, bool design)
		{
			int[] xs = Edges(colLines, firstCol), ys = Edges(rowLines, firstRow);
			Font fixedFont = BoldFixedCell ? new Font(DefaultFont, FontStyle.Bold) : DefaultFont;
			using(Pen gridPen = new Pen(Color.Gainsboro), fixedPen = new Pen(CellBorderColorFixed), linePen = new Pen(Color.Black))
			{
				for(int r = firstRow; r <= lastRow; r++)
					for(int c = firstCol; c <= lastCol; c++)
					{
						Rectangle area = MergeAt(r, c);
						int top = Math.Max(area.Top, firstRow), left = Math.Max(area.Left, firstCol);
						if(top != r || left != c) continue;
						int bottom = Math.Min(area.Bottom, lastRow + 1), right = Math.Min(area.Right, lastCol + 1);
						Rectangle rect = Rectangle.FromLTRB(xs[left - firstCol], ys[top - firstRow], xs[right - firstCol], ys[bottom - firstRow]);
						CellData d = cells[area.Top][area.Left];
						bool isFixed = r == 0 || c == 0;
						string text = d.Text;
						if(c == 0 && r > 0 && DisplayRowNumber) text = r.ToString();
						if(!design && !d.Printable) text = "";
						using(Brush back = new SolidBrush(isFixed ? SystemColors.Control : d.BackColor))
							g.FillRectangle(back, rect);
						DrawText(g, text, isFixed ? fixedFont : d.Font ?? DefaultFont, d.ForeColor, isFixed ? AlignmentEnum.CenterCenter : d.Alignment, d.WrapText, rect);
						if(!design) continue;
						g.DrawRectangle(isFixed ? fixedPen : gridPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
						if(!isFixed && colLines[c].CellType == CellTypeEnum.HotSpotEx)
							ControlPaint.DrawButton(g, ButtonBounds(rect), ButtonState.Normal);
					}
				for(int r = Math.Max(firstRow, 1); r <= lastRow; r++)
					for(int c = Math.Max(firstCol, 1); c <= lastCol; c++)
					{
						Rectangle area = MergeAt(r, c);
						LineStyleEnum[] borders = cells[r][c].Borders;
						int x1 = xs[c - firstCol], x2 = xs[c - firstCol + 1] - 1, y1 = ys[r - firstRow], y2 = ys[r - firstRow + 1] - 1;
						if(borders[(int)EdgeEnum.Left] == LineStyleEnum.Thin && c == area.Left) g.DrawLine(linePen, x1, y1, x1, y2);
						if(borders[(int)EdgeEnum.Top] == LineStyleEnum.Thin && r == area.Top) g.DrawLine(linePen, x1, y1, x2, y1);
						if(borders[(int)EdgeEnum.Right] == LineStyleEnum.Thin && c == area.Right - 1) g.DrawLine(linePen, x2, y1, x2, y2);
						if(borders[(int)EdgeEnum.Bottom] == LineStyleEnum.Thin && r == area.Bottom - 1) g.DrawLine(linePen, x1, y2, x2, y2);
					}
			}
			if(!design) return;
			Rectangle sel = Rectangle.FromLTRB(xs[selection.Left], ys[selection.Top], xs[selection.Right], ys[selection.Bottom]);
			using(Brush highlight = new SolidBrush(Color.FromArgb(80, BackColorActiveCellSel)))
				g.FillRectangle(highlight, sel);
			Rectangle active = MergeAt(activeRow, activeCol);
			using(Pen focus = new Pen(Color.Black, 2))
				g.DrawRectangle(focus, Rectangle.FromLTRB(xs[active.Left] + 1, ys[active.Top] + 1, xs[active.Right] - 1, ys[active.Bottom] - 1));
		}

		private static void DrawText(Graphics g, string text, Font font, Color color, AlignmentEnum alignment, bool wrap, Rectangle rect)
		{
			if(text.Length == 0) return;
			string name = alignment.ToString();
			using(StringFormat format = new StringFormat())
			using(Brush brush = new SolidBrush(color))
			{
				format.Alignment = name.StartsWith("Center") ? StringAlignment.Center : name.StartsWith("Right") ? StringAlignment.Far : StringAlignment.Near;
				format.LineAlignment = name.EndsWith("Top") ? StringAlignment.Near : name.EndsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center;
				if(!wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
				rect.Inflate(-2, -1);
				g.DrawString(text, font, brush, rect, format);
			}
		}

		/// <summary>
		/// A click makes the cell active, or on a hotspot button raises ButtonClick for its cell;
		/// holding the button down and moving selects a range, or on a header edge sizes its row or
		/// column.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			EndEdit(true);
			if(e.Button == MouseButtons.Left && (resizing = HeaderEdgeAt(e.Location, out resizingRow)) != null)
			{
				resizeOrigin = (resizingRow ? e.Y : e.X) - resizing.Size;
				return;
			}
			int row, col;
			if(e.Button != MouseButtons.Left || !HitTest(e.Location, out row, out col) || row == 0 || col == 0) return;
			if((ModifierKeys & Keys.Shift) != 0) SelectTo(row, col);
			else SetActive(row, col);
			dragging = true;
			if(e.Clicks == 1 && colLines[col].CellType == CellTypeEnum.HotSpotEx && ButtonBounds(AreaBounds(MergeAt(row, col))).Contains(e.Location))
			{
				dragging = false;
				OnGridButtonClick();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(resizing != null)
			{
				resizing.Size = Math.Max((resizingRow ? e.Y : e.X) - resizeOrigin, 4);
				Changed();
				return;
			}
			bool isRow;
			Cursor = HeaderEdgeAt(e.Location, out isRow) == null ? Cursors.Default : isRow ? Cursors.SizeNS : Cursors.SizeWE;
			int row, col;
			if(dragging && e.Button == MouseButtons.Left && HitTest(e.Location, out row, out col) && row > 0 && col > 0) SelectTo(row, col);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragging = false;
			resizing = null;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			switch(e.KeyCode)
			{
				case Keys.Left:
					MoveActive(0, -1);
					break;
				case Keys.Right:
					MoveActive(0, 1);
					break;
				case Keys.Up:
					MoveActive(-1, 0);
					break;
				case Keys.Down:
				case Keys.Enter:
					MoveActive(1, 0);
					break;
			}
		}

		/// <summary>
		/// Typing into an unlocked cell starts editing it in place with the typed character.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if(char.IsControl(e.KeyChar) || ActiveCell == null || ActiveCell.Locked) return;
			editor.Bounds = AreaBounds(selection);
			editor.Font = ActiveCell.Font;
			editor.Text = e.KeyChar.ToString();
			editor.Visible = true;
			editor.Focus();
			editor.SelectionStart = editor.Text.Length;
			e.Handled = true;
		}

		private void EditorKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				EndEdit(true);
				if(EnterKeyMoveTo == MoveToEnum.Right) MoveActive(0, 1);
				else MoveActive(1, 0);
				e.Handled = true;
			}
			else if(e.KeyCode == Keys.Escape)
			{
				EndEdit(false);
				e.Handled = true;
			}
		}

		private void EndEdit(bool commit)
		{
			if(!editor.Visible) return;
			editor.Visible = false;
			if(commit) ActiveCell.Text = editor.Text;
			Focus();
		}

		/// <summary>
		/// Moves the active cell a step, past the merged area it lies in, within the non-fixed cells.
		/// </summary>
		private void MoveActive(int rows, int cols)
		{
			Rectangle area = MergeAt(activeRow, activeCol);
			int row = rows > 0 ? area.Bottom : activeRow + rows;
			int col = cols > 0 ? area.Right : activeCol + cols;
			if(rows == 0) row = activeRow;
			if(cols == 0) col = activeCol;
			if(row >= 1 && row < Rows && col >= 1 && col < Cols) SetActive(row, col);
		}
	}
}
