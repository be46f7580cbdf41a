namespace Com.Sydevan.GET.AdminLayer {
	/// <summary>
	/// Description of LockObject.
	/// </summary>
	public class LockObject {
		/// <summary>
		/// LockObject
		/// </summary>
		public LockObject()
		{
		}
	}
}
