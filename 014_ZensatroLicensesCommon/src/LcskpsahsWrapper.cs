/*
 * Wraps the native Lcskpsahs64.dll. The constructor creates a native object and keeps its handle;
 * every instance method passes that handle to the matching export and returns its int status
 * unchanged, which lines up with ErrorCode.HaspStatus where 0 is StatusOk. A few exports are
 * static and need no handle. A typical caller creates the wrapper, logs in, reads or updates, logs
 * out, and then disposes it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Zensatro.Licenses.Common
{
    public partial class LcskpsahsWrapper : IDisposable
    {
        /// <summary>
        /// Every import loads this file name the first time one of them is called; if the DLL
        /// cannot be found, that first call throws DllNotFoundException.
        /// </summary>
        const string DLLNAME = "Lcskpsahs64.dll";

        #region DLL Import
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateLcskpsahs64();

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern void Delete(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int Login(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int LoginScope(IntPtr handle, ulong id);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int LoginSpecifiedKeyID(IntPtr handle, ulong keyID);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int LoginScopeSpecifiedKeyID(IntPtr handle, ulong id, ulong keyID);

        /// <summary>
        /// With the default bool marshalling, the native return is read as a 4-byte Win32 BOOL,
        /// where any nonzero value is true.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern bool IsValid(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int Logout(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int Update(IntPtr handle, string filepath);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int CreateC2V(IntPtr handle, string savapath);

        /// <summary>
        /// Static and handle-free: the status comes back through returnCode, and the text comes
        /// back as the return value.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static extern string GetLicensingDefinition(ref int returnCode);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern ulong GetMemoryFileSize(IntPtr handle, ulong id);

        /// <summary>
        /// Static, so it can be called without creating a wrapper or logging in; it takes only the
        /// id.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int CheckLicenseStatus(ulong id);

        [Obsolete("GetAnyNumberを利用してください")]
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int GetExAngleGrade(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern int ReadAnyNumber(IntPtr handle, ulong id);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        private static extern string GetProjectNumber(IntPtr handle);

        /// <summary>
        /// Splits one hasptime value into calendar fields, which are written back through the six
        /// ref arguments; the int result is the status.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int HasptimeToDatetime(ulong hasptime, ref uint day, ref uint month, ref uint year, ref uint hour, ref uint minute, ref uint second);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        private static extern string GetAccessibleKeyIDs();

        #endregion

        #region Fields

        /// <summary>
        /// Native object returned by CreateLcskpsahs64 and passed to every instance import; it
        /// stays IntPtr.Zero only if construction never assigns it.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;
        private bool _disposedValue = false;

        #endregion

        #region Constructor

        public LcskpsahsWrapper()
        {
            // The handle is not checked here; IsValid passes it to the native side when a caller
            // wants to test it before Login.
            _handle = CreateLcskpsahs64();
        }

        #endregion

        #region Destructor

        ~LcskpsahsWrapper()
        {
            // Runs only when Dispose was not called, and passes false as the finalizer path of the
            // dispose pattern.
            Dispose(false);
        }

        #endregion

        #region Dispose Process

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from later running Dispose(false) on an object already disposed.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Public API

        /// <summary>
        /// Login
        /// </summary>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          HaspStatus.StautusOk = 正常終了
        /// </returns>
        public int Login()
        {
            // Returns the native status as is; compare it with (int)ErrorCode.HaspStatus.StatusOk,
            // which is 0, to detect success.
            return Login(_handle);
        }

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="id">VendorID</param>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          HaspStatus.StautusOk = 正常終了
        /// </returns>
        public int LoginScope(ulong id)
        {
            return LoginScope(_handle, id);
        }

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="keyID">keyID</param>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          HaspStatus.StautusOk = 正常終了
        /// </returns>
        public int LoginSpecifiedKeyID(ulong keyID)
        {
            // Key IDs from GetAccessibleKeys arrive as strings and must be converted to ulong
            // before they are passed here.
            return LoginSpecifiedKeyID(_handle, keyID);
        }

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="id">VendorID</param>
        /// <param name="keyID">keyID</param>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          HaspStatus.StautusOk = 正常終了
        /// </returns>
        public int LoginScopeSpecifiedKeyID(ulong id, ulong keyID)
        {
            return LoginScopeSpecifiedKeyID(_handle, id, keyID);
        }

        /// <summary>
        /// LogOut
        /// </summary>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          HaspStatus.StautusOk = 正常終了
        /// </returns>
        public int Logout()
        {
            return Logout(_handle);
        }

        /// <summary>
        /// ハンドルが有効かを判断
        /// </summary>
        /// <returns>
        /// 戻り値 : bool 
        ///          true : 有効
        ///          flase :無効
        /// </returns>
        public bool IsValid()
        {
            return IsValid(_handle);
        }

        /// <summary>
        /// 指定パスから更新ファイルを適用します。
        /// （適用するには、Logout状態である必要があります。）
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          0 : 正常終了
        /// 
        /// 事前にLogout状態となっていない場合、
        /// HaspStatus.IncompatibleFeature = 6 が返却されます。
        /// </returns>
        public int LicenseUpdate(string path)
        {
            // Counting the HaspStatus members from StatusOk = 0, status 6 is IncompatibleFeature,
            // which the native side returns when a session is still logged in, so Logout must come
            // first.
            return Update(_handle, path);
        }

        /// <summary>
        /// 指定パスにC2Vファイルを作成します。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>
        /// 戻り値 : ErrorCode/ HaspStatus列挙型
        ///          0 : 正常終了
        /// </returns>
        public int CreateC2V(string path)
        {
            return CreateC2V(_handle, path);
        }

        /// <summary>
        /// 製造番号を取得します。
        /// </summary>
        /// <returns>製造番号</returns>
        public string GetProjectNumber()
        {
            return GetProjectNumber(_handle);
        }

        public static string[] GetAccessibleKeys()
        {
            //プロテクトキーが見つからない際に、"hasp_key_id_not_found"の文字列が返る。
            var keys = GetAccessibleKeyIDs();
            // If no protection key is present, the returned text is not XML, and XElement.Parse
            // throws XmlException instead of returning an empty result.
            var xml = XElement.Parse(keys);

            // Elements only looks at direct children of the root element that are named hasp;
            // deeper elements are skipped.
            var hasps = xml.Elements("hasp");
            // FirstAttribute takes the first attribute in document order, whatever its name, and a
            // hasp element with no attributes gives an empty string; for example, <r><hasp
            // id="7"/><hasp/></r> yields ["7", ""], and a root with no hasp children yields an
            // empty array.
            return hasps.Select(x => x.FirstAttribute?.Value ?? string.Empty).ToArray();
        }

        /// <summary>
        /// ゴニオ度数を取得する	
        /// </summary>
        /// <param name="id">製品番号</param>
        /// <returns>度数</returns>
        public int GetAnyNumber(uint id)
        {
            // The uint id widens to ulong implicitly, and the native int is returned without being
            // checked against any status value.
            return ReadAnyNumber(_handle, id);
        }
        #endregion
    }
}
