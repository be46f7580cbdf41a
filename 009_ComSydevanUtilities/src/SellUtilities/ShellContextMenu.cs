/*
 * An exception type for shell context menu failures, and an event payload that carries a hook code
 * with its two raw message arguments.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Com.Sydevan.Utilities.SellUtilities
{
public class ShellContextMenuException : Exception {
   public ShellContextMenuException() {
   }

   public ShellContextMenuException(string message) : base(message) {
   }
}

public class HookEventArgs : EventArgs {
   public Int32 HookCode; // Hook code
   public IntPtr wParam;      // WPARAM argument
   public IntPtr lParam;      // LPARAM argument
}
}
