/*
 * Event data naming a KPI as a business-object definition plus one of its properties, with display
 * options for its colour scale. The base class takes options as flags or as a short text code; the
 * subclasses add either a single value or a copy of the graph nodes and edges the KPI applies to,
 * and can turn back into a plain base instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	public class KPIEventArgs : EventArgs, IEquatable<KPIEventArgs>
	{
		BODef def;
		BOPropertyDef pdef;
		DisplayOptions options;
		/// <summary>
		/// When the property type has ReverseGradient set, Reverse is added to whatever options are
		/// passed.
		/// </summary>
		public KPIEventArgs(BODef def, BOPropertyDef pdef, DisplayOptions options)
		{
			this.def = def;
			this.pdef = pdef;
			this.options = options;

			if (pdef.TypeDef.ReverseGradient)
				this.options |= DisplayOptions.Reverse;
		}
		/// <summary>
		/// The first letter picks the palette (G gradient, H HSL, L linear) and replaces the
		/// current value; a trailing "-" then adds Reverse, so "G-" gives GradientPalette with
		/// Reverse. Any other first letter leaves the value set above.
		/// </summary>
		public KPIEventArgs(BODef def, BOPropertyDef pdef, string options)
		{
			this.def = def;
			this.pdef = pdef;
			if (pdef.TypeDef.ReverseGradient)
				this.options |= DisplayOptions.Reverse;

			if (!string.IsNullOrEmpty(options))
			{
				switch (options[0])
				{
					case 'G':
						this.options = DisplayOptions.GradientPalette;
						break;
					case 'H':
						this.options = DisplayOptions.HSLPalette;
						break;
					case 'L':
						this.options = DisplayOptions.Linear;
						break;
				}
				if (options.EndsWith("-"))
					this.options |= DisplayOptions.Reverse;
			}
		}

		public BODef Definition
		{
			get { return def; }
		}

		public DisplayOptions DisplayOptions
		{
			get { return options; }
		}

		public bool IsRelation
		{
			get { return def is BORelationDef; }
		}
		public bool IsEntity
		{
			get { return def is BOEntityDef; }
		}

		public BOPropertyDef PropertyDefinition
		{
			get { return pdef; }
		}

		public override string ToString()
		{
			return string.Format("{0}.{1}", def.Name, pdef.Name);
		}

		#region IEquatable<KPIEventArgs> Members

		/// <summary>
		/// Equal when both definitions match by ==; DisplayOptions are not compared.
		/// </summary>
		public bool Equals(KPIEventArgs other)
		{
			if (other == null) return false;
			return this.Definition == other.Definition && this.PropertyDefinition == other.PropertyDefinition;
		}

		#endregion
	}

	public class KPIValueEventArgs : KPIEventArgs
	{
		object value;
		public KPIValueEventArgs(KPIEventArgs args, object value)
			: base(args.Definition, args.PropertyDefinition, args.DisplayOptions)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}
	}
	public class KPINodesEventArgs : KPIEventArgs
	{
		List<IEditableKPI> objects;
		public KPINodesEventArgs(BODef def, BOPropertyDef pdef, DisplayOptions options, IEnumerable<IEditableKPI> elmts)
			: base(def, pdef, options)
		{
			// Copies the elements, so later changes to the source sequence do not reach this list.
			objects = new List<IEditableKPI>(elmts);
		}
		public KPINodesEventArgs(KPIEventArgs args, IEnumerable<IEditableKPI> elmts)
			: this(args.Definition, args.PropertyDefinition, args.DisplayOptions, elmts)
		{
		}

		public ICollection<IEditableKPI> EditableKPIElements
		{
			get { return objects; }
		}

		/// <summary>
		/// Yields nothing for relation definitions; otherwise only elements that are IEntityNode.
		/// RelationEdges does the same for edges, yielding nothing for entity definitions.
		/// </summary>
		public IEnumerable<IEntityNode> EntityNodes
		{
			get
			{
				if (Definition is BORelationDef) yield break;

				foreach (IEditableKPI elmt in objects)
				{
					IEntityNode node = elmt as IEntityNode;
					if (node != null) yield return node;
				}
			}
		}

		public IEnumerable<IRelationEdge> RelationEdges
		{
			get
			{
				if (Definition is BOEntityDef) yield break;

				foreach (IEditableKPI elmt in objects)
				{
					IRelationEdge edge = elmt as IRelationEdge;
					if (edge != null) yield return edge;
				}
			}
		}

		/// <summary>
		/// Returns a new base instance without the element list.
		/// </summary>
		public KPIEventArgs KPIEventArgs
		{
			get { return new KPIEventArgs(this.Definition, this.PropertyDefinition, this.DisplayOptions); }
		}

		/// <summary>
		/// Key from the window handle in hex padded to eight digits, the two names and the element
		/// count; handle 0x1A2B with three elements gives "00001A2B", the definition name, ".", the
		/// property name, then ":3".
		/// </summary>
		internal string MakePageName(GenericGraphWindow wnd)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(wnd.Handle.ToInt64().ToString("X8"));
			builder.Append(this.Definition.Name);
			builder.Append(".");
			builder.Append(this.PropertyDefinition.Name);
			builder.Append(":");
			builder.Append(this.objects.Count);

			return builder.ToString();
		}
	}
}
