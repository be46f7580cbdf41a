namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
	#region Section options

	public enum optReportSection
	{
		involvedcompanies,
		listofcontracts,
		listofexpenses,
		casehistory,
		projectoverallscores,
		individualscorespercat,
		detailsofriskindicator,
		detailscalculatedrisk,
	};

	#endregion
}
