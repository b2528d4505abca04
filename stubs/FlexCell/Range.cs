// Stand-in for the FlexCell grid control, which can't be had here: a rectangle of cells, such as
// the selection.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace FlexCell
{
	public class Range
	{
		private readonly Grid grid;
		private readonly int firstRow;
		private readonly int firstCol;
		private readonly int lastRow;
		private readonly int lastCol;

		internal Range(Grid grid, int row1, int col1, int row2, int col2)
		{
			this.grid = grid;
			firstRow = Math.Min(row1, row2);
			lastRow = Math.Max(row1, row2);
			firstCol = Math.Min(col1, col2);
			lastCol = Math.Max(col1, col2);
		}

		public int FirstRow
		{
			get { return firstRow; }
		}

		public int LastRow
		{
			get { return lastRow; }
		}

		public int FirstCol
		{
			get { return firstCol; }
		}

		public int LastCol
		{
			get { return lastCol; }
		}

		internal Rectangle Area
		{
			get { return new Rectangle(firstCol, firstRow, lastCol - firstCol + 1, lastRow - firstRow + 1); }
		}

		public void Merge()
		{
			grid.Merge(this);
		}

		public bool MergeCells
		{
			set
			{
				if(value) grid.Merge(this);
				else grid.Unmerge(this);
			}
		}

		public bool WrapText
		{
			set { ForEach(d => d.WrapText = value); }
		}

		public string FontName
		{
			set { SetFont(f => new Font(value, f.Size, f.Style)); }
		}

		public float FontSize
		{
			set { SetFont(f => new Font(f.FontFamily, value, f.Style)); }
		}

		public bool FontBold
		{
			set { SetStyle(FontStyle.Bold, value); }
		}

		public bool FontItalic
		{
			set { SetStyle(FontStyle.Italic, value); }
		}

		public bool FontUnderline
		{
			set { SetStyle(FontStyle.Underline, value); }
		}

		public bool FontStrikeout
		{
			set { SetStyle(FontStyle.Strikeout, value); }
		}

		/// <summary>
		/// Puts the texts on the clipboard, a line a row and a tab between cells.
		/// </summary>
		public void CopyData()
		{
			StringBuilder text = new StringBuilder();
			for(int r = firstRow; r <= lastRow; r++)
			{
				for(int c = firstCol; c <= lastCol; c++)
				{
					if(c > firstCol) text.Append('\t');
					text.Append(grid.cells[r][c].Text);
				}
				text.Append("\r\n");
			}
			Clipboard.SetDataObject(text.ToString(), true);
		}

		public void CutData()
		{
			CopyData();
			ForEach(d => d.Text = "", true);
		}

		/// <summary>
		/// Writes the clipboard's rows and tab-separated cells from the first cell on, as far as
		/// the grid reaches; locked cells keep their text.
		/// </summary>
		public void PasteData()
		{
			string text = Clipboard.GetText();
			if(string.IsNullOrEmpty(text)) return;
			string[] lines = text.TrimEnd('\r', '\n').Split('\n');
			for(int i = 0; i < lines.Length && firstRow + i < grid.Rows; i++)
			{
				string[] items = lines[i].TrimEnd('\r').Split('\t');
				for(int j = 0; j < items.Length && firstCol + j < grid.Cols; j++)
				{
					Cell cell = grid.Cell(firstRow + i, firstCol + j);
					if(!cell.Locked) grid.cells[cell.Row][cell.Col].Text = items[j];
				}
			}
			grid.Changed();
		}

		private void SetStyle(FontStyle style, bool on)
		{
			SetFont(f => new Font(f, on ? f.Style | style : f.Style & ~style));
		}

		private void SetFont(Func<Font, Font> make)
		{
			ForEach(d => d.Font = make(d.Font ?? grid.DefaultFont));
		}

		/// <summary>
		/// Changes each cell of the range, or each unlocked one.
		/// </summary>
		private void ForEach(Action<Grid.CellData> change, bool unlockedOnly = false)
		{
			for(int r = firstRow; r <= lastRow; r++)
				for(int c = firstCol; c <= lastCol; c++)
					if(!unlockedOnly || !grid.Cell(r, c).Locked) change(grid.cells[r][c]);
			grid.Changed();
		}
	}
}
