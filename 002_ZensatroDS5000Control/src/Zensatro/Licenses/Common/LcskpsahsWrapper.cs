using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Zensatro.Licenses.Common
{
    /// <summary>
    /// Lcskpsahs64Dllのラッパークラスです。
    /// </summary>
    public class LcskpsahsWrapper : IDisposable
    {
        /// <summary>
        /// Every import binds to this one file name. The library is loaded on the first call, so a
        /// missing DLL appears as DllNotFoundException there: in the constructor, or in a static
        /// method called first.
        /// </summary>
        private const string DLLNAME = "Lcskpsahs64.dll";

        private IntPtr _handle = IntPtr.Zero;

        #region dllimport

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateLcskpsahs64();

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern void Delete(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 Login(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 LoginScope(IntPtr handle, UInt64 id);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 LoginSpecifiedKeyID(IntPtr handle, UInt64 keyID);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 LoginScopeSpecifiedKeyID(IntPtr handle, UInt64 id, UInt64 keyID);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 IsValid(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 Logout(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 Update(IntPtr handle, string filepath);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 CreateC2V(IntPtr handle, string savapath);

        /// <summary>
        /// This is a static export with no handle, and its result comes back through the
        /// marshaler's LPWStr copy-and-free path.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static extern string GetLicensingDefinition(ref Int32 returnCode);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern UInt64 GetMemoryFileSize(IntPtr handle, UInt64 id);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern Int32 CheckLicenseStatus(UInt64 id);

        [Obsolete("GetAnyNumberを利用してください")]
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 GetExAngleGrade(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        private static extern Int32 ReadAnyNumber(IntPtr handle, UInt64 id);

        /// <summary>
        /// The returned string is copied and its native buffer freed by the marshaler, the same as
        /// for GetAccessibleKeyIDs.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        private static extern string GetProjectNumber(IntPtr handle);

        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 HasptimeToDatetime(UInt64 hasptime, ref UInt32 day, ref UInt32 month, ref UInt32 year, ref UInt32 hour, ref UInt32 minute, ref UInt32 second);

        /// <summary>
        /// Because the return is marshaled as LPWStr, the interop marshaler frees the native buffer
        /// with CoTaskMemFree after copying it. The native side must therefore allocate it with
        /// CoTaskMemAlloc.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        private static extern string GetAccessibleKeyIDs();

        #endregion

        /// <summary>
        /// LICドライバが管理しているハードウェアキー情報からアクセス可能な
        /// 仮想ハードウェアキー番号(KeyID)のリストを取得します。
        /// </summary>
        /// <returns>アクセス可能な仮想ハードウェアキー番号(KeyID)のリスト</returns>
        public static string[] GetAccessibleKeys()
        {
            // XElement.Parse throws XmlException if the native string is not well-formed XML, and
            // ArgumentNullException if the call returns null. Neither is caught here.
            var element = XElement.Parse(GetAccessibleKeyIDs());
            var hasp_elements = element.Elements("hasp");

            // Each hasp element contributes its first attribute's value, or an empty string if it
            // has none, so the result keeps XML document order and keeps duplicates. No hasp
            // children gives an empty array, not null.
            return hasp_elements.Select(x => x.FirstAttribute?.Value ?? string.Empty).ToArray();
        }

        /// <summary>
        /// finalize.
        /// </summary>
        ~LcskpsahsWrapper()
        {
            // The native handle is released here even though disposing is false, because
            // Dispose(bool) does not branch on it and frees only the unmanaged handle.
            Dispose(false);
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public LcskpsahsWrapper()
        {
            // Each instance owns one native object from here until Dispose or finalization.
            _handle = CreateLcskpsahs64();
        }

        #region IDisposable Support

        private bool _disposedValue = false;

        /// <summary>
        /// Disposeメソッド。
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // The flag makes any later Dispose call a no-op, so Delete runs at most once for a
            // handle, whether reached from Dispose or from the finalizer.
            if (!_disposedValue)
            {
                // A zero handle is never passed to Delete.
                if (_handle != IntPtr.Zero)
                {
                    Delete(_handle);
                    // Clearing the field keeps a stale pointer from being deleted a second time.
                    _handle = IntPtr.Zero;
                }

                _disposedValue = true;
            }
        }

        /// <summary>
        /// Disposeメソッド。
        /// </summary>
        public void Dispose()
        {
            // 他の人が間違ったコードを読み込まないように、このコードを変更しないでください。Dispose(ByVal disposing As Boolean) と上記で記述したコードで実行されます。
            Dispose(true);
            // Once the handle is freed the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// ハードウェアキーへのシングルユーザーログインを行います。
        /// </summary>
        /// <returns></returns>
        public int Login()
        {
            // The native result code is returned as is, and no status check is made here.
            return Login(_handle);
        }

        /// <summary>
        /// 指定したスコープを使用して、ハードウェアキーにログインします。
        /// </summary>
        /// <param name="id">
        /// ログインオブジェクトを識別する 10 進数の整数 ID。 LIC ツールを使用して LIC XML ファイルから取得できます。
        /// 製品構成ファイルの functional 制限オブジェクトに定義されている ID とは異なります。
        /// LIC ドライバ内部でログインオブジェクトの選択対象とブラウズオブジェクトの選択対象を識別するために使用されます。
        /// ユーザーがログインを使用して LIC SDK の保護機能を実行すると、次のように、このユーザー関数を使用して選択した機能が最初に指定された機能制限をエミュレートします。
        /// functional = 0、すべての制限オブジェクトをエミュレート
        /// functional>0、1 つの制限オブジェクトのみをエミュレート
        /// デフォルト値はゼロで、機能固有のロジックへのすべての制限オブジェクト (カウント、時間、日付、時刻、バージョン) をエミュレートします。
        /// </param>
        /// <returns></returns>
        public Int32 LoginScope(UInt64 id)
        {
            return LoginScope(_handle, id);
        }

        /// <summary>
        /// 指定された KeyID を持つハードウェアキーにログインします。
        /// </summary>
        /// <param name="keyID">
        /// ログインオブジェクトを識別する 10 進数の整数 ID。 LIC ツールを使用して LIC XML ファイルから取得できます。
        /// ハードウェアキーの ID とは異なります。 (Lic_GetKeyInfos を使用してハードウェアキーから、またはLic ツールを参照してください。)
        /// このユーザー KeyID は、ハードウェア キーを一意に識別する識別子を表します。
        /// このハードウェアキー内の製品ライセンス情報のセクションを指定して、関連する LIC API 関数がこの情報に対してのみ機能するように制御するために使用されます。
        /// ユーザーは、ログイン ルーチンにパラメータとして渡して、特定の KeyID ファイルを使用してログインできます。
        /// ユーザーが Lic_LoginSpecifiedKeyID を使用して、ハードウェア キー内の製品ライセンス情報の異なるセクションと LIC SDK の保護機能とのリンクを制御する場合、これは選択した KeyID 下のログイン保護機能の制限オブジェクトによって実行されます。
        /// この使用例では、ハードウェア キー内で制御情報と製品ライセンス情報を分離するための LIC SDK の推奨方法で作業しています。
        /// ハードウェアキーにはID(HasptimeではキーID)もあるので混在しないように。
        /// </param>
        /// <returns></returns>
        public Int32 LoginSpecifiedKeyID(UInt64 keyID)
        {
            return LoginSpecifiedKeyID(_handle, keyID);
        }

        /// <summary>
        /// ユーザーはLIC SDKの保護機能を呼び出すことで複数回ログインできます。
        /// ユーザーは、LIC オペレーティング ルーチンを使用するためにログイン機能を呼び出し、ユーザーが LIC 機能を終了したときにログアウト機能を呼び出す必要があります。
        /// デフォルト機能の LIC SDK 保護機能を使用する場合は、ログイン関数 (Lic_Login) およびログアウト関数 (Lic_Logout) を呼び出します。
        /// LIC XML 製品構成ファイルで 1 つの LIC ベンダ コードを持つ 1 つ以上の機能制限オブジェクト (利用法としては Lic_Login() 後に Lic_Logout()を呼ぶことになり、
        /// Lic_Login()以下の機能については、その間にログインテーブル内の残り回数の減算が行われれることになる)
        /// </summary>
        /// <param name="id">ログインオブジェクトを識別する 10 進数の整数 ID。 LIC ツールを使用して LIC XML ファイルから取得できます。製品構成ファイルの functional 制限オブジェクトに定義されている ID とは異なります。
        /// LIC ドライバ内部でログインオブジェクトの選択対象とブラウズオブジェクトの選択対象を識別するために使用されます。
        /// ユーザーがログインを使用して LIC SDK の保護機能を実行すると、次のように、このユーザー関数を使用して選択した機能が最初に指定された機能制限をエミュレートします。
        /// functional = 0、すべての制限オブジェクトをエミュレート
        /// functional>0、1 つの制限オブジェクトのみをエミュレート
        /// デフォルト値はゼロで、機能固有のロジックへのすべての制限オブジェクト (カウント、時間、日付、時刻、バージョン) をエミュレートします。</param>
        /// <param name="keyID">
        /// ログインオブジェクトを識別する 10 進数の整数 ID。 LIC ツールを使用して LIC XML ファイルから取得できます。ハードウェアキーの ID とは異なります。 (Lic_GetKeyInfos を使用してハードウェアキーから、またはLic ツールを参照してください。) 
        /// このユーザー KeyID は、ハードウェア キーを一意に識別する識別子を表します。
        /// このハードウェアキー内の製品ライセンス情報のセクションを指定して、関連する LIC API 関数がこの情報に対してのみ機能するように制御するために使用されます。
        /// ユーザーは、ログイン ルーチンにパラメータとして渡して、特定の KeyID ファイルを使用してログインできます。
        /// ユーザーが Lic_LoginSpecifiedKeyID を使用して、ハードウェア キー内の製品ライセンス情報の異なるセクションと LIC SDK の保護機能とのリンクを制御する場合、これは選択した KeyID 下のログイン保護機能の制限オブジェクトによって実行されます。
        /// この使用例では、ハードウェア キー内で制御情報と製品ライセンス情報を分離するための LIC SDK の推奨方法で作業しています。
        /// ハードウェアキーにはID(HasptimeではキーID)もあるので混在しないように。
        /// </param>
        /// <returns></returns>
        public Int32 LoginScopeSpecifiedKeyID(UInt64 id, UInt64 keyID)
        {
            return LoginScopeSpecifiedKeyID(_handle, id, keyID);
        }

        /// <summary>
        /// ログアウトルーチンのオペレーション。 Lic_Login が正常に呼び出された場合は常にこのルーチンを呼び出す必要があります
        /// (Lic 検証結果が LIC_LOG_NOT_LOGGED_IN の場合、IsValid() で Lic 検証が無効である場合、Login() は正常ではありません。
        /// ログアウト ルーチンが呼び出されると、LIC ドライバによってキーに LIC SDK のログイン状態が解放されます。
        /// ユーザーが LIC SDK の保護機能をログアウトしても、これは機密情報のメモリをクリアし、キーのログイン状態を解放することのみを意味します。
        /// ログアウト時に制限オブジェクト内の利用制限数は減算されません。
        /// </summary>
        /// <returns></returns>
        public Int32 Logout()
        {
            // Logout does not reduce any usage counters, so it can follow each successful login
            // without consuming a count.
            return Logout(_handle);
        }

        /// <summary>
        /// サーバーまたは USB ハードウェアキーに対して LIC アプリケーションの有効性を確認します。
        /// LIC SDK バインディング機能を使用して実際の保護機能を実行する前に LIC アプリケーションの有効性を確認するのが最善です。
        /// </summary>
        /// <returns></returns>
        public Int32 IsValid()
        {
            return IsValid(_handle);
        }

        /// <summary>
        /// アップデートファイルパスでハードウェアキーからハードウェアキーにライセンスを更新します。
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Int32 LicenseUpdate(string path)
        {
            return Update(_handle, path);
        }

        /// <summary>
        /// C2Vファイルを生成します。
        /// </summary>
        /// <param name="path">C2Vファイルを出力するファイルパス</param>
        /// <returns></returns>
        public Int32 CreateC2V(string path)
        {
            return CreateC2V(_handle, path);
        }

        /// <summary>
        /// プロジェクト番号を返します。例えば、LCSドングルの場合、 プロジェクト番号は 00000001 です。
        /// </summary>
        /// <returns></returns>
        public string GetProjectNumber()
        {
            return GetProjectNumber(_handle);
        }

        /// <summary>
        ///固有番号を持つ機能のためにLicXMLで定義された残りの利用制限数を返します。
        ///固有番号はLIC XMLファイルから取得される10進整数IDです（Licツールを取得するのに使用できます）。
        ///固有番号を持つ機能がハードウェアキーとサーバー/ネットワークドングルに記録されている場合、
        ///ハードウェアキーとサーバー/ネットワークドングルによる残りの利用制限数の最小値が返されます。
        ///あいまいサーチ未対応の現状ではこのメソッドに意味はない。
        /// </summary>
        /// <param name="id">固有番号を持つ機能のためにLicXMLで定義された残りの利用制限数</param>
        /// <returns></returns>
        public int GetAnyNumber(UInt32 id)
        {
            // The UInt32 id widens to UInt64 for the native parameter without loss. The native
            // Int32 result is returned unchanged.
            return ReadAnyNumber(_handle, id);
        }
    }
}
