/*
 * Records the graphs a user has viewed as an ordered list of entries and tracks one current
 * position in it; each entry pairs the origin objects with a Go document and a parameter string.
 * Add appends an entry, makes it current and adds a context-menu item whose click goes to the
 * handler given to the constructor. GoBack, GoForward and GoTo move the position and raise
 * SelectionChanged, while Next, Previous and the private indexer read around it without moving.
 * The history owns the menu strip and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;


namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    public sealed class GraphHistory : IDisposable
    {
        private EventHandler
            onItemClick;
        /// <summary>
        /// Entries in insertion order; also the lock object for Add, GoBack, GoForward and GoTo.
        /// </summary>
        private List<GraphHistoryElement>
            elmts;
        private int
            current;
        private ContextMenuStrip
            context;
        public event EventHandler
            SelectionChanged;
        public event EventHandler
            ItemAdded;

        public GraphHistory(EventHandler onItemClick)
        {
            elmts = new List<GraphHistoryElement>();
            context = new ContextMenuStrip();
            this.onItemClick = onItemClick;
        }
        /// <summary>
        /// The count before adding equals the new entry's index, so the new entry becomes current;
        /// entries after the old position are kept. With 3 entries and current 0, Add makes current
        /// 3 and the list holds 4 entries.
        /// </summary>
        public void Add(GraphHistoryElement elmt)
        {
            lock (elmts)
            {
                current = elmts.Count;
                elmts.Add(elmt);
                AddContextItem(elmt);
                if (ItemAdded != null)
                    ItemAdded(this, new EventArgs());
            }
        }
        /// <summary>
        /// Steps back through the bounds-checked indexer. At position 0 the index -1 yields null,
        /// so current stays the same, no event fires and null is returned.
        /// </summary>
        public GraphHistoryElement GoBack()
        {
            GraphHistoryElement
                value = null;
            lock (elmts)
            {
                int
                    pos = current - 1;
                value = this[pos];
                if (value != null)
                {
                    current = pos;
                    if (SelectionChanged != null)
                        SelectionChanged(this, new EventArgs());
                }
            }
            return value;
        }
        /// <summary>
        /// Mirrors GoBack: past the last entry it returns null and leaves current unchanged.
        /// </summary>
        public GraphHistoryElement GoForward()
        {
            GraphHistoryElement
                value = null;
            lock (elmts)
            {
                int
                    pos = current + 1;
                value = this[pos];
                if (value != null)
                {
                    current = pos;
                    if (SelectionChanged != null)
                        SelectionChanged(this, new EventArgs());
                }
            }
            return value;
        }
        /// <summary>
        /// Finds the element with IndexOf; if it is already current, it returns true at once
        /// without raising SelectionChanged.
        /// </summary>
        public bool GoTo(GraphHistoryElement elmt)
        {
            bool
                result = false;
            int
                index = elmts.IndexOf(elmt);
            if (index == current)
                return true;
            lock (elmts)
            {
                current = index;
                if (SelectionChanged != null)
                    SelectionChanged(this, new EventArgs());
            }
            return result;
        }
        public bool IsCurrent(GraphHistoryElement elmt)
        {
            return (elmts.IndexOf(elmt) == current);
        }
        public bool IsCurrent(int index)
        {
            return index == current;
        }
        /// <summary>
        /// The tooltip names all the origins, and the text is the first origin's name or empty. Tag
        /// carries the element, so the shared click handler can tell which entry was chosen.
        /// </summary>
        private void AddContextItem(GraphHistoryElement elmt)
        {
            ToolStripMenuItem
                item = new ToolStripMenuItem();
            item.ToolTipText = BOList.BuildName(elmt.Origins);
            if (elmt.Origins.First != null)
                item.Text = elmt.Origins.First.Name;
            else
                item.Text = string.Empty;
            item.Tag = elmt;
            item.Click += onItemClick;
            context.Items.Add(item);
        }
        public ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return context;
            }
        }
        /// <summary>
        /// Indexes the list directly, so unlike Next and Previous it needs at least one entry and a
        /// current index in range.
        /// </summary>
        public GraphHistoryElement Current
        {
            get
            {
                return elmts[current];
            }
        }
        public GraphHistoryElement Next
        {
            get
            {
                if (elmts.Count == 0)
                    return null;
                else if (current + 1 < elmts.Count)
                    return elmts[current + 1];
                else
                    return null;
            }
        }
        public GraphHistoryElement Previous
        {
            get
            {
                if (elmts.Count == 0)
                    return null;
                else if (current - 1 >= 0)
                    return elmts[current - 1];
                else
                    return null;
            }
        }
        /// <summary>
        /// Returns null instead of throwing for any index outside 0..Count-1; GoBack and GoForward
        /// rely on this to detect the ends.
        /// </summary>
        private GraphHistoryElement this[int seq]
        {
            get
            {
                return ((seq >= 0) && (seq < elmts.Count)) ? elmts[seq] : null;
            }
        }
        /// <summary>
        /// Iterates the live list, so adding an entry while a caller is still enumerating makes the
        /// List enumerator throw.
        /// </summary>
        public IEnumerable<GraphHistoryElement> Elements
        {
            get
            {
                foreach (GraphHistoryElement elmt in elmts)
                    yield return elmt;
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            if (context != null)
                context.Dispose();
        }
        #endregion
    }
    public sealed class GraphHistoryElement
    {
        string
            parms = string.Empty;
        BOList
            origins;
        Northwoods.Go.GoDocument
            doc;

        /// <summary>
        /// Origins and document are required. If parms is null, it replaces the empty-string
        /// default.
        /// </summary>
        public GraphHistoryElement(BOList origins, Northwoods.Go.GoDocument doc, string parms)
        {
            if (origins == null)
                throw new ArgumentNullException("origins");
            if (doc == null)
                throw new ArgumentNullException("doc");
            this.origins = origins;
            this.parms = parms;
            this.doc = doc;
        }

        public Northwoods.Go.GoDocument Document
        {
            get
            {
                return doc;
            }
        }
        public BOList Origins
        {
            get
            {
                return origins;
            }
        }
        public string ParameterString
        {
            get
            {
                return parms;
            }
        }
    }


}
