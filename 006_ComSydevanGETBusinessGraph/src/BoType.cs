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
        // The names the views (012) give the three kinds: natural person, legal person, group.
        physique = Person,
        logique = Company,
        groupe = Group,
        // Node kinds the layouts (007) and views (012) test for; MEntity.AddEntity sets none of them.
        MEntity = 3,
        Category,
        Entity,
        Event,
        BO,
        CE,
        CX,
    }
}
