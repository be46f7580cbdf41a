/*
 * Shared application-wide choices: the filter display style, which search menus to offer as
 * combinable flags, version codes kept as string constants, and the kinds of target a task can act
 * on.
 */
using System;

namespace Com.Sydevan.GET.ClientApp
{
    public enum FilterDisplayMode : byte
    {
        Standard = 0,
        Advanced = 1
    }

    [Flags]
    public enum SearchMenuMode : byte
    {
        None = 0,
        Standard = 1,
        Advanced = 2,
        Any = Standard | Advanced
    }

    public static class SpecificVersion
    {
        /// <summary>
        /// Default is null, so a string comparison never finds it equal to either named version
        /// code.
        /// </summary>
        public const string Default = null;
        public const string SolreVo = "EC";
        public const string TPM = "TPM";
    }

    public enum TaskTargetTypeEnum
    {
        SearchOnEntities,
        SearchOnRelations,
        Entity,
        EntityList,
        Relation,
        RelationList,
        DoubleClickOnentity,
        DoubleClickOnRelation,
        ExpertSearch,
        CaseManagement,
        Custom
    }
}
