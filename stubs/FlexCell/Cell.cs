// Stand-in for the FlexCell grid control, which can't be had here: one cell of the grid.
using System.Drawing;

namespace FlexCell
{
	public class Cell
	{
		private readonly Grid grid;
		private readonly int row;
		private readonly int col;

		internal Cell(Grid grid, int row, int col)
		{
			this.grid = grid;
			this.row = row;
			this.col = col;
		}

		private Grid.CellData Data
		{
			get { return grid.cells[row][col]; }
		}

		public int Row
		{
			get { return row; }
		}

		public int Col
		{
			get { return col; }
		}

		public string Text
		{
			get { return Data.Text; }
			set
			{
				Data.Text = value ?? "";
				grid.Changed();
			}
		}

		public string Tag
		{
			get { return Data.Tag; }
			set { Data.Tag = value ?? ""; }
		}

		public Font Font
		{
			get { return Data.Font ?? grid.DefaultFont; }
		}

		public Grid.AlignmentEnum Alignment
		{
			get { return Data.Alignment; }
			set
			{
				Data.Alignment = value;
				grid.Changed();
			}
		}

		public Color BackColor
		{
			get { return Data.BackColor; }
			set
			{
				Data.BackColor = value;
				grid.Changed();
			}
		}

		public Color ForeColor
		{
			get { return Data.ForeColor; }
			set
			{
				Data.ForeColor = value;
				grid.Changed();
			}
		}

		public bool WrapText
		{
			get { return Data.WrapText; }
			set
			{
				Data.WrapText = value;
				grid.Changed();
			}
		}

		public bool Printable
		{
			get { return Data.Printable; }
			set { Data.Printable = value; }
		}

		/// <summary>
		/// A cell is locked when it, its row or its column is; setting it sets the cell's own lock.
		/// </summary>
		public bool Locked
		{
			get { return Data.Locked || grid.rowLines[row].Locked || grid.colLines[col].Locked; }
			set { Data.Locked = value; }
		}

		public void set_Border(Grid.EdgeEnum edge, Grid.LineStyleEnum style)
		{
			Data.Borders[(int)edge] = style;
			grid.Changed();
		}

		public Grid.LineStyleEnum get_Border(Grid.EdgeEnum edge)
		{
			return Data.Borders[(int)edge];
		}

		public void SetFocus()
		{
			grid.SetActive(row, col);
		}

		/// <summary>
		/// The cell's rectangle on the control, the whole merged area where it lies in one.
		/// </summary>
		public Rectangle Bounds
		{
			get { return grid.AreaBounds(grid.MergeAt(row, col)); }
		}
	}
}
