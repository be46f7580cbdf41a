namespace Com.Sydevan.Utilities.DataStructures
{
	/// <summary>
	/// Auto is -1, so an unset field defaults to False, not Auto.
	/// </summary>
	public enum TriStateEnum : sbyte { False = 0, True = 1, Auto = -1 }
}
