/*
 * Holds a mixed list of business objects, which can be entities or relations, and answers
 * questions about its contents. Most members just scan the list in order; nothing is cached, so
 * each result reflects the list at the moment it is read. Status and First look only at the first
 * element, while the Is/Has properties check every element. Type and Definitions depend on
 * IsHybrid, which groups elements by the Name of their definition. The explicit casts and the
 * filtering properties build new typed lists and leave this list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    // BOListTypeEnum stood here too; the copy built is the one in GenericReturnEnums.cs.

    /// <summary>
    /// Cette classe sert pour représenter une collection d'objets métier.
    /// Les objets métier peuvent être des entités (BOEntity) ou des liens (BORelation).
    /// </summary>
    public class BOList : List<BO>
    {
        #region constructor

        public BOList() : base() { }

        public BOList(int capacity) : base(capacity) { }

        public BOList(IEnumerable<BO> objs) : base(objs) { }

        /// <summary>
        /// Copies each entity in enumeration order; the entities become elements typed as BO.
        /// </summary>
        public BOList(BOEntityList entities)
            : base()
        {
            foreach (BOEntity entity in entities)
            {
                this.Add(entity);
            }
        }

        public BOList(ICollection<BOEntity> entities) : base()
        {
            foreach (BOEntity entity in entities)
            {
                this.Add(entity);
            }
        }

        /// <summary>
        /// Crée une liste contenant l'objet donné.
        /// </summary>
        /// <param name="obj">objet à ajouter</param>
        public BOList(BO obj): this(1)
        {
            this.Add(obj);
        }

        #endregion constructor

        /// <summary>
        /// Judges the whole list by its first element only, so a list starting with an entity
        /// reports Entities even if relations follow.
        /// </summary>
        public BOListTypeEnum Status
        {
            get
            {
                if (this.Count == 0)
                {
                    return BOListTypeEnum.Empty;
                }
                else
                {
                    if (this[0] is BOEntity)
                    {
                        return BOListTypeEnum.Entities;
                    }
                    else if (this[0] is BORelation)
                    {
                        return BOListTypeEnum.Relations;
                    }
                    // Reached when the first element is neither a BOEntity nor a BORelation,
                    // including a null first element.
                    return BOListTypeEnum.Undefined;
                }
            }
        }

        /// <summary>
        /// Builds a new list on every read, keeping list order and skipping elements that are not
        /// entities; changes to the result do not touch this list.
        /// </summary>
        public BOEntityList Entities
        {
            get
            {
                BOEntityList entities = new BOEntityList();
                foreach (BO obj in this)
                {
                    if (obj is BOEntity) entities.Add((BOEntity)obj);
                }
                return entities;
            }
        }

        /// <summary>
        /// Same filtering as Entities, but keeps only relations; a list with no relations yields an
        /// empty BORelationList.
        /// </summary>
        public BORelationList Relations
        {
            get {
                BORelationList relations = new BORelationList();
                foreach (BO obj in this)
                {
                    if (obj is BORelation) relations.Add((BORelation)obj);
                }
                return relations;
            }
        }

        /// <summary>
        /// indique si cette liste est une liste d'entités.
        /// </summary>
        public bool IsEntityList
        {
            // Starts at true and ANDs each test, so an empty list counts as an entity list.
            get
            {
                bool ret = true;
                foreach (BO obj in this)
                {
                    ret &= obj is BOEntity;
                }
                return ret;
            }
        }

        /// <summary>
        /// indique si cette liste est une liste de liens.
        /// </summary>
        public bool IsRelationList
        {
            // Like IsEntityList: true on an empty list, false as soon as one element is not a
            // relation.
            get
            {
                bool ret = true;
                foreach (BO obj in this)
                {
                    ret &= obj is BORelation;
                }
                return ret;
            }
        }

        /// <summary>
        /// indique si cette liste a des entités
        /// </summary>
        public bool HasEntities
        {
            // Starts at false and ORs each test, so an empty list has no entities. The loop does
            // not stop at the first match.
            get
            {
                bool ret = false;
                foreach (BO obj in this)
                {
                    ret |= obj is BOEntity;
                }
                return ret;
            }
        }

        /// <summary>
        /// indique si cette liste a des liens
        /// </summary>
        public bool HasRelations
        {
            get
            {
                bool ret = false;
                foreach (BO obj in this)
                {
                    ret |= obj is BORelation;
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns null on an empty list rather than throwing as the indexer would.
        /// </summary>
        public BO First
        {
            get
            {
                if (this.Count == 0) return null;
                return this[0];
            }
        }

        public BO Last
        {
            get
            {
                if (this.Count == 0) return null;
                return this[this.Count - 1];
            }
        }

        #region Methode "ToString" et cast

        /// <summary>
        /// Methode "standard" ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder("BOList{");
            msg.AppendFormat("{0} elements", this.Count);
            msg.Append("}");
            return msg.ToString();
        }

        #endregion Methode "ToString" et cast

        #region cast

        /// <summary>
        /// permet de caster automatiquement la liste en BOEntityList
        /// => "BOEntityList entities = (BOEntityList)l;"
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static explicit operator BOEntityList(BOList l)
        {
            if (l == null) return null;
            BOEntityList entities = new BOEntityList(l.Count);
            foreach (BO obj in l)
            {
                entities.Add((BOEntity)obj);
            }
            return entities;
        }
        /// <summary>
        /// permet de caster automatiquement la liste en BORelationList
        /// => "BORelationList relations = (BORelationList)l;"
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static explicit operator BORelationList(BOList l)
        {
            if (l == null) return null;
            BORelationList relations = new BORelationList(l.Count); 
            foreach (BO obj in l)
            {
                relations.Add((BORelation)obj);
            }
            return relations;
        }

        #endregion cast

        /// <summary>
        /// Indique si la liste est hybride (contient des champs de définition BO différente)
        /// Indique true si la liste est vide.
        /// </summary>
        public bool IsHybrid
        {
            get
            {
                // A single element list is not hybrid. An empty list
                // counts as hybrid. Other lists compare definitions by Type.Name, not by
                // reference.
                if(this.Count == 1) return false;
                // Only an empty list reaches this check, because the single-element case has
                // already returned.
                if(this.Status == BOListTypeEnum.Empty) return true;
                
                // Example: definitions named A, A, B; the third element differs from "A", so the
                // list is hybrid. Two distinct definitions that share a Name count as the same.
                string firstName = this[0].Type.Name;
                bool ret = false;
                foreach (BO obj in this)
                {
                    if(obj.Type.Name != firstName)
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            }
        }

        [Obsolete("Use IDs property instead")]
        public int[] AllIDs
        {
            get
            {
                int[] ids = new int[this.Count];
                int i = 0;
                foreach(BO bo in this)
                {
                    ids[i++] = bo.ID;
                }
                return ids;
            }
        }

        /// <summary>
        /// Retourne le type de définition des éléments de cette liste.
        /// Retourne nul sur une liste vide ou contenant des éléments de types différents.
        /// </summary>
        public BODef Type
        {
            // Empty and hybrid lists both return null, so a one-element list always returns that
            // element's Type.
            get
            {
                if (this.Count == 0) return null;
                if (IsHybrid) return null;
                return this[0].Type;
            }
        }

        /// <summary>
        /// On an empty list, RemoveAt(-1) throws ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveLast()
        {
            this.RemoveAt(this.Count - 1);
        }

        /// <summary>
        /// Adds the entities one at a time, in order, as BO elements.
        /// </summary>
        public void AddRange(IEnumerable<BOEntity> entities)
        {
            foreach (BOEntity item in entities)
            {
                this.Add(item);
            }
        }

        public void AddRange(IEnumerable<BORelation> relations)
        {
            foreach (BORelation item in relations)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Puts each element's Name on its own line and writes a null element as "&lt;NULL&gt;".
        /// Example: A, null, B gives "A\n&lt;NULL&gt;\nB". An empty list gives an empty string and
        /// a null list gives null.
        /// </summary>
        public static string BuildName(BOList list)
        {
            if (list == null) return null;

            List<string> names = new List<string>(list.Count);
            foreach (BO bo in list)
            {
                names.Add(bo == null ? "<NULL>" : bo.Name);
            }
            string result = string.Join("\n", names.ToArray());
            return result;
        }

        /// <summary>
        /// Returns a new list of the elements whose Type Equals def, in their original order; the
        /// result is empty when none match.
        /// </summary>
        public BOList Extact(BODef def)
        {
            BOList ret = new BOList();
            foreach (BO bo in this)
            {
                if (bo.Type.Equals(def))
                {
                    ret.Add(bo);
                }
            }

            return ret;
        }

        /// <summary>
        /// An iterator, so it runs only when enumerated and reads the list as it is at that moment.
        /// </summary>
        public IEnumerable<BODef> Definitions
        {
            get
            {
                if (this.Count == 0) yield break;
                if (!IsHybrid)
                {
                    // Since IsHybrid compares by Name, definitions that share a Name still yield
                    // only the first element's Type here.
                    yield return this[0].Type;
                }
                else
                {
                    // Collects distinct definitions, using List.Contains for equality, in the
                    // order they first appear.
                    List<BODef> types = new List<BODef>();
                    foreach (BO bo in this)
                    {
                        if (!types.Contains(bo.Type))
                        {
                            types.Add(bo.Type);
                        }
                    }
                    foreach (BODef t in types)
                    {
                        yield return t;
                    }
                }
            }
        }

        /// <summary>
        /// Yields distinct IDs in order of first appearance; for example, IDs 5, 3, 5 yield 5 then
        /// 3. Elements of different definitions that share an ID are merged.
        /// </summary>
        public IEnumerable<int> IDs
        {
            get {
                if (this.Count == 0) yield break;
                List<int> ids = new List<int>();

                foreach (BO bo in this)
                {
                    if (!ids.Contains(bo.ID))
                    {
                        ids.Add(bo.ID);
                    }
                }
                foreach (int id in ids)
                {
                    yield return id;
                }
            }
        }

        /// <summary>
        /// Matches on ID alone, whatever the element's definition.
        /// </summary>
        public bool Contains(int id)
        {
            return this.Exists(
                delegate(BO bo)
                {
                    return bo.ID == id;
                }
            );
        }

        public bool Contains(BODef def, int id)
        {
            return this.Exists(
                delegate(BO bo)
                {
                    // Compares Type to def with ==, while Extact uses Equals, so the two may
                    // disagree if BODef defines equality differently.
                    return bo.Type == def && bo.ID == id;
                }
            );
        }

        public bool Contains(BOPropertyDef pdef, object value)
        {
            return this.Exists(
                delegate(BO bo)
                {
                    // Skips elements that have no value for pdef. object.Equals makes a stored
                    // null match a null value.
                    return bo.ContainsValue(pdef) && object.Equals(bo[pdef], value);
                }
            );
        }
    }


}
