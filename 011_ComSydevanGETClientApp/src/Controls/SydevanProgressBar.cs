/*
 * Draws a horizontal progress bar for a float value inside a float range. Its filled part is
 * coloured by blending start, middle and end colours according to how far the value sits in the
 * range. The range setters, both SetRange overloads and Value reject a minimum that is not
 * strictly below the maximum. Each change invalidates the control, so OnPaint redraws it. Setting
 * Value also raises ValueChanged, whose handler list is updated with a compare-and-swap loop.
 * Background painting is suppressed, and the window gets an extra extended style bit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.Controls
{
	public sealed class SydevanProgressBar : Control
	{
		#region Delegates
		public delegate void ValueChangedHandler(object sender, ValueChangedEventArgs e);
		#endregion

		#region Events
		/// <summary>
		/// Backing delegate for ValueChanged; the Value setter reads it directly to raise the
		/// event.
		/// </summary>
		private ValueChangedHandler vm;

		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Fires when the current value of the control changed")]
		public event ValueChangedHandler ValueChanged
		{
			add
			{
				// Combines a snapshot with the new handler and stores the result only if vm still
				// equals that snapshot. Otherwise it retries with whatever another thread stored,
				// so concurrent subscriptions are not lost.
				ValueChangedHandler current = vm;
				ValueChangedHandler vmm;
				do
				{
					vmm = current;
					ValueChangedHandler nv = (ValueChangedHandler) Delegate.Combine(vmm, value);
					current = System.Threading.Interlocked.CompareExchange
						(ref vm, nv, vmm);
				}
				while((object)vmm != (object)current);
			}
			remove
			{
				// Same retry loop as add, using Delegate.Remove; removing a handler that is not
				// subscribed leaves the list unchanged.
				ValueChangedHandler current = vm;
				ValueChangedHandler vmm;
				do
				{
					vmm = current;
					ValueChangedHandler nv = (ValueChangedHandler) Delegate.Remove(vmm, value);
					current = System.Threading.Interlocked.CompareExchange
						(ref vm, nv, vmm);
				}
				while((object)vmm != (object)current);
			}
		}
		#endregion

		#region Members

		private float _minVal;
		/// <summary>
		/// The constructor later overwrites this initial value with 100.
		/// </summary>
		private float _maxVal=1;
		private float _curPos;
		private float _oldPos;
		#endregion

		#region Display attributes

		private Color _colorFrom = System.Drawing.SystemColors.ButtonShadow;
		private Color _colorMid = System.Drawing.SystemColors.ButtonFace;
		private Color _colorTo = System.Drawing.SystemColors.ButtonHighlight;

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Color used when progress bar is at its minimum value")]
		public Color ForeStartColor
		{
			get{ return _colorFrom; }
			set
			{
				_colorFrom = value;
				Invalidate();
			}
		}

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Color used when progress bar is at its maximum value")]
		public Color ForeEndColor
		{
			get{ return _colorTo; }
			set
			{
				_colorTo= value;
				Invalidate();
			}
		}

		[System.ComponentModel.Description("Color used when the progress bar is at its midrange value")]
		[System.ComponentModel.Category("Appearance")]
		public Color ForeMidColor
		{
			get{ return _colorMid; }
			set
			{
				_colorMid= value;
				Invalidate();
			}
		}
			
		private bool _showValue = false;

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Shows or hides the value printed in the control")]
		public bool ShowValue
		{
			get{ return _showValue; }
			set{ _showValue = value; Invalidate(); }
		}

		/// <summary>
		/// Current foreground color, as computed from minimum [from], [mid], and maximum [to] colors.
		/// </summary>
		private Color CurrentColor
		{
			get
			{
				// When start and end colours match, that colour is used throughout and the middle
				// colour is ignored.
				if(_colorFrom == _colorTo)
				{
					return _colorFrom;
				}

				int r;
				int g;
				int b;
				int a;

				// The fraction of the range reached, from 0 to 1. The denominator cannot be zero
				// while minimum stays strictly below maximum.
				float pcnt = ((_curPos - _minVal)/(_maxVal - _minVal));
				// The lower half blends start toward middle and the upper half blends middle
				// toward end, each rescaled to 0–1. Example with range 0–100: at value 25, pcnt is
				// 0.25, doubled to 0.5; with start R 100 and middle R 200, r = 100 + 50 = 150. The
				// int casts truncate toward zero.
				if(pcnt <= 0.5f)
				{
					pcnt *= 2;

					r = _colorFrom.R + (int)(pcnt*(_colorMid.R - _colorFrom.R));
					g = _colorFrom.G + (int)(pcnt*(_colorMid.G - _colorFrom.G));
					b = _colorFrom.B + (int)(pcnt*(_colorMid.B - _colorFrom.B));
					a = _colorFrom.A + (int)(pcnt*(_colorMid.A - _colorFrom.A));
				}
				else
				{
					// For example, value 75 gives 0.75, which becomes (0.75 - 0.5) * 2 = 0.5
					// between middle and end.
					pcnt = (pcnt -0.5f)*2;

					r = _colorMid.R + (int)(pcnt*(_colorTo.R - _colorMid.R));
					g = _colorMid.G + (int)(pcnt*(_colorTo.G - _colorMid.G));
					b = _colorMid.B + (int)(pcnt*(_colorTo.B - _colorMid.B));
					a = _colorMid.A + (int)(pcnt*(_colorTo.A - _colorMid.A));
				}

				return Color.FromArgb(a, r, g, b);
			}
		}
		#endregion

		#region Properties
		[System.ComponentModel.Description("Minimum value for progress bar")]
		[System.ComponentModel.Category("Progression")]
		public float Minimum
		{
			get{ return _minVal; }
			set
			{
				// Must stay strictly below Maximum so the range never becomes zero or negative;
				// Value is raised to it when below.
				if(value >= _maxVal)
				{
					throw new ArgumentException("Minimum value is over maximum!");
				}
				_minVal = value;
				if(_curPos < _minVal) _curPos = _minVal;
				Invalidate();
			}
		}
		
		[System.ComponentModel.Description("Maximum value for progress bar")]
		[System.ComponentModel.Category("Progression")]
		public float Maximum
		{
			get{ return _maxVal; }
			set
			{
				// Must stay strictly above Minimum; Value is lowered to it when above.
				if(value <= _minVal)
				{
					throw new ArgumentException("Maximum value is under minimum!");
				}
				
				_maxVal = value;
				if(_curPos > _maxVal) _curPos = _maxVal;
				Invalidate();
			}
		}
	
		[System.ComponentModel.Description("Current value for progress bar")]
		[System.ComponentModel.Category("Progression")]	
		public float Value
		{
			get{ return _curPos; }
			set
			{
				// Rejects the value with a plain Exception, not ArgumentException, before anything
				// is stored or raised.
				if(value < _minVal || value > _maxVal)
				{
					throw new Exception("Value out of bounds");
				}
				_curPos = value;
				Invalidate();
				ValueChangedEventArgs e = new ValueChangedEventArgs();
				e.Value = value;

				// Handlers run synchronously on the setter's thread, even when the new value
				// equals the old one.
				if(vm != null) vm(this, e);
			}
		}

		/// <summary>
		/// Resets the value to the new minimum without raising ValueChanged.
		/// </summary>
		public void SetRange(float min, float max)
		{
			if(min >= max)
			{
				throw new ArgumentException("Minimum value must be strictly below maximum value");
			}
			else
			{
				_minVal = min;
				_curPos = min;
				_oldPos = min;

				_maxVal = max;

				Invalidate();
			}
		}

		/// <summary>
		/// Sets the range and the value together without raising ValueChanged. The current value
		/// must lie within min and max, inclusive.
		/// </summary>
		public void SetRange(float min, float max, float current)
		{
			if(min >= max)
			{
				throw new ArgumentException("Minimum value must be strictly below maximum value");
			}
			else
			{
				_minVal = min;
				_maxVal = max;

				if(current < _minVal || current > _maxVal)
				{
					throw new ArgumentException("Value must be between minimum and maximum");
				}
				else
				{
					_curPos = current;
					_oldPos = current;
				}

				Invalidate();
			}
		}

		#endregion

		#region Construction (Ctvs)
		public SydevanProgressBar()
		{
			
			// Allows a BackColor with alpha below 255, which the control would otherwise refuse.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			_minVal = 0;
			_maxVal = 100;
			_curPos = 0;
			_oldPos = 0;

		}
		#endregion

		#region Rendering
		protected override void OnPaint(PaintEventArgs pe)
		{
			float _range = Maximum - Minimum;
			System.Drawing.Rectangle rect = ClientRectangle;
			// For example, width 200, range 0–100 and value 25 give 200 * 0.25 - 1 = 49 pixels; at
			// the minimum the result is -1.
			float barWidth = rect.Width*((Value - Minimum)/_range) - 1;

			Graphics g = pe.Graphics;

			Brush empty = new SolidBrush(this.BackColor);
			Brush colored = new SolidBrush(CurrentColor);
			Brush textBrush = new SolidBrush(this.ForeColor);

			// The fills cover rows 1 to height-2 and columns up to width-2, so they do not
			// overwrite the border lines drawn on the last column and last row; row 0 is not
			// painted here.
			System.Drawing.Rectangle rr = new Rectangle(new Point(0, 1), new Size(ClientRectangle.Width - 1, ClientRectangle.Height -2));
			System.Drawing.Rectangle cr = new System.Drawing.Rectangle(new Point(0, 1), new Size((int) barWidth, ClientRectangle.Height -2));

			g.DrawLine(new System.Drawing.Pen(base.ForeColor), new System.Drawing.Point(ClientRectangle.Width -1,0),
				new System.Drawing.Point(ClientRectangle.Width -1, ClientRectangle.Height-1));
			g.DrawLine(new System.Drawing.Pen(base.ForeColor), new System.Drawing.Point(0,ClientRectangle.Height-1), new System.Drawing.Point(ClientRectangle.Width-1, ClientRectangle.Height-1));
			// The empty area is filled first so the coloured bar is drawn over its left part.
			g.FillRectangle(empty, rr);
			g.FillRectangle(colored, cr);

			if(_showValue)
			{
				// Uses the default float formatting of the current culture.
				string val = _curPos.ToString();
				RectangleF tr = new RectangleF(ClientRectangle.Location, ClientRectangle.Size);
				g.DrawString(val, Font, textBrush, tr);
			}


			// Sanitize
			empty.Dispose();
			colored.Dispose();
			textBrush.Dispose();
			g.Dispose();
		}

		protected override void OnResize(EventArgs e)
		{
			// Bar width is proportional to the client width, so any resize needs a full repaint.
			Invalidate();
		}
		#endregion

		#region Überschribene Eigenschaften
		//To remove flickering, don't really know why, but remove it
		protected override CreateParams CreateParams
		{
			get
			{
				// CreateParams is read when the window handle is created, so the added style only
				// affects handles created afterwards.
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 32;
				return cp;
			}
		}
		#endregion

		#region Transparency
		/// <summary>
		/// Removes the default paint background to keep the ParentBackgound color 
		/// 
		/// This method overrides the default paint
		/// </summary>
		/// <param name="pevent">PaintEventArgs</param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Don't allow the background to paint
		}
		#endregion

		#region Properties
		public string CompanyName
		{
			// Hides the inherited Control.CompanyName with a constant string.
			get{return "Sydevan S.A.";}
		}
		#endregion
	}

	#region Events arguments
	public class ValueChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The value just assigned through the Value setter, copied here before handlers run.
		/// </summary>
		public float Value;
	}
	#endregion
}
