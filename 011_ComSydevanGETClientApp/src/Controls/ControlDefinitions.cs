/*
 * Option types shared by the business-object table and info controls: which items a table accepts
 * on drop, its button and display-element sets as bit flags, link placement and info views. It
 * also holds a contract for filter controls and the signature of a callback that paints a cell.
 */
using System;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.ClientComponents;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public enum BOTableAcceptDrop : byte
    {
        Entities = 1,
        Relations = 2,
        /// <summary>
        /// Both is 3, the bitwise union of Entities (1) and Relations (2), even though the enum
        /// carries no Flags attribute.
        /// </summary>
        Both = 3
    }

    [Flags]
    public enum BOTableControlButtons : byte
    {
        None = 0,
        FilterTypes = 1,
        Load = 2,
        Save = 4,
        Summary = 8,
        Filter = 16,
        MoreData = 32,
        /// <summary>
        /// All is 255, so every bit is set, including bits with no named button; a test such as
        /// (value &amp; Save) != 0 succeeds.
        /// </summary>
        All = 255
    }

    [Flags]
    public enum BOTableDisplayElements : byte
    {
        Source = 1,
        Link = 2,
        Destination = 4,
        SourceAndLink = Source | Link,
        LinkAndDestination = Link | Destination,
        All = Source | Link | Destination
    }

    public enum BOTableDisplayMode : byte
    {
        LinkFirst = 1,
        LinkLast = 2,
        LinkCentered = 3
    }

    public enum EntityInfoControlViewEnum : byte
    {
        DefaultProperties = 0,
        AllFlat = 1,
        AllWithcategories = 2,
        CustomList = 3
    }

    [Flags]
    public enum EnumMultipleSelectionControlFunctions : byte
    {
        None = 0,
        ShortList = 1,
        AsTree = 2,
        /// <summary>
        /// TreeViewButton has the same value as AsTree (2), so both names test the same bit.
        /// </summary>
        TreeViewButton = AsTree
    }

    public interface IFilterControl
    {
        BOFilter Filter { get; }
        void Reset();
        bool IsAdvanced { get; set; }
    }

    public delegate void PaintCellTemplateDelegate(BO item, BOColumnTag tag, ColorGradient gradient, DataGridViewCellPaintingEventArgs e);

    public enum State : byte
    {
        Collapsed = 0,
        Expanded = 1
    }
}
