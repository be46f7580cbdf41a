/*
 * Declares data-model enumerations: a byte flag set for where a subtype is visible, the base value
 * types, and a byte flag set for index kinds. Combined and alias members reuse the single bits or
 * values already declared.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <summary>
    /// Bit flag defining visibility of BE/BO subtypes
    /// </summary>
    [Flags]
    public enum VisibilityEnum : byte
    {
        None = 0x0,
        List = 0x1,
        Detail = 0x2,
        Export = 0x4,
        CaseMgtAlertMain = 0x8,
        CaseMgtAlertRevised = 0x10,
        Observable = 0x20,
        Historical = 0x40,
        Licensed = 0x80,
        /// <summary>
        /// AllVisibilities is List | Detail | Export = 0x07 and leaves out the case-management,
        /// Observable, Historical and Licensed bits, so masking with it clears those.
        /// </summary>
        AllVisibilities = List | Detail | Export,
        ALL = AllVisibilities,
        All = AllVisibilities,
        NONE = None,
        Visible = List | Detail,
        Searchable = List,
        Customizable = List | Export,
        Design = Detail | Export
    }

    #region Enumerations

    /// <summary>
    /// Base types managed by the Data Model
    /// </summary>
    public enum BOBaseTypeEnum
    {
        Integer,
        Float,
        Boolean,
        Enum,
        String,
        DateTime,
        Money,
        Dimension,
        Vector,
        Table,
        XML,
        /// <summary>
        /// Aliases share values, for example BOB_STRING and BOB_LONGSTRING are both String (4), so
        /// they cannot be told apart once assigned.
        /// </summary>
        BOINTEGER = Integer,
        Int = Integer,
        BODOUBLE = Float,
        Real = Float,
        Decimal = Money,
        BOBOOLEAN = Boolean,
        Bool = Boolean,
        BOB_STRING = String,
        BOB_LONGSTRING = String,
        Date = DateTime,
        Time = DateTime,
        Enumeration = Enum,
        Picklist = Enum,
        LIST = Vector,
        REFERENCE = Dimension,
        Link = Dimension,
        RELATION = Dimension,
        BINARY = XML
    }

    /// <summary>
    /// Type of data index
    /// </summary>
    [Flags]
    public enum IndexType : byte
    {
        None = 0,
        Indexed = 1,
        Covered = 2,
        FullTextIndexed = 4,
        InMemory = 8,
        /// <summary>
        /// Undefined takes the top bit 128 while SimpleWords takes 16; FullWords equals
        /// FullTextIndexed (4) and Other equals Undefined.
        /// </summary>
        Undefined = 128,
        SimpleWords = 16,
        FullWords = FullTextIndexed,
        NO = None,
        Other = Undefined
    }
    #endregion
}
