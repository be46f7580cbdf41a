using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Exceptions;
using System.Collections.Generic;
using System.Text;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
	/// <summary>
	/// Filtre sur une relation. 
	/// </summary>
	[XmlRoot("RelationFilter")]	
	public sealed class BORelationFilter : BOFilter
	{
		#region variables

		//la liste contenant le ou les filtres sur les objets sources
		private BOFilter sourceEntity;		
		
		//la liste contenant le ou les filtres sur les objets de destinations
		private BOFilter targetEntity;
		
		#endregion

		#region properties

		/// <summary>
		/// Filtre sur les objets source de cette relation
		/// </summary>
		public BOFilter SourceFilter
		{
			get
			{
				return sourceEntity;
			}
			set
			{
				// A null value clears the side filter; otherwise its type must be exactly the
				// relation's source type.
				if (value != null && value.BOType != BOType.SrcType)
				{
					throw new ArgumentException("Illegal source filter type");
				}

				sourceEntity = value;
			}
		}

		/// <summary>
		/// Filtre sur les objets destination de cette relation
		/// </summary>
		public BOFilter TargetFilter
		{
			get
			{
				return targetEntity;
			}

			set
			{
				// A null value clears the side filter; otherwise its type must be exactly the
				// relation's destination type.
				if (value != null && value.BOType != BOType.DestType)
				{
					throw new ArgumentException("Illegal target filter type");
				}

				targetEntity = value;
			}
		}

        public override IEnumerable<string> PropertyNamesInvolved
        {
            get
            {
                foreach (string p in base.PropertyNamesInvolved)
                {
                    yield return p;
                }

                // Names from the side filters are prefixed so they stay apart from the relation's
                // own names, e.g. "Name" on the target becomes "Dest.Name".
                if (SourceFilter != null)
                {
                    foreach (string p in SourceFilter.PropertyNamesInvolved)
                    {
                        yield return string.Format("Src.{0}", p);
                    }
                }

                if (TargetFilter != null)
                {
                    foreach (string p in TargetFilter.PropertyNamesInvolved)
                    {
                        yield return string.Format("Dest.{0}", p);
                    }
                }
            }
        }
		#endregion

		#region constructors

		[Obsolete("For serialization only. Use other constructors")]
		public BORelationFilter() { }

		/// <summary>
		/// Crée un filtre sur une relation
		/// </summary>
		/// <param name="relation">la définition de relation à filtrer</param>
		/// <param name="filterId">l'identifiant du filtre</param>
		/// <param name="filterName">un nom donné (ou pas) au filtre</param>
		public BORelationFilter( BORelationDef type, int filterId= -1, string filterName= null )
			: base( type, filterId, filterName )
		{
			this.SourceFilter = null;
			this.TargetFilter = null;
		}

		/// <summary>
		/// Crée un filtre sur une relation. Le type de la relation est extrait du premier paramètre. On ne peux copier une relation filtre depuis un autre type de filtre
		/// </summary>
		/// <param name="relation">la définition de relation, de type BOFilter</param>
		/// <param name="sourceFilter">filtre sur l'objet source</param>
		/// <param name="destFilter">filtre sur l'objet dest</param>
		public BORelationFilter( BOFilter relation, BOFilter sourceFilter, BOFilter destFilter )
			: base( relation.BOType, -1, null )
		{
			//Cas des valuers illégales
			if ( relation == null )
				throw new ArgumentNullException( "relation" );

			// This check runs after the base constructor has already read relation.BOType, so a
			// null relation fails there first.
			if ( relation.BOType == null || !( relation.BOType is BORelationDef ) )
				throw new ArgumentException( "Illegal relation filter type", "relation" );

			//Copier les conditions
			this.RootCondition = relation.RootCondition;

			//et setter les filtres source et target
			this.SourceFilter = sourceFilter;
			this.TargetFilter = destFilter;
		}

		/// <summary>
		/// Crée un filtre de relation. Uniquement jout les conditions de la relation
		/// </summary>
		/// <param name="type"></param>
		/// <param name="rootNode"></param>
		/// <param name="filterID"></param>
		/// <param name="name"></param>
		public BORelationFilter( BODef definition, BOFilterNode rootNode, BOFilter source, BOFilter dest )
			: base( definition, -1, null )
		{
			//Cas des valuers illégales
			if ( definition == null )
				throw new ArgumentNullException( "definition" );

			if ( !( definition is BORelationDef ) )
				throw new ArgumentException( "Illegal relation filter type", "relation" );

			//Copier les conditions
			this.RootCondition = rootNode;

			this.SourceFilter = source;
			this.TargetFilter = dest;

		}
		#endregion

		#region public methods
        /// <summary>
        /// A relation filetr can be applied in some lists to extract and filter relations.
        /// Sometimes , relations where already loaded and cannot be filtered afterwards. In order to know whether or not a relation filter was applied 
        /// to the relation list, this field will be used.
        /// </summary>
        public override bool IsRelationFilter
        {
            get { return true;  }
        }

        /// <summary>
        /// Le type de la relation sur laquelle apporter le filtre
        /// </summary>
        public new BORelationDef BOType
        {
            get
            {
                // The cast throws if _objtype holds a definition that is not a BORelationDef.
                return (BORelationDef)this._objtype;
            }

            set
            {
                _objtype = value;
            }
        }

		public override XmlSchema GetSchema()
		{
			return null;
		}
		
		public override void ReadXml(XmlReader reader)
		{
			//on sait comment lire
			reader.Read();

			if ( !reader.IsStartElement( "RelationFilter" ) )
				throw new XmlException( "Expecting <RelationFilter ...> node" );

			//Extraire le type de la relation
			string typename = reader.GetAttribute( "objectType" );

			this.BOType = BODictionary.GetRelationDef( typename );

			if ( this.BOType == null )
			{
				throw new BusinessLayerException( "Unkown type: " + typename );
			}

			// A self-closing <RelationFilter/> carries only the relation type: the root condition
			// is cleared and the source and target filters are left as they were.
			bool isEmpty = false;
			// empty rootcondition, done only for BC6
			if ( reader.IsEmptyElement )
			{
				isEmpty = true;
				this.RootCondition = null;
			}

			if ( isEmpty )
			{
				reader.Read();
				reader.MoveToContent();
				return;
			}

			reader.Read();

			// The root condition must be read before the SourceFilter and DestFilter elements,
			// matching the order WriteXml uses.
			this.RootCondition = BOFilterNode.FromXml( this.BOType, reader );		
			
			if ( reader.IsStartElement("SourceFilter") )
			{
				if ( reader.IsEmptyElement )
				{
					reader.Read();
				}
				else
				{
					
					// The nested filter reads its own element from inside <SourceFilter>;
					// ReadEndElement then consumes the closing </SourceFilter>.
					BOFilter filter = new BOFilter();
					filter.ReadXml(reader);
					this.SourceFilter = filter;
					reader.ReadEndElement();
				}	
			}

			if ( reader.IsStartElement("DestFilter") )
			{
				if ( reader.IsEmptyElement )
				{
					reader.Read();
				}
				else
				{
					BOFilter filter = new BOFilter();
					filter.ReadXml(reader);
					this.TargetFilter = filter;
					reader.ReadEndElement();
				}
			}

			
			// Closes </RelationFilter>; it is reached only when the element had content, since the
			// empty form returned above.
			reader.ReadEndElement();

			//on sort toujours en state parfaitement propre
			reader.MoveToContent();
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement( "RelationFilter" );
			// The objectType name is what ReadXml passes to BODictionary.GetRelationDef to restore
			// the type.
			writer.WriteAttributeString( "objectType", this.BOType.Name );
			
			if ( this.RootCondition != null )
			{
				this.RootCondition.WriteXml( writer );
			}
			
			if ( this.SourceFilter != null )
			{
				writer.WriteStartElement("SourceFilter");
				this.SourceFilter.WriteXml(writer);
				writer.WriteEndElement();
			}
			
			if ( this.TargetFilter != null )
			{
				writer.WriteStartElement("DestFilter");
				this.TargetFilter.WriteXml(writer);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		public override string ToString()
		{

			StringBuilder sb = new StringBuilder("BORelationFilter{");
			sb.Append(base.ToString());
			// The source side is labelled ParentFilter and the target side ChildFilter in this
			// text.
			sb.Append("ParentFilter:");
			if(this.SourceFilter != null)
			{
				sb.Append(this.SourceFilter.ToString());
			}
			else
			{
				sb.Append("NULL");
			}
			sb.Append("ChildFilter:");
			if(this.TargetFilter != null)
			{
				sb.Append(this.TargetFilter.ToString());
			}
			else
			{
				sb.Append("NULL");
			}
			sb.Append("}");
			return sb.ToString();
		}

		public override string ToString(ITranslator trans)
		{
			// A side without a filter is described by the relation's own side type and an empty
			// description.
			string left = string.Format("{0}: {1}",trans._T(string.Format("m_entity_{0}",this.BOType.SrcType.Name)),this.SourceFilter != null ? this.SourceFilter.ToString(trans) : string.Empty);
			string rel = string.Format("{0}: {1}",trans._T(string.Format("m_relation_{0}",this.BOType.Name)),base.ToString(trans));
			string right = string.Format("{0}: {1}",trans._T(string.Format("m_entity_{0}",this.BOType.DestType.Name)),this.TargetFilter != null ? this.TargetFilter.ToString(trans) : string.Empty);
			return string.Join(" / ",new string[] {left,rel,right});
		}

		/// <summary>
		/// Déte=rminer si un objet correspond à un filtre
		/// </summary>
		/// <param name="obj">l'onjet à qualifier</param>
		/// <returns>vrai s'il correspond</returns>
		public override bool Match( BO obj )
		{
			// Only BORelation objects can be tested; any other type, including null, throws.
			if ( !( obj is BORelation ) )
				throw new ArgumentException();

			BORelation rel = ( BORelation ) obj;

			// Source and target filters are tested first and fail fast; the relation's own
			// conditions are checked only when both sides pass.
			if ( this.SourceFilter != null && !this.SourceFilter.Match(rel.SourceEntity) )
				return false;	//filtre sur l'objet source

			if ( this.TargetFilter != null && !this.TargetFilter.Match( rel.DestEntity ) )
				return false;	//Filtre sur l'objet destination

			//Bon... On n'a pas filtré, positionner le filtre sur la relation elle-même
			return base.Match( rel );
		}
		#endregion
	}
}
