/*
 * Builds a small business dictionary in memory, once per process, and gives tests its Company
 * entity definition and ready-filled Company entities. Reading Company installs that dictionary as
 * BODictionary.Instance before looking the entity up. Any test that touches Company or NewCompany
 * therefore switches the process-wide dictionary to this one.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GET.Tests.BusinessLayer
{
    /// <summary>A business dictionary with one entity, Company (Name, Turnover), and one relation, Owns (Share) from a
    /// company to a company, loaded for the tests.</summary>
    public static class TestDictionary
    {
        /// <summary>
        /// Built by the static initializer the first time the class is used; every read of Company
        /// reinstalls this same instance.
        /// </summary>
        static readonly BODictionary dict = Build();

        static BODictionary Build()
        {
            var text = new BOTypeDef("Text", BOBaseTypeEnum.String);
            var amount = new BOTypeDef("Amount", BOBaseTypeEnum.Float);
            var props = new BOPropertyDefList
            {
                { "Name", new BOPropertyDef("Name", text) },
                { "Turnover", new BOPropertyDef("Turnover", amount) },
            };
            // The display pattern refers to the Name property; the graph tests find nodes by a
            // DisplayName equal to the company's name.
            var company = new BOEntityDef("Company", "$Name$", props, new BOKPICategory("root"), false, false);
            var owns = new BORelationDef("Owns", company, company, "owner", "owned", new BOKPICategory("root"));
            owns.Properties.Add("Share", new BOPropertyDef("Share", amount));
            return new BODictionary(new BOTypeDefList { { "Text", text }, { "Amount", amount } },
                new BOEntityDefList { { "Company", company } }, new BORelationDefList { { "Owns", owns } }, null);
        }

        public static BOEntityDef Company
        {
            // Setting Instance first makes the lookup by name resolve against this dictionary
            // rather than one another test loaded.
            get { BODictionary.Instance = dict; return BODictionary.GetEntityDef("Company"); }
        }

        public static BOEntity NewCompany(int id, string name, double turnover)
        {
            // Going through Company also switches the global dictionary, and the property keys
            // must match those registered in Build.
            var bo = new BOEntity(Company, id);
            bo["Name"] = name;
            bo["Turnover"] = turnover;
            return bo;
        }
    }
}
