/*
 * Backs the create-case view: the constructor binds the controller to the view and applies
 * attribute-based security. Save finds an operation identifier from the entity's OPID or CCT_OPID
 * value, loading CCT_OPID through the messaging layer when neither key is present. It then checks
 * whether a case already exists for the entity and, if not, creates one from CaseTitle and
 * CaseDescription. Each outcome goes back to the view as a warning message made of a translation
 * key and an argument, so BoEntity and the texts must be set before Save is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers
{
    /// <summary>
    /// Manage the Controller for the Create Case view
    /// follows the MVC pattern
    /// </summary>
    public class CaseManagementCreateCaseController : ICmCreateCaseController
    {
        #region Private members

        /// <summary>
        /// Set once in the constructor; every result of Save is reported through it.
        /// </summary>
        private ICmCreateCaseView _cmView;
        #endregion

        #region Public props
        /// <summary>
        /// Gets and sets the BO Entity
        /// </summary>
        public BOEntity BoEntity { get; set; }
        /// <summary>
        /// Gets an sets the Case Description
        /// </summary>
        public string CaseDescription { get; set; }
        /// <summary>
        /// Gets and sets the Case Title
        /// </summary>
        public string CaseTitle { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CaseManagementCreateCaseController"/> class.
        /// </summary>
        /// <param name="cmView">The CaseManagement Create Case view</param>
        public CaseManagementCreateCaseController(ICmCreateCaseView cmView)
        {
            // Stored before SetController so the view is in place when it receives this
            // controller.
            this._cmView = cmView;
            this._cmView.SetController(this);

            // Security Base on attributes
            CmControlSecurity.SetSecurityBaseOnAttribute(this, null, null, new List<int>()); // security
        }
        #endregion

        #region Actions

        /// <summary>
        /// Saves the Case Management
        /// </summary>
        public void Save()
        {
            // Both flags need a saved entity (ID above zero) holding a non-null value under the
            // key; each of the two branches below handles the case where exactly one key is set.
            bool hasOpid = BoEntity != null && BoEntity.ID > 0 && BoEntity.Properties != null && BoEntity.Properties.Any()
                                && BoEntity.Properties.ContainsKey("OPID") && BoEntity.Properties["OPID"] != null;
            bool hasXx_Opid = BoEntity != null && BoEntity.ID > 0 && BoEntity.Properties != null && BoEntity.Properties.Any()
                                && BoEntity.Properties.ContainsKey("CCT_OPID") && BoEntity.Properties["CCT_OPID"] != null;
            string _xx_opid = string.Empty;

            if (hasOpid && !hasXx_Opid)
            {
                _xx_opid = BoEntity != null && BoEntity.Properties != null && BoEntity.Properties.Any()
                                && BoEntity.Properties.ContainsKey("OPID") ? BoEntity.Properties["OPID"].ToString() : string.Empty;
            }
            else if (hasXx_Opid && !hasOpid)
            {
                _xx_opid = string.IsNullOrEmpty(_xx_opid) && BoEntity != null && BoEntity.Properties != null && BoEntity.Properties.Any()
                                && BoEntity.Properties.ContainsKey("CCT_OPID") ? BoEntity.Properties["CCT_OPID"].ToString() : _xx_opid;
            }
            else if (!hasOpid && BoEntity.Properties != null && BoEntity.Properties.Any() && !BoEntity.Properties.ContainsKey("CCT_OPID")) //if Contract load OPID
            {
                BusinessLayer.BusinessObjects.BO _bo = new BOEntity();

                // _bo refers to the same object as BoEntity, so LoadBO fills BoEntity's own
                // properties.
                _bo = BoEntity;

                List<BOPropertyDef> props = new List<BOPropertyDef>();

                BOTypeDef boTypeDef = _bo.Tag as BOTypeDef;

                props.Add(new BOPropertyDef("CCT_OPID", boTypeDef));

                MessagingLayer.MessagingError error;

                MessagingLayer.Messaging.LoadBO(_bo, props, out error);

                // The exception message is preferred over the plain message; hasXx_Opid stays
                // false, so the guard below runs as well and reports m_defErrContact again with an
                // empty argument.
                if (error != null && (error.Exception != null || !string.IsNullOrEmpty(error.Message)))
                {
                    _cmView.SetWarningMessage("m_defErrContact", (error.Exception != null) ? error.Exception.Message : error.Message);
                }
                else if (_bo.Properties.ContainsKey("CCT_OPID") && _bo.Properties["CCT_OPID"] != null)
                {
                    _xx_opid = _bo.Properties["CCT_OPID"].ToString();
                    hasXx_Opid = true;
                }
            }


            // Without either identifier no case can be requested, so Save stops after a generic
            // contact warning.
            if (!hasOpid && !hasXx_Opid)
            {
                _cmView.SetWarningMessage("m_defErrContact", string.Empty);
                return;
            }

            try
            {
                //first verify if the case exist
                if (MessagingLayer.Messaging.IsCaseCreatedForBo(BoEntity.ID))
                {
                    _cmView.SetWarningMessage("m_caseAlreadyCreated", BoEntity.TypeName);
                    return;
                }

                // Create case request
                CmCase cmCase = MessagingLayer.Messaging.CreateAndGetCase(BoEntity, CaseTitle, CaseDescription, _xx_opid);

                // A null case or one without CaseId counts as a failed creation.
                if (cmCase == null || !cmCase.CaseId.HasValue)
                {
                    _cmView.SetWarningMessage("m_defErrContact", string.Empty);
                    return;
                }

                // inform that the case was created
                _cmView.SetWarningMessage("m_newcasecreated", cmCase.CaseId.Value.ToString());
                
            }
            catch (ArgumentException ae)
            {
                // The exception message is passed as the translation key, with no argument.
                _cmView.SetWarningMessage(ae.Message, string.Empty);
                return;
            }
            catch (BusinessLayer.CaseManagement.CaseManagementException cmex)
            {
                // Case-management and any other exceptions are not shown in the view; they
                // propagate to the caller of Save.
                throw cmex; // throw an exception to be handled up the chain
            }
            catch (Exception e)
            {
                throw e; // throw an exception to be handled up the chain
            }
        }
        #endregion
    }
}
