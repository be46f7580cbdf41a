/*
 * Holds the drawing resources and text settings used when drawing nodes: brushes and pens are
 * handed out through internal accessors, while colors, fonts and text options are set publicly.
 * Brush- and pen-backed color properties create their GDI+ object on the first set and change that
 * same object's Color afterwards. Until a color is set, its getter reports a system color but the
 * matching internal accessor returns null.
 */
using System.Drawing;
using System.ComponentModel;
using Northwoods.Go;


namespace GoVisualLib.Classes
{
	/// <summary>
	/// Helper class for nodes: stores brush and pen resources, doesn't
	/// have a use outside of the GlyphAndLabelNode
	/// </summary>
	public class NodeTemplate
	{
		/// <summary>
		/// These stay null until the matching color setter runs, so BackBrush, AggBackBrush and
		/// HighlightBrush can return null.
		/// </summary>
		private SolidBrush nodeBgBrush, nodeHLBrush, aggBgBrush;

		private Pen borderPen, selectedBorderPen;

		private System.Drawing.Color nodeTextColor, nodeSubTextColor;

		private Font nodeTextFont, nodeSubTextFont;

		private Pen nodeLinePen, aggLinePen;

		private string aggTextFormat;

		private bool shadowed;

		private char bullet;

		private Color navigableColor;

		/// <summary>
		/// Each accessor returns the stored object itself, so callers share it and see later color
		/// changes.
		/// </summary>
		internal Pen BorderPen { get { return borderPen; } }
		internal Pen SelectedBorderPen { get { return selectedBorderPen; } }
		internal SolidBrush BackBrush { get { return nodeBgBrush; } }
		internal SolidBrush AggBackBrush { get { return aggBgBrush; } }
		internal Pen LinePen { get { return nodeLinePen; } }
		internal Pen AggLinePen { get { return aggLinePen; } }
		internal SolidBrush HighlightBrush { get { return nodeHLBrush; } }

		/// <summary>
		/// Only the bullet and aggregate format get defaults here; colors keep Color.Empty and
		/// fonts stay null until assigned.
		/// </summary>
		public NodeTemplate()
		{
			bullet = '>';
			aggTextFormat = "{0}";
		}

		public Color NavigableNodeTextColor { get { return navigableColor; } set { navigableColor = value; } }

		public bool Shadowed { get { return shadowed; } set { shadowed = value; } }

		/// <summary>
		/// The default "{0}" is a single placeholder.
		/// </summary>
		public string AggregateInfoFormat { get { return aggTextFormat; } set { aggTextFormat = value; } }

		public Color NodeBackColor
		{
			get
			{
				// Reading never creates the brush, so this fallback does not make BackBrush
				// non-null.
				if (nodeBgBrush != null) return nodeBgBrush.Color;
				return SystemColors.Control;
			}

			set
			{
				// Changing the existing brush in place updates anyone already holding BackBrush
				// without fetching it again.
				if (nodeBgBrush != null) nodeBgBrush.Color = value;
				else nodeBgBrush = new SolidBrush(value);
			}
		}

		public Color NodeHighlightColor
		{
			get
			{
				if (nodeHLBrush != null) return nodeHLBrush.Color;
				return SystemColors.Control;
			}

			set
			{
				if (nodeHLBrush != null) nodeHLBrush.Color = value;
				else nodeHLBrush = new SolidBrush(value);
			}
		}

		public Color AggrNodeBackColor
		{
			get
			{
				if (aggBgBrush != null) return aggBgBrush.Color;
				return SystemColors.Control;
			}

			set
			{
				if (aggBgBrush != null) aggBgBrush.Color = value;
				else aggBgBrush = new SolidBrush(value);
			}
		}

		public Color BorderColor
		{
			get
			{
				if (borderPen != null) return borderPen.Color;
				return SystemColors.ControlDark;
			}

			set
			{
				// A new border pen is one unit wide, unlike the selected border pen.
				if (borderPen != null) borderPen.Color = value;
				else borderPen = new Pen(value, 1);
			}
		}

		public Color SelectedBorderColor
		{
			get
			{
				if (selectedBorderPen != null) return selectedBorderPen.Color;
				return SystemColors.ControlDark;
			}

			set
			{
				// A new selected pen is three units wide, so a selected node's border draws
				// thicker than the normal border.
				if (selectedBorderPen != null) selectedBorderPen.Color = value;
				else selectedBorderPen = new Pen(value, 3);
			}
		}

		/// <summary>
		/// Plain field with no system-color fallback, so it reads as Color.Empty until assigned.
		/// </summary>
		public Color NodeTextColor { get { return nodeTextColor; } set { nodeTextColor = value; } }

		public Color NodeSubTextColor { get { return nodeSubTextColor; } set { nodeSubTextColor = value; } }

		public Color NodeLineColor
		{
			get
			{
				if (nodeLinePen != null) return nodeLinePen.Color;
				return SystemColors.ControlText;
			}

			set
			{
				if (nodeLinePen != null) nodeLinePen.Color = value;
				else nodeLinePen = new Pen(value, 1);
			}
		}

		public Color AggrNodeLineColor
		{
			get
			{
				if (aggLinePen != null) return aggLinePen.Color;
				return SystemColors.ControlText;
			}

			set
			{
				if (aggLinePen != null) aggLinePen.Color = value;
				else aggLinePen = new Pen(value, 1);
			}
		}

		/// <summary>
		/// Fonts are stored by reference and stay null until assigned.
		/// </summary>
		public Font NodeTextFont { get { return nodeTextFont; } set { nodeTextFont = value; } }
		public Font NodeSubTextFont { get { return nodeSubTextFont; } set { nodeSubTextFont = value; } }

		/// <summary>
		/// The attribute only informs designers and serializers and matches the '&gt;' assigned in
		/// the constructor; it does not set the value itself.
		/// </summary>
		[DefaultValue('\x003E')]
		public char BulletCharacter { get { return bullet; } set { bullet = value; } }

	}
}
