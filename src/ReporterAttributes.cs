/*
 * Plain data holder for report-wide settings such as title sharing, summary style, intervals and
 * last-page options.
 */
namespace FlexReporter
{
	class ReporterAttributes
	{
		public bool ReporterStyle;
		public int RecordCount;
		public bool TitleShareInGroup;
		public bool TitleShareInReporter;
		public int SummaryStyle;
		public bool FullPage;
		public int IntervalInGroup;
		public int IntervalInReporter;
		public bool TailLastPage;
		public bool RelayLastPage;
	}
}
