/*
 * Byte-sized validation outcomes, where None is the zero default.
 */
namespace Com.Sydevan.Utilities.ECAS
{
	public enum ValidationStatus : byte
	{
		None = 0,
		ValidationSuccess = 1,
		ValidationFailure = 2,
		/// <summary>
		/// Implicitly 3, one after ValidationFailure.
		/// </summary>
		IllegalContent
	}
}
