namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    /// <summary>
    /// Data struct enumerator.
    /// </summary>
    public enum CmIntervalTypeEnum : int
    {
        /// <summary>
        /// The single letters are the stored codes.
        /// </summary>
        M = 0, //monthly
        Y = 1,  //yearly
        MONTH = M,
        YEAR = Y,
        Year = Y
    }
}
