/*
 * Shows a nullable boolean as a drop-down list of three items, Any, True and False, holding the
 * values null, true and false. State reads the value of the selected item and sets the selection
 * by searching the items for an equal value.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.ConfigurationLayer;
using GODEF = Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Controls
{
  internal sealed class TriStateControl : ComboBox
  {
    #region Constructor / Destructor

    public TriStateControl()
    {
      base.DropDownStyle = ComboBoxStyle.DropDownList;
      // Item order fixes the indices, so index 0 is the null choice that the constructor selects.
      Items.Add(new ComboBoxElement("m_Any", null));
      Items.Add(new ComboBoxElement("m_True", true));
      Items.Add(new ComboBoxElement("m_False", false));
      this.SelectedIndex = 0;
    }

    #endregion

    #region Helpers

    private string _T(string s) { return TranslationDictionary.TranslateKey(s); }

    #endregion

    #region Properties

    public bool? State
    {
      get
      {
        ComboBoxElement i = this.SelectedItem as ComboBoxElement;
        if (i != null) return i.Value as bool?;
        return null;
      }
      set
      {
        SelectItem(value);
      }
    }
    #endregion

    #region Var States

    /// <summary>
    /// With the three items added in the constructor, each bool? value matches exactly one item; if
    /// nothing matches, the current selection is left unchanged.
    /// </summary>
    private void SelectItem(bool? value)
    {
      int found = -1;
      foreach (ComboBoxElement item in Items)
        if (((bool?)item.Value) == value)
          found = Items.IndexOf(item);
      if (found != -1)
        this.SelectedIndex = found;
    }

    #endregion

    #region Properties Overloading

    /// <summary>
    /// The read-only new declaration hides the inherited setter, and Browsable(false) keeps it out
    /// of the property grid, so the DropDownList style set in the constructor stays.
    /// </summary>
    [Browsable(false)]
    new ComboBoxStyle DropDownStyle { get { return base.DropDownStyle; } }
    #endregion
  }
}
