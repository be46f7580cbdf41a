/*
 * Bundles a case, two data tables, two string dictionaries, print options, property definitions
 * and an untyped value into one object, so a single call can return them all. Every property is
 * settable and starts as null.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    #region Usings

    using System.Collections.Generic;
    using System.Data;

    using global::Com.Sydevan.GET.BusinessLayer.Dictionary;

    #endregion

    /// <summary>
    /// Helper entity needed to return multiple parameters from 
    /// the CaseManagementReportManager object
    /// </summary>
    public sealed class CmCaseReportStatusEntity
    {
        #region Constructors and Destructors

        public CmCaseReportStatusEntity()
        {
            
        }

        #endregion

        #region Public Properties

        public CmCase Case { get; set; }
        public DataTable RiskEvolution { get; set; }
        public DataTable History { get; set; }
        public Dictionary<string, string> InitialState { get; set; }
        public CaseManagementPrintOptions Options { get; set; }
        public Dictionary<string, string> MappedValues { get; set; }
        public List<BOPropertyDef> Pdefs { get; set; }
        /// <summary>
        /// Typed as object, so callers must cast it to whatever type was stored.
        /// </summary>
        public object Gradient { get; set; }

        #endregion
    }
}
