using System;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// Specifies the structure of (theme-related) links between groups
    /// </summary>
    public class GroupGroupGraph
    {
        /// <summary>
        /// Only the setter validates its value. The constructor accepts any groupID, including
        /// values below 1.
        /// </summary>
        public GroupGroupGraph(int groupID, double minWeight, int maxNofJumps, int maxNofGroups)
        {
            _GroupLegalLinks = new BORelationList();
            _Groups = new BOEntityList();
            _groupID = groupID;
            _minWeight = minWeight;
            _maxNofJumps = maxNofJumps;
            _maxNofGroups = maxNofGroups;   
        }
        /// <summary>
        /// Gets or sets the ID of the group at the center of this graph
        /// </summary>
        public int GroupID
        {
            get { return _groupID; }
            set { 
                // Group IDs must be 1 or greater.
                if(value<1) throw new ArgumentException("value");
                _groupID = value; 
            }
        }

        /// <summary>
        /// Specifies the maximum number of jumps from "GroupID"
        /// </summary>
        public int MaxNofJumps
        {
            get { return _maxNofJumps; }
            // No range check is made, so zero or negative limits are accepted as they are.
            set { _maxNofJumps = value; }
        }
        /// <summary>
        /// Specifies the maximum number of groups from "GroupID"
        /// </summary>
        public int MaxNofGroups
        {
            get { return _maxNofGroups; }
            set { _maxNofGroups = value; }
        }
        /// <summary>
        /// Minimum weight of theme links between two adjacent groups in the graph
        /// This exists if Jump1's edgeweight >= MinWedge
        /// 
        /// Jump1 = GroupID -> @red / @red -> @orange / GroupID -> @orange ?
        /// 
        /// Jump1 && It is described by goodConn1 && Theta (@red) < 2PHI && 
        /// Jump2 &&
        /// ....
        /// </summary>
        public double MinWeight
        {
            get { return _minWeight; }
            set { _minWeight = value; }
        }
        /// <summary>
        /// The result of this method is:
        /// Jump1 && It is described by goodConn1 && Theta (@red) < 2PHI && 
        /// Jump2 &&
        /// Jump3 &&
        /// Jump4 &&
        /// Jump5 (if x=5)
        /// 
        /// where a JumpX equals goodConnX (a relation in the hasRelation1N or hasRelation2N property)
        /// 
        /// </summary>
        public BORelationList GroupLegalLinks
        {
            get { return _GroupLegalLinks; }
            set { _GroupLegalLinks = value; }
        }
        /// <summary>
        /// Includes 
        /// -> hasRelationP (all groups involved n the graph as specified bu minWeight), 
        /// -> hasRelation1N (all groups involved in the GroupLegalLinks)
        /// hasRelation2N
        /// </summary>
        public BOEntityList Groups
        {
            get { return _Groups; }
            set { _Groups = value; }
        }

        private int _groupID;
        private int _maxNofJumps;
        private int _maxNofGroups;
        private double _minWeight;
        private BORelationList _GroupLegalLinks;
        private BOEntityList _Groups;
    }
}
