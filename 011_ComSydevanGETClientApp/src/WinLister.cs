/*
 * Keeps a static registry of application forms and relays their events through static events of
 * its own. Add registers a form, hooks its Activated event and, for a GETWindow, relays entity
 * selection, framework messages and custom tasks. Remove unregisters a form, and ActiveForm
 * reports the last form that was added or activated. CloseAll closes every registered form and
 * retries any that fail after two seconds on a timer thread. The nested argument classes carry
 * status messages with an optional percentage, and entity selections.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Keeps track of the application's open windows and relays their events.
    /// </summary>
    public static class WinLister
    {
        public static event EventHandler evtContentChanged;
        public static event EventHandler<EntitiesEventArgs> evtEntitiesSelectedInWindow;
        public static event EventHandler<FrameworkMessageArgs> FrameworkMessageSent;
        public static event EventHandler<FormEventArgs> evtFormActivated;
        public static event EventHandler<TaskSelectedEventArgs> CustomTaskSelected;

        /// <summary>
        /// Registered forms in insertion order; the static constructor creates this list once and
        /// nothing replaces it.
        /// </summary>
        private static List<Form> _forms = null;
        /// <summary>
        /// Last form stored by Add or activated; Remove does not clear it, so it can still refer to
        /// a form that is no longer registered.
        /// </summary>
        private static Form _lastActive = null;

        static WinLister()
        {
            _forms = new List<Form>();
        }

        /// <summary>
        /// Rejects null and already-stored forms first. With addInLister false, the form is neither
        /// stored nor tracked for activation. A GETWindow still gets its relay handlers, and
        /// listeners still receive evtContentChanged. Such a form can be passed again without the
        /// duplicate check catching it, and each call attaches the handlers again.
        /// </summary>
        public static void Add(Form form, bool addInLister)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            if (_forms.Contains(form))
            {
                throw new UserInterfaceException("Form is already recorded into the WinLister");
            }
            if (addInLister)
            {
                _forms.Add(form);
                form.Activated += new EventHandler(OnFormActivated);
                // A newly stored form counts as active before its Activated event has fired.
                _lastActive = form;
            }
            // The relay handlers are attached whether or not the form was stored.
            GETWindow window = form as GETWindow;
            if (window != null)
            {
                window.evtEntitiesSelected += new EventHandler<EntitiesEventArgs>(OnEntitiesSelectedSomewhere);
                window.FrameworkMessageSent += new EventHandler<FrameworkMessageArgs>(OnFrameworkMessageSent);
                window.CustomTaskSelected += new EventHandler<TaskSelectedEventArgs>(OnCustomTaskSelected);
            }
            // Raised with a null sender, whether or not the form was stored.
            if (evtContentChanged != null)
            {
                evtContentChanged(null, new EventArgs());
            }
        }

        /// <summary>
        /// Forwards the event with the originating window as sender.
        /// </summary>
        private static void OnCustomTaskSelected(object sender, TaskSelectedEventArgs args)
        {
            if (CustomTaskSelected != null)
            {
                CustomTaskSelected(sender, args);
            }
        }

        private static void OnFrameworkMessageSent(object sender, FrameworkMessageArgs e)
        {
            if (FrameworkMessageSent != null)
            {
                FrameworkMessageSent(sender, e);
            }
        }

        /// <summary>
        /// Relays only non-null, non-empty selections. They are re-raised with a null sender, so
        /// the window that sent them is not passed on.
        /// </summary>
        private static void OnEntitiesSelectedSomewhere(object sender, EntitiesEventArgs e)
        {
            if (e.List == null)
            {
                return;
            }
            if (e.List.Count > 0 && evtEntitiesSelectedInWindow != null)
            {
                evtEntitiesSelectedInWindow(null, e);
            }
        }

        /// <summary>
        /// Only stored forms get this handler, so sender is a Form. The field is updated before
        /// notifying, so listeners reading ActiveForm already see the new form.
        /// </summary>
        private static void OnFormActivated(object sender, EventArgs e)
        {
            _lastActive = (Form)sender;
            if (evtFormActivated != null)
            {
                evtFormActivated(sender, new FormEventArgs(sender as Form));
            }
        }

        /// <summary>
        /// A null form throws; a form that is not registered is ignored and raises no event.
        /// Handlers attached by Add stay attached, so a removed GETWindow keeps relaying its
        /// events.
        /// </summary>
        public static void Remove(Form form)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            if (_forms.Contains(form))
            {
                _forms.Remove(form);
                if (evtContentChanged != null)
                {
                    evtContentChanged(null, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Titles are produced lazily. Adding or removing forms while this sequence is being
        /// enumerated makes the List enumerator throw InvalidOperationException.
        /// </summary>
        public static IEnumerable<string> FormTitles
        {
            get
            {
                foreach (Form form in _forms)
                {
                    yield return GetFormTitle(form);
                }
            }
        }

        /// <summary>
        /// Returns the live list rather than a snapshot, so callers see later Add and Remove calls.
        /// </summary>
        public static IEnumerable<Form> Forms
        {
            get { return _forms; }
        }

        public static int Count
        {
            get { return _forms.Count; }
        }

        /// <summary>
        /// For docked content, TabText wins and the caption is used only when TabText is null.
        /// </summary>
        public static string GetFormTitle(Form f)
        {
            if (f is DockContent)
            {
                string tabText = ((DockContent)f).TabText;
                return tabText ?? f.Text;
            }
            return f.Text;
        }

        /// <summary>
        /// The getter returns the last tracked form that was added or activated. The setter only
        /// asks the form to activate (a docked window through its panel, which brings its tab to the
        /// front); the field updates when Activated fires.
        /// </summary>
        public static Form ActiveForm
        {
            get { return _lastActive; }
            set
            {
                if (value is DockContent content)
                {
                    content.Activate();
                }
                else if (value != null)
                {
                    value.Activate();
                }
            }
        }

        /// <summary>
        /// Matches the exact runtime type only, so a subclass of T is skipped. For example,
        /// FindForm&lt;GETWindow&gt;() finds no derived window. Returns an empty list when nothing
        /// matches.
        /// </summary>
        public static IList<T> FindForm<T>() where T : GETWindow
        {
            List<T> found = new List<T>();
            foreach (Form form in _forms)
            {
                if (form.GetType() == typeof(T))
                {
                    found.Add((T)form);
                }
            }
            return found;
        }

        /// <summary>
        /// Loops over an array copy because Remove changes _forms during the loop, and enumerating
        /// the list directly would throw. The matching forms are unregistered but not closed.
        /// </summary>
        public static IList<T> RemoveForm<T>() where T : GETWindow
        {
            List<T> found = new List<T>();
            foreach (Form form in _forms.ToArray())
            {
                if (form.GetType() == typeof(T))
                {
                    found.Add((T)form);
                    Remove(form);
                }
            }
            return found;
        }

        public static void CloseAll()
        {
            // Snapshots the registry so the loop below is unaffected if _forms changes while forms
            // close.
            List<Form> formsToClose = new List<Form>();
            if (_forms.Count > 0)
            {
                foreach (Form form in _forms)
                {
                    formsToClose.Add(form);
                }

                List<Form> delayed = new List<Form>();
                foreach (Form form in formsToClose)
                {
                    // Forms without a handle, or already disposed, are skipped; they are neither
                    // closed nor retried.
                    if (form.IsHandleCreated && !form.IsDisposed)
                    {
                        try
                        {
                            form.Close();
                        }
                        catch (Exception)
                        {
                            // A form whose Close throws gets one more attempt later.
                            delayed.Add(form);
                        }
                    }
                }
                if (delayed.Count > 0)
                {
                    // One-shot timer: it fires once after 2000 ms, and the Infinite period stops
                    // it repeating. The callback runs on a thread-pool thread, not the UI thread.
                    new System.Threading.Timer(new System.Threading.TimerCallback(CloseDelayedWindowsCallback), delayed, 2000, System.Threading.Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Second attempt, run on the timer's thread: a GETWindow gets InvokeClose and other forms
        /// get Close directly. If that throws, it falls back to hiding. A GETWindow gets
        /// InvokeHide, then every form gets Hide queued to its UI thread through BeginInvoke. Any
        /// further exception is swallowed, so a form can stay open.
        /// </summary>
        private static void CloseDelayedWindowsCallback(object state)
        {
            List<Form> delayed = state as List<Form>;
            if (delayed != null && delayed.Count > 0)
            {
                foreach (Form form in delayed)
                {
                    try
                    {
                        if (form is GETWindow)
                        {
                            (form as GETWindow).InvokeClose();
                        }
                        else
                        {
                            form.Close();
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            if (form is GETWindow)
                            {
                                (form as GETWindow).InvokeHide();
                            }
                            form.BeginInvoke(new MethodInvoker(form.Hide));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes a settings change to each stored GETWindow in registration order; other forms,
        /// and those added with addInLister false, get nothing.
        /// </summary>
        public static void OnSettingsChanged(object sender, SettingsEventArgs args)
        {
            foreach (Form form in _forms)
            {
                if (form is GETWindow)
                {
                    (form as GETWindow).UserSettingsChanged(sender, args);
                }
            }
        }

        /// <summary>
        /// A status message with an optional percentage; the parameterless form has an empty
        /// message, no percentage and IsEmpty true.
        /// </summary>
        public class FrameworkMessageArgs : EventArgs
        {
            private string message;
            private int? percent;

            public FrameworkMessageArgs(string message, int? percent)
            {
                this.message = message;
                this.percent = percent;
            }

            public FrameworkMessageArgs(string message)
                : this(message, null)
            {
            }

            public FrameworkMessageArgs()
                : this(string.Empty, null)
            {
            }

            public bool HasMessage
            {
                // Compares against string.Empty, so a null message still reports true.
                get { return message != string.Empty; }
            }

            public bool HasPercent
            {
                get { return percent.HasValue; }
            }

            public bool IsEmpty
            {
                get { return !percent.HasValue && message == string.Empty; }
            }

            /// <summary>
            /// Check HasPercent first, because reading Value of an empty nullable throws
            /// InvalidOperationException.
            /// </summary>
            public int Percent
            {
                get { return percent.Value; }
            }

            public string Message
            {
                get { return message; }
            }

            public override string ToString()
            {
                // For example, ("Loading", 40) gives "Loading/40" and ("Loading", null) gives
                // "Loading/".
                return string.Format("{0}/{1}", message, percent);
            }
        }

        /// <summary>
        /// Normalises its input so that a missing selection is always null. A null entity, a null
        /// list and an empty list all leave List null. One entity is wrapped in a new one-item
        /// list, and a non-empty list is passed to a new BOEntityList. ContainsEntities is
        /// therefore just a null test.
        /// </summary>
        public class EntitiesEventArgs : EventArgs
        {
            private BOEntityList list;

            public EntitiesEventArgs()
            {
                list = null;
            }

            public EntitiesEventArgs(BOEntity entity)
            {
                if (entity == null)
                {
                    list = null;
                    return;
                }
                list = new BOEntityList();
                list.Add(entity);
            }

            public EntitiesEventArgs(BOEntityList entities)
            {
                if (entities == null)
                {
                    list = null;
                    return;
                }
                if (entities.Count == 0)
                {
                    list = null;
                    return;
                }
                list = new BOEntityList(entities);
            }

            public BOEntityList List
            {
                get { return list; }
            }

            public bool ContainsEntities
            {
                get { return list != null; }
            }
        }
    }
}
