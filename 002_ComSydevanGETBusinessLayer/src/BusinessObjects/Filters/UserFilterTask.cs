namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
    /// <summary>
    /// Task a user filter is used for.
    /// </summary>
    public enum UserFilterTask
    {
        /// <summary>
        /// The values are explicit, so stored numbers keep their meaning.
        /// </summary>
        None = 0,
        Search = 1,
        Dashboard = 2,
        WelcomeWindow = 3,
        Viewer = 4,
        DashboardFilter = Dashboard
    }
}
