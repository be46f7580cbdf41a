/*
 * Integer codes for actions on a case, numbered 1 to 9 with None at zero. Each action except None
 * carries a Description string, which code can read through reflection on the enum field.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    /// <summary>
    ///Case manager user rights on case status
    /// </summary>
	public enum CmActionEnum : int
	{
        /// <summary>
        /// None is zero, so it is the value of an unset field, and it has no Description attribute.
        /// </summary>
        None = 0,
        [System.ComponentModel.Description("m_act_accept")]
        act_accept = 1,
        [System.ComponentModel.Description("m_act_refuse")]
        act_refuse = 2,
        [System.ComponentModel.Description("m_act_assign")]
        act_assign = 3,
        [System.ComponentModel.Description("m_act_cancel")]
        act_cancel = 4,
        [System.ComponentModel.Description("m_act_reassign")]
        act_reassign = 5,
        [System.ComponentModel.Description("m_act_reopen")]
        act_reopen = 6,
        [System.ComponentModel.Description("m_act_closing")]
        act_closing = 7,
        [System.ComponentModel.Description("m_act_decline")]
        act_decline = 8,
        [System.ComponentModel.Description("m_act_create")]
        act_create = 9
	}
}
