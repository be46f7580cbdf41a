/*
 * Keeps the client's user preferences in one shared Settings instance and exposes each preference
 * as a static property that reads the stored value or falls back to a constant default. Load
 * replaces that instance and forwards its ValueChanged event, so every other member expects Load
 * to have run first. Column, custom column and KPI lists are stored per object as semicolon-joined
 * property names and resolved against the entity or relation definitions in BODictionary. Backup,
 * Restore and Commit let a caller edit settings and then roll them back or save them. SetDefaults
 * rebuilds the document from the defaults, and ToSettingsData and ForceSettingsData convert to and
 * from SettingsData.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Xml;
using System.Xml.XPath;

using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

using Com.Sydevan.GET.BusinessLayer.Other;

namespace Com.Sydevan.GET.ClientApp.Config
{
  /// <summary>
  /// Stores user settings.
  /// </summary>
  public class UserSettings
  {
    /// <summary>
    /// Default file name for user settings (excluding the config path)
    /// </summary>
    public const string DefaultFileName = "UserSettings.xml";

    #region keys & values

    /// <summary>
    /// Each key below is paired with a _DFLT constant that the matching property getter returns
    /// when the key holds no value, and that BuildDefaultValues writes for the keys it covers.
    /// </summary>
    private const string GEN_LGCODE = "General.LanguageCode";
    private const string GEN_LGCODE_DFLT = "EN";
    private const string GEN_SHOWBASKET = "General.ShowBasketAtStartup";
    private const bool GEN_SHOWBASKET_DFLT = false;
    private const string GEN_SHOWDETAILS = "General.ShowDetailsAtStartup";
    private const bool GEN_SHOWDETAILS_DFLT = false;
    private const string GEN_SHOWINTRO = "General.ShowIntroductionPageAtStartup";
    private const bool GEN_SHOWINTRO_DFLT = true;
    private const string GEN_SHOWTASKPANE = "General.ShowTaskPaneAtStartup";
    private const bool GEN_SHOWTASKPANE_DFLT = true;
    private const string GEN_LASTLOGIN = "General.LastLoginName";
    private const string GEN_LASTLOGIN_DFLT = "";
    private const string GEN_DECIMALS = "General.NumberOfDecimals";
    private const int GEN_DECIMALS_DFLT = 2;
    private const string GEN_WARNBEFOREXIT = "General.WarnBeforeExit";
    private const bool GEN_WARNBEFOREXIT_DFLT = true;
    private const string GEN_SHOWEXCEPTIONS = "General.ShowExceptionReports";
    private const bool GEN_SHOWEXCEPTIONS_DFLT = true;
    private const string GEN_XPSEARCH = "General.ExpertSearch";
    private const bool GEN_XPSEARCH_DFLT = false;
    private const string GEN_USE_EXTBROWSER = "General.UseExternalBrowser";
    private const bool GEN_USE_EXTBROWSER_DFLT = true;
    private const string GEN_LASTPATCH = "General.LastPatchNumber";
    private const Int16 GEN_LASTPATCH_DFLT = 0;
    private const string GEN_EXPORT_SHELLEXECUTE = "General.ExportShellExecute";
    private const bool GEN_EXPORT_SHELLEXECUTE_DFLT = true;
    private const string GEN_SHOWNOTIFTICKER = "General.ShowNotificationsTicker";
    private const bool GEN_SHOWNOTIFTICKER_DFLT = false;
    private const string GEN_SHOWNOTIFTOAST = "General.ShowNotificationsToast";
    private const bool GEN_SHOWNOTIFTOAST_DFLT = true;
    private const string GEN_SHOWUPDMESSAGE = "General.ShowUpdateMessageAtStartup";
    private const bool GEN_SHOWUPDMESSAGE_DFLT = true;
    public const string GEN_AUTOUPDATE = "General.EnableAutoUpdate";
    public const bool GEN_AUTOUPDATE_DFLT = false;

    private const string WIN_REMEMBERPOS = "Windows.RememberWindowPosition";
    private const bool WIN_REMEMBERPOS_DFLT = false;
    private const string WIN_POSITION = "Windows.Position";
    private const string WIN_POSITION_DFLT = "0;0;800;600";
    private const string ALERT_POPUP_WIN_POSITION = "AlertPopup.Position";
    private const string ALERT_POPUP_WIN_POSITION_DFLT = "0;0;800;600";

    public const string COLORS_GRADIENT = "Colors.GradientColors";
    public const string COLORS_GRADIENT_DFLT = "Green;Yellow;Red";
    public const string COLORS_PALETTE = "Colors.Palette";
    public const string COLORS_PALETTE_DFLT = "Yellow;LightGreen;SlateBlue;Orange;Pink;DarkCyan;DarkSeaGreen;HotPink";
    public const string COLORS_AUTOPALETTE = "Colors.AutoPalette";
    public const bool COLORS_AUTOPALETTE_DFLT = false;
    public const string COLORS_QUICKFIND = "Colors.QuickFindColors";
    public const string COLORS_QUICKFIND_DFLT = "#cce3b3;#e6f0da";
    public const string COLORS_COLORLABELS = "Colors.ColorLabels";
    public const bool COLORS_COLORLABELS_DFLT = false;
    public const string COLORS_ENABLEGPCOL = "Colors.EnableGroupColumnsColoring";
    public const bool COLORS_ENABLEGPCOL_DFLT = false;

    public const string HGRAPH_AGGCOLS = "AggregateColumns.Columns";
    public const string HGRAPH_AGGCOLS_DFLT = null;
    private const string HGR_EDGEVALS = "HierarchyGraph.EdgeValues";
    private const string HGR_EDGEVALS_DFLT = "";

    public const string EXP_TEMPLATEFILE = "Export.TemplateFile";
    public const string EXP_TEMPLATEFILE_DFLT = @"%CONFIG%\pext.xml";
    public const string AFFINITY_SHOWCPYNAMES = "AffinityGraph.ShowCompanyNames";
    public const bool AFFINITY_SHOWCPYNAMES_DFLT = true;

    public const string NOTIF_REGALERT = "Notifications.RegisterAlertNotifications";
    private const bool NOTIF_REGALERT_DFLT = false;

    #endregion

    #region config item prefixes

    /// <summary>
    /// The '?' marks where GetColumnsForObject and SetDefaultColsForObject put the object name: for
    /// an object "Company" the KPI key is "KPIColumns.CompanyKPI".
    /// </summary>
    public const string COLUMNS_FORTABLES = "ColumnSettings.?DfltCols";
    public const string COLUMNS_FORBUSINESSCARD = "CustomColumns.?CustCols";
    public const string COLUMNS_FORKPI = "KPIColumns.?KPI";

    private const string KPI_LEGALLINK_KPI = "shareholders_direct;shareholders_total;-;inactive";
    private const string KPI_AFFINITY_KPI = "weight;is_direct";
    private const string KPI_MEMBERSHIP_KPI = "investment_group;Prim_UO_Flag";
    private const string KPI_PRIVATE_KPI = "FunctionStandardisedHierCode;-;CurrentPrevious;FunctionRanking";
    private const string KPI_GROUPLEGALLINK_KPI = "PRRatio_Direct;PRRatio_Total;-;NofLinks;ShGroupSize;SbGroupSize;-;SymDirectWeight;SymTotalWeight";
    private const string KPI_COMPANY_KPI = "country_initials;company_type;legal_form;company_age;Size_BvD_0;-;invest;Dm_Active;Dm_Bankrupt;entity_bvd_indicator;entity_type;-;has_group;has_link_outside_group;-;VPI_P2Bbankrupt;VPI_P2Bbankrupt_Rating;VPI_P2BsoldTop20pc";
    private const string KPI_GROUP_KPI = "investment_group;-;GRP_Prim_main_country;GRP_Prim_UO_country;-;GRP_Prim_nof_companies;GRP_Prim_nof_countries;GRP_Prim_nof_sectors;-;GRP_Prim_nof_levels;GRP_Prim_nof_links";
    private const string KPI_PERSON_KPI = "IsCompany;-;HomeCountryISO;-;NbAffinities;NbCompanies;NbCompanyGroups;NbCountries";

    #endregion

    /// <summary>
    /// Holds settings data.
    /// </summary>
    public static Settings _settings;
    /// <summary>
    /// Snapshot taken by Backup; null means no backup exists, and Restore then throws.
    /// </summary>
    private static Settings _copy = null;

    /// <summary>
    /// Backup settings values: make a copy
    /// </summary>
    public static void Backup()
    {
      // The copy object is created once and reused, so repeated Backup calls overwrite the same
      // snapshot.
      if (_copy == null) {
        _copy = new Settings();
      }

      string s = _settings.XmlContent; // force content generation
      // Reading XmlContent just above makes the content exist before CopyFrom runs.
      _copy.CopyFrom(_settings);
    }

    /// <summary>
    /// Rolls the live settings back to the last Backup by reassigning their XML content. _copy is
    /// kept, so Restore can be called again until Commit clears it.
    /// </summary>
    public static void Restore()
    {
      if (_copy == null)
        throw new SettingsException("Cannot restore settings");

      string s = _copy.XmlContent;
      _settings.XmlContent = s;
    }

    /// <summary>
    /// Commit settings modes : saved and discard copy
    /// </summary>
    public static void Commit()
    {
      // Saving before dropping the copy means a failing Save leaves the backup in place for
      // Restore.
      _settings.Save(true);
      // After Commit, Restore throws until Backup is called again.
      _copy = null;
    }

    #region public properties


    /// <summary>
    /// Returns null instead of throwing when Load has not run yet.
    /// </summary>
    public static string FileName 
    {
      get
      {
        if (_settings == null)
        {
          return null;
        }

        return _settings.FileName;
      }
    }

    #region Boolean values

    #region color feature
    /// <summary>
    /// Like most properties here, the getter and setter dereference _settings directly and so need
    /// Load to have run.
    /// </summary>
    public static bool UseGroupColoring
    {
      get { return _settings.GetValueOrDefault(COLORS_ENABLEGPCOL, COLORS_ENABLEGPCOL_DFLT); }
      set { _settings.SetValue(COLORS_ENABLEGPCOL, value); }
    }

    #endregion

    public static bool ShowUpdateMessageAtStartup
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWUPDMESSAGE, GEN_SHOWUPDMESSAGE_DFLT); }
      set { _settings.SetValue(GEN_SHOWUPDMESSAGE, value); }
    }

    /// <summary>
    /// Display notifications in the ticker
    /// </summary>
    public static bool ShowNotificationsTicker
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWNOTIFTICKER, GEN_SHOWNOTIFTICKER_DFLT); }
      set { _settings.SetValue(GEN_SHOWNOTIFTICKER, value); }
    }
    /// <summary>
    /// Display notifications in a toast
    /// </summary>
    public static bool ShowNotificationsToast
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWNOTIFTOAST, GEN_SHOWNOTIFTOAST_DFLT); }
      set { _settings.SetValue(GEN_SHOWNOTIFTOAST, value); }
    }

    /// <summary>
    /// Manage both modes by an enumeration (so that external objects
    /// can handle like a simple mode)
    /// </summary>
    [Flags()]
    public enum NotificationsMode
    {
      None = 0,
      Ticker = 1,
      Toast = 2,
      TickerAndToast = Ticker | Toast
    }

    /// <summary>
    /// Combines the two stored booleans into flags: ticker on and toast off gives Ticker (1), both
    /// on give TickerAndToast (3).
    /// </summary>
    public static NotificationsMode ShowNotificationsMode
    {
      get 
      {
        NotificationsMode m = NotificationsMode.None;
        if (UserSettings.ShowNotificationsTicker)
        { 
           m |= NotificationsMode.Ticker;
        };
        if (UserSettings.ShowNotificationsToast)
        {
          m |= NotificationsMode.Toast;
        };
        return m;
      }
      set 
      {
        // Each flag is tested separately, so setting Toast (2) stores ticker false and toast true,
        // and None stores both false.
        ShowNotificationsTicker = ((UserSettings.NotificationsMode.Ticker & value) > 0);
        ShowNotificationsToast = ((UserSettings.NotificationsMode.Toast & value) > 0);
      }
    }

    public static bool UseExternalBrowser
    {
      get { return _settings.GetValueOrDefault(GEN_USE_EXTBROWSER, GEN_USE_EXTBROWSER_DFLT); }
      set { _settings.SetValue(GEN_USE_EXTBROWSER, value); }
    }

    public static bool EnableAutoUpdate
    {
      get { return _settings.GetValueOrDefault(GEN_AUTOUPDATE, GEN_AUTOUPDATE_DFLT); }
      set { _settings.SetValue(GEN_AUTOUPDATE, value); }
    }


    public static bool UseShellExecuteAfterExport
    {
      get { return _settings.GetValueOrDefault(GEN_EXPORT_SHELLEXECUTE, GEN_EXPORT_SHELLEXECUTE_DFLT); }
      set { _settings.SetValue(GEN_EXPORT_SHELLEXECUTE, value); }
    }

    public static IEnumerable<string> HierarchyGraphEdgeProperties
    {
      // The default is an empty string, and splitting it gives one empty entry rather than an
      // empty sequence.
      get { return _settings.GetValueOrDefault(HGR_EDGEVALS, HGR_EDGEVALS_DFLT).Split(';'); }
    }

    public static string[] ColumnsForAggregates
    {
      get 
      {
        // Stays null when the key holds no value, so callers can tell "not configured" from an
        // empty list.
        string[] prplist = null;
        string s = _settings.GetValueOrDefault<string>(HGRAPH_AGGCOLS, HGRAPH_AGGCOLS_DFLT);
        if (s != null)
        {
          // Spaces count as separators too and empty entries are removed: "a; b;;c" gives a, b, c.
          prplist = s.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
        return prplist;
      }
    }

    /// <summary>
    /// Yields the aggregate columns that exist on the named entity or relation, in configured
    /// order. As an iterator, nothing runs, not even the ArgumentException, until the result is
    /// enumerated.
    /// </summary>
    public static IEnumerable<BOPropertyDef> GetColumnsForAggregate(string aggregateBODefName)
    {
      BODef bodef = null;
      if (UserSettings.ColumnsForAggregates != null)
      {
        // Entity definitions are searched first, then relation definitions, the same order used by
        // DefaultColumnsFor and the other column lookups.
        bodef = BODictionary.GetEntityDef(aggregateBODefName);
        if (bodef == null)
        {
          bodef = BODictionary.GetRelationDef(aggregateBODefName);
        }

        if (bodef == null)
        {
          // Aggregation BO type not found neither in entities nor in relationships
          throw new ArgumentException("Illegal aggregate entity or relation type");
        }

        foreach (string propertyname in UserSettings.ColumnsForAggregates)
        {
          // Configured names that the definition lacks are skipped without error.
          if (bodef.Properties.ContainsKey(propertyname))
          {
            yield return bodef.Properties[propertyname];
          }
        }

      }
      yield break;
    }

    /// <summary>
    /// Stored as Int16, so the value type passed to GetValueOrDefault and SetValue is Int16 as
    /// well.
    /// </summary>
    public static Int16 LastPatchNumber
    {
      get { return _settings.GetValueOrDefault(GEN_LASTPATCH, GEN_LASTPATCH_DFLT); }
      set { _settings.SetValue(GEN_LASTPATCH, value); }
    }


    public static bool ShowExceptionReports
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWEXCEPTIONS, GEN_SHOWEXCEPTIONS_DFLT); }
      set { _settings.SetValue(GEN_SHOWEXCEPTIONS, value); }
    }
    public static bool ShowIntroductionPageAtStartup
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWINTRO, GEN_SHOWINTRO_DFLT); }
      set { _settings.SetValue(GEN_SHOWINTRO, value); }
    }

    public static bool AutoPalette
    {
      get { return _settings.GetValueOrDefault(COLORS_AUTOPALETTE, COLORS_AUTOPALETTE_DFLT); }
      set { _settings.SetValue(COLORS_AUTOPALETTE, value); }
    }

    #endregion

    #region String values

    public static string LastLoginName
    {
      get { return _settings.GetValueOrDefault(GEN_LASTLOGIN, GEN_LASTLOGIN_DFLT); }
      set { _settings.SetValue(GEN_LASTLOGIN, value); }
    }

    public static string LanguageCode
    {
      get { return _settings.GetValueOrDefault(GEN_LGCODE, GEN_LGCODE_DFLT); }
      set { _settings.SetValue(GEN_LGCODE, value); }
    }

    public static string GradientColorString
    {
      get 
      {
        // Unlike the other getters, this one returns the default when Load has not run, so
        // GradientColors also works before loading.
        if (_settings != null)
          return _settings.GetValueOrDefault(COLORS_GRADIENT, COLORS_GRADIENT_DFLT);
        else
          return COLORS_GRADIENT_DFLT;
      }
      set { _settings.SetValue(COLORS_GRADIENT, value); }
    }

    public static IEnumerable<Color> GradientColors
    {
      get 
      {
        // Empty entries are dropped: "Green;;Red" gives two names.
        string[] elmts = GradientColorString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < elmts.Length; i++)
        {
          Color c;
          try
          {
            c = Color.FromName(elmts[i]);
          }
          catch (Exception)
          {
            // An entry whose conversion throws is skipped and the remaining colors are still
            // yielded.
            continue;
          }
          yield return c;
        }
        yield break;
      }
    }

    #endregion

    #region Number values

    /// <summary>
    /// The explicit Int32 type argument fixes the stored value type as int.
    /// </summary>
    public static Int32 Decimals
    {
      get { return _settings.GetValueOrDefault<Int32>(GEN_DECIMALS, GEN_DECIMALS_DFLT); }
      set { _settings.SetValue(GEN_DECIMALS, value); }
    }

    public static string PaletteColorString
    {
      get { return _settings.GetValueOrDefault(COLORS_PALETTE, COLORS_PALETTE_DFLT); }
      set { _settings.SetValue(COLORS_PALETTE, value); }
    }

    public static bool ColorLabels
    {
      get { return _settings.GetValueOrDefault(COLORS_COLORLABELS, COLORS_COLORLABELS_DFLT); }
      set { _settings.SetValue(COLORS_COLORLABELS, value); }
    }


    public static bool ExpertSearch
    {
      get { return _settings.GetValueOrDefault(GEN_XPSEARCH, GEN_XPSEARCH_DFLT); }
      set { _settings.SetValue(GEN_XPSEARCH, value); }
    }

    public static bool RememberWindowPosition
    {
      get { return _settings.GetValueOrDefault<bool>(WIN_REMEMBERPOS, WIN_REMEMBERPOS_DFLT); }
      set { _settings.SetValue(WIN_REMEMBERPOS, value); }
    }
    /// <summary>
    /// Stored as "X;Y;Width;Height": the default "0;0;800;600" gives a rectangle at 0,0 sized 800
    /// by 600.
    /// </summary>
    public static Rectangle WindowSizeAndPosition
    {
      get
      {
        string[] words = WindowSizeAndPositionStr.Split(';');
        // Assumes at least four parts, each a valid integer; int.Parse throws on anything else.
        Rectangle rect = new Rectangle(int.Parse(words[0]), int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
        return rect;
      }
      set
      {
        // Writes the same four-part layout that the getter parses, so values round-trip.
        string str = value.X + ";" + value.Y + ";" + value.Width + ";" + value.Height;
        WindowSizeAndPositionStr = str;
      }
    }
    public static Rectangle AlertPopupSizeAndPosition
    {
      get
      {
        // An unset popup position reads as an empty string, which is returned as Rectangle.Empty
        // instead of being parsed.
        if (AlertPopupSizeAndPositionStr != string.Empty)
        {
          string[] words = AlertPopupSizeAndPositionStr.Split(';');
          Rectangle rect = new Rectangle(int.Parse(words[0]), int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
          return rect;
        }
        return Rectangle.Empty;
      }
      set
      {
        string str = value.X + ";" + value.Y + ";" + value.Width + ";" + value.Height;
        AlertPopupSizeAndPositionStr = str;
      }
    }
    /// <summary>
    /// Raw string behind WindowSizeAndPosition, kept private so callers only see the Rectangle
    /// form.
    /// </summary>
    private static string WindowSizeAndPositionStr
    {
      get { return _settings.GetValueOrDefault(WIN_POSITION, WIN_POSITION_DFLT); }
      set { _settings.SetValue(WIN_POSITION, value); }
    }

    private static string AlertPopupSizeAndPositionStr
    {
      // Falls back to an empty string, which is the signal AlertPopupSizeAndPosition checks.
      get { return _settings.GetValueOrDefault(ALERT_POPUP_WIN_POSITION, string.Empty); }
      set { _settings.SetValue(ALERT_POPUP_WIN_POSITION, value); }
    }


    public static bool ShowBasketAtStartup
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWBASKET, GEN_SHOWBASKET_DFLT); }
      set { _settings.SetValue(GEN_SHOWBASKET, value); }
    }

    public static bool RegisterNotificationAlert
    {
      get { return _settings.GetValueOrDefault(NOTIF_REGALERT, NOTIF_REGALERT_DFLT); }
      set { _settings.SetValue(NOTIF_REGALERT, value); }
    }

    public static bool ShowDetailsAtStartup
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWDETAILS, GEN_SHOWDETAILS_DFLT); }
      set { _settings.SetValue(GEN_SHOWDETAILS, value); }
    }
    public static bool ShowTaskPaneAtStartup
    {
      get { return _settings.GetValueOrDefault(GEN_SHOWTASKPANE, GEN_SHOWTASKPANE_DFLT); }
      set { _settings.SetValue(GEN_SHOWTASKPANE, value); }
    }
    public static bool WarnBeforeExit
    {
      get { return _settings.GetValueOrDefault(GEN_WARNBEFOREXIT, GEN_WARNBEFOREXIT_DFLT); }
      set { _settings.SetValue(GEN_WARNBEFOREXIT, value); }
    }

    #endregion

    #region Array values

    private static string[] GetDefaultColsForObject(string objName)
    {
      return GetColumnsForObject("ColumnSettings", objName, "DfltCols");
    }

    private static string[] GetCustomColsForObject(string objname)
    {
      return GetColumnsForObject("CustomColumns", objname, "CustCols");
    }

    private static string[] GetKPIsForObject(string objname)
    {
      return GetColumnsForObject("KPIColumns", objname, "KPI");
    }

    /// <summary>
    /// Builds the key as section.objname+postfix, for example "CustomColumns.PersonCustCols". A
    /// missing or empty value returns null, which the callers treat as "nothing configured".
    /// </summary>
    private static string[] GetColumnsForObject(string section, string objname, string postfix)
    {
      string setting = string.Format("{0}.{1}{2}", section, objname, postfix);
      string ret = _settings.GetValueOrDefault(setting, string.Empty);
      if (ret == string.Empty) return null;
      return ret.Split(';');
    }

    /// <summary>
    /// Reads the column list for a task from the flow definition XML file named in ClientSettings,
    /// as a semicolon-separated "cols" attribute on the ColForTask element whose "task" attribute
    /// matches.
    /// </summary>
    private static string[] GetDefaultColsForTask(string taskName)
    {
      XmlDocument defTaskFlowConfig = new XmlDocument();
      // With no resolver, loading does not fetch external resources referenced by the document.
      defTaskFlowConfig.XmlResolver = null;
      string path = ClientSettings.FlowDefinitionFileName;
      string[] returnStr;
      string thisTaskStr = string.Empty;
      if (File.Exists(path))
      {
        defTaskFlowConfig.Load(path);
        foreach (XmlNode colForTask in defTaskFlowConfig.GetElementsByTagName("ColForTask"))
        {
          // The loop does not stop at a match, so when several elements name the same task the
          // last one wins.
          if (colForTask.Attributes["task"].Value == taskName)
          {
            thisTaskStr = colForTask.Attributes["cols"].Value;
          }
        }
      }
      // With no file or no match, the empty string splits into one empty name, which matches no
      // property in DefaultColumnsFor.
      returnStr = thisTaskStr.Split(';');
      return returnStr;
    }

    /// <summary>
    /// Returns the object's stored default columns followed by the task's columns, each filtered to
    /// properties the definition has. Example: stored "a;b" and task "b;c" give a, b, c with no
    /// duplicate.
    /// </summary>
    public static BOPropertyDefList DefaultColumnsFor(string bo, string task = null)
    {
      bool useTaskCols = true;
      // A null or empty task name turns task columns off, so only the per-object list is used.
      if (task == null)
        useTaskCols = false;
      if (task == string.Empty)
      {
        useTaskCols = false;
      }
      string[] colnames = GetDefaultColsForObject(bo);
      string[] taskColNames = null;
      if (useTaskCols)
      {
        taskColNames = GetDefaultColsForTask(task);
      }

      // With nothing configured, an empty list is returned before any dictionary lookup, so an
      // unknown object name only throws when columns exist for it.
      if (colnames == null && taskColNames == null)
      {
        return new BOPropertyDefList();
      }

      BOPropertyDefList ret = new BOPropertyDefList();

      BODef entity = BODictionary.GetEntityDef(bo);
      if (entity == null)
      {
        entity = BODictionary.GetRelationDef(bo);
      }
      if (entity == null)
      {
        throw new SettingsException("Object is neither an entity nor a relation: {" + bo + "}");
      }


      if (colnames != null)
      {
        foreach (string name in colnames)
        {
          if (entity.Properties.ContainsKey(name))
          {
            ret.Add(name, entity.Properties[name]);
          }
        }
      }
      if (useTaskCols)
      {
        foreach (string name in taskColNames)
        {
          // Skipping names already added keeps the object list's order and avoids adding the same
          // key twice.
          if (!ret.ContainsKey(name))
          {
            if (entity.Properties.ContainsKey(name))
            {
              ret.Add(name, entity.Properties[name]);
            }
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Resolves the stored KPI list into property definitions, keeping "-" entries as separators
    /// with a null definition.
    /// </summary>
    public static BOPropertyDefList GetKPIColumnsFor(string bo)
    {
      string[] colnames = GetColumnsForObject("KPIColumns", bo, "KPI");
      if (colnames == null)
      {
        return new BOPropertyDefList();
      }
      BOPropertyDefList ret = new BOPropertyDefList();

      BODef entity = BODictionary.GetEntityDef(bo);
      if (entity == null)
      {
        entity = BODictionary.GetRelationDef(bo);
      }
      if (entity == null)
      {
        throw new SettingsException("Object is neither an entity nor a relation: {" + bo + "}");
      }

      // Counter that makes each separator key unique: three separators become "-0", "-1" and "-2".
      int i = 0;
      foreach (string name in colnames)
      {
        if (name == "-")
        {
          //Separator: we need to create distinct keys for separators
          //Keys have to match names in BODef
          string separator = string.Format("-{0}", i++);
          ret.Add(separator, null);
          continue;
        }

        // Text after the first '|' is an option, not part of the property name: "weight|abs" is
        // looked up as "weight".
        string propname = name.Contains("|") ? name.Substring(0, name.IndexOf('|')) : name;
        if (entity.Properties.ContainsKey(propname))
        {
          ret.Add(propname, entity.Properties[propname]);
        }
      }

      return ret;
    }

    /// <summary>
    /// Retrieve list of KPI column names, checking if there's an options parameter
    /// and cleaning it up accordingly.
    /// </summary>
    /// <param name="bo">Name of the object definition</param>
    /// <returns></returns>
    public static IEnumerable<string> GetKPINamesFor(string bo)
    {
      // Returns the raw entries, including "-" separators and any '|' option suffix, unlike
      // GetKPIColumnsFor.
      string[] colnames = GetColumnsForObject("KPIColumns", bo, "KPI");
      if (colnames == null)
      {
        yield break;
      }
      foreach (string name in colnames)
      {
        yield return name;
      }
      yield break;
    }

    /// <summary>
    /// Returns the text after the first '|' of the first KPI entry that starts with boprop and has
    /// an option: for "weight|abs" and boprop "weight" it returns "abs". Returns null if none
    /// matches.
    /// </summary>
    public static string GETKPIOptionsFor(string bo, string boprop)
    {
      string option = null;
      foreach (string str in GetKPINamesFor(bo))
      {
        if (str.StartsWith(boprop) && str.Contains("|"))
        {
          int a = str.IndexOf('|');
          option = str.Substring(a + 1);
          break;
        }
      }
      return option;
    }

    /// <summary>
    /// Same resolution as the object part of DefaultColumnsFor, but from the CustomColumns section,
    /// so names the definition lacks are dropped.
    /// </summary>
    public static BOPropertyDefList CustomColumnsFor(string bo)
    {
      string[] colnames = GetCustomColsForObject(bo);
      if (colnames == null)
      {
        return new BOPropertyDefList();
      }
      BOPropertyDefList ret = new BOPropertyDefList();

      BODef entity = BODictionary.GetEntityDef(bo);
      if (entity == null)
      {
        entity = BODictionary.GetRelationDef(bo);
      }

      if (entity == null)
      {
        throw new SettingsException("Object is neither an entity nor a relation: {" + bo + "}");
      }

      foreach (string name in colnames)
      {
        if (entity.Properties.ContainsKey(name))
        {
          ret.Add(name, entity.Properties[name]);
        }
      }

      return ret;
    }

    /// <summary>
    /// Stores only the property names, in array order; a null element would throw at prop.Name.
    /// </summary>
    public static void SetDefaultColumnsFor(BODef bo, BOPropertyDef[] props)
    {
      string[] propnames = new string[props.Length];
      int i = 0;
      foreach (BOPropertyDef prop in props)
      {
        propnames[i] = prop.Name;
        i++;
      }
      SetDefaultColsForObject("ColumnSettings", bo.Name, "DfltCols", propnames);
    }

    public static void SetCustomColumnsFor(BODef bo, BOPropertyDef[] props)
    {
      string[] propnames = new string[props.Length];
      int i = 0;
      foreach (BOPropertyDef prop in props)
      {
        propnames[i] = prop.Name;
        i++;
      }
      SetDefaultColsForObject("CustomColumns", bo.Name, "CustCols", propnames);
    }

    /// <summary>
    /// Null entries are stored as "-", which GetKPIColumnsFor reads back as separators with null
    /// definitions, so separators round-trip.
    /// </summary>
    public static void SetIndicatorColumnsFor(BODef bo, BOPropertyDef[] props)
    {
      string[] propnames = new string[props.Length];
      int i = 0;
      foreach (BOPropertyDef prop in props)
      {
        if (prop != null)
        {
          propnames[i] = prop.Name;
        }
        else
        {
          propnames[i] = "-";
        }
        i++;
      }
      SetDefaultColsForObject("KPIColumns", bo.Name, "KPI", propnames);
    }

    /// <summary>
    /// Shared writer for all three column sections. The names are joined with ';' under
    /// section.objName+postfix, the same key GetColumnsForObject reads; an empty array stores an
    /// empty string, which reads back as null.
    /// </summary>
    private static void SetDefaultColsForObject(string section, string objName, string postfix, string[] colNames)
    {
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < colNames.Length; i++)
      {
        if (i > 0)
        {
          sb.Append(";");
        }
        sb.Append(colNames[i]);
      }
      string key = string.Concat(objName, postfix);

      _settings.SetValue(section + "." + key, sb.ToString());
    }
    #endregion

    /// <summary>
    /// Exactly two colors stored as HTML color strings; the default holds two hex values.
    /// </summary>
    public static Color[] QuickFindColors
    {
      get
      {
        string colstr = _settings.GetValueOrDefault(COLORS_QUICKFIND, COLORS_QUICKFIND_DFLT);
        // Indexes 0 and 1 are read without a length check, so a stored value with fewer than two
        // parts throws.
        string[] colarr = colstr.Split(';');
        return new Color[] { 
          ColorTranslator.FromHtml(colarr[0]), 
          ColorTranslator.FromHtml(colarr[1])};
      }
      set
      {
        // Only the first two elements of the assigned array are stored.
        string colstr = string.Format("{0};{1}", ColorTranslator.ToHtml(value[0]), ColorTranslator.ToHtml(value[1]));
        _settings.SetValue(COLORS_QUICKFIND, colstr);
      }
    }

    /// <summary>
    /// Fixed bound of -2,000,000,000, not read from settings and not changeable.
    /// </summary>
    public static decimal DefaultMinValue
    {
      get { return new decimal(-2000000000); }
    }

    public static decimal DefaultMaxValue
    {
      get { return new decimal(2000000000); }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Replaces any earlier instance; its ValueChanged handler is attached to the new instance so
    /// the static event keeps forwarding changes. A backup taken before is kept.
    /// </summary>
    public static void Load(string fileName)
    {
      _settings = new Settings();
      _settings.Load(fileName, false);
      _settings.ValueChanged += new EventHandler<SettingsEventArgs>(OnValueChanged);
    }

    /// <summary>
    /// Loads from a data store
    /// </summary>
    /// <param name="uri"></param>
    public static void Load(Uri uri)
    {
      _settings = new Settings();
      _settings.Load(uri);
      _settings.ValueChanged += new EventHandler<SettingsEventArgs>(OnValueChanged);
    }

    /// <summary>
    /// Does nothing if no settings have been loaded.
    /// </summary>
    public static void Save()
    {
      if (_settings != null)
      {
        _settings.Save(true);
      }
    }

    /// <summary>
    /// Save under another file name, keeping a backup copy
    /// </summary>
    /// <param name="fileName"></param>
    public static void SaveAs(string fileName)
    {
      if (_settings != null)
      {
        _settings.SaveAs(fileName, true);
      }
    }

    /// <summary>
    /// Same as the one-argument overload, but the caller chooses whether a backup copy is kept.
    /// </summary>
    public static void SaveAs(string fileName, bool backupCopy)
    {
      if (_settings != null)
      {
        _settings.SaveAs(fileName, backupCopy);
      }
    }

    /// <summary>
    /// Set up default values & save them in designated file
    /// </summary>
    /// <param name="fileName">FileName to the defaults</param>
    public static void SetDefaults(string fileName = null)
    {
      // Resets the loaded instance, so Load must have run first; the defaults stay in memory
      // unless a file name is given.
      BuildDefaultValues();

      if (fileName != null)
      {
        SaveAs(fileName);
      }
    }

    /// <summary>
    /// Clears the document and writes the listed keys with their defaults. Keys left out here, such
    /// as the notification and alert popup settings, keep reading their getter defaults until set.
    /// </summary>
    private static void BuildDefaultValues()
    {
      _settings.CreateEmptyDocument();

      // Write default values

      _settings.SetValue(GEN_AUTOUPDATE, GEN_AUTOUPDATE_DFLT);
      _settings.SetValue(GEN_DECIMALS, GEN_DECIMALS_DFLT);
      _settings.SetValue(GEN_EXPORT_SHELLEXECUTE, GEN_EXPORT_SHELLEXECUTE_DFLT);
      _settings.SetValue(GEN_LASTLOGIN, GEN_LASTLOGIN_DFLT);
      _settings.SetValue(GEN_LASTPATCH, GEN_LASTPATCH_DFLT);
      _settings.SetValue(GEN_LGCODE, GEN_LGCODE_DFLT);
      _settings.SetValue(GEN_SHOWBASKET, GEN_SHOWBASKET_DFLT);
      _settings.SetValue(GEN_SHOWDETAILS, GEN_SHOWDETAILS_DFLT);
      _settings.SetValue(GEN_SHOWEXCEPTIONS, GEN_SHOWEXCEPTIONS_DFLT);
      _settings.SetValue(GEN_SHOWINTRO, GEN_SHOWINTRO_DFLT);
      _settings.SetValue(GEN_SHOWTASKPANE, GEN_SHOWTASKPANE_DFLT);
      _settings.SetValue(GEN_USE_EXTBROWSER, GEN_USE_EXTBROWSER_DFLT);
      _settings.SetValue(GEN_WARNBEFOREXIT, GEN_WARNBEFOREXIT_DFLT);
      _settings.SetValue(GEN_XPSEARCH, GEN_XPSEARCH_DFLT);

      _settings.SetValue(COLORS_GRADIENT, COLORS_GRADIENT_DFLT);
      _settings.SetValue(COLORS_AUTOPALETTE, COLORS_AUTOPALETTE_DFLT);
      _settings.SetValue(COLORS_COLORLABELS, COLORS_COLORLABELS_DFLT);
      _settings.SetValue(COLORS_PALETTE, COLORS_PALETTE_DFLT);
      _settings.SetValue(COLORS_QUICKFIND, COLORS_QUICKFIND_DFLT);

      _settings.SetValue(HGR_EDGEVALS, HGR_EDGEVALS_DFLT);
      _settings.SetValue(HGRAPH_AGGCOLS, HGRAPH_AGGCOLS_DFLT);

      _settings.SetValue(WIN_POSITION, WIN_POSITION_DFLT);
      _settings.SetValue(WIN_REMEMBERPOS, WIN_REMEMBERPOS_DFLT);

      _settings.SetValue(EXP_TEMPLATEFILE, EXP_TEMPLATEFILE_DFLT);
    }

    /// <summary>
    /// Re-raises the instance's event through the static ValueChanged, passing the original sender
    /// and arguments.
    /// </summary>
    private static void OnValueChanged(object  sender, SettingsEventArgs e) 
    { 
      if (ValueChanged != null) 
        ValueChanged(sender, e); 
    }

    public static event EventHandler<SettingsEventArgs> ValueChanged;

    public static string PropertyTemplatesFileName
    {
      get { return _settings.GetValueOrDefault(EXP_TEMPLATEFILE, EXP_TEMPLATEFILE_DFLT); }
      set { _settings.SetValue(EXP_TEMPLATEFILE, value); }
    }


    public static bool ShowCompanyNamesByDefault
    {
      get { return _settings.GetValueOrDefault(AFFINITY_SHOWCPYNAMES, AFFINITY_SHOWCPYNAMES_DFLT); }
      set { _settings.SetValue(AFFINITY_SHOWCPYNAMES, value); }
    }

    /// <summary>
    /// Force settings content from settings data
    /// </summary>
    /// <param name="sd"></param>
    public static void ForceSettingsData(SettingsData sd, bool save = false)
    {
      // _settings is passed by reference so the converter can replace the held instance as well as
      // change it.
      SettingsConverter.ApplySettingsData(ref _settings, sd);
      if (save)
      {
        Save();
      }
    }

    /// <summary>
    /// Settings data holding these settings, and the entries of sd (the server's copy, may be null) that they don't hold
    /// </summary>
    /// <param name="sd"></param>
    public static SettingsData ToSettingsData(SettingsData sd)
    {
      // Local values come first; an entry from sd is added only for keys these settings lack, so
      // local values win on conflicts.
      SettingsData data = SettingsConverter.FromSettings(_settings);
      if (sd != null)
        foreach (string key in sd.Keys)
          if (!data.HasKey(key))
            data.Add(key, sd[key].TypeName, sd[key].Value);
      return data;
    }
    #endregion
  }
}
