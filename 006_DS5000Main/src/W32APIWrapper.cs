/*
 * Declares user32 imports and constants for finding a window by title and sending it messages,
 * including WM_COPYDATA with a string payload. Window handles are declared as int throughout, and
 * the custom WM_WLAN messages are offsets from WM_USER.
 */
using System;
using System.Runtime.InteropServices;

namespace DS5000Main
{
    class W32APIWrapper
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr  dwData;
            public int    cbData;
            /// <summary>
            /// lpData is marshaled as a pointer to an ANSI copy of the string; cbData is not
            /// computed here, so senders must set it to the byte count including the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] public string lpData;
        }

        public const int SW_HIDE			        = 0;
        public const int SW_SHOWNORMAL		        = 1;
        public const int SW_NORMAL			        = 1;
        public const int SW_SHOWMINIMIZED	        = 2;
        public const int SW_SHOWMAXIMIZED	        = 3;
        public const int SW_MAXIMIZE		        = 3;
        public const int SW_SHOWNOACTIVATE        = 4;
        public const int SW_SHOW			        = 5;
        public const int SW_MINIMIZE		        = 6;
        public const int SW_SHOWMINNOACTIVE       = 7;
        public const int SW_SHOWNA		        	= 8;
        public const int SW_RESTORE		        	= 9;
        public const int SW_SHOWDEFAULT	        = 10;
        public const int SW_FORCEMINIMIZE	        = 11;
        public const int SW_MAX				        = 11;

        public const int WM_CLOSE                   = 0x0010;
        public const int WM_SHOWWINDOW          = 0x0018;
        public const int WM_COPYDATA                = 0x004A;
        public const int WM_USER                = 1024;
        /// <summary>
        /// WM_USER is 1024, so these six messages run from 1034 to 1039.
        /// </summary>
        public const int WM_WLAN_SSID		=(WM_USER + 10);
        public const int WM_WLAN_KEY		=(WM_USER + 11);
        public const int WM_WLAN_START		=(WM_USER + 12);
        public const int WM_WLAN_STOP		=(WM_USER + 13);
        public const int WM_WLAN_EXIT		=(WM_USER + 14);
        public const int WM_WLAN_STOPTHREAD	=(WM_USER + 15);

        [DllImport("User32.dll")]
        public static extern int FindWindow( string lpClassName, string lpWindowName  );

        /// <summary>
        /// SendMessage does not return until the target window has handled the message, which keeps
        /// the marshaled COPYDATASTRUCT and its string alive for the receiver.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SendMessage( int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam );
        
        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("User32.dll")]
        public static extern int PostMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("User32.dll")]
        public static extern int PostMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(int hWnd, int nCmdShow);

    }
}
