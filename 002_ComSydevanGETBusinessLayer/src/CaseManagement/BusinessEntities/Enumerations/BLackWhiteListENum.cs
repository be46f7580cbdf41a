/*
 * Integer codes for black or white list status; Black and White alias B and W but carry no
 * Description attribute of their own.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    /// <summary>
    /// Black/White listed status
    /// </summary>
    public enum BLackWhiteListEnum : int
    {
        [System.ComponentModel.Description("BlackListed")]
        B = 0,
        [System.ComponentModel.Description("WhiteListed")]
        W = 1,
        None = 2,
        Intermediary = 3,
        Black = B,
        White = W
    }
}
