/*
 * A spin box fixed to whole steps from 0 to 20 whose background colour follows its value in three
 * bands. Value changes pass through OnValueChanged into UpdateBackColor, and the constructor calls
 * it directly for the starting value. NormalizedValue converts between the 0–20 scale and a 0–1
 * fraction. The inherited range and step properties are shadowed by private read-only copies that
 * the designer does not show.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.Controls
{
	sealed internal class RatingUpDown : NumericUpDown
	{
		#region Colors for rating
		public static Color DfltLowerColor = Color.FromArgb(255, 255, 220, 220);
		public static Color DfltMidrangeColor = Color.FromArgb(255, 255, 255, 220);
		public static Color DfltHigherColor = Color.FromArgb(255, 220, 255, 220);

		#endregion

		#region Konstruktion (#Ctvs)
		public RatingUpDown()
		{
			base.Maximum = 20;
			base.Minimum = 0;
			base.Increment = 1;
			Value = 0;

			TextAlign = HorizontalAlignment.Center;

			// Value is already 0 by default, so the assignment above need not raise a change; this
			// call sets the first colour.
			UpdateBackColor();
		}
		
		public RatingUpDown(IContainer container):
			this()
		{
			// Registering with the container lets the container dispose this control along with
			// itself.
			container.Add(this);
		}
		#endregion

		#region Event handling (###Evnt)
		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged (e);
			UpdateBackColor();
		}

		#endregion

		#region Methods (##Meth)
		private void UpdateBackColor()
		{
			// Below 10 is low, 10 up to but not including 16 is midrange, and 16 and above is
			// high. For example, 12 gives the midrange colour and 16 gives the high colour.
			if (Value < 10)
			{
				BackColor = DfltLowerColor;
			}
			else if (Value >= 10 && Value < 16)
			{
				BackColor = DfltMidrangeColor;
			}
			else
			{
				BackColor = DfltHigherColor;
			}
		}
		#endregion

		#region Properties (#Prop)
		[Category("Appearance")]
		[Description("Gets or sets the normalized value for the rating (between 0 and 1)")]
		public float NormalizedValue
		{
			// For example, a value of 15 gives 0.75.
			get{ return ((float)Value)/20f; }
			set
			{
				// For example, 0.33 becomes 6.6 and rounds to 7. Decimal Math.Round uses banker's
				// rounding, so 0.125 becomes 2.5 and then 2. Inputs outside 0–1 give a value
				// outside 0–20, which NumericUpDown rejects.
				Value = Math.Round((decimal)(value*20));
			}
		}

		[Browsable(false)]
		new private decimal Maximum
		{
			get{ return base.Maximum; }
		}

		[Browsable(false)]
		new private decimal Minimum
		{
			get{ return base.Minimum; }
		}

		[Browsable(false)]
		new private decimal Increment
		{
			get{ return base.Increment; }
		}
		#endregion
	}
}
