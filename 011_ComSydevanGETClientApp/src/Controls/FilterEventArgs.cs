/*
 * Carries a filter request as event data: the case statuses, filter nodes, optional sort criteria
 * and an apply-next flag given at construction, all exposed read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public class FilterEventArgs : EventArgs
    {
        private List<BOFilterSortCriterion> _sorts;
        private ICollection<BOFilterNode> _nodes;
        private string[] _caseStatuses;
        private bool _applyNext;

        public FilterEventArgs(string[] caseStatuses, ICollection<BOFilterNode> nodes, List<BOFilterSortCriterion> sorts = null, bool applyNext = true)
            : base()
        {
            _nodes = nodes;
            _caseStatuses = caseStatuses;
            _sorts = sorts;
            _applyNext = applyNext;
        }

        /// <summary>
        /// Swaps a null sort list for an empty one on first read, so callers can add criteria
        /// without a null check.
        /// </summary>
        public ICollection<BOFilterSortCriterion> Sorts
        {
            get
            {
                if (_sorts == null)
                {
                    _sorts = new List<BOFilterSortCriterion>();
                }
                return _sorts;
            }
        }

        public ICollection<BOFilterNode> FilterNodes
        {
            get { return _nodes; }
        }

        public string[] CaseStatuses
        {
            get { return _caseStatuses; }
        }

        public bool ApplyNext
        {
            get { return _applyNext; }
        }

        /// <summary>
        /// Joins the ToString of each node with semicolons: nodes printing A and B give "A;B", and
        /// an empty collection gives "". The node collection must not be null.
        /// </summary>
        public override string ToString()
        {
            List<string> nodeDesc = new List<string>();

            foreach(BOFilterNode node in _nodes)
            {
                nodeDesc.Add(node.ToString());
            }
            return String.Join(";", nodeDesc.ToArray());
        }
    }
}
