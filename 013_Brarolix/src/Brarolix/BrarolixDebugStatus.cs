/*
 * Reads two numeric flags from a registry subkey under HKEY_LOCAL_MACHINE and checks whether a
 * debug library file exists in the current directory. The constructor clears the flags, loads
 * them, then checks for the file. IsDebugTraceLibrary and IsDebugTraceDriver each return true only
 * when that file was found and their bit is set in the logging flag. A missing subkey or value
 * leaves both flags at 0, which turns both checks off.
 */
using System.IO;

namespace Brarolix
{
    /// <summary>
    /// Brarolix ソースファイルクラス.
    /// </summary>
    public class BrarolixDebugStatus
    {
        /// <summary>
        /// Lanvaren サブキー
        /// </summary>
        private static readonly string LANVAREN_SUBKEY = @"SOFTWARE\Zensatro\Zensatro DS-3000\Share\Lanvaren.dll";

        /// <summary>
        /// Brarolixデバッグライブラリ名
        /// </summary>
        private static readonly string BRAROLIXDEBUG_LIBRARYNAME = "BrarolixDebug.dll";

        /// <summary>
        /// ライブラリのデバッグトレースフラグ
        /// </summary>
        private const uint BRAROLIXDEBUG_FLAG_RESULT = 2;

        /// <summary>
        /// ドライバのデバッグトレースフラグ
        /// </summary>
        private const uint BRAROLIXDEBUG_FLAG_DRIVER = 4;

        private uint _deviceFlag = 0;
        private uint _loggingFlag = 0;
        /// <summary>
        /// Set only in the constructor, so calling LoadDebugStatus again refreshes the flags but
        /// not this value.
        /// </summary>
        private bool _brarolixDebugExist = false;

        /// <summary>
        /// デバイスフラグgetter.
        /// </summary>
        public uint DeviceFlag
        {
            get { return _deviceFlag; }
        }

        /// <summary>
        /// ロギングフラグgetter.
        /// </summary>
        public uint LoggingFlag
        {
            get { return _loggingFlag; }
        }

        /// <summary>
        /// Brarolixデバッグステータスクラスのコンストラクタ.
        /// </summary>
        public BrarolixDebugStatus()
        {
            InitializeDebugStatus();
            LoadDebugStatus();

            // Resolved against the process's working directory when the object is built, not the
            // assembly's folder, so the result depends on where the host was started.
            string debugDllPath = Path.Combine(System.Environment.CurrentDirectory, BRAROLIXDEBUG_LIBRARYNAME);
            _brarolixDebugExist = File.Exists(debugDllPath);
        }

        /// <summary>
        /// Brarolixデバッグステータスクラスのデストラクタ.
        /// </summary>
        ~BrarolixDebugStatus()
        {
        }

        /// <summary>
        /// Off状態の初期化.
        /// </summary>
        public void InitializeDebugStatus()
        {
            _deviceFlag = 0;
            _loggingFlag = 0;
        }

        /// <summary>
        /// レジストリよりステータスをロードする.
        /// </summary>
        public void LoadDebugStatus()
        {
            // Opened read-only, and it is read only once for each load.
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LANVAREN_SUBKEY, false);
            if (key == null)
            {
                // A missing subkey resets both flags to 0 and stops.
                InitializeDebugStatus();
                return;
            }

            // プロトコルトレースフラグ.
            string deviceFlag = key.GetValue("DeviceFlag", "0").ToString();
            if (string.IsNullOrEmpty(deviceFlag))
            {
                _deviceFlag = 0;
            }
            else
            {
                // GetValue's default "0" covers a missing value. The value is turned into text and
                // then parsed, so a numeric registry entry such as 6 works, while text that is not
                // an unsigned integer leaves the flag at 0 because TryParse writes 0 on failure.
                uint.TryParse(deviceFlag, out _deviceFlag);
            }

            // ログレベルフラグ.
            string loggingFlag = key.GetValue("LoggingFlag", "0").ToString();
            if (string.IsNullOrEmpty(loggingFlag))
            {
                _loggingFlag = 0;
            }
            else
            {
                uint.TryParse(loggingFlag, out _loggingFlag);
            }
            key.Close();
        }

        /// <summary>
        /// デバッグトレース機能のステータスを取得（ライブラリ）.
        /// </summary>
        /// <returns>ステータス.</returns>
        #region IsDebugTraceLibrary
        public bool IsDebugTraceLibrary()
        {
            bool ret = false;

            if (_brarolixDebugExist)
            {
                // Tests bit value 2. For example, LoggingFlag 6 enables this check and the driver
                // check, while 4 enables only the driver check.
                ret = ((_loggingFlag & BRAROLIXDEBUG_FLAG_RESULT) != 0) ? true : false;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// デバッグトレース機能のステータスを取得（ドライバ）.
        /// </summary>
        /// <returns>ステータス.</returns>
        #region IsDebugTraceDriver
        public bool IsDebugTraceDriver()
        {
            bool ret = false;

            if (_brarolixDebugExist)
            {
                // Tests bit value 4, also taken from LoggingFlag. Neither check reads DeviceFlag.
                ret = ((_loggingFlag & BRAROLIXDEBUG_FLAG_DRIVER) != 0) ? true : false;
            }
            return ret;
        }
        #endregion
    }
}
