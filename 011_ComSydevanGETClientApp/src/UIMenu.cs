#region Using directives

using System;
using System.Text;

#endregion

namespace Com.Sydevan.GET.ClientApp
{
  /// <summary>
  /// One search menu entry. It is static when it holds a filter, dynamic when it holds a BO name,
  /// and neither when built from a mode only.
  /// </summary>
  public sealed class UIMenu
  {
    private SearchMenuMode mode;
    private UIFormFilter filter;
    private string boname;
    private string templatefile;

    /// <summary>
    /// Construction of a menu which point to a static filter.
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="filter"></param>
    public UIMenu(SearchMenuMode mode, UIFormFilter filter)
    {
      // A static entry needs a filter, since IsStatic depends only on the filter being non-null.
      if (filter == null)
        throw new ArgumentNullException("filter");

      this.mode = mode;
      this.filter = filter;
      this.boname = null;
      this.templatefile = null;
    }
    /// <summary>
    /// Construction of a menu which point to a dynamic filter.
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="boname"></param>
    /// <param name="templatefile"></param>
    public UIMenu(SearchMenuMode mode, string boname, string templatefile)
    {
      // A dynamic entry needs a BO name, since IsDynamic depends only on it. The template file may
      // be null.
      if (boname == null)
        throw new ArgumentNullException("boname");

      this.mode = mode;
      this.filter = null;
      this.boname = boname;
      this.templatefile = templatefile;
    }

    /// <summary>
    /// Construction of a search menu of given mode
    /// </summary>
    /// <param name="mode"></param>
    public UIMenu(SearchMenuMode mode)
    {
      // An entry built from a mode alone is neither static nor dynamic.
      this.mode = mode;
      this.filter = null;
      this.boname = null;
      this.templatefile = null;
    }
        
    #region Properties

    /// <summary>
    /// Gets the BO Name for a dynamic search menu.
    /// </summary>
    public string BOName
    {
      get { return boname; }
    }

    /// <summary>
    /// Gets the SearchMenuMode for this menu.
    /// </summary>
    public SearchMenuMode Mode
    {
      get { return mode; }
    }

    /// <summary>
    /// Gets the UIFormFilter object in case this menu points to a static filter.
    /// </summary>
    public UIFormFilter Filter
    {
      get { return filter; }
    }
    
    /// <summary>
    /// Gets the template file for the dynamic search menu.
    /// </summary>
    public string TemplateFile
    {
      get { return templatefile; }
    }

    #endregion

    #region Others

    public override string ToString()
    {
      StringBuilder buf = new StringBuilder("UIMenu(");
      buf.Append(mode);
      if (filter != null)
      {
        buf.Append(";Filter=");
        buf.Append(filter.Name);
      }
      if (boname != null)
      {
        buf.Append(";BO=");
        buf.Append(boname);
      }
      if (templatefile != null)
      {
        buf.Append(";Template=");
        buf.Append(templatefile);
      }
      buf.Append(")");
      return buf.ToString();
    }

    /// <summary>
    /// Gets true if this menu point to an advanced filter
    /// </summary>
    /// <value>true if this menu point to an advanced filter</value>
    public bool IsAdvanced
    {
      // Mode is tested as flags, so one entry can be both advanced and standard, or neither.
      get { return (mode & SearchMenuMode.Advanced) > 0; }
    }

    /// <summary>
    /// Gets true if this menu point to a standard filter
    /// </summary>
    /// <value>true if this menu point to a standard filter</value>
    public bool IsStandard
    {
      get { return (mode & SearchMenuMode.Standard) > 0; }
    }

    /// <summary>
    /// Gets true if this menu point to a static search
    /// </summary>
    /// <value>true if this menu point to a static search</value>
    public bool IsStatic
    {
      // The constructors set either filter or BO name, never both, so IsStatic and IsDynamic are
      // never true together.
      get { return filter != null; }
    }

    /// <summary>
    /// Gets true if this menu point to a dynamic search
    /// </summary>
    /// <value>true if this menu point to a dynamic search</value>
    public bool IsDynamic
    {
      get { return boname != null; }
    }

    #endregion
  }
}
