namespace Zensatro.Licenses.Common.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zensatro.Licenses.Common.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   EX-0428 に類似した文字列を検索します。
        /// </summary>
        public static string EX0428 {
            get {
                return ResourceManager.GetString("EX0428", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EX-0436 に類似した文字列を検索します。
        /// </summary>
        public static string EX0436 {
            get {
                return ResourceManager.GetString("EX0436", resourceCulture);
            }
        }

        /// <summary>
        ///   EX-0483 に類似した文字列を検索します。
        /// </summary>
        public static string EX0483 {
            get {
                return ResourceManager.GetString("EX0483", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EX-4100 に類似した文字列を検索します。
        /// </summary>
        public static string EX4100 {
            get {
                return ResourceManager.GetString("EX4100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EXAngle に類似した文字列を検索します。
        /// </summary>
        public static string ExAngle {
            get {
                return ResourceManager.GetString("ExAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   期限 に類似した文字列を検索します。
        /// </summary>
        public static string Expiration {
            get {
                return ResourceManager.GetString("Expiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0011 に類似した文字列を検索します。
        /// </summary>
        public static string GN0011 {
            get {
                return ResourceManager.GetString("GN0011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0012 に類似した文字列を検索します。
        /// </summary>
        public static string GN0012 {
            get {
                return ResourceManager.GetString("GN0012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0100 に類似した文字列を検索します。
        /// </summary>
        public static string GN0100 {
            get {
                return ResourceManager.GetString("GN0100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0110 に類似した文字列を検索します。
        /// </summary>
        public static string GN0110 {
            get {
                return ResourceManager.GetString("GN0110", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0120 に類似した文字列を検索します。
        /// </summary>
        public static string GN0120 {
            get {
                return ResourceManager.GetString("GN0120", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0130 に類似した文字列を検索します。
        /// </summary>
        public static string GN0130 {
            get {
                return ResourceManager.GetString("GN0130", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0140 に類似した文字列を検索します。
        /// </summary>
        public static string GN0140 {
            get {
                return ResourceManager.GetString("GN0140", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0150 に類似した文字列を検索します。
        /// </summary>
        public static string GN0150 {
            get {
                return ResourceManager.GetString("GN0150", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0160 に類似した文字列を検索します。
        /// </summary>
        public static string GN0160 {
            get {
                return ResourceManager.GetString("GN0160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0170 に類似した文字列を検索します。
        /// </summary>
        public static string GN0170 {
            get {
                return ResourceManager.GetString("GN0170", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0180 に類似した文字列を検索します。
        /// </summary>
        public static string GN0180 {
            get {
                return ResourceManager.GetString("GN0180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0190 に類似した文字列を検索します。
        /// </summary>
        public static string GN0190 {
            get {
                return ResourceManager.GetString("GN0190", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0200 に類似した文字列を検索します。
        /// </summary>
        public static string GN0200 {
            get {
                return ResourceManager.GetString("GN0200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0210 に類似した文字列を検索します。
        /// </summary>
        public static string GN0210 {
            get {
                return ResourceManager.GetString("GN0210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0220 に類似した文字列を検索します。
        /// </summary>
        public static string GN0220 {
            get {
                return ResourceManager.GetString("GN0220", resourceCulture);
            }
        }

        /// <summary>
        ///   GN-0230 に類似した文字列を検索します。
        /// </summary>
        public static string GN0230 {
            get {
                return ResourceManager.GetString("GN0230", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-0240 に類似した文字列を検索します。
        /// </summary>
        public static string GN0240 {
            get {
                return ResourceManager.GetString("GN0240", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GN-1100 に類似した文字列を検索します。
        /// </summary>
        public static string GN1100 {
            get {
                return ResourceManager.GetString("GN1100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ギアノイズシリーズ に類似した文字列を検索します。
        /// </summary>
        public static string GNSeries {
            get {
                return ResourceManager.GetString("GNSeries", resourceCulture);
            }
        }
    }
}
