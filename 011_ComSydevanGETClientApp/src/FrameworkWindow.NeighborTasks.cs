/*
 * Handles the context tasks of the framework window. Every handler takes a window name, a
 * selection of business objects, a parameter string and a dock panel. Each one opens docked
 * windows, writes text to the clipboard, changes the basket, or passes a relation definition to
 * ExploreRelation. The relation definition is looked up by a resource key or by a parameter. The
 * parameter string is a list of key=value pairs split by ';' and read through Parameters. The two
 * company-to-group tasks share GetGroups. GetGroups reports its own errors and returns null, and
 * the callers then stop. Most window-opening tasks name each window with BuildName from the task
 * name and a one-object list.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using WeifenLuo.WinFormsUI.Docking;

using Telerik.WinControls;
using Telerik.WinControls.UI.Docking;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.Utilities;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;


namespace Com.Sydevan.GET.ClientApp
{
    public sealed partial class FrameworkWindow : Form
    {
        #region ContextTasks

        /// <summary>
        /// Opens a hierarchical view for each group of each selected company, passing both the
        /// group and the company. A company with several groups lets the user pick which ones to
        /// open. Any early return ends the whole task, so companies later in the list are not
        /// processed.
        /// </summary>
        private void DirectHGFromCompany(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            BOEntityDef cpyType = BODictionary.GetEntityDef("Company");
            MultiBOPickerPopup picker;
            IList<BO> groups;

            if (list == null || list.Count == 0)
            {
                return;
            }
            // The list type must be exactly the Company definition. The IsA filter below then
            // keeps only entities whose type is Company or derives from it.
            if (list.Type != cpyType)
            {
                return;
            }
            foreach (BOEntity company in list.Cast<BOEntity>().Where(bo => bo.Type.IsA(cpyType)))
            {
                groups = GetGroups(company);
                // Null means GetGroups has already shown the error, so the task ends without
                // opening anything more.
                if (groups == null)
                {
                    return;
                }
                // A company with no groups shows an information box and also stops the loop for
                // any further companies.
                if (groups.Count == 0)
                {
                    GETMessageBox.Show(_T("m_NoGroupRelatedTitle"),
                        _T("m_NoGroupRelatedMessage"), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk, null, false);
                    return;
                }
                // With exactly one group the picker is skipped and that group opens at once. With,
                // say, three groups the picker appears, and cancelling it ends the task for all
                // companies.
                if (groups.Count > 1)
                {
                    picker = new MultiBOPickerPopup(groups);
                    if (picker.ShowDialog(this) == DialogResult.OK)
                    {
                        // Empties the list that GetGroups built before the variable is pointed at
                        // the picker's selection.
                        groups.Clear();
                        groups = picker.SelectedElements.ToList();
                    }
                    else
                    {
                        return;
                    }
                }
                foreach (BOEntity group in groups)
                {
                    HierarchicalViewWindow w = new HierarchicalViewWindow(group, company)
                    {
                        Name = BuildName(wndName, new BOList(group))
                    };
                    w.Show(targetPanel);
                }
            }
        }

        /// <summary>
        /// Follows the same checks, lookups and group picking as DirectHGFromCompany. The only
        /// difference is that each chosen group opens a group-to-group view built from the group
        /// alone, without the company.
        /// </summary>
        private void DirectGMFromCompany(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            BOEntityDef cpyType = BODictionary.GetEntityDef("Company");
            MultiBOPickerPopup picker;
            IList<BO> groups;

            if (list == null || list.Count == 0)
            {
                return;
            }
            if (list.Type != cpyType)
            {
                return;
            }

            foreach (BOEntity company in list.Cast<BOEntity>().Where(bo => bo.Type.IsA(cpyType)))
            {
                groups = GetGroups(company);
                if (groups == null)
                {
                    return;
                }
                if (groups.Count == 0)
                {
                    GETMessageBox.Show(_T("m_NoGroupRelatedTitle"),
                        _T("m_NoGroupRelatedMessage"), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk, null, false);
                    return;
                }
                if (groups.Count > 1)
                {
                    picker = new MultiBOPickerPopup(groups);
                    if (picker.ShowDialog(this) == DialogResult.OK)
                    {
                        groups.Clear();
                        groups = picker.SelectedElements.ToList();
                    }
                    else
                    {
                        return;
                    }
                }
                foreach (BOEntity group in groups)
                {
                    GroupGroupViewWindow w = new GroupGroupViewWindow(group)
                    {
                        Name = BuildName(wndName, new BOList(group))
                    };
                    w.Show(targetPanel);
                }
            }
        }

        /// <summary>
        /// Reads the company's MEMBERSHIP relations in the forward role and returns the entities at
        /// the Backward end of those relations. It returns null after an exception or a failed
        /// status, once the error has been shown to the user, and callers treat null as "stop".
        /// </summary>
        private IList<BO> GetGroups(BOEntity theCompany)
        {
            BORelationList relations = null;
            MessagingError e;

            try
            {
                // The out parameter receives the response status, which is checked only if no
                // MessagingException was thrown.
                relations = Messaging.GetNeighbours(BODictionary.GetRelationDef(Resources._relation_MEMBERSHIP), theCompany,
                    BORole.Forward, null, null, false, out e);
            }
            catch (MessagingException ex)
            {
                if (ErrorDialog.ShowException(this, ex, Severity.Error) == DialogResult.Abort)
                {
                    // Choosing Abort in the error dialog exits the application. Null is still
                    // returned so the caller unwinds.
                    Application.Exit();
                }
                return null;
            }
            if (e.Status != ResponseStatus.RequestSucceeded)
            {
                // Passes the number of relations that came back together with the error.
                ManageMessagingError(e, relations.Count);
                return null;
            }

            List<BO> result = new List<BO>();
            // Copies the entities into a plain List<BO> so callers can clear it or replace it with
            // a picker selection.
            foreach (BOEntity bo in relations.GetEntities(BORole.Backward, true))
            {
                result.Add(bo);
            }
            return result;
        }

        /// <summary>
        /// Builds text from the selection and puts it on the clipboard as Unicode text. The
        /// parameter string must contain content=&lt;CopyToClipboardMode name&gt;; a value that is
        /// not a member name makes Enum.Parse throw before anything is copied.
        /// </summary>
        private void ContextTaskCopyToClipboard(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            Parameters p = new Parameters(parms, ';', "=");
            string s = p["content"];
            CopyToClipboardMode mode = (CopyToClipboardMode)Enum.Parse(typeof(CopyToClipboardMode), s);
            StringBuilder sb = new StringBuilder();

            switch (mode)
            {
                case CopyToClipboardMode.DisplayName:
                    Clipboard.Clear();
                    foreach (BO bo in list)
                    {
                        // A relation becomes one line such as: <relation name> between "<source
                        // display name>" and "<destination display name>".
                        if (bo is BORelation)
                        {
                            BORelation rel = bo as BORelation;
                            sb.AppendLine(String.Format("{0} between \"{1}\" and \"{2}\"", rel.Name, rel.SourceEntity.DisplayName, rel.DestEntity.DisplayName));
                        }
                        else
                        {
                            sb.AppendLine((bo as BOEntity).DisplayName);
                        }
                    }
                    // Only DisplayName mode shows a confirmation. CurrentState copies silently.
                    GETMessageBox.Show(_T("m_ClipboardOperationDone"));
                    break;
                case CopyToClipboardMode.CurrentState:
                    Clipboard.Clear();
                    foreach (BO bo in list)
                    {
                        if (bo is BOEntity)
                        {
                            // Each object gets a header line, either "<type> <display name>" for
                            // an entity or "<type> (<source id> -> <dest id>)" for a relation.
                            // Lines end with "\n" through AppendFormat, not with AppendLine.
                            sb.AppendFormat("{0} {1}\n", bo.Type.Name, (bo as BOEntity).DisplayName);
                        }
                        else
                        {
                            sb.AppendFormat("{0} ({1} -> {2})\n", bo.Type.Name, (bo as BORelation).SourceID, (bo as BORelation).DestID);
                        }
                        foreach (string s2 in bo.Properties.Keys)
                        {
                            // Each stored property is found in the type's definitions by key.
                            // FormatValue formats the value with the program's number format, the
                            // result is passed through _T, and it is written as a tab-indented
                            // name=value line. A blank line then separates objects.
                            BOPropertyDef def = bo.Type.Properties[s2];
                            sb.AppendFormat("\t{0}={1}\n", s2, _T(def.TypeDef.FormatValue(bo[def], Program.NumberFormat)));
                        }
                        sb.AppendLine();
                    }
                    break;
                default:
                    // For any other mode the builder stays empty, so the SetData call below
                    // replaces the clipboard with empty text.
                    GETMessageBox.Show(String.Format("Clipboard mode not implemented: {0}", mode), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            Clipboard.SetData(DataFormats.UnicodeText, sb.ToString());
        }

        /// <summary>
        /// Opens one affinity view per entity in the selection. The window is shown with a curtain
        /// first, and its Entity is assigned after Show.
        /// </summary>
        private void ContextTaskAffinityGraph(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            foreach (BOEntity affinity in list.Entities)
            {
                AffinityViewWindow graph = new AffinityViewWindow()
                {
                    Name = BuildName(wndName, new BOList(affinity)),
                    UseCurtain = true
                };
                graph.Show(targetPanel);
                graph.Entity = affinity;
            }
        }

        /// <summary>
        /// Opens the URL given in the url parameter; without that key nothing happens. The text
        /// must parse as an absolute URI, otherwise a warning that includes the text is shown.
        /// </summary>
        private void ContextTaskWebBrowser(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            Parameters p = new Parameters(parms, ';', "=");

            if (p.ContainsParameter("url"))
            {
                string url = p["url"];
                Uri testU;
                if (!Uri.TryCreate(url, UriKind.Absolute, out testU))
                {
                    GETMessageBox.Show(TranslationDictionary.TranslateKey("m_ErrInvalidUrlTitle"),
                        string.Format(TranslationDictionary.TranslateKey("m_ErrInvalidUrlMessage"), url), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (UserSettings.UseExternalBrowser)
                {
                    // With shell execute, the operating system opens the URI with its default
                    // handler.
                    System.Diagnostics.ProcessStartInfo pInfo = new System.Diagnostics.ProcessStartInfo(testU.ToString());
                    pInfo.UseShellExecute = true;
                    System.Diagnostics.Process.Start(pInfo);
                }
                else
                {
                    BrowserWindow wnd = new BrowserWindow();
                    wnd.Show(targetPanel, DockState.Document);
                    // The URI is rebuilt from the same string that already passed the TryCreate
                    // check above.
                    wnd.Url = new Uri(url);
                }
            }
        }

        private void ContextTaskGenericGraph(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            MessageBox.Show("Not available");
        }

        /// <summary>
        /// Opens one details window per relation in the selection.
        /// </summary>
        private void ContextRelationDetails(string wndName, BOList list, string parms, DockPanel targetPanel)
        {
            foreach (BORelation rel in list.Relations)
            {
                RelationDetailsWindowEx details = new RelationDetailsWindowEx()
                {
                    Name = BuildName(wndName, new BOList(rel)),
                    Relation = rel
                };
                details.Show(targetPanel);
            }
        }

        /// <summary>
        /// Adds the selection to the basket. An entity list is added as it is. A relation list adds
        /// the distinct source and destination entities of its relations. For example, relations
        /// A-B and B-C add A, B and C once each. A list of any other status adds nothing.
        /// </summary>
        private void ContextTaskToBasket(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            int nAdded = 0;

            if (items.Status == BOListTypeEnum.BOEntities)
            {
                nAdded = Basket.AddManyEntities(items.Entities);
            }
            else if (items.Status == BOListTypeEnum.BORelations)
            {
                // The capacity of two per relation covers the worst case in which every endpoint
                // is different.
                BOEntityList entities = new BOEntityList(items.Count * 2);
                foreach (BORelation rel in items.Relations)
                {
                    if (!entities.Contains(rel.SourceEntity))
                    {
                        entities.Add(rel.SourceEntity);
                    }
                    if (!entities.Contains(rel.DestEntity))
                    {
                        entities.Add(rel.DestEntity);
                    }
                }
                nAdded = Basket.AddManyEntities(entities);
            }
            // The beep and the blinking wait cursor appear only when the basket reports at least
            // one new entity, so re-adding existing entities gives no feedback.
            if (nAdded > 0)
            {
                Util.Beep();
                GETWindow.BlinkCursor(this, Cursors.WaitCursor, 3);
            }
        }

        /// <summary>
        /// Loads the selected objects with the user's default columns for their type and opens them
        /// in a table docked as a document. Entity lists open an entity table, and any other list
        /// opens a relation table. An empty selection does nothing.
        /// </summary>
        private void ContextTaskDirectList(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            MessagingError e;

            if (items.Count == 0)
            {
                return;
            }
            // The count and the type are captured before loading, so the log below can report the
            // state from before the load.
            int nBefore = items.Count;
            BODef listType = items.Type;

            try
            {
                e = Messaging.LoadBOs(items, UserSettings.DefaultColumnsFor(items.Type.Name).Values);
            }
            catch (Exception ex)
            {
                // Any load failure is logged as a warning and shown in a dialog, and no window is
                // opened.
                TraceLog.Append(Severity.Warning, ex);
                ManageExceptionDialog(ex);
                return;
            }
            

            // A count that changed during loading is only logged. For example, with 5 objects in
            // and 3 left, the log shows Before=5, After=3 and the task carries on with 3. An empty
            // result is reported as EntityDoesNotExist.
            if (items.Count != nBefore)
            {
                TraceLog.Append(Severity.Info, "Inconsistency between entity type and ID list may have occurred, Type={0}, Before={1}, After={2}",
                    listType.Name, nBefore, items.Count);
                if (items.Count == 0)
                {
                    MessagingError M = new MessagingError(ResponseStatus.EntityDoesNotExist, ResponseIsolationStatus.Success, null, null);
                    ManageMessagingError(M, 0);
                    return;
                }
            }
            if (e.Status != ResponseStatus.RequestSucceeded)
            {
                ManageMessagingError(e, 0);
                return;
            }

            if (items.Status == BOListTypeEnum.BOEntities)
            {
                EntityTableWindow w = new EntityTableWindow(items.Type as BOEntityDef);
                w.Add(items);
                w.Show(targetPanel, DockState.Document);
            }
            else
            {
                BORelationList rels = items.Relations;
                RelationTableWindow r = new RelationTableWindow(rels.RelationType, rels);
                r.Show(targetPanel, DockState.Document);
            }
        }

        private void ContextRemoveFromBasket(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            Basket.RemoveEntities(items.Entities);
        }

        /// <summary>
        /// Explores group-to-group relations in either direction and passes the parameter string
        /// through unchanged.
        /// </summary>
        private void ContextTaskGroupNeighbors(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BORelationDef rel = BODictionary.GetRelationDef(Resources._relation_G2G);

            ExploreRelation(wndName, targetPanel, rel, items, BORole.Either, null, parms);
        }

        /// <summary>
        /// Explores affinity relations in either direction, with no filter or extra parameters.
        /// </summary>
        private void ContextTaskAffinityNeighbors(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BORelationDef rel = BODictionary.GetRelationDef(Resources._relation_AFFINITY);

            ExploreRelation(wndName, targetPanel, rel, items, BORole.Either);
        }

        /// <summary>
        /// Follows P2P relations in the forward role, passing the parameters through.
        /// ContextTaskPeopleFromCompanies walks the same relation backward.
        /// </summary>
        private void ContextTaskCompaniesFromPersons(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BORelationDef rel = BODictionary.GetRelationDef(Resources._relation_P2P);

            ExploreRelation(wndName, targetPanel, rel, items, BORole.Forward, null, parms);
        }

        /// <summary>
        /// Explores a relation chosen by the parameters. "rel" is tried first, then "relation".
        /// "role" must be a BORole name and is parsed before the relation is checked, so a missing
        /// or wrong role throws even when the relation is unknown. An optional "filter" becomes the
        /// root condition of a filter on that relation.
        /// </summary>
        private void ContextTaskRelationNeighbors(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            Parameters p = new Parameters(parms, ';', "=");
            p.LoadParameters(parms);

            BORelationDef rel = null;
            if (!String.IsNullOrEmpty(p["rel"]))
            {
                rel = BODictionary.GetRelationDef(p["rel"]);
            }
            else if (!String.IsNullOrEmpty(p["relation"]))
            {
                rel = BODictionary.GetRelationDef(p["relation"]);
            }
            BORole dir = (BORole)Enum.Parse(typeof(BORole), p["role"]);

            if (rel == null)
            {
                GETMessageBox.Show(_T("m_Warning"), _T("m_IllegalRelationName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                TraceLog.Append(Severity.Warning, "ContextTaskRelationNeighbors() - Unknown relation type requested: {0}", p["relation"]);
                return;
            }

            BOFilter filter = null;

            if (!String.IsNullOrEmpty(p["filter"]))
            {
                BOAtomicFilterNode fNode;
                // Filter parts are split on '|'. If parsing fails, the filter stays null and the
                // relation is explored without one.
                if (BOAtomicFilterNode.TryParse(rel, p["filter"], new char[] { '|' }, out fNode))
                {
                    filter = new BOFilter(rel);
                    filter.RootCondition = fNode;
                }
            }

            ExploreRelation(wndName, targetPanel, rel, items, dir, filter, null);
        }

        /// <summary>
        /// Follows MEMBERSHIP relations in the backward role. This is the reverse of the forward
        /// walk that GetGroups and ContextTaskGroupsFromCompanies make from companies.
        /// </summary>
        private void ContextTaskCompaniesFromGroups(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BORelationDef rel = BODictionary.GetRelationDef(Resources._relation_MEMBERSHIP);

            ExploreRelation(wndName, targetPanel, rel, items, BORole.Backward);
        }

        private void ContextTaskGroupsFromCompanies(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BORelationDef rel = BODictionary.GetRelationDef(Resources._relation_MEMBERSHIP);

            ExploreRelation(wndName, targetPanel, rel, items, BORole.Forward);
        }

        /// <summary>
        /// Follows P2P relations in the backward role, passing the parameters through to
        /// ExploreRelation.
        /// </summary>
        private void ContextTaskPeopleFromCompanies(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            BORelationDef rel = BODictionary.GetRelationDef(Resources._relation_P2P);

            ExploreRelation(wndName, targetPanel, rel, items, BORole.Backward, null, parms);
        }

        /// <summary>
        /// Opens one hierarchical view per selected item. Each item is cast to BOEntity and used as
        /// the group. Each window is owned by this form, and no company is passed.
        /// </summary>
        private void ContextTaskHierarchyView(string wndName, BOList items, string parms, DockPanel targetPanel)
        {
            foreach (BOEntity group in items)
            {
                HierarchicalViewWindow groupView = new HierarchicalViewWindow()
                {
                    Name = BuildName(wndName, new BOList(group)),
                    Owner = this,
                    GroupEntity = group
                };
                groupView.Show(targetPanel);
            }
        }

        #endregion

    }
}
