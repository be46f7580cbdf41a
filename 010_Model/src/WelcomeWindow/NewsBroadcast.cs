/*
 * Holds an Id, Ms, a message and start and end dates; only Ms and Message carry DBProperty
 * attributes.
 */
using System;
using Model.Attributes;

namespace Model.WelcomeWindow
{
	public class NewsBroadcast
	{
		public Int64 Id { get; set; }
		[DBProperty("ms")]
		public string Ms { get; set; }
		[DBProperty("message")]
		public string Message { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
