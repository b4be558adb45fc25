/*
 * Starts an external Wi-Fi control program and drives it through window messages. CreateApp
 * launches the executable and looks up its window by title, storing the handle in the static
 * _handle that every other method checks; each sender returns without effect while _handle is 0.
 * SSID and password go over WM_COPYDATA as "ssid <value>" and "pass <value>" text, while start,
 * stop, exit, stop-thread and close are bare messages. Exit, StopThread and Close clear _handle
 * after sending, so CreateApp must run again before further commands.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DS5000Main
{
    class WirelessLanAppAccess
    {
        private static string _progName = "WiFiDirectLegacyCtrl.exe";
        private static string _appPath = string.Empty;
        private static int _handle = 0;

        private static string Command_SSID = "ssid";
        private static string Command_PASS = "pass";

        /// <summary>
        /// Changed only by StartWLAN and StopWLAN, and not when _handle is 0; Exit, StopThread and
        /// Close leave it as it was.
        /// </summary>
        public static bool IsAPStarted { get; private set; } = false;
        /// <summary>
        /// All state is static, so every instance shares it and the constructor does nothing.
        /// </summary>
        public WirelessLanAppAccess()
        {
        }

        #region プロパティ
        public static bool IsAppRunning
        {
            get { return _handle != 0; }
        }

        #endregion

        #region メソッド
        /// <summary>
        /// SSIDを設定
        /// </summary>
        /// <param name="ssid"></param>
        public static void SetSSID(string ssid)
        {
            if (_handle == 0)
            {
                return;
            }

            string param = $"{Command_SSID} {ssid}";
            W32APIWrapper.COPYDATASTRUCT copyData = new W32APIWrapper.COPYDATASTRUCT();

            copyData.dwData = IntPtr.Zero;
            copyData.lpData = param;
            // ANSI byte count plus the terminating null. "ssid ab" has 7 characters, so the
            // result is 8.
            copyData.cbData = System.Text.Encoding.Default.GetByteCount(param) + 1;

            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_COPYDATA, 0, ref copyData);
        }

        /// <summary>
        /// パスワードを設定
        /// </summary>
        /// <param name="passwd"></param>
        public static void SetPassWord(string passwd)
        {
            if (_handle == 0)
            {
                return;
            }

            string param = $"{Command_PASS} {passwd}";
            W32APIWrapper.COPYDATASTRUCT copyData = new W32APIWrapper.COPYDATASTRUCT();
            copyData.dwData = IntPtr.Zero;
            copyData.lpData = param;
            // Same layout as SetSSID: "pass abc" has 8 characters, so cbData is 9 for ASCII text.
            copyData.cbData = System.Text.Encoding.Default.GetByteCount(param) + 1;
            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_COPYDATA, 0, ref copyData);
        }

        public static void StartWLAN()
        {
            if (_handle == 0)
            {
                return;
            }

            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_WLAN_START, 0, 0);
            IsAPStarted = true;
        }
        public static void StopWLAN()
        {
            if (_handle == 0)
            {
                return;
            }

            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_WLAN_STOP, 0, 0);
            IsAPStarted = false;
        }
        public static void Exit()
        {
            if (_handle == 0)
            {
                return;
            }

            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_WLAN_EXIT, 0, 0);
            _handle = 0;
        }
        public static void StopThread()
        {
            if (_handle == 0)
            {
                return;
            }

            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_WLAN_STOPTHREAD, 0, 0);
            _handle = 0;
        }

        public static void Close()
        {
            if (_handle == 0)
            {
                return;
            }

            W32APIWrapper.SendMessage(_handle, W32APIWrapper.WM_CLOSE, 0, 0);
            _handle = 0;
        }

        /// <summary>
        /// In development the bare file name resolves against the current working directory; in
        /// production a fixed install path is used.
        /// </summary>
        public static Process CreateApp(bool isProductionEnvironment)
        {
            // Visual Studio から起動した場合は、コンソールアプリの実行ファイルと同じ開始場所
            if (!isProductionEnvironment)
            {
                _appPath = _progName;
            }
            else
            {
                _appPath = @"C:\Program Files\Zensatro DS-5000\DS5000Main\" + _progName;
            }

            Process myProcess = null;

            // If the file is absent, null is returned and _handle keeps its previous value.
            if(File.Exists(_appPath))
            {
                myProcess = Process.Start(_appPath);
                Thread.Sleep(100);
                // After the first 100 ms wait, up to five FindWindow tries follow, each failure
                // sleeping 100 ms, so the wait is at most about 600 ms; if no try finds the
                // window, the Process is still returned with _handle 0.
                var count = 5;
                while (count > 0)
                {
                    count--;
                    // The window is matched by title alone, with any class, so the match need not
                    // belong to the process just started.
                    _handle = W32APIWrapper.FindWindow(null, "CfWiFiUtility");
                    if(_handle != 0)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                }
            }

            return myProcess;
        }

        #endregion
    }
}
