namespace DS5000Main.Resources {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen
    // を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DS5000Main.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、
        ///   すべての検索リソースの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        
        public static string UI_DSTP10_01_001 {
            get {
                return ResourceManager.GetString("UI_DSTP10_01_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_01_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_01_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_01_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_01_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_01_003 {
            get {
                return ResourceManager.GetString("UI_DSTP30_01_003", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_01_004 {
            get {
                return ResourceManager.GetString("UI_DSTP30_01_004", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_01_005 {
            get {
                return ResourceManager.GetString("UI_DSTP30_01_005", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_003 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_003", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_004 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_004", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_005 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_005", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_006 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_006", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_02_007 {
            get {
                return ResourceManager.GetString("UI_DSTP30_02_007", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_03_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_03_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_03_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_03_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_03_003 {
            get {
                return ResourceManager.GetString("UI_DSTP30_03_003", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_03_004 {
            get {
                return ResourceManager.GetString("UI_DSTP30_03_004", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_04_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_04_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_04_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_04_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_04_003 {
            get {
                return ResourceManager.GetString("UI_DSTP30_04_003", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_05_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_05_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_003 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_003", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_004 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_004", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_005 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_005", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_006 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_006", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_007 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_007", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_008 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_008", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_009 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_009", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_010 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_010", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_011 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_011", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_012 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_012", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_013 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_013", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_014 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_014", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_015 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_015", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_016 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_016", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_017 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_017", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_018 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_018", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_019 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_019", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_06_020 {
            get {
                return ResourceManager.GetString("UI_DSTP30_06_020", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_07_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_07_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_07_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_07_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_08_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_08_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_08_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_08_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_09_001 {
            get {
                return ResourceManager.GetString("UI_DSTP30_09_001", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_09_002 {
            get {
                return ResourceManager.GetString("UI_DSTP30_09_002", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_09_003 {
            get {
                return ResourceManager.GetString("UI_DSTP30_09_003", resourceCulture);
            }
        }
        
        public static string UI_DSTP30_09_004 {
            get {
                return ResourceManager.GetString("UI_DSTP30_09_004", resourceCulture);
            }
        }
    }
}
