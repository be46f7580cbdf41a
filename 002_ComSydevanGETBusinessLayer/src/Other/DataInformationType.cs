namespace Com.Sydevan.GET.BusinessLayer.Other
{
    /// <summary>
    /// Type of data information
    /// </summary>
    public enum DataInformationType
    {
        /// <summary>
        /// Values are explicit, so they stay stable when stored or exchanged.
        /// </summary>
        HistoricalData = 0,
        DataDelivery = 1,
        VerticalizedXml = 2,
        DataDeliveryStatistics = 3,
        RiskCalculationResult = 4
    }
}
