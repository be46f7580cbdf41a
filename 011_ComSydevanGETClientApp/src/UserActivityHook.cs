/*
 * Registers itself as a WinForms message filter, so it sees the mouse and keyboard messages that
 * pass through the application's message loop before they are dispatched to any control.
 * PreFilterMessage maps the Windows mouse messages to MouseEventArgs taken at the current cursor
 * position, and the key and character messages to KeyEventArgs and KeyPressEventArgs, then raises
 * the matching event if it has subscribers. The two flags set in the constructor select what is
 * reported. Start adds the filter once, and Stop clears the flags and removes the filter only when
 * both are off. No message is ever consumed.
 */
using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Watches the mouse and keyboard activity of all the application's windows, whatever window
    /// has the focus, and reports it by events. Mouse positions are given in screen coordinates.
    /// Start installs the watch, Stop removes it.
    /// </summary>
    public class UserActivityHook : IMessageFilter, IDisposable
    {
        /// <summary>
        /// Windows keyboard message numbers handled by PreFilterMessage.
        /// </summary>
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
        /// <summary>
        /// Mouse messages run from WM_MOUSEMOVE to WM_MOUSEWHEEL, which lets PreFilterMessage test
        /// them as a single range.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_LBUTTONDBLCLK = 0x203,
            WM_RBUTTONDOWN = 0x204, WM_RBUTTONUP = 0x205, WM_RBUTTONDBLCLK = 0x206,
            WM_MBUTTONDOWN = 0x207, WM_MBUTTONUP = 0x208, WM_MBUTTONDBLCLK = 0x209, WM_MOUSEWHEEL = 0x20A;

        private bool _mouse;
        private bool _keyboard;
        /// <summary>
        /// True while the filter is registered; it guards against adding the filter twice or
        /// removing it when absent.
        /// </summary>
        private bool _installed;

        public event MouseEventHandler OnMouseActivity;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;

        public UserActivityHook(bool mouse, bool keyboard)
        {
            _mouse = mouse;
            _keyboard = keyboard;
        }

        public void Start()
        {
            if (_installed) return;
            Application.AddMessageFilter(this);
            _installed = true;
        }

        public void Stop()
        {
            // Clears both flags and removes the filter, swallowing any error.
            Stop(true, true, false);
        }

        /// <summary>
        /// Stops watching the mouse and/or the keyboard; the watch is removed when neither is left.
        /// An error while removing it is thrown only when throwExceptions is set.
        /// </summary>
        public void Stop(bool mouse, bool keyboard, bool throwExceptions)
        {
            if (mouse) _mouse = false;
            if (keyboard) _keyboard = false;
            // Stopping only the mouse, for example, leaves the filter in place for the keyboard.
            if (_installed && !_mouse && !_keyboard)
            {
                try
                {
                    Application.RemoveMessageFilter(this);
                    // Set only after a successful removal, so a failed removal leaves the hook
                    // marked installed and a later Stop tries again.
                    _installed = false;
                }
                catch (Exception)
                {
                    if (throwExceptions) throw;
                }
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // The keyboard branch runs only when this one is not taken, for example when mouse
            // watching is off or OnMouseActivity has no subscriber.
            if (_mouse && OnMouseActivity != null && m.Msg >= WM_MOUSEMOVE && m.Msg <= WM_MOUSEWHEEL)
            {
                MouseButtons button = MouseButtons.None;
                int clicks = 0;
                switch (m.Msg)
                {
                    // Down and up messages count as one click and double-click messages as two; a
                    // move or a wheel message keeps None and 0.
                    case WM_LBUTTONDOWN: case WM_LBUTTONUP: button = MouseButtons.Left; clicks = 1; break;
                    case WM_LBUTTONDBLCLK: button = MouseButtons.Left; clicks = 2; break;
                    case WM_RBUTTONDOWN: case WM_RBUTTONUP: button = MouseButtons.Right; clicks = 1; break;
                    case WM_RBUTTONDBLCLK: button = MouseButtons.Right; clicks = 2; break;
                    case WM_MBUTTONDOWN: case WM_MBUTTONUP: button = MouseButtons.Middle; clicks = 1; break;
                    case WM_MBUTTONDBLCLK: button = MouseButtons.Middle; clicks = 2; break;
                }
                // The wheel delta is the signed high word of WParam: a high word of 0xFF88 becomes
                // -120 through the short cast.
                int delta = m.Msg == WM_MOUSEWHEEL ? (short)((m.WParam.ToInt64() >> 16) & 0xFFFF) : 0;
                OnMouseActivity(this, new MouseEventArgs(button, clicks, Control.MousePosition.X, Control.MousePosition.Y, delta));
            }
            else if (_keyboard)
            {
                switch (m.Msg)
                {
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                        // WParam holds the virtual-key code, and the current modifiers are ORed
                        // in: A pressed with Ctrl gives Keys.A | Keys.Control.
                        if (KeyDown != null) KeyDown(this, new KeyEventArgs((Keys)m.WParam.ToInt32() | Control.ModifierKeys));
                        break;
                    case WM_KEYUP:
                    case WM_SYSKEYUP:
                        if (KeyUp != null) KeyUp(this, new KeyEventArgs((Keys)m.WParam.ToInt32() | Control.ModifierKeys));
                        break;
                    case WM_CHAR:
                        // For WM_CHAR, WParam is the character code itself.
                        if (KeyPress != null) KeyPress(this, new KeyPressEventArgs((char)m.WParam.ToInt32()));
                        break;
                }
            }
            // The messages always go on to their windows.
            return false;
        }

        public void Dispose()
        {
            // Disposing removes the filter just as Stop() does.
            Stop(true, true, false);
        }
    }
}
