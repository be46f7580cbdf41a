/*
 * Time units from nanoseconds to years, numbered in order of increasing length, so comparing two
 * values tells which unit is longer.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    /// <summary>
    /// Time format enum
    /// </summary>
    public enum CmPeriodEnum : int
    {
        /// <summary>
        /// Every unit carries a Description string; there is no None member, so an unset value
        /// reads as NanoSeconds.
        /// </summary>
        [System.ComponentModel.Description("m_nanoseconds")]
        NanoSeconds = 0,
        [System.ComponentModel.Description("m_milliseconds")]
        Milliseconds = 1,
        [System.ComponentModel.Description("m_seconds")]
        Second = 2,
        [System.ComponentModel.Description("m_minutes")]
        Minute = 3,
        [System.ComponentModel.Description("m_hours")]
        Hour = 4,
        [System.ComponentModel.Description("m_days")]
        Day = 5,
        [System.ComponentModel.Description("m_months")]
        Month = 6,
        [System.ComponentModel.Description("m_years")]
        Year = 7
    }
}
