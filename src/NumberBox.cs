using System;
using System.Windows.Forms;

namespace FlexReporter
{
	/// <summary>
	/// The number a NumericUpDown shows. Mono can leave typed text out of Value (it misses the first
	/// edit after the box wrote its own text) until Enter or an arrow is pressed; this takes it in,
	/// kept within the box's range, as .NET does. Text that is empty or no number keeps the last
	/// Value.
	/// </summary>
	internal static class NumberBox
	{
		public static decimal Typed(NumericUpDown box)
		{
			decimal typed;
			if(decimal.TryParse(box.Text, out typed)) box.Value = Math.Min(Math.Max(typed, box.Minimum), box.Maximum);
			return box.Value;
		}
	}
}
