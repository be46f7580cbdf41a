namespace Com.Sydevan.GET.Business.Graph
{
    /// <summary>
    /// The values match the type names mapped in MEntity.AddEntity.
    /// </summary>
    public enum BoType
    {
        Company = 0,
        Person = 1,
        Group = 2,
    }
}
