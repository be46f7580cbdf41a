using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace GoVisualLib {
	/// <summary>
	/// Action from Layout command: add a entity Action, del, Valid Action, Invalid Action
	/// </summary>
	public class EntityEventArgs : EventArgs {
		
		private BOEntityList list;
        /// <summary>
        /// the entity.
        /// </summary>
        public BOEntity Entity {
            get {
                // An empty list gives null instead of throwing; with several entities only the
                // first is returned.
                if(list.Count < 1) return null;
                return list[0];
            }

        }

        /// <summary>
        /// the entity list.
        /// </summary>
        public BOEntityList Entities {
            get {
                return this.list;
            }
        }

        /// <summary>
        /// construct EntityEventArgs
        /// </summary>
        /// <param name="entity"></param>
        public EntityEventArgs(BOEntity entity) {
			// The single entity is added even when null.
			this.list = new BOEntityList();
            this.list.Add(entity);
		}

        /// <summary>
        /// Construct EntityEventArgs
        /// </summary>
        /// <param name="list"></param>
        public EntityEventArgs(BOEntityList list) {
			// Copies the caller's list into a new one, so later changes to the caller's list do
			// not reach this event. A null list throws here.
			this.list = new BOEntityList( list.Count);
            this.list.AddRange(list);
		}
	}//end EntityEventArgs

}//end namespace GoVisualLib
