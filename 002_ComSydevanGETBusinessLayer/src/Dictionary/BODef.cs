using System;
using System.Collections.Generic;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <summary>
    /// Common part of the business object definitions (entities and relations): a name, the
    /// property definitions and the tree of KPI categories that groups them.
    /// </summary>
    public abstract class BODef
    {
        #region Protected members

        protected string _name;
        protected BOPropertyDefList _properties;
        protected BOKPICategory _rootCat;
        protected bool _caseManaged;
        protected bool _secured;

        #endregion

        #region Construction

        protected BODef(string name)
        {
            _name = name;
            _properties = new BOPropertyDefList();
        }

        protected BODef(string name, BOPropertyDefList properties, BOKPICategory rootCat,
            bool caseManaged, bool secured)
        {
            _name = name;
            _properties = properties ?? new BOPropertyDefList();
            _rootCat = rootCat;
            _caseManaged = caseManaged;
            _secured = secured;
        }

        #endregion

        #region Public properties

        public string Name
        {
            get { return _name; }
        }

        public BOPropertyDefList Properties
        {
            get { return _properties; }
        }

        public BOKPICategory KPICategoryTree
        {
            get { return _rootCat; }
        }

        /// <summary>
        /// The property holding the main alert of a case-managed definition, or null.
        /// </summary>
        public BOPropertyDef AlertProperty
        {
            get { return _properties.AlertProperty; }
        }

        /// <summary>
        /// The property holding the revised alert of a case-managed definition, or null.
        /// </summary>
        public BOPropertyDef RevisedAlertProperty
        {
            get { return _properties.RevisedAlertProperty; }
        }

        public bool CaseManaged
        {
            get { return _caseManaged; }
        }

        public bool Secured
        {
            get { return _secured; }
        }

        #endregion
    }
}
