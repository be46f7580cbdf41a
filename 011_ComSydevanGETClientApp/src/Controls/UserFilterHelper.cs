using System;
using System.Collections.Generic;

using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using DESC = Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;

namespace Com.Sydevan.GET.ClientApp.Controls
{
  /// <summary>
  /// Helper pour appliquer des filtres utilisateurs sur des pages de recherche / filtre
  /// </summary>
  public static class UserFilterHelper
  {
    /// <summary>
    /// Ajoute les présélections d'un utilisateur dans la drop down liste des filtres préformatés
    /// </summary>
    /// <param name="noPresent">"Pas de pré-sélection</param>
    /// <param name="ddPresets"></param>
    /// <param name="handler"></param>
    /// <param name="presets"></param>
    public static void AddPresets(string noPresent, RadDropDownList ddPresets, PositionChangedEventHandler handler, IEnumerable<UserFilter> presets, UserFilter focused = null)
    {
      // The handler is detached while the list is rebuilt so clearing and reselecting do not fire
      // it; it is reattached at the end even if nothing changed.
      ddPresets.BeginUpdate();
      ddPresets.SelectedIndexChanged -= handler;

      ddPresets.Items.Clear();
      // Index 0 is always the "no preset" entry with a null value, the fallback selection.
      ddPresets.Items.Add(new RadListDataItem(noPresent, null));

      RadListDataItem a;
      RadListDataItem toselect = null;

      foreach (UserFilter f in presets)
      {
        a = new RadListDataItem(f.Name, f);
        // Matched by reference, so a focused filter that is an equal but different instance is not
        // selected.
        if (f == focused) toselect = a;
        ddPresets.Items.Add(a);
      }

      if (toselect != null)
      {
        ddPresets.SelectedIndex = ddPresets.Items.IndexOf(toselect);
      }
      else
        ddPresets.SelectedIndex = 0;

      ddPresets.EndUpdate();
      // Enabled here, whereas ClearPresets disables the list.
      ddPresets.Enabled = true;
      ddPresets.SelectedIndexChanged += handler;
    }

    /// <summary>
    /// Efface la drop down des filtres préformatés
    /// </summary>
    /// <param name="noPresent">"Pas de pré-sélection</param>
    /// <param name="ddPresets"></param>
    /// <param name="handler"></param>
    public static void ClearPresets(string noPresent, RadDropDownList ddPresets, PositionChangedEventHandler handler)
    {
      ddPresets.BeginUpdate();
      ddPresets.SelectedIndexChanged -= handler;

      ddPresets.Items.Clear();
      ddPresets.Items.Add(new RadListDataItem(noPresent, null));
      ddPresets.SelectedIndex = 0;

      ddPresets.EndUpdate();
      ddPresets.Enabled = false;
      ddPresets.SelectedIndexChanged += handler;
    }

    #region Apply Presets on controls

    /// <summary>
    /// Parcour _récursif_ du noeud pour appel de la méthode de remplissage des contrôles
    /// </summary>
    /// <param name="node"></param>
    /// <param name="locateControl"></param>
    /// <param name="applyToControl"></param>
    public static void ApplyUserPreset(BOFilterNode node, LocateControlDelegate locateControl, ApplyOnControlDelegate applyToControl)
    {
      // Atomic nodes are leaves; anything else is treated as a boolean node and its children are
      // visited depth-first.
      if (node is BOAtomicFilterNode)
      {
        UserFilterHelper.Apply(node as BOAtomicFilterNode, locateControl, null, applyToControl);
        return;
      }

      // A node that is neither atomic nor boolean, or a null node, makes this cast yield null and
      // the loop throw; the overload below returns on null.
      foreach (BOFilterNode n in (node as BOBooleanFilterNode).Nodes)
        UserFilterHelper.ApplyUserPreset(n, locateControl, applyToControl);
    }

    /// <summary>
    /// Parcour _récursif_ du noeud pour appel de la méthode de remplissage des contrôles
    /// </summary>
    /// <param name="node"></param>
    /// <param name="locateControl"></param>
    /// <param name="applyToControl"></param>
    public static void ApplyUserPreset(BOFilterNode node, LocateControlDelegate locateControl, LocateControlDelegate locateOperator, ApplyOnControlDelegate applyToControl)
    {
      if (node == null) return;
      if (node is BOAtomicFilterNode)
      {
        UserFilterHelper.Apply(node as BOAtomicFilterNode, locateControl, locateOperator, applyToControl);
        return;
      }

      foreach (BOFilterNode n in (node as BOBooleanFilterNode).Nodes)
        UserFilterHelper.ApplyUserPreset(n, locateControl, locateOperator, applyToControl);
    }

    /// <summary>
    /// Applique sur un contrôle un noeud de filtre _atomique_
    /// </summary>
    /// <param name="fnode"></param>
    /// <param name="locateControl"></param>
    /// <param name="applyToControl"></param>
    public static bool Apply(BOAtomicFilterNode fnode, LocateControlDelegate locateControl, LocateControlDelegate locateOperator, ApplyOnControlDelegate applyToControl)
    {
      // Located before the operator so the operator combo is set even when no value control is
      // found.
      System.Windows.Forms.Control c = locateControl(fnode.Property);

      if (locateOperator != null)
      {
        System.Windows.Forms.ComboBox op = locateOperator(fnode.Property) as System.Windows.Forms.ComboBox;

        if (op != null)
        {
          foreach (Com.BelroNex.Elements.ComboBoxElement el in op.Items)
          {
            // Every item in the operator combo is expected to hold an AtomicOperatorEnum value;
            // the first match is selected.
            if ((AtomicOperatorEnum)el.Value == fnode.Operator)
            {
              op.SelectedItem = el;
              break;
            }
          }
        }
      }

      // Returns false when the form has no control for this property, so callers can tell the
      // preset was only partly applied.
      if (c != null)
      {
        applyToControl(c, fnode);
        return true;
      }
      return false;
    }
    #endregion

    #region Helper delegate types
    public delegate void ApplyOnControlDelegate(System.Windows.Forms.Control c, BOAtomicFilterNode node);
    public delegate System.Windows.Forms.Control LocateControlDelegate(BOPropertyDef pdef);
    #endregion
  }
}
