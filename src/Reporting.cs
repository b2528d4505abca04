using System;
using System.Collections;
using System.Data;
using FlexCell;


namespace FlexReporter
{
/// <summary>
/// Sorts cells row by row, then by column within a row; for example, the cell at row 1, column 5
/// comes before the cell at row 2, column 0.
/// </summary>
internal class ColCompare:IComparer
	{
		int IComparer.Compare(  Object x,  Object y  )
		{
			// Both arguments must be Cell objects, because the 'as' cast turns anything else into
			// null.
			Cell tx=x as Cell;
			Cell ty=y as Cell;
			
			if (tx.Row<ty.Row) return -1;
			else if (tx.Row==ty.Row)
			{
				if (tx.Col<ty.Col) return -1;
				else if(tx.Col==ty.Col) return 0;
				else if(tx.Col>ty.Col) return 1;
			}
			if (tx.Row>ty.Row) return 1;

			return 0;
		}

	
	}

/// <summary>
/// Sorts cells column by column, then by row within a column; for example, the cell at row 5,
/// column 1 comes before the cell at row 0, column 2.
/// </summary>
internal class RowCompare:IComparer
	{
		int IComparer.Compare(  Object x,  Object y  )
		{
			Cell tx=x as Cell;
			Cell ty=y as Cell;
			
			if (tx.Col<ty.Col) return -1;
			else if (tx.Col==ty.Col)
			{
				if (tx.Row<ty.Row) return -1;
				else if(tx.Row==ty.Row) return 0;
				else if(tx.Row>ty.Row) return 1;
			}
			if (tx.Col>ty.Col) return 1;

			return 0;
		}

	
	}

	/// <summary>
	/// Carries the cell, the data row view, the name and the value, with null or empty defaults.
	/// </summary>
	public class FieldValueChangedEventArgs : EventArgs
	{
		public Cell Cell=null;
		public DataRowView RowView=null;
		public string Name="";
		public object Value=null;

	}

	public class SettingFieldNameEventtArgs : EventArgs
	{
		public string FileName="";
	}

}
