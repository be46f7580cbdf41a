using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controls;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using System.Linq;

namespace Com.Sydevan.GET.ClientApp
{

	public static class UIMenuParser
	{
		// Load context menu definition from an external XML file

		private static Dictionary<string, FrameworkWindow.TaskMapElement> taskmap = null;
		private const string TagRelations = "SearchForRelations";
		private const string TagEntities = "SearchForEntities";

		private static XmlDocument doc = null;
		private static XmlNamespaceManager mgr = null;

		public static event EventHandler<TaskSelectedEventArgs> evtTaskSelected = null;

		/// <summary>
		///     Gets the version of the descriptor file
		/// </summary>
		public static Version Version
		{
			get
			{
				if (doc == null)
				{
					return null;
				}
				// A file without a version attribute is treated as version 1.0; a malformed value
				// makes the Version constructor throw.
				if (!doc.DocumentElement.HasAttribute("version"))
				{
					return new Version(1, 0);
				}
				string sVal = doc.DocumentElement.GetAttribute("version");
				return new Version(sVal);
			}
		}

		/// <summary>
		///    Identify the naming version for the Motor XML source file.
		/// </summary>
		private static bool HasNameSpace
		{
			get
			{
				if (doc == null)
				{
					return false;
				}

				// A default namespace on the root requires the "mp" prefix in every XPath query
				// against this document.
				return !string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI);
			}
		}

		// The Initialize Subroutine allows me to load an XML file and feed it to the UIMenuParser class.

		public static void Initialize(string xmlDoc, Dictionary<string, FrameworkWindow.TaskMapElement> taskmap)
		{
			UIMenuParser.taskmap = taskmap;
			if (!File.Exists(xmlDoc))
			{
				throw new FileNotFoundException("XML Menu definition not found", xmlDoc);
			}
			doc = new XmlDocument();
			try
			{
				// The namespace manager is created after loading because it must share the
				// document's name table.
				doc.Load(xmlDoc);
				mgr = new XmlNamespaceManager(doc.NameTable);
				if (HasNameSpace)
				{
					mgr.AddNamespace("mp", doc.DocumentElement.NamespaceURI);
				}
			}
			catch (XmlException e)
			{
				// A document that fails to parse is dropped so IsInitialized reports false.
				doc = null;
				throw new UserInterfaceException("Cannot parse XML menu definition", e);
			}
		}

		internal static void Reset()
		{
			taskmap = null;
			doc = null;
			mgr = null;
		}

		/// <summary>
		///     Indicates whether the class is loaded with a XML options file
		/// </summary>
		public static bool IsInitialized
		{
			get { return doc != null; }
		}

		/// <summary>
		///     Gets the task associated to the default DoubleClick actiion
		/// </summary>
		/// <param name="def"></param>
		/// <returns></returns>
		public static string[] GetDoubleClickTask(BODef def)
		{
			// This method was previously only applicable to the Document Center.
			if (Version < new Version(2, 0))
			{
				return null;
			}

			string xpath;
			if (HasNameSpace)
			{
				xpath = string.Format("/mp:FlowDefinition/mp:DefaultActions/mp:DoubleClick[@target='{0}']", def.Name);
			}
			else
			{
				xpath = string.Format("/FlowDefinition/DefaultActions/DoubleClick[@target='{0}']", def.Name);
			}
			XmlElement elmt = (XmlElement)doc.SelectSingleNode(xpath, mgr);
			// Without a configured action, entities open a dynamic business card and relations
			// open their details.
			if (elmt == null)
			{
				if (def is BOEntityDef)
				{
					return new [] { "BusinessCard", "mode=dynamic" };
				}
				return new[] { "RelationDetails" };
			}
			string taskName = elmt.GetAttribute("task");
			string taskParm = elmt.GetAttribute("parms");

			if (!string.IsNullOrEmpty(taskParm))
			{
				return new[] { taskName, taskParm };
			}

			return new [] { taskName };
		}

		public static ContextMenuStrip GetContextMenu(BO elmt, bool inBasket)
		{
			if (elmt == null)
			{
				throw new ArgumentNullException("elmt");
			}

			return GetContextMenu(new BOList(elmt), inBasket);
		}

		// Prepare a context menu which will contain good menu items for the element clicked
		public static ContextMenuStrip GetContextMenu(BOList list, bool inBasket)
		{
			// A mixed list has no single type to match against the XML targets, so no menu is
			// built.
			if (list.IsHybrid)
			{
				// People is supposed to reselect to have a homogeneous list
				TraceLog.Append(Severity.Debug, "Cannot display context menu on a hybrid list of {0}", string.Join(", ", list.Select(i => i.TypeName).Distinct().ToArray()));
				return null;
			}

			// Checked after the hybrid test; an empty list is rejected because list[0] is read
			// below.
			if (list.Count == 0)
			{
				throw new ArgumentException("List cannot be empty");
			}

			bool isMultipleSelection = list.Count > 1;

			// Generic menu: applicable to all
			BODef first = list[0].Type;

			// Relation or entity?
			string relTarget;
			if (first is BORelationDef)
			{
				relTarget = "ContextRelation";
			}
			else
			{
				relTarget = "ContextEntity";
			}

			ContextMenuStrip strip = new ContextMenuStrip();
			strip.RenderMode = ToolStripRenderMode.System;
			// Name ends in "_N" for multiple and "_1" for single selections, e.g. "Person_1".
			strip.Name = first.Name + (isMultipleSelection ? "_N" : "_1");
			// The selected list is stored on the strip so ContextMenuOptionClicked can pass it
			// with the task.
			strip.Tag = list;
			string defTarget;
			// Only the first element whose target matches the clicked type is used; the loop
			// breaks after it, and no match yields an empty strip.
			foreach (XmlNode curTarget in doc.GetElementsByTagName(relTarget))
			{
				if (curTarget.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				defTarget = curTarget.Attributes["target"].Value;

				if (defTarget != first.Name)
				{
					continue;
				}

				// Add Basket menu items
				if (Program.FnRights[EUFunctionsEnum.Basket, false])
				{
					MergeBasketItems(strip, inBasket);
				}

				// Add Case Management items
				BOEntity entityInList = list != null && list.ToList().Any() ? list[0] as BOEntity : null;
				CmUserInfo cmUserInfo = CaseManagementCommon.GetCmRoleFromUsrAndEntity(entityInList);
				// The role counts only if at least one value is above -1, yet the first entry's
				// value is what gets passed on, and it may itself be -1.
				bool hasCmRole = cmUserInfo != null && cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Any() && cmUserInfo.OpidRoleDict.Values.Count(x => x > -1)> 0;

				if (hasCmRole)
				{
					MergeCaseManagementItems(strip, list, cmUserInfo.OpidRoleDict.First().Value);
				}

				// Add a separator and parse the specific options
				if (strip.Items.Count > 0)
				{
					strip.Items.Add(new ToolStripSeparator());
				}

				XmlNode optionsParent = null;

				if (isMultipleSelection)
				{
					// Many and One hold separate option lists; the matching node is expected to
					// exist, as a missing one would fail the loop below.
					optionsParent = curTarget.SelectSingleNode(HasNameSpace ? "mp:Many" : "Many", mgr);
				}
				else
				{
					optionsParent = curTarget.SelectSingleNode(HasNameSpace ? "mp:One" : "One", mgr);
				}

				Dictionary<ToolStripMenuItem, BOFilterNode> menuConditionNotLoaded = new Dictionary<ToolStripMenuItem, BOFilterNode>();

				foreach (XmlNode curOption in optionsParent.ChildNodes)
				{
					if (curOption.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					if (curOption.Name == "MenuEntry")
					{
						string taskName = curOption.Attributes["task"].Value;
						// Entries whose task is not in the task map are skipped so the menu never
						// offers a task the client cannot run.
						if (!taskmap.ContainsKey(taskName))
						{
							TraceLog.Append(Severity.Debug, 
								"Task \"{0}\" is unknown from the client", taskName);
							continue;
						}

						ToolStripItem itemMenuEntry = new ToolStripMenuItem();
						itemMenuEntry.Text = TranslationDictionary.TranslateKey(curOption.Attributes["name"].Value);
						if (curOption.Attributes["parms"] != null)
						{
							// The tag is "task\parms"; the click handler passes it unchanged as
							// the task string.
							itemMenuEntry.Tag = string.Format("{0}\\{1}", taskName, curOption.Attributes["parms"].Value);
						}
						else
						{
							itemMenuEntry.Tag = taskName;
						}

						// Security check
						itemMenuEntry.Enabled = Program.FnRights[taskmap[taskName].FunctionCode];

						// Not any more useful: add this option to the file.
						if (curOption.Attributes["disabled"] != null)
						{
							itemMenuEntry.Enabled &= !bool.Parse(curOption.Attributes["disabled"].Value);
						}

						// Allow to disable the menu based on the "content" of the item clicked
						// For simplicity, we won't permit to evaluate this for several items at the time.
						if (curOption.Attributes["condition"] != null && list.Count == 1)
						{
							string cond = curOption.Attributes["condition"].Value;
							if (!cond.Contains(";"))
							{
								// A single property name disables the entry when that property is
								// loaded and null; an unloaded property leaves it unchanged.
								if (list[0].Properties.ContainsKey(curOption.Attributes["condition"].Value))
								{
									itemMenuEntry.Enabled &= list[0].Properties[curOption.Attributes["condition"].Value] != null;
								}
							}
							else
							{
								// Enhance the filtering to allow expressions like: DocumentVersion == false;Latest (for example)
								// So, it's no more required to open the Document for properties, in the case we need to filter on office documents for example
								if (cond.StartsWith("$"))
								{
									// Don't hang on, it's a generic mechanism, not only for filtering
									itemMenuEntry.Enabled &= EnableOnSpecificCondition(cond, list[0]);
								}
								else
								{
									// Parse some filtering, for instance: WorkType=1 OR WorkType=2
									BOFilterNode filter = null;
									// The ';' separator lets a filter hold several clauses; a
									// condition that fails to parse leaves the entry enabled as
									// set so far.
									if (BOFilterNode.TryParse(list[0].Type, cond, new[] { ';' }, out filter))
									{
										bool isPropertiesPending = false;
										foreach (BOPropertyDef prop in filter.PropertiesInvolved)
										{
											if (!list[0].Properties.ContainsKey(prop.Name))
											{
												isPropertiesPending = true;
												break;
											}
										}

										if (isPropertiesPending)
										{
											// Not nice if it's a server call: we'll check all items individually
											menuConditionNotLoaded.Add(itemMenuEntry as ToolStripMenuItem, filter);
										}
										else
										{
											itemMenuEntry.Enabled &= filter.Match(list[0]);
										}
									}
								}
							}
						}

						// Uses default icons if none present
						if (curOption.Attributes["icon"] == null)
						{
							itemMenuEntry.Image = UIIconProvider.GetImage(string.Format("task_{0}", taskName));
						}
						else
						{
							itemMenuEntry.Image = UIIconProvider.GetImage(curOption.Attributes["icon"].Value);
						}

						itemMenuEntry.Click += ContextMenuOptionClicked;
						strip.Items.Add(itemMenuEntry);
					}
					else if (curOption.Name == "MenuSeparator")
					{
						ToolStripItem itemSep = new ToolStripSeparator();
						strip.Items.Add(itemSep);
					}
				}

				// Load properties in an asynchronous way
				if (menuConditionNotLoaded.Count > 0)
				{
					TraceLog.Append(Severity.Details, "Condition nodes to process: {0}", menuConditionNotLoaded.Count);

					// filter => properties involved
					List<BOPropertyDef> props = new List<BOPropertyDef>();
					// Collects the union of properties needed by all pending conditions so the
					// record is loaded with a single server call.
					foreach (ToolStripMenuItem menuCurrent in menuConditionNotLoaded.Keys)
					{
						foreach (BOPropertyDef curProp in menuConditionNotLoaded[menuCurrent].PropertiesInvolved)
						{
							if (!props.Contains(curProp))
							{
								props.Add(curProp);
							}
						}
					}

					// LoadBO may throw or report a non-OK status; both are logged and the menu is
					// still returned.
					MessagingError status = null;
					try
					{
						Messaging.LoadBO(list[0], props, out status);
					}
					catch (MessagingException msgex)
					{
						TraceLog.Append(Severity.Error, msgex);
					}

					if (status != null && status.Status != ResponseStatus.OK)
					{
						TraceLog.Append(Severity.Error, "A messaging error of type {0} happened when querying {1} ID {2}", status.Status, list[0].TypeName, list[0].ID);
						GETWindow.ManageMessagingErrorStatic(null, status, status.ExtraValue);
					}

					// Evaluating now when we're assured we have all properties loaded (or at least the readable ones)
					foreach (ToolStripMenuItem menuCurrent in menuConditionNotLoaded.Keys)
					{
						BOFilterNode filter = menuConditionNotLoaded[menuCurrent];
						// A failed or partial load leaves the item disabled rather than guessing;
						// status errors are reported but evaluation still runs.
						if (list[0].Properties.ContainsAll(filter.PropertiesInvolved))
						{
							menuCurrent.Enabled &= filter.Match(list[0]);
						}
						else
						{
							TraceLog.Append(Severity.Debug, "Context menu failed to load some properties listed in condition node {0} for {1} {2}", filter.ToString(), list[0].TypeName, list[0].ID);
							// Disables the item when a property could not be loaded; the &= form
							// keeps it consistent with the other checks.
							menuCurrent.Enabled &= false;
						}
					}
					menuConditionNotLoaded.Clear();
				}

				break;
			}

			// When it's the case, suppress all options
			if (list.Count == 1 && list[0].Status == BOSyncStatus.EditedByOtherUsers)
			{
				strip.Enabled = false;
			}

			return strip;
		}

		/// <summary>
		/// Dynamic context menu based on a specific set of rules in the GUI XML file
		/// </summary>
		/// <param name="cond"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		private static bool EnableOnSpecificCondition(string cond, BO item)
		{
			// Expected format "$Variable;Operator[;Value]", e.g. "$CaseStatus;Equal;Closed"; fewer
			// than two parts throws on the operator index.
			string[] parms = cond.Split(';');
			string exp = parms[0];
			string oper = parms[1];
			string val = null;
			if (parms.Length == 3)
			{
				val = parms[2];
			}

			switch (exp)
			{
				case "$CaseStatus":
					switch (oper)
					{
						case "IsNull":
							return item.CaseStatus == null;
						case "NotNull":
							return item.CaseStatus != null;
						case "Equal":
							// The value must name a CmStatusEnum member or Enum.Parse throws; the
							// comparison is against the status name as text.
							CmStatusEnum caseStatus = (CmStatusEnum)Enum.Parse(typeof(CmStatusEnum), val);
							return item.CaseStatus == caseStatus.ToString();
					}
					// Unknown operators or variables throw rather than silently enabling or
					// disabling the entry.
					throw new ArgumentException("Operator not supported for $CaseStatus filtering");
				default:
					throw new ArgumentException(string.Format("Variable {0} not supported by the system", exp));
			}
		}

		/// <summary>
		///     Merge specific context menu items Add/Remove to Basket
		/// </summary>
		/// <param name="strip"></param>
		/// <param name="inBasket"></param>
		private static void MergeBasketItems(ContextMenuStrip strip, bool inBasket)
		{
			ToolStripItem itemBkt = new ToolStripMenuItem();

			// Exactly one basket entry is added: remove when already in the basket, add otherwise.
			if (inBasket)
			{
				itemBkt.Text = TranslationDictionary.TranslateKey("m_RemoveFromBasket");
				itemBkt.ToolTipText = TranslationDictionary.TranslateKey("m_tt_RemoveFromBasket");
				itemBkt.Name = "RemoveFromBasket";
				// These tags are task strings handed to evtTaskSelected like those from the XML.
				itemBkt.Tag = "RemoveFromBasket";
                itemBkt.Font = new System.Drawing.Font(itemBkt.Font, System.Drawing.FontStyle.Bold);
                itemBkt.Click += ContextMenuOptionClicked;
				itemBkt.Image = GeneralResources.delete;
			}
			else
			{
				itemBkt.Text = TranslationDictionary.TranslateKey("m_AddToBasket");
				itemBkt.Name = "AddToBasket";
                itemBkt.ToolTipText = TranslationDictionary.TranslateKey("m_tt_AddToBasket");
				itemBkt.Tag = "ToBasket";
				itemBkt.Font = new System.Drawing.Font(itemBkt.Font, System.Drawing.FontStyle.Bold);
                itemBkt.Click += ContextMenuOptionClicked;
				itemBkt.Image = GeneralResources.addtobasket;
			}

			strip.Items.Add(itemBkt);
		}

		/// <summary>
		/// Merge specific context menu items relative of the case management.
		/// </summary>
		/// <param name="strip">The strip.</param>
		/// <param name="list">A list containing the current BOEntity</param>
		/// <param name="cmRole">The cm role.</param>
		private static void MergeCaseManagementItems(ContextMenuStrip strip, BOList list, int? cmRole)
		{
			// Case items apply only to a single selected record.
			if (list.Count != 1)
			{
				return;
			}

			BO firstBo = list.First;

			ToolStripItem litemCaseMgt = new ToolStripMenuItem();
			CmStatusEnum cmStatus;
			// The case status must parse as CmStatusEnum for the Display Case entry to be
			// considered.
			bool isEntity = Enum.TryParse(firstBo.CaseStatus, out cmStatus) && firstBo != null;

			// first condition, if the current cst is persisted and if he is linked to a case management, display the button "display the case"
			if (isEntity && firstBo.ID > 0 && firstBo.CaseID != null && !String.IsNullOrEmpty(firstBo.CaseStatus)
				&& cmRole != null && cmRole.Value > -1
				&& Messaging.IsCaseCreatedForBo(firstBo.ID))
			{
				litemCaseMgt.Text = TranslationDictionary.TranslateKey("m_DisplayCase");
				litemCaseMgt.ToolTipText = TranslationDictionary.TranslateKey("m_tt_DisplayCase");
				litemCaseMgt.Name = "stripCaseMgtDisplay";
				litemCaseMgt.Tag = "CaseManagement\\fn=Details";
				litemCaseMgt.Image = GeneralResources.cmgt_ongoing;
				litemCaseMgt.Font = new System.Drawing.Font(litemCaseMgt.Font, System.Drawing.FontStyle.Bold);
				litemCaseMgt.Click += ContextMenuOptionClicked;

				strip.Items.Add(litemCaseMgt);
			}
			// second condition the use will be able to create the case management from is current selected document.
			else if (cmRole != null && cmRole.Value > -1 && cmRole != 0 && list.Count > 0
				// if the cst Id is not persisted but has a case id somewhere don't create another Case management
				&& !Messaging.IsCaseCreatedForBo(firstBo.ID)
				&& firstBo.CaseID == null
				)
			{
				litemCaseMgt.Text = TranslationDictionary.TranslateKey("m_SendToCaseMgt");
				litemCaseMgt.ToolTipText = TranslationDictionary.TranslateKey("m_tt_SendToCaseMgt");
				litemCaseMgt.Name = "stripCaseMgtCreate";
				litemCaseMgt.Tag = "CaseManagement\\fn=Create";
				litemCaseMgt.Image = GeneralResources.cmgt_addcase;
				litemCaseMgt.Font = new System.Drawing.Font(litemCaseMgt.Font, System.Drawing.FontStyle.Bold);
				litemCaseMgt.Click += ContextMenuOptionClicked;

				strip.Items.Add(litemCaseMgt);
			}
		}


		public static ContextMenuStrip RelationSearchMenu
		{
			get { return SearchMenu(SearchTypeEnum.Relations); }
		}

		public static ContextMenuStrip EntitySearchMenu
		{
			get { return SearchMenu(SearchTypeEnum.Entities); }
		}

		// Small private Enum for descending purpose
		private enum SearchTypeEnum
		{
			Entities,
			Relations
		}

		private static ContextMenuStrip SearchMenu(SearchTypeEnum type)
		{
			ContextMenuStrip strip = new ContextMenuStrip();

			string xmlTarget = type == SearchTypeEnum.Entities ? TagEntities : TagRelations;
			strip.Name = xmlTarget;
			strip.Text = TranslationDictionary.TranslateKey("m_" + xmlTarget);
			strip.RenderMode = ToolStripRenderMode.System;

			UIFormFilter filter = null;
			// The search tag must exist in the file; GetElementsByTagName returns an empty list
			// and indexing [0] would throw otherwise.
			foreach (XmlNode option in doc.GetElementsByTagName(xmlTarget)[0].ChildNodes)
			{
				if (option.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				if (option.Name == "MenuSeparator")
				{
					ToolStripItem itemSep = new ToolStripSeparator();
					strip.Items.Add(itemSep);

					if (option.Attributes["mode"] != null)
					{
						((ToolStripSeparator)itemSep).Tag = new UIMenu((SearchMenuMode)Enum.Parse(typeof(SearchMenuMode), option.Attributes["mode"].Value));
					}
					else
					{
						((ToolStripSeparator)itemSep).Tag = new UIMenu(SearchMenuMode.Any);
					}
					continue;
				}

				ToolStripMenuItem itemMenuEntry = new ToolStripMenuItem();
				string filterName = null;
				if (option.Attributes["target"] != null)
				{
					filterName = option.Attributes["target"].Value;
				}
				// Every search entry requires an entity attribute, even when a filter target is
				// given.
				string entity = option.Attributes["entity"].Value;

				if (option.Attributes["label"] != null)
				{
					itemMenuEntry.Text = TranslationDictionary.TranslateKey(option.Attributes["label"].Value);
				}
				else
				{
					// Generate a default label based on the fly
					// Workaround: set label for entities an relation automatically based on their type.
					// This intermediate solution should be replaced as soon as possible by generating labels in the YAML descriptor of the entities
					// and the generation of the corresponding dictionary entries when building the descriptor.
					string entityCategory;
					// The default label key depends on whether the name is an entity, a relation
					// or neither, e.g. "m_entity_Person_p".
					if (BODictionary.GetEntityDef(entity) != null)
					{
						entityCategory = "m_entity_";
					}
					else if (BODictionary.GetRelationDef(entity) != null)
					{
						entityCategory = "m_relation_";
					}
					else
					{
						entityCategory = "m_";
					}
					itemMenuEntry.Text = string.Format(TranslationDictionary.TranslateKey("m_SearchFor"),
																						 TranslationDictionary.TranslateKey(entityCategory + entity + "_p"));
				}

				// Available filter when the users tries to search on values (and not for expert searches)
				SearchMenuMode searchMode;
				if (option.Attributes["mode"] != null)
				{
					searchMode = (SearchMenuMode)Enum.Parse(typeof(SearchMenuMode), option.Attributes["mode"].Value);
				}
				else
				{
					searchMode = SearchMenuMode.Standard;
				}

				bool isMenuAvailable = true;

				// Set up ToolStripMenuItem.Tag
				if (filterName != null)
				{
					try
					{
						filter = new UIFormFilter(filterName, ClientSettings.FiltersFileName);
					}
					catch (Exception)
					{
						TraceLog.Append(Severity.Error, "Failed to generate menu for filter\t{0}", filterName);
						filter = null;
						isMenuAvailable = false;
					}
					itemMenuEntry.Tag = new UIMenu(searchMode, filter);
					itemMenuEntry.Image = UIIconProvider.GetImage(filterName);

					// An XML filtering is available now in some cases.
					if (filter != null && !filter.IsRelationFilter)
					{
						// Entity filters with no properties have nothing to search on, so the
						// entry is disabled; relation filters are exempt.
						isMenuAvailable &= filter.CountProperties > 0;
					}
				}
				else
				{
					string template = null;
					if (option.Attributes["template"] != null)
					{
						template = option.Attributes["template"].Value;
					}

					itemMenuEntry.Tag = new UIMenu(searchMode, entity, template);
					itemMenuEntry.Image = UIIconProvider.GetImage(entity);
				}
				itemMenuEntry.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				itemMenuEntry.Click += SearchMenuOptionClicked;
				itemMenuEntry.Enabled = isMenuAvailable;
				strip.Items.Add(itemMenuEntry);
			}
			return strip;
		}

		private static void SearchMenuOptionClicked(object sender, EventArgs args)
		{
			if (evtTaskSelected != null)
			{
				ToolStripMenuItem item = (ToolStripMenuItem)sender;

				// The parent strip name, set from the XML tag, decides between entity and relation
				// searches.
				string parentTarget = item.GetCurrentParent().Name;
				UIMenu menuTag = item.Tag as UIMenu;
				if (menuTag.IsStatic)
				{
					string filterName = menuTag.Filter.Name;
					if (parentTarget == TagEntities)
					{
						evtTaskSelected(null, new TaskSelectedEventArgs(TaskTargetTypeEnum.SearchOnEntities, filterName));
					}
					else if (parentTarget == TagRelations)
					{
						evtTaskSelected(null, new TaskSelectedEventArgs(TaskTargetTypeEnum.SearchOnRelations, filterName));
					}
				}
				else if (menuTag.IsDynamic)
				{
					TaskSelectedEventArgs tse = new TaskSelectedEventArgs(TaskTargetTypeEnum.ExpertSearch, menuTag.BOName);
					tse.TaskParameters = menuTag.TemplateFile;

					evtTaskSelected(null, tse);
				}
			}
		}

		public static void ContextMenuOptionClicked(object sender, EventArgs args)
		{
			if (evtTaskSelected != null)
			{
				BOList blist;
				ToolStripMenuItem item = (ToolStripMenuItem)sender;

				// An item detached from its strip gets an empty list instead of the selection.
				ToolStrip strip = item.Owner;
				if (strip != null)
				{
					blist = (BOList)strip.Tag;
				}
				else
				{
					blist = new BOList();
				}

				TaskSelectedEventArgs tse = new TaskSelectedEventArgs((string)item.Tag, blist);
				evtTaskSelected(null, tse);
			}
		}

		#region Custom Menu

		/// <summary>
		/// Gets the Custom Menu XML node (if any defined)
		/// </summary>
		/// <returns></returns>
		private static XmlNode GetCustomMenuNode()
		{
			return HasNameSpace ? doc.SelectSingleNode("/mp:FlowDefinition/mp:Menus/mp:CustomMenu", mgr) : doc.SelectSingleNode("/FlowDefinition/Menus/CustomMenu", mgr);
		}

		/// <summary>
		/// Gets a value indicating whether an options menu has been defined in the options file
		/// </summary>
		public static bool HasCustomMenu
		{
			get { return GetCustomMenuNode() != null; }
		}

		/// <summary>
		/// Returns a context menu for custom tasks
		/// </summary>
		/// <returns></returns>
		public static ContextMenuStrip CustomMenu()
		{
			XmlNode elmtMenu = GetCustomMenuNode();

			if (elmtMenu == null)
			{
				return null;
			}

			ContextMenuStrip strip = new ContextMenuStrip();
			int i = 0; 
			foreach (XmlNode option in elmtMenu.ChildNodes)
			{
				if (option.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				if (option.Name == "MenuSeparator")
				{
					ToolStripItem itemSep = new ToolStripSeparator();
					strip.Items.Add(itemSep);
				}
				else if (option.Name == "MenuEntry")
				{
					ToolStripMenuItem itemMenuEntry = new ToolStripMenuItem();

					// Names are numbered only for entries actually built; skipped unknown tasks
					// still consume a number since i is incremented earlier.
					itemMenuEntry.Name = string.Format("customMenu_{0}",i++);

					string taskName = option.Attributes["task"].Value;
                    string taskParms = (option.Attributes["parms"] != null) ? option.Attributes["parms"].Value : null;

                    itemMenuEntry.Text = TranslationDictionary.TranslateKey(option.Attributes["name"].Value);
                    itemMenuEntry.ToolTipText = (option.Attributes["tooltip"] == null) ? null : TranslationDictionary.TranslateKey(option.Attributes["tooltip"].Value);						
					
					// Unknown tasks are skipped after text is read, so a missing name attribute
					// still throws for them.
					if (!taskmap.ContainsKey(taskName))
					{
						TraceLog.Append(Severity.Debug, 
							"Task \"{0}\" is unknown from the client", taskName);
						continue;
					}

                    itemMenuEntry.Image = UIIconProvider.GetImage(string.Format("task_{0}", taskName));

                    if (taskParms != null)
                    {
                        itemMenuEntry.Tag = string.Format("{0}\\{1}", taskName, taskParms);
                    }                    
                    else
					{
                        itemMenuEntry.Tag = taskName;
					}

					itemMenuEntry.Click += ContextMenuOptionClicked;
					strip.Items.Add(itemMenuEntry);
				}
			}
			return strip;
		}

		#endregion

	}
}
