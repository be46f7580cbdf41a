using System.Runtime.InteropServices;

namespace Com.Sydevan.GET.ClientApp.Windows
	{
	public partial class BrowserWindow
		{

		/// <summary>
		/// Event required to attach to the NavigateError ActiveX event
		/// </summary>
		[ComImport, TypeLibType(TypeLibTypeFlags.FHidden), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
        public interface DWebBrowserEvents2
            {
            /// <summary>
            /// Occurs when there is a problem navigating to the requested URL
            /// </summary>
            /// <param name="pDisp"></param>
            /// <param name="URL"></param>
            /// <param name="frame"></param>
            /// <param name="statusCode"></param>
            /// <param name="cancel"></param>
            [DispId(0x10f)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
            }
		}
	}
