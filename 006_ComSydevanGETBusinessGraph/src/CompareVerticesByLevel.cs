/*
 * Orders vertices by their entity's level, lowest first: levels 1 and 2 give -1, and equal levels
 * give 0.
 */
using NGenerics.DataStructures.General;
using System.Collections.Generic;

namespace Com.Sydevan.GET.Business.Graph {
    public class CompareVerticesByLevel : IComparer<Vertex<VEntity>> {
        #region IComparer<Vertex<VEntity>> Members

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IComparer reference, for
        /// example when passed to a Sort call.
        /// </summary>
        int IComparer<Vertex<VEntity>>.Compare(Vertex<VEntity> a, Vertex<VEntity> b) {
            if (a.Data.level == b.Data.level)
                return 0;
            else if (a.Data.level < b.Data.level)
                return -1;
            else
                return 1;                  
        }

        #endregion
    }
}
