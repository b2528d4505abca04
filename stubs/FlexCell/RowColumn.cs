// Stand-in for the FlexCell grid control, which can't be had here: its rows, columns, page
// breaks and combo box.
using System.Collections.Generic;

namespace FlexCell
{
	public class Row
	{
		private readonly Grid grid;
		private readonly int index;

		internal Row(Grid grid, int index)
		{
			this.grid = grid;
			this.index = index;
		}

		public short Height
		{
			get { return (short)grid.rowLines[index].Size; }
			set
			{
				grid.rowLines[index].Size = value;
				grid.Changed();
			}
		}

		public bool Locked
		{
			get { return grid.rowLines[index].Locked; }
			set { grid.rowLines[index].Locked = value; }
		}

		public void Delete()
		{
			grid.DeleteLine(true, index);
		}
	}

	public class Column
	{
		private readonly Grid grid;
		private readonly int index;

		internal Column(Grid grid, int index)
		{
			this.grid = grid;
			this.index = index;
		}

		public short Width
		{
			get { return (short)grid.colLines[index].Size; }
			set
			{
				grid.colLines[index].Size = value;
				grid.Changed();
			}
		}

		public bool Locked
		{
			get { return grid.colLines[index].Locked; }
			set { grid.colLines[index].Locked = value; }
		}

		public Grid.CellTypeEnum CellType
		{
			get { return grid.colLines[index].CellType; }
			set
			{
				grid.colLines[index].CellType = value;
				grid.Changed();
			}
		}

		public void Delete()
		{
			grid.DeleteLine(false, index);
		}
	}

	/// <summary>
	/// The rows before which a printed page ends.
	/// </summary>
	public class PageBreaks
	{
		internal List<int> rows = new List<int>();

		public void Add(int row)
		{
			if(!rows.Contains(row)) rows.Add(row);
		}
	}
}
