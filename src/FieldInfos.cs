/*
 * Plain data holder for one report field: its source view, table and field names, expression
 * items, numeric formatting and merge flags.
 */
using System.Data;
using System;

namespace FlexReporter
{
	class FieldInfos
	{
		public DataView Source;
		public int Type;
		public string FieldName;
		public string TableName;
		public string[] ExprItems;
		public bool IsDigit = false;
		public int DecimalLength;

		//Merge Info
		public bool Expression = false;
		public bool Summary = false;
		public bool Average = false;
		public bool ByGroup = false;
		public bool Merge = false;

	}
}
