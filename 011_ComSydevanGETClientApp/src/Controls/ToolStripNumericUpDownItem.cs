using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
  public sealed class ToolStripNumericUpDownItem : ToolStripControlHost
  {
    #region Constructor

    /// <summary>
    /// The hosted NumericUpDownPanel is created once here, so every property below reaches it
    /// through Control and relies on it staying that type.
    /// </summary>
    public ToolStripNumericUpDownItem() : base(new NumericUpDownPanel())
    {
      // Tooltips come only from ToolTipText, which also forwards the text to the inner panel.
      AutoToolTip = false;
    }

    #endregion

    #region Control eventing

    /// <summary>
    /// The host calls this when the control is attached, so the panel's ValueChanged is forwarded
    /// for as long as it is hosted.
    /// </summary>
    protected override void OnSubscribeControlEvents(Control control)
    {
      // Call the base so the base events are connected.
      base.OnSubscribeControlEvents(control);

      // Cast the control to a NumericUpDownPanel control.
      NumericUpDownPanel picker = control as NumericUpDownPanel;

      // Add the event.
      picker.ValueChanged += new EventHandler(OnValueChanged);
    }

    /// <summary>
    /// Must remove the same handler subscribed above, otherwise the panel keeps a reference to this
    /// item after being detached.
    /// </summary>
    protected override void OnUnsubscribeControlEvents(Control control)
    {
      // Call the base method so the basic events are unsubscribed.
      base.OnUnsubscribeControlEvents(control);

      // Cast the control to a NumericUpDownPanel control.
      NumericUpDownPanel picker = control as NumericUpDownPanel;

      // Remove the event.
      picker.ValueChanged -= new EventHandler(OnValueChanged);
    }

    #endregion

    #region Events Handling

    /// <summary>
    /// Subscribers are kept in a private delegate so the event is raised with this item as sender
    /// rather than the inner panel.
    /// </summary>
    private EventHandler valueChangedHandler = null;
    public event EventHandler ValueChanged
    {
      add { valueChangedHandler += value; }
      remove { valueChangedHandler -= value; }
    }

    // Raise the ValueChanged event from the ToolStripNumericUpDownItem control.
    private void OnValueChanged(object sender, EventArgs e)
    {
      // With no subscribers the panel's change is silently dropped.
      if (valueChangedHandler != null)
        valueChangedHandler(this, new EventArgs());
    }

    #endregion

    #region Properties

    // Expose the Value property.
    public decimal Value
    {
      get
      {
        // Cast the control to a NumericUpDownPanel control.
        return (Control as NumericUpDownPanel).Value;
      }
      set
      {
        // Cast the control to a NumericUpDownPanel control.
        (Control as NumericUpDownPanel).Value = value;
      }
    }

    public decimal Maximum
    {
      get
      {
        // Cast the control to a NumericUpDownPanel control.
        return (Control as NumericUpDownPanel).Maximum;
      }
      set
      {
        // Cast the control to a NumericUpDownPanel control.
        (Control as NumericUpDownPanel).Maximum = value;
      }
    }

    public decimal Minimum
    {
      get
      {
        // Cast the control to a NumericUpDownPanel control.
        return (Control as NumericUpDownPanel).Minimum;
      }
      set
      {
        // Cast the control to a NumericUpDownPanel control.
        (Control as NumericUpDownPanel).Minimum = value;
      }
    }

    public decimal Increment
    {
      get
      {
        // Cast the control to a NumericUpDownPanel control.
        return (Control as NumericUpDownPanel).Increment;
      }
      set
      {
        // Cast the control to a NumericUpDownPanel control.
        (Control as NumericUpDownPanel).Increment = value;
      }
    }

    public int DecimalPlaces
    {
      get
      {
        // Cast the control to a NumericUpDownPanel control.
        return (Control as NumericUpDownPanel).DecimalPlaces;
      }
      set
      {
        // Cast the control to a NumericUpDownPanel control.
        (Control as NumericUpDownPanel).DecimalPlaces = value;
      }
    }

    /// <summary>
    /// This hides the host's Text rather than overriding it, so code holding a ToolStripItem
    /// reference reads the base Text, not the panel's.
    /// </summary>
    public string Text
    {
      get
      {
        // Cast the control to a NumericUpDownPanel control.
        return (Control as NumericUpDownPanel).Text;
      }
      set
      {
        // Cast the control to a NumericUpDownPanel control.
        (Control as NumericUpDownPanel).Text = value;
      }
    }

    /// <summary>
    /// Also hides the base member; only calls through this type update the panel's tooltip.
    /// </summary>
    public string ToolTipText
    {
      get
      {
        return base.ToolTipText;
      }
      set
      {
        base.ToolTipText = value;
        (Control as NumericUpDownPanel).SetTooltipText(value);
      }
    }
    #endregion
  }
}
