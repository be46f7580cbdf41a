/*
 * Measures time since construction; SecondsMs joins the seconds and milliseconds parts, so 65.2
 * seconds reads "5s 200".
 */
using System;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
	/// <summary>
	/// Summary description for Timing.
	/// </summary>
	internal class Timing
	{
		private DateTime _dateDeb;

		public Timing()
		{
			_dateDeb = DateTime.Now;
		}

		public string SecondsMs()
		{
			TimeSpan t = DateTime.Now - _dateDeb; 
			return t.Seconds+"s "+ t.Milliseconds;
		}
	}
}
