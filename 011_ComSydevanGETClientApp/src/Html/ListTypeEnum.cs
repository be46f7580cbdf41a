/*
 * Byte-sized choice of list kind for HTML output: a KPI table, or a relation's children or
 * parents.
 */
namespace Com.Sydevan.GET.ClientApp.Html
{
    public enum ListTypeEnum : byte
    {
        KPITable,
        RelationChildren,
        RelationParents
    }
}
