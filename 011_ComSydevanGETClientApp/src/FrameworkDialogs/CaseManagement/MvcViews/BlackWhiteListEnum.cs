namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    /// <summary>
    /// Type énuméré possibles
    /// </summary>
    public enum BlackWhiteListEnum
    {
        /// <summary>
        /// One-letter values; the letter is what gets stored or compared, so renaming a member
        /// changes its value.
        /// </summary>
        B, 
        W
    }
}
