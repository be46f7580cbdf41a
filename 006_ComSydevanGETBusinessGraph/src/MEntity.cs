/*
 * MEntity groups business entities of one type into a single merged node and adds extra data
 * entities for display, plus selection, visibility, parent and position fields. Its equality and
 * hash code depend only on the IDs in listEntity, while CompareTo orders by Id, so two MEntity
 * values can be equal yet compare as different. Its type is set from the entity type name as
 * entities are added.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.Business.Graph.GraphInterface;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Text;


namespace Com.Sydevan.GET.Business.Graph
{

    public class MEntity : IComparable<MEntity>
    {
        public int Id;

        public readonly List<BOEntity> listEntity = new List<BOEntity>();
        public readonly List<BOEntity> listData = new List<BOEntity>();
        public BoType type;
        public bool IsSelected;
        public bool Visible = true;
        public object Parent;
        public PointF Orig, OrigBack;
        public bool Frozen;

        public MEntity()
        {
            // Id is the hash code of a new GUID string, so two instances are very likely to differ
            // but can still collide.
            Id = Guid.NewGuid().ToString().GetHashCode();
        }
        public MEntity(int id)
        {
            this.Id = id;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("MEntity{");
            sb.Append(Id);
            sb.Append(";");
            sb.AppendFormat("LE({0} items);LD({1} items)", listEntity.Count, listData.Count);
            sb.Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// For use in the group graph. We need a 1-liner for the node carriage return.
        /// </summary>
        public string Name
        {
            get
            {
                // Names are sorted, so the result does not depend on the order in which entities
                // were added. Joining adds no trailing newline, and an empty list gives an empty
                // string.
                List<string> names = new List<string>(listEntity.Count);

                foreach (BOEntity be in listEntity)
                {
                       names.Add(be.DisplayName);
                               
                }
                names.Sort();
                return string.Join("\n", names.ToArray());
                
            }
        }
        public string NameData
        {
            get
            {
                // Keeps insertion order and ends every name with a newline, so the text has a
                // trailing newline unless the list is empty.
                string res = "";
                foreach (BOEntity be in listData)
                {
                    res = res + be.DisplayName + "\n";
                }
                return res;
            }
        }


        #region Public methods



        public void AddEntity(BOEntity b)
        {
            // The first entity fixes the type. A later entity whose Type differs by != throws
            // before it is added; a type name other than the three listed leaves type unchanged.
            if (listEntity.Count > 0 && listEntity[0].Type != b.Type)
                throw new Exception("Type mistmatch with current");

            listEntity.Add(b);
            // only one type supported for output editing
            switch (b.Type.Name)
            {
                case "Company":
                    this.type = BoType.Company;
                    break;
                case "Person":
                    this.type = BoType.Person;
                    break;
                case "Group":
                    this.type = BoType.Group;
                    break;
            }
        }
        /// <summary>
        /// Stops at the first mismatch, and entities added before it stay in the list.
        /// </summary>
        public void AddRangeEntity(IEnumerable<BOEntity> collection)
        {

            foreach (BOEntity bo in collection)
            {
                this.AddEntity(bo);
            }

        }

        /// <summary>
        /// Scrambles an ID with alternating shift-add and shift-xor steps; &gt;&gt; on int keeps
        /// the sign, and overflow wraps unless the code is compiled with checked arithmetic.
        /// </summary>
        int inthash(int key)
        {
            key += key << 12;
            key ^= key >> 22;
            key += key << 4;
            key ^= key >> 9;
            key += key << 10;
            key ^= key >> 2;
            key += key << 7;
            key ^= key >> 12;
            return key;
        }

        public void AddMEntityData(BOEntity m)
        {
            listData.Add(m);
        }

        public void AddMEntityRangeData(IEnumerable<BOEntity> collection)
        {
            foreach (BOEntity bo in collection)
            {
                listData.Add(bo);
            }
        }


        public override int GetHashCode()
        {
            // XOR does not depend on order, which matches Equals. An empty list hashes to the
            // seed, and two equal IDs cancel each other out. The hash changes when listEntity
            // changes, so a mutated MEntity is no longer found as a dictionary key.
            int hc=123456789;
            foreach (BOEntity bo in listEntity)
            {
                hc ^= inthash(bo.ID);
            }
            return hc;
        }

        public override bool Equals(object obj)
        {
            // Equality compares the entity IDs as a multiset, so Id and listData play no part in it.
            MEntity other = obj as MEntity;
            if (other == null || other.listEntity.Count != listEntity.Count)
                return false;
            // Sorted copies make {3, 1} equal to {1, 3}; the equal counts checked earlier keep the
            // indexes in range.
            List<int> mine = SortedEntityIds();
            List<int> theirs = other.SortedEntityIds();
            for (int i = 0; i < mine.Count; i++)
            {
                if (mine[i] != theirs[i])
                    return false;
            }
            return true;
        }

        private List<int> SortedEntityIds()
        {
            List<int> ids = new List<int>(listEntity.Count);
            foreach (BOEntity bo in listEntity)
            {
                ids.Add(bo.ID);
            }
            ids.Sort();
            return ids;
        }
        #endregion

        #region IComparable<MEntity> Members

        public int CompareTo(MEntity other)
        {
            // A null argument throws NullReferenceException.
            return this.Id.CompareTo(other.Id);
        }

        #endregion
    }
}
