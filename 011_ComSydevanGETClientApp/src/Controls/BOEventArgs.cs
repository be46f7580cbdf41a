/*
 * Event data holding a list of business objects, which is either empty or filled from one object
 * or a sequence. Equality ignores order and compares the objects by ID through MemberEquals.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using NGenerics.DataStructures.General;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Generic event descriptor for all custom BO events - Mostly used for opening souce/dest entities in RelationGridControl
    /// and adding items in a KindGridControl with AdvancedBOPopup
    /// </summary>
    public sealed class BOEventArgs : EventArgs
    {
        /// <summary>
        /// Never null: every constructor creates it before any items are added.
        /// </summary>
        private List<BO> content;

        public BOEventArgs()
        {
            content = new List<BO>();
        }

        public BOEventArgs(BO obj): this()
        {
            // A null object is rejected, so the one-item form always holds a real BO.
            if (obj == null)
                throw new ArgumentNullException();

            content.Add(obj);
        }

        public BOEventArgs(IEnumerable<BO> list) : this()
        {
            if (list == null)
                throw new ArgumentNullException();

            content.AddRange(list);
        }

        /// <summary>
        /// The list of BO items involved in this event.
        /// </summary>
        public IEnumerable<BO> Content
        {
            // Returns the list itself as IEnumerable, not a copy.
            get { return content; }
        }

        public BO this[int idx]
        {
            get { return content[idx]; }
        }

        public int Count
        {
            get { return content.Count; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Only another BOEventArgs can be equal; the comparison then goes by IDs.
            if (!(obj is BOEventArgs))
                return false;

            BOEventArgs other = obj as BOEventArgs;
            return MemberEquals(other);
        }
        
        public override int GetHashCode()
        {
            return content.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("BOEventArgs({0} items)", content.Count);
        }

        public bool MemberEquals(BOEventArgs other)
        {
            // Different counts end the comparison early.
            if (this.Count != other.Count)
                return false;

            // The other list's IDs are gathered first, then each ID of this list is looked up:
            // lists {1, 2} and {2, 1} compare equal, while {1, 2} and {1, 3} do not.
            SortedList<int> identifiers = new SortedList<int>();
            foreach (BO item in other.Content)
                identifiers.Add(item.ID);

            bool eq = true;
            foreach (BO item in content)
            {
                if (!identifiers.Contains(item.ID))
                {
                    eq = false;
                    break;
                }
            }
            return eq;
        }
    }
}
