/*
 * Holds row and page totals for four project categories, and Clear resets all eight counts to
 * zero.
 */
namespace Model.WelcomeWindow
{
	public class Statistics
	{
		public int Loaded_Projects__Total_Rows { get; set; }
		public short Loaded_Projects__Total_Pages { get; set; }
		public int Opened_Projects__Total_Rows { get; set; }
		public short Opened_Projects__Total_Pages { get; set; }
		public int Closed_Projects__Total_Rows { get; set; }
		public short Closed_Projects__Total_Pages { get; set; }
		public int Cancelled_Projects__Total_Rows { get; set; }
		public short Cancelled_Projects__Total_Pages { get; set; }

		public void Clear()
		{
			// The chained assignment runs right to left, giving zero to each of the four row
			// totals.
			this.Loaded_Projects__Total_Rows = this.Opened_Projects__Total_Rows = this.Closed_Projects__Total_Rows = this.Cancelled_Projects__Total_Rows = 0;
			// Each page total is a short; the constant zero and each chained short result assign
			// without a cast.
			this.Loaded_Projects__Total_Pages = this.Opened_Projects__Total_Pages = this.Closed_Projects__Total_Pages = this.Cancelled_Projects__Total_Pages = 0;
		}
	}
}
