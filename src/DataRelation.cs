/*
 * Plain data holder that ties a parent view to a child view, with parallel key-name arrays and
 * head, body and tail row counts and starts.
 */
using System.Data;

namespace FlexReporter
{
	class DataRelation
	{
		public DataView Parent;
		public DataView Data;
		public string[] ParentFieldNames;
		public string[] ChildFieldNames;
		public string Sort = "";

		public int RecordIndex;
		public int HeadRows = 0;
		public int BodyRows = 0;
		public int TailRows = 0;
		public int HeadStart = 0;
		public int BodyStart = 0;
		public int TailStart = 0;
		public int ReporterIndex = 0;
	}
}
