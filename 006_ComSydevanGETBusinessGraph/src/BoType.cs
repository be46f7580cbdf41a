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
        // Node kinds the layouts (007) and views (012) test for; MEntity.AddEntity sets none of them.
        MEntity,
        Category,
        physique,
        logique,
        groupe,
        Entity,
        Event,
        BO,
        CE,
        CX,
    }
}
