/*
 * Chooses which graph elements to show, and gives an edge direction where zero means unset.
 */
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    public enum ElementsToShowEnum
    {
        OnlyRelation = 2,
        RelationAndChild = 3,
        RelationAndParent = 6,
        /// <summary>
        /// Equals RelationAndChild OR RelationAndParent, since 3 | 6 = 7.
        /// </summary>
        All = 7
    }
    public enum DirectionEnum
    {
        Unset = 0,
        Normal = 1,
        Reverse = 2
    }
}
