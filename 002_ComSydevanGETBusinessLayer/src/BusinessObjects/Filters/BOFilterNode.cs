using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Collections;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
	/// <summary>
	/// Un noeud de l'arbre filtre. Sert à générer le XML du filtre. On ne peut pas s'en servir directement
	/// </summary>
	public abstract class BOFilterNode
	{		
		#region static methods and prop

		//Lecture des noeuds suivant le type détecté
		public static BOFilterNode FromXml( BODef objectType, XmlReader reader )
		{
			if ( reader.IsStartElement( "Atomic" ) )
			{
				//Lire un noeud atomic extrait le type d'atomic 
				return BOAtomicFilterNode.FromXml( objectType, reader );
			}

			if ( reader.IsStartElement( "Logical" ) )
			{
				//la seule façon de savoir si on est en présence d'un filtre critère ou d'un filtre opérateur logique et de tenter de lire
				//initilisation nécessaire
				return BOBooleanFilterNode.FromXml(objectType, reader);
			}
			
			// Any element other than Atomic or Logical gives null, which leaves the caller with no
			// root condition.
			return null;
		}

		public abstract IEnumerable<BOPropertyDef> PropertiesInvolved { get; }

		public static bool TryParse(BODef def, string expr, char[] seps, out BOFilterNode node)
		{
			expr = expr.Trim();
			// Only an expression wrapped in parentheses is parsed as a boolean node; anything else
			// is tried as an atomic condition.
			if ( expr.StartsWith("(") && expr.EndsWith(")") )
			{
				BOBooleanFilterNode boolnode = null;
				if ( BOBooleanFilterNode.TryParse(def,expr,seps,out boolnode) )
				{
					node = boolnode;
					return true;
				}

				node = null;
				return false;
			}

			BOAtomicFilterNode atnode = null;
			if ( BOAtomicFilterNode.TryParse(def,expr,seps,out atnode) )
			{
				node = atnode;
				return true;
			}

			node = null;
			return false;			


		}


		//Enlever les noeuds incorrects 
		public IList<BOAtomicFilterNode> RemoveIncorrectConditions()
		{
			//Recette
			return RemoveIncorrectConditions( this );
		}

	
		//Fonction récursive qui enlve les conditions inutiles
		private IList<BOAtomicFilterNode> RemoveIncorrectConditions( BOFilterNode fnode )
		{
			// Returns the atomic conditions dropped for lacking values, gathered from every level;
			// an atomic root gives null rather than an empty list.
			List<BOAtomicFilterNode> atomics = new List<BOAtomicFilterNode>();

		//Doit vérifier:
		//	- récursivement pour chaque sous-conditions
		//	- positionner un flag si au moins une condition sous-jacente est bien formée
		//Le flag disant que la condition est bien formée est utilisé pour déterminer qunad on peut virer un sous-noeud
		//Nouvelle version, on enleve bien un sous-noeud pourri si aucune valeur n'est défindie
		//Note: le cas de l'opérateur NOT avec children vide comme rootnode n'est pas pris en charge: c'est un pervers pas vrai? 

		//si on trouve une atomic: renvoyer null - pas de gestion atomic bis le way
		if ( fnode is BOAtomicFilterNode )
			return null;

		//Passer en mode Boolean
		List<BOFilterNode> childList = new List<BOFilterNode>();
		
		// The recursion runs before the child is judged, so an inner boolean node is pruned first
		// and then dropped here if it ended up with no children.
		foreach ( BOFilterNode child in ( fnode as BOBooleanFilterNode ).Nodes )
		{					
			IList<BOAtomicFilterNode> childAtoms = RemoveIncorrectConditions( child );
			if ( childAtoms != null )
				atomics.AddRange( childAtoms );

			BOAtomicFilterNode atomChild = child as BOAtomicFilterNode;
			if ( atomChild != null )
			{
				// An IsNull condition needs no values and is always kept; any other operator with
				// null or no values is dropped and reported.
				if ( atomChild.Operator != AtomicOperatorEnum.IsNull )
				{
					if ( atomChild.Values == null || atomChild.Values.Length == 0 )
					{
						//noeud inutile
						atomics.Add( atomChild );
						continue;
					}
				}
			}
			else
			{
				BOBooleanFilterNode boolChild = child as BOBooleanFilterNode;
				if (boolChild != null && ( boolChild.Nodes == null || boolChild.Nodes.Length == 0))
				{
					continue;
				}
			}

			childList.Add(child);
		}
		( fnode as BOBooleanFilterNode ).Nodes = childList.ToArray();

			return atomics;
		}

		#endregion



		public abstract void WriteXml( XmlWriter writer );

		public abstract bool Match(BO obj);

	    public abstract string ToString(ITranslator trans);

		public abstract BOFilterNode CreateCopy();

        /// <summary>
        /// Get all atomic properties involved in this filter
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BOAtomicFilterNode> ExtractAllAtomics()
        {
            return ExtractAllAtomicsRec(this);
        }

        private IEnumerable<BOAtomicFilterNode> ExtractAllAtomicsRec(BOFilterNode fnode)
        {
            if ( fnode is BOAtomicFilterNode )
            {
                yield return (fnode as BOAtomicFilterNode);
                yield break;
            }
            // Any node that is not atomic is taken to be a boolean node; the walk is depth-first
            // and keeps child order.
            BOFilterNode[] nodes = (fnode as BOBooleanFilterNode).Nodes;
            for(int i=0 ; i<nodes.Length ; i++ )
            {
                BOFilterNode node = nodes[i];
                foreach ( BOAtomicFilterNode atom in ExtractAllAtomicsRec(node) )
                {
                    yield return atom;
                }
            }
        }
	}
}
