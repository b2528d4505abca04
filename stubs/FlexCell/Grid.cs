// Stand-in for the FlexCell grid control, which can't be had here: the grid's sheet model
// (cells, rows, columns, merged areas, active cell and selection) with the members FlexReporter calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FlexCell
{
	public partial class Grid : ScrollableControl
	{
		public enum EdgeEnum { Left, Top, Right, Bottom }
		public enum LineStyleEnum { None, Thin }
		public enum AlignmentEnum
		{
			GeneralGeneral, GeneralTop, GeneralCenter, GeneralBottom,
			LeftGeneral, LeftTop, LeftCenter, LeftBottom,
			CenterGeneral, CenterTop, CenterCenter, CenterBottom,
			RightGeneral, RightTop, RightCenter, RightBottom
		}
		public enum CellTypeEnum { Normal, HotSpotEx }
		public enum MoveToEnum { Down, Right }
		public enum FixedRowColStyleEnum { AllCells }

		public delegate void ButtonClickEventHandler(object Sender, ButtonClickEventArgs e);
		public delegate void DoubleClickEventHandler(object Sender, EventArgs e);
		public delegate void RowColChangeEventHandler(object Sender, RowColChangeEventArgs e);

		public class ButtonClickEventArgs : EventArgs
		{
		}

		public class RowColChangeEventArgs : EventArgs
		{
		}

		public event ButtonClickEventHandler ButtonClick;
		public new event DoubleClickEventHandler DoubleClick;
		public event RowColChangeEventHandler RowColChange;

		internal class CellData
		{
			public string Text = "";
			public string Tag = "";
			public Font Font;
			public AlignmentEnum Alignment = AlignmentEnum.GeneralGeneral;
			public Color BackColor = Color.White;
			public Color ForeColor = Color.Black;
			public bool WrapText;
			public bool Locked;
			public bool Printable = true;
			public LineStyleEnum[] Borders = new LineStyleEnum[4];
		}

		/// <summary>
		/// A row or a column: Size is its height or width.
		/// </summary>
		internal class Line
		{
			public int Size;
			public bool Locked;
			public CellTypeEnum CellType;
		}

		internal List<List<CellData>> cells = new List<List<CellData>>();
		internal List<Line> rowLines = new List<Line>();
		internal List<Line> colLines = new List<Line>();
		/// <summary>
		/// Merged areas: X and Width are columns, Y and Height rows.
		/// </summary>
		internal List<Rectangle> merges = new List<Rectangle>();
		private PageBreaks pageBreaks = new PageBreaks();
		private int activeRow = 1;
		private int activeCol = 1;
		private Rectangle selection = new Rectangle(1, 1, 1, 1);
		private bool autoRedraw = true;

		public Color BackColorActiveCellSel = SystemColors.Highlight;
		public Color BackColorFixedSel = SystemColors.ControlDark;
		public Color CellBorderColorFixed = SystemColors.ControlDark;
		public Color SelectionBorderColor = Color.Black;
		public bool BoldFixedCell = true;
		public bool DisplayFocusRect = true;
		public bool DisplayRowNumber;
		public Bitmap CheckedImage;
		public Bitmap UncheckedImage;
		public FixedRowColStyleEnum FixedRowColStyle;
		public MoveToEnum EnterKeyMoveTo = MoveToEnum.Down;
		public int DefaultRowHeight = 20;
		private const int DefaultColWidth = 72;
		public new Font DefaultFont = Control.DefaultFont;

		public Grid()
		{
			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			AutoScroll = true;
			InitEditor();
			Rows = 5;
			Cols = 5;
		}

		public int Rows
		{
			get { return rowLines.Count; }
			set { SetLineCount(true, value); }
		}

		public int Cols
		{
			get { return colLines.Count; }
			set { SetLineCount(false, value); }
		}

		public bool AutoRedraw
		{
			get { return autoRedraw; }
			set
			{
				autoRedraw = value;
				if(value) Changed();
			}
		}

		public PageBreaks HPageBreaks
		{
			get { return pageBreaks; }
		}

		public Cell Cell(int row, int col)
		{
			if(row < 0 || col < 0 || row >= Rows || col >= Cols) return null;
			return new Cell(this, row, col);
		}

		public Row Row(int row)
		{
			return new Row(this, row);
		}

		public Column Column(int col)
		{
			return new Column(this, col);
		}

		public Range Range(int firstRow, int firstCol, int lastRow, int lastCol)
		{
			return new Range(this, firstRow, firstCol, lastRow, lastCol);
		}

		public Cell ActiveCell
		{
			get { return Cell(activeRow, activeCol); }
		}

		public Range Selection
		{
			get { return new Range(this, selection.Top, selection.Left, selection.Bottom - 1, selection.Right - 1); }
		}

		public void InsertRow(int row, int count)
		{
			InsertLines(true, row, count);
		}

		public void InsertCol(int col, int count)
		{
			InsertLines(false, col, count);
		}

		/// <summary>
		/// The merged area that holds the cell, or the cell alone.
		/// </summary>
		internal Rectangle MergeAt(int row, int col)
		{
			foreach(Rectangle m in merges)
				if(m.Contains(col, row)) return m;
			return new Rectangle(col, row, 1, 1);
		}

		/// <summary>
		/// Makes the cell, or the top-left cell of its merged area, the active cell; the selection
		/// becomes that area. RowColChange is raised when the active cell moves.
		/// </summary>
		internal void SetActive(int row, int col)
		{
			Rectangle area = MergeAt(row, col);
			bool moved = area.Top != activeRow || area.Left != activeCol;
			activeRow = area.Top;
			activeCol = area.Left;
			selection = area;
			Changed();
			if(moved && RowColChange != null) RowColChange(this, new RowColChangeEventArgs());
		}

		/// <summary>
		/// Selects from the active cell to the given cell, widened until no merged area is cut.
		/// </summary>
		internal void SelectTo(int row, int col)
		{
			Rectangle area = Rectangle.Union(new Rectangle(activeCol, activeRow, 1, 1), new Rectangle(col, row, 1, 1));
			for(bool grown = true; grown;)
			{
				grown = false;
				foreach(Rectangle m in merges)
					if(m.IntersectsWith(area) && !area.Contains(m))
					{
						area = Rectangle.Union(area, m);
						grown = true;
					}
			}
			selection = area;
			Changed();
		}

		internal void Merge(Range range)
		{
			Unmerge(range);
			Rectangle area = range.Area;
			if(area.Width * area.Height > 1) merges.Add(area);
		}

		internal void Unmerge(Range range)
		{
			merges.RemoveAll(m => m.IntersectsWith(range.Area));
			Changed();
		}

		private void SetLineCount(bool rows, int count)
		{
			List<Line> lines = rows ? rowLines : colLines;
			if(count > lines.Count) InsertLines(rows, lines.Count, count - lines.Count);
			while(lines.Count > Math.Max(count, 0)) DeleteLine(rows, lines.Count - 1);
		}

		internal void InsertLines(bool rows, int at, int count)
		{
			for(int k = 0; k < count; k++)
			{
				if(rows)
				{
					rowLines.Insert(at, new Line { Size = DefaultRowHeight });
					List<CellData> row = new List<CellData>();
					for(int c = 0; c < Cols; c++) row.Add(new CellData());
					cells.Insert(at, row);
				}
				else
				{
					colLines.Insert(at, new Line { Size = DefaultColWidth });
					foreach(List<CellData> row in cells) row.Insert(at, new CellData());
				}
			}
			ShiftLines(rows, at, count);
		}

		internal void DeleteLine(bool rows, int at)
		{
			if(rows)
			{
				rowLines.RemoveAt(at);
				cells.RemoveAt(at);
			}
			else
			{
				colLines.RemoveAt(at);
				foreach(List<CellData> row in cells) row.RemoveAt(at);
			}
			ShiftLines(rows, at, -1);
		}

		/// <summary>
		/// Moves merged areas, page breaks and the active cell after lines were inserted (delta
		/// &gt; 0, before line at) or one was deleted (delta -1, line at).
		/// </summary>
		private void ShiftLines(bool rows, int at, int delta)
		{
			for(int i = merges.Count - 1; i >= 0; i--)
			{
				Rectangle m = merges[i];
				if(rows)
				{
					int start = m.Y, length = m.Height;
					Shift(ref start, ref length, at, delta);
					m = new Rectangle(m.X, start, m.Width, length);
				}
				else
				{
					int start = m.X, length = m.Width;
					Shift(ref start, ref length, at, delta);
					m = new Rectangle(start, m.Y, length, m.Height);
				}
				if(m.Width * m.Height > 1) merges[i] = m;
				else merges.RemoveAt(i);
			}
			if(rows)
			{
				if(delta < 0) pageBreaks.rows.Remove(at);
				for(int i = pageBreaks.rows.Count - 1; i >= 0; i--)
				{
					int start = pageBreaks.rows[i], length = 0;
					Shift(ref start, ref length, at, delta);
					pageBreaks.rows[i] = start;
				}
			}
			activeRow = Math.Max(Math.Min(activeRow, Rows - 1), Math.Min(1, Rows - 1));
			activeCol = Math.Max(Math.Min(activeCol, Cols - 1), Math.Min(1, Cols - 1));
			selection = MergeAt(activeRow, activeCol);
			Changed();
		}

		private static void Shift(ref int start, ref int length, int at, int delta)
		{
			if(delta > 0)
			{
				if(start >= at) start += delta;
				else if(start + length > at) length += delta;
			}
			else
			{
				if(start > at) start--;
				else if(start + length > at) length--;
			}
		}

		/// <summary>
		/// Redraws unless AutoRedraw is off.
		/// </summary>
		internal void Changed()
		{
			if(!autoRedraw) return;
			UpdateScrollSize();
			Invalidate();
		}

		internal void OnGridButtonClick()
		{
			if(ButtonClick != null) ButtonClick(this, new ButtonClickEventArgs());
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if(DoubleClick != null) DoubleClick(this, e);
		}
	}
}
