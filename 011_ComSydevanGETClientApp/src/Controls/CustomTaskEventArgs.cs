using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Controls {
    /// <summary>
    /// Element responsible for associating a custom task value with a collection of
    /// <see cref="BusinessObjects.BOEntity"/> objects.
    /// </summary>
    public sealed class CustomTaskEventArgs : EventArgs {
        /// <summary>
        /// Tasks available for notifying the client interface.
        /// </summary>
        public enum Tasks {
            Nothing = 0,
            AddToBasket = 1,
            BusinessCard = 2,
            ListOfSubsidiaries = 3,
            ListOfshareholders = 4,
            RelatedPeople = 5,
            RelatedCompanies = 6,
            ListOfInsideCompanies = 7,
            ListOfInsidePeople = 8
        };
        #region FIELDS
        private Tasks task;
        private BOEntityList objlist;
        #endregion
        #region CONSTRUCTORS
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomTaskEventArgs()
            : base() {
            task = Tasks.Nothing;
            objlist = new BOEntityList();
        }
        /// <summary>
        /// Parameter constructor I.
        /// </summary>
        /// <param name="task">Task to be represented.</param>
        /// <param name="obj">Loaded <see cref="BusinessObjects.BOEntity"/> object.</param>
        public CustomTaskEventArgs(Tasks task, BOEntity obj)
            : base() {
            this.task = task;
            this.objlist = new BOEntityList();
            objlist.Add(obj);
        }
        /// <summary>
        /// Parameter constructor II.
        /// </summary>
        /// <param name="taskName">Textual description of the task to be represented.</param>
        /// <param name="obj">Loaded <see cref="BusinessObjects.BOEntity"/> object.</param>
        public CustomTaskEventArgs(string taskName, BOEntity obj)
            : base() {
            Tasks t = Tasks.Nothing;
            try {
                t = (Tasks)Enum.Parse(typeof(Tasks), taskName);
            }
            catch (ArgumentException) { }
            this.task = t;
            this.objlist = new BOEntityList();
            this.objlist.Add(obj);
        }
        /// <summary>
        /// Parameter constructor III.
        /// </summary>
        /// <param name="task">Task to be represented.</param>
        /// <param name="list">Non-empty <see cref="BOEntityList"/> object.</param>
        public CustomTaskEventArgs(Tasks task, BOEntityList list)
            : base() {
            this.task = task;
            this.objlist = list;
        }
        #endregion
        #region PROPERTIES
        public Tasks Task { get { return this.task; } }

        /// <summary>
        /// Returns reference to associated list.
        /// </summary>
        /// <seealso cref="BusinessObjects.BOEntity"/>
        /// <seealso cref="BusinessObjects.BOEntityList"/>
        public BOEntityList BusinessObjects { get { return this.objlist; } }
        #endregion
        #region OVERRIDE METHODS
        /// <summary>
        /// Implements <see cref="System.Object.GetHashCode"/> method. Overriden.
        /// </summary>
        /// <returns>Some integer hash value.</returns>
        public override int GetHashCode() {
            return this.task.GetHashCode() ^ this.objlist.GetHashCode();
        }
        /// <summary>
        /// Implements <see cref="System.Object.ToString"/> method. Overriden.
        /// </summary>
        /// <returns>String representation of this object.</returns>
        public override string ToString() {
            int count = 0;
            if (this.objlist != null) count = this.objlist.Count;
            return string.Format("CustomTaskEventArgs({0};{1} elmts)",
                this.task, count);
        }
        /// <summary>
        /// Implements <see cref="System.Object.Equals"/> method. Overriden.
        /// </summary>
        /// <param name="obj">Some object.</param>
        /// <returns>
        /// <b>true</b> if both objects are native equals.
        /// <b>false</b> otherwise.
        /// </returns>
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (!(obj is CustomTaskEventArgs)) return false;

            CustomTaskEventArgs other = obj as CustomTaskEventArgs;
            return (this.task == other.task && this.objlist.Equals(other.objlist));
        }
        #endregion
    }
}
