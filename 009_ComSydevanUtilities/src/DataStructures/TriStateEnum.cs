namespace Com.Sydevan.Utilities.DataStructures
{
	/// <summary>
	/// Auto is -1, so an unset field defaults to False, not Auto.
	/// </summary>
	public enum TriStateEnum : sbyte
	{
		False = 0, True = 1, Auto = -1,
		// the other names its callers use for the same three states
		No = False, NONE = False, Disabled = False, ForceDisabled = False,
		Yes = True, One = True, ForceEnabled = True,
		Unknown = Auto, ByUser = Auto
	}
}
