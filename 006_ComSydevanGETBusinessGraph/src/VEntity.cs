/*
 * Vertex data wrapping a business entity: it copies the entity's display name and ID and holds a
 * layout level and the NbOffspring and NbAncestor counts that DataGraph fills in.
 */
using System;
using Com.Sydevan.GET.Business.Graph.GraphInterface;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph
{
    public class VEntity : IEntity
    {
        protected string _dispName;
        protected int _id;
        /// <summary>
        /// Int32.MaxValue marks the level as not assigned; levelAssigned and levelFromZero test for
        /// it.
        /// </summary>
        protected int _level=Int32.MaxValue;
        protected int _NbOffspring;
        protected int _NbAncestor;
        protected BOEntity _entity;
        public VEntity()
        {
        }
        public VEntity(BOEntity n)
        {
            _dispName=n.DisplayName;
            _id=n.ID;
            _entity=n;
        }
        /// <summary>
        /// Built without a business entity, so Entity stays null.
        /// </summary>
        public VEntity(string dn,int id)
        {
            _dispName=dn;
            _id=id;
        }
        #region IEntity Members

        public int ID
        {
            get { return _id; }
            set{_id=value;}
        }

        public String DisplayName
        {
            get { return _dispName; }
            
        }
        public BOEntity Entity
        {
            get { return _entity; }
        }

        public int level
        {
            get
            {
                 return _level;
            }
            set
            {
                _level = value;
            }
        }
        public int NbOffspring
        {
            get
            {
                return _NbOffspring;
            }
            set
            {
                _NbOffspring = value;
            }
        }

        public int NbAncestor
        {
            get
            {
                return _NbAncestor;
            }
            set
            {
                _NbAncestor = value;
            }
        }


        public bool levelAssigned
        {
            get
            {
                 return !(_level==Int32.MaxValue);
            }
        }
        /// <summary>
        /// Returns initialValue itself when no level is set; otherwise the distance between them,
        /// so level 2 with initialValue 5 gives 3.
        /// </summary>
        public int levelFromZero(int initialValue)
        {
            if (_level == Int32.MaxValue)
                return initialValue;
            
            return Math.Abs(_level - initialValue); 
        }
        #endregion

    }
}
