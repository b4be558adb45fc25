/*
 * Boots the DS5000 main application and owns its lifetime. The constructor reads hardware data
 * through the CommandManager singleton, restores the saved condition file, loads record conditions
 * and applies the current one, shows MainView, then starts a monitor thread and a display thread
 * that share one cancellation token. IsExistOSRegistry, set first in Initialization, decides
 * whether files live under D:\DS5000 and Z:\ or beside the executable. Ending goes through
 * EndRequest and Close: Close cancels the token, saves the condition, disposes the servers and
 * joins both threads. Mode switches write an .ini value before ending, and a mode-file state
 * machine runs a reboot-based disk check at startup.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;

using Microsoft.Win32;


using DS50RecordCondition;

using DS5000Main.Resources;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;

namespace DS5000Main
{
    /// <summary>
    /// DS5000MainのController
    /// </summary>
    public partial class DS5000MainController
    {
        // Classes
        private TCPServerAsync _tcpServerAsync;
        /// <summary>
        /// Created in the constructor and used only by UdpListenMessage.
        /// </summary>
        private CheckIPAddressServer _checkIPAddressServer;
        private MainModel _mainModel = new MainModel();
        private MainView _mainView;
        private Thread _monitorThread;
        private Thread _updateDisplayThread;
        private DS5000StatusMonitor _DS5000StatusMonitor;
        /// <summary>
        /// Both worker threads receive this token. Close cancels it before joining them, so their
        /// loops can see the request to stop.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private ConditionFileAccess _conditionFileAccess = new ConditionFileAccess();
        /// <summary>
        /// Started and stopped together with the wireless access point in StartWirelessLanAP and
        /// StopWirelessLanAP.
        /// </summary>
        private SignalRClient _remoteAppClient;


        // Variables
        private bool _isEndRequestForDS5000Base;
        /// <summary>
        /// Field initializers run before the constructor body, so Initialization can replace this
        /// executable-relative default with the D:\DS5000 path.
        /// </summary>
        private string _conditionFilePath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DS5000Condition.d5c");
        /// <summary>
        /// A bare relative name resolves against the working directory unless Initialization
        /// replaces it with a D:\DS5000 path.
        /// </summary>
        private string _endRequestPath = "EndRequest.ds";
        /// <summary>
        /// Close serializes the condition only while this is true. Reset clears it after deleting
        /// the file, so a later Close does not write the file back.
        /// </summary>
        private bool _isSaveCondition = true;

        /// <summary>
        /// Set by InitializeRecordCondition. ClientDisconnected reuses the list path to reload
        /// conditions.
        /// </summary>
        private string _currentRecCondDirectoryPath;
        private string _recCondListDirectoryPath;

        // UWF HORM Test
        private const string UWFHORMTest_RESET = "0";
        private const string UWFHORMTest_SETUP = "1";
        private const string UWFHORMTest_START = "2";
        private const string UWFHORMTest_MODEFILE = "D:\\DS5000\\uwftestmode.txt";


        // Method

        /// <summary>
        /// DS5000MainControllerの新しいインスタンスを初期化します
        /// </summary>
        public DS5000MainController()
        {
            // Must run first, because IsExistOSRegistry and the file paths it sets are used by
            // every step below.
            Initialization();

            // Stays BootProcess until the view has been shown, and then changes to Boot.
            _mainModel.OperationStatusValue = CommonDefine.OperationStatus.BootProcess;

            // CommandManagerにDS5000MainModelインスタンスとController設定
            CommandManager.GetInstance().SetMainModel(_mainModel);
            // The singleton must hold the model and this controller before
            // UpdateHardwareInformation sends its first ExecuteCommand.
            CommandManager.GetInstance().SetController(this);

            // 計測器情報の取得
            UpdateHardwareInformation();

            //ポートの取得
            string targetPath = Path.Combine("Z:\\", "Brarolix_ConnectPort.txt");
            //1行目のみを数値で取得する

            if (File.Exists(targetPath))
            {
                // Only the first line is parsed. A missing, empty or non-numeric line makes
                // TryParse fail, and ConnectPort keeps its previous value.
                if (int.TryParse(File.ReadLines(targetPath).FirstOrDefault(), out int port))
                    _mainModel.ConnectPort = port;
            }

            // Both servers are built after ConnectPort has been updated on the model they receive.
            _tcpServerAsync = new TCPServerAsync(_mainModel);
            _checkIPAddressServer = new CheckIPAddressServer(_mainModel);

            // TcpClient切断時のイベントハンドラ登録
            _mainModel.ClientDisconnected += ClientDisconnected;

            // 保存されている設定ファイルから設定を復活
            _conditionFileAccess.Deserialize(_conditionFilePath);
            // The saved condition overwrites model settings. The hardware counts read earlier are
            // left in place.
            _mainModel.UpdateModelByCondition(_conditionFileAccess.Condition);

            // リモートアプリケーション用ホットスポット作成
            WirelessLanAppAccess.CreateApp(_mainModel.IsExistOSRegistry);
            // The hotspot is created but left stopped. StartWirelessLanAP turns it on later.
            WirelessLanAppAccess.StopWLAN();
            _remoteAppClient = new SignalRClient(_mainModel);
            CommonDefine.RequestStopRemoteAppSite();

            // 記録条件設定の初期化
            InitializeRecordCondition();

            // 記録条件設定
            RecordConditionSetter recordConditionSetter = new RecordConditionSetter();
            // Requires InitializeRecordCondition to have loaded CurrentCondition, and the mounted
            // channel counts read by UpdateHardwareInformation.
            recordConditionSetter.Execute(_mainModel.RecordConditionList.CurrentCondition,
                                          _mainModel.MountedInputChannelCount,
                                          _mainModel.MountedExternalChannelCount);

            // ソフトウェア開発モード取得
            if (_mainModel.IsExistOSRegistry)
                _mainModel.DevelopmentMode = File.Exists(Path.Combine("Z:\\", "FirmwareModeDevelopment.txt"));
            else
                _mainModel.DevelopmentMode = File.Exists(Path.Combine("D:\\", "FirmwareModeDevelopment.txt"));

            // DS-5000操作画面生成
            _mainView = new MainView(this, _mainModel, _remoteAppClient);
            // The view is shown before the display thread starts, so UpdateDisplayProcess runs on
            // a window that already exists.
            _mainView.Show();

            // 動作状態変更
            _mainModel.OperationStatusValue = CommonDefine.OperationStatus.Boot;

            // DS-5000稼動状態監視処理スレッド起動
            _DS5000StatusMonitor = new DS5000StatusMonitor(this, _mainModel);
            // Both lambdas capture the same token, so a single Cancel in Close reaches both
            // threads.
            _monitorThread = new Thread(() => _DS5000StatusMonitor.MonitorProcess(_mainModel, _tokenSource.Token));
            _monitorThread.Priority = ThreadPriority.Normal;
            _monitorThread.Start();

            // 画面表示更新処理スレッド起動
            _updateDisplayThread = new Thread(() => _mainView.UpdateDisplayProcess(_mainModel, _tokenSource.Token));
            // Display refresh runs below the monitor's priority.
            _updateDisplayThread.Priority = ThreadPriority.BelowNormal;
            _updateDisplayThread.Start();

            // Runs last, after both threads are running. It may show dialogs and reboot the
            // machine at once.
            UWFHORMTest_Judge();
        }

        /// <summary>
        /// 初期化処理を行う。
        /// </summary>
        private void Initialization()
        {
            // Sets only the UI culture, which controls resource lookup. Number parsing still uses
            // CurrentCulture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            // Makes the legacy code-page encodings available through Encoding.GetEncoding.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // 引数取得
            string[] args = Environment.GetCommandLineArgs();

            // args[0] is the executable path. Only an exact, case-sensitive "Base" as the first
            // argument makes EndRequest hand ending over to DS5000Base.
            if (args.Length > 1)
            {
                if (args[1] == "Base")
                    _isEndRequestForDS5000Base = true;
                else
                    _isEndRequestForDS5000Base = false;
            }
            else
                _isEndRequestForDS5000Base = false;

            // Only PlatformCode "0" switches to the D:\DS5000 layout. A missing key or any other
            // value keeps IsExistOSRegistry false and the executable-relative paths.
            RegistryKey Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Zensatro\\Zensatro DS5000");
            if (Key != null)
            {
                string PlatformCode = (string)Key.GetValue("PlatformCode");
                if (PlatformCode == "0")
                {
                    _mainModel.IsExistOSRegistry = true;
                    _conditionFilePath = Path.Combine("D:\\DS5000", "DS5000Condition.d5c");
                    _endRequestPath = Path.Combine("D:\\DS5000", "EndRequest.ds");

                    if (!Directory.Exists("D:\\DS5000"))
                        Directory.CreateDirectory("D:\\DS5000");
                }
            }

            // Lets a logoff or system shutdown run Close, so the condition is still saved.
            SystemEvents.SessionEnding += SystemEvents_SessionEnding;
        }

        /// <summary>
        /// 計測器情報の取得。
        /// </summary>
        private void UpdateHardwareInformation()
        {
            // ハードウェアエラー情報取得
            _mainModel.HardwareErrorCode = CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXSET, new string[] { ((int)CommonDefine.BraroLixSetID.MeasuringStop).ToString() });

            // Reused by every read below. A null result means the read gave nothing, and the model
            // keeps its earlier value.
            string[] result;

            // DSPバージョン取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADSTRING,
                                                        new string[] { ((int)CommonDefine.BraroLixReadStringID.DSPVersion).ToString() },
                                                        out result);
            // Only the first element of the reply is used.
            if (result != null)
                _mainModel.DSPVersion = result[0];



            // FPGAバージョン取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADSTRING,
                                                        new string[] { ((int)CommonDefine.BraroLixReadStringID.FPGARomVersion).ToString() },
                                                        out result);
            if (result != null)
                _mainModel.FPGAVersion = result[0];



            // OSバージョン取得
            RegistryKey Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Zensatro\\Zensatro DS5000");
            if (Key != null)
            {
                _mainModel.OSVersion = (string)Key.GetValue("Version");
                Key.Close();
            }
            else
            {
                // Resource text used when the registry key is missing. The security version below
                // uses the same fallback.
                _mainModel.OSVersion = Resource.UI_DSTP10_01_001;
            }

            // セキュリティバージョン取得
            string securityPath = "C:\\Program Files\\McAfee\\Solidcore\\scsrvc.exe";

            // A missing folder and a missing executable both give the same fallback text.
            if (Directory.Exists("C:\\Program Files\\McAfee\\"))
            {
                if (File.Exists(securityPath))
                    _mainModel.SecurityVersion = FileVersionInfo.GetVersionInfo(securityPath).FileVersion;
                else
                    _mainModel.SecurityVersion = Resource.UI_DSTP10_01_001;
            }
            else
            {
                _mainModel.SecurityVersion = Resource.UI_DSTP10_01_001;
            }

            // 搭載ユニット数取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADINT32,
                                                        new string[] { ((int)CommonDefine.BraroLixReadInt32ID.UnitCount).ToString(), "1" },
                                                        out result);
            // int.Parse throws FormatException if the reply is not an integer. There is no guard
            // here.
            if (result != null)
                _mainModel.UnitCount = int.Parse(result[0]);



            // ユニット名取得
            for (int i = 0; i < _mainModel.UnitCount; i++)
            {
                // The index goes inside the single argument string, for example "<id>,2" for the
                // third unit. UnitName must have at least UnitCount slots.
                CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADSTRING,
                                                            new string[] { ((int)CommonDefine.BraroLixReadStringID.TotalSystemId).ToString() + "," + i.ToString() },
                                                            out result);
                if (result != null)
                    _mainModel.UnitName[i] = result[0];



            }

            // 入力チャネル数取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADINT32,
                                                        new string[] { ((int)CommonDefine.BraroLixReadInt32ID.ExternalChannelCountTotalSystem).ToString(), "1" },
                                                        out result);
            // Passed with the external count to RecordConditionSetter.Execute in the constructor
            // and in ClientDisconnected.
            if (result != null)
                _mainModel.MountedInputChannelCount = int.Parse(result[0]);




            // 外部チャネル数取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADINT32,
                                                        new string[] { ((int)CommonDefine.BraroLixReadInt32ID.ExternalChannelCount).ToString(), "1" },
                                                        out result);
            // Second channel count used when the record condition is applied.
            if (result != null)
                _mainModel.MountedExternalChannelCount = int.Parse(result[0]);


            // 搭載最大レンジ取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADFLOAT,
                                                        new string[] { ((int)CommonDefine.BraroLixReadInt32ID.WorkBufSize).ToString(), "1" },
                                                        out result);


            // float.Parse uses the thread's CurrentCulture, which Initialization does not change.
            if (result != null)
                _mainModel.HardwareMaxFrequencyRange = float.Parse(result[0]);


            // バッテリーユニット搭載取得
            CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXREADINT32,
                                                        new string[] { ((int)CommonDefine.BraroLixReadInt32ID.BatteryCount).ToString(), "1" },
                                                        out result);
            // True only when the reply is exactly 1. A reply of 0 or 2 gives false.
            if (result != null)
                _mainModel.ExistBatteryUnit = int.Parse(result[0]) == 1;
        }

        /// <summary>
        /// 記録条件設定の初期化。
        /// </summary>
        public void InitializeRecordCondition()
        {


            // The registry platform keeps record conditions on
            // CommonDefine.RECORD_CONDITION_DRIVE. Otherwise they sit beside the executable.
            if (_mainModel.IsExistOSRegistry)
            {
                _currentRecCondDirectoryPath = Path.Combine(CommonDefine.RECORD_CONDITION_DRIVE, RecordConditionConstants.CURRENT_RECORD_CONDITION_DIRECTORY_NAME);
                _recCondListDirectoryPath = Path.Combine(CommonDefine.RECORD_CONDITION_DRIVE, RecordConditionConstants.RECORD_CONDITION_LIST_DIRECTORY_NAME);
            }
            else
            {
                _currentRecCondDirectoryPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), RecordConditionConstants.CURRENT_RECORD_CONDITION_DIRECTORY_NAME);
                _recCondListDirectoryPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), RecordConditionConstants.RECORD_CONDITION_LIST_DIRECTORY_NAME);
            }

            // Both directories must exist before they are shared and loaded.
            if (!Directory.Exists(_currentRecCondDirectoryPath))
            {
                Directory.CreateDirectory(_currentRecCondDirectoryPath);
            }

            if (!Directory.Exists(_recCondListDirectoryPath))
            {
                Directory.CreateDirectory(_recCondListDirectoryPath);
            }

            if (_mainModel.IsExistOSRegistry)
            {
                // Only on the registry platform are both folders shared under fixed share names,
                // with full access granted to everyone. The argument strings are written in cmd /c
                // form.
                CommonDefine.ExecuteCommandPrompt("/c net share " + RecordConditionConstants.CURRENT_RECORD_CONDITION_SHARE_NAME + "=" + _currentRecCondDirectoryPath + " /grant:everyone,full");
                CommonDefine.ExecuteCommandPrompt("/c net share " + RecordConditionConstants.RECORD_CONDITION_LIST_SHARE_NAME + "=" + _recCondListDirectoryPath + " /grant:everyone,full");
            }

            // The model gets the same paths, so other code uses the folders chosen here.
            _mainModel.CurrentRecCondDirectoryPath = _currentRecCondDirectoryPath;
            _mainModel.RecCondListDirectoryPath = _recCondListDirectoryPath;

            bool loadSuccess;
            // The current condition is loaded before the list. loadSuccess is received but not
            // checked.
            _mainModel.RecordConditionList.LoadCurrentCondition(_currentRecCondDirectoryPath, out loadSuccess);
            _mainModel.RecordConditionList.LoadConditions(_recCondListDirectoryPath);
        }

        /// <summary>
        /// 接続解除処理
        /// </summary>
        private void ClientDisconnected()
        {
            // Skipped while ConnectStatus is Application. Otherwise measurement stops, the list is
            // reloaded from disk and the current condition is applied again to the hardware.
            if (_mainModel.ConnectStatusValue != CommonDefine.ConnectStatus.Application)
            {
                // 計測停止
                CommandManager.GetInstance().ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXSET,
                                                            new string[] { ((int)CommonDefine.BraroLixSetID.MeasuringStop).ToString() });

                // 記録条件一覧のロード
                _mainModel.RecordConditionList.LoadConditions(_recCondListDirectoryPath);
                // Marks on the model that the list was reloaded after the disconnect.
                _mainModel.IsRecordConditionListUpdated = true;

                // 記録条件設定
                RecordConditionSetter recordConditionSetter = new RecordConditionSetter();
                recordConditionSetter.Execute(_mainModel.RecordConditionList.CurrentCondition,
                                              _mainModel.MountedInputChannelCount,
                                              _mainModel.MountedExternalChannelCount);
            }
        }

        /// <summary>
        /// 環境設定画面の表示ボタン押下イベント処理。
        /// </summary>
        public void SwitchConfigurationMode()
        {
            // The boot mode is written before EndRequest, so the file is in place before the
            // application ends.
            SetBootMode(CommonDefine.BootmodeType.Configuration);
            EndRequest();
        }

        /// <summary>
        /// アップデート画面の表示ボタン押下イベント処理。
        /// </summary>
        public void SwitchUpdateMode()
        {
            // Removes any old result first, so GetUpdateResult later reads only what this update
            // writes.
            DeleteUpdateResult();
            SetBootMode(CommonDefine.BootmodeType.Update);
            EndRequest();
        }

        /// <summary>
        /// OSシャットダウン開始
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {


            // Logoff and system shutdown are handled the same way. Any other reason is ignored.
            if (e.Reason == SessionEndReasons.Logoff)
            {
                // ログオフが始まった
                Close();
                Application.Current.Shutdown();
            }
            else if (e.Reason == SessionEndReasons.SystemShutdown)
            {
                // システムの停止が始まった
                Close();
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// 終了要求
        /// </summary>
        public void EndRequest()
        {
            // The status is set before any file or process work, whichever branch follows.
            _mainModel.OperationStatusValue = CommonDefine.OperationStatus.EndProcess;

            if (_isEndRequestForDS5000Base)
            {
                // Creates an empty marker file. When DS5000Base is running, its priority is raised
                // and this method returns without closing the application.
                File.Create(_endRequestPath).Close();

                Process[] p = Process.GetProcessesByName("DS5000Base");
                // Only the first process with that name is changed.
                if(p.Length != 0)
                {
                    p[0].PriorityClass = ProcessPriorityClass.AboveNormal;
                }
                else
                {
                    // With no DS5000Base running, the marker is removed and the application closes
                    // itself.
                    if (File.Exists(_endRequestPath))
                        File.Delete(_endRequestPath);

                    Close();
                    Application.Current.Shutdown();
                }
            }
            else
            {
                if (File.Exists(_endRequestPath))
                    File.Delete(_endRequestPath);

                Close();
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Close()
        {
            // Cancelling first lets both thread loops finish while the saving and disposing below
            // go on.
            _tokenSource.Cancel();

            // Model settings are copied into the condition object before it is written to
            // _conditionFilePath.
            if (_isSaveCondition)
            {
                _mainModel.UpdateConditionByModel(_conditionFileAccess.Condition);
                _conditionFileAccess.Serialize(_conditionFilePath);
            }

            WirelessLanAppAccess.StopThread();
            _tcpServerAsync.Dispose();
            // The CommandManager singleton is disposed after the TCP server.
            CommandManager.GetInstance().Dispose();

            // Waits at most 2 seconds per thread, up to 4 seconds in all. A thread still running
            // is not stopped.
            _monitorThread.Join(2000);
            _updateDisplayThread.Join(2000);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Reset()
        {
            // Removes the saved condition file and turns off saving, so the next start does not
            // restore the old settings from it.
            if (File.Exists(_conditionFilePath))
                File.Delete(_conditionFilePath);

            _isSaveCondition = false;
            Application.Current.Shutdown();
        }

        /// <summary>
        /// 起動モード書き込み
        /// </summary>
        private void SetBootMode(CommonDefine.BootmodeType bootMode)
        {
            // On the registry platform the file is D:\DS5000\BootMode.ini. Otherwise it is in a
            // DS5000Base folder beside the executable's directory.
            string path = string.Empty;

            if (_mainModel.IsExistOSRegistry)
                path = Path.Combine("D:\\DS5000", "BootMode.ini");
            else
                path = Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..\\DS5000Base"), "BootMode.ini");

            if (File.Exists(path))
            {
                // Writes the enum's numeric value as text. An enum value of 2 writes "2".
                File.WriteAllText(path, ((int)bootMode).ToString());
            }
            else
            {
                File.Create(path).Close();
                File.WriteAllText(path, ((int)bootMode).ToString());
            }
        }

        /// <summary>
        /// シャットダウンモード書き込み
        /// </summary>
        /// <param name="shutdownMode">シャットダウンモード</param>
        public void SetShutdownMode(CommonDefine.ShutdownMode shutdownMode)
        {
            // Same path rule and write pattern as SetBootMode, but for ShutdownMode.ini.
            string path = string.Empty;

            if (_mainModel.IsExistOSRegistry)
                path = Path.Combine("D:\\DS5000", "ShutdownMode.ini");
            else
                path = Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..\\DS5000Base"), "ShutdownMode.ini");

            if (File.Exists(path))
            {
                File.WriteAllText(path, ((int)shutdownMode).ToString());
            }
            else
            {
                File.Create(path).Close();
                File.WriteAllText(path, ((int)shutdownMode).ToString());
            }
        }

        /// <summary>
        /// IPアドレスの探索リクエストを待ち受ける
        /// </summary>
        public void UdpListenMessage()
        {
            // Delegates to the server built in the constructor.
            _checkIPAddressServer.ListenMessage();
        }

        /// <summary>
        /// 無線LANアクセスポイントを開始
        /// </summary>
        public void StartWirelessLanAP()
        {
            // Needs at least one wireless interface and a non-empty SSID and password. If any is
            // missing, nothing changes and IsWirelessLanApOn is left as it was.
            if (CommonDefine.GetWirelessInterfaces(NetworkInterface.GetAllNetworkInterfaces()).Count() > 0
                && !string.IsNullOrEmpty(_mainModel.SSID)
                && !string.IsNullOrEmpty(_mainModel.WirelessPassword))
            {
                _mainModel.IsWirelessLanApOn = true;

                WirelessLanAppAccess.SetSSID(_mainModel.SSID);
                WirelessLanAppAccess.SetPassWord(_mainModel.WirelessPassword);
                WirelessLanAppAccess.StartWLAN();

                // The remote site is requested first, then the client is started. StartAsync is
                // not awaited.
                CommonDefine.RequestStartRemoteAppSite();
                _remoteAppClient.StartAsync();
            }
        }

        /// <summary>
        /// 無線LANアクセスポイントを停止
        /// </summary>
        public void StopWirelessLanAP()
        {
            // The flag is cleared and the client and site are stopped every time. The WLAN is
            // stopped only when a wireless interface exists.
            _mainModel.IsWirelessLanApOn = false;

            _remoteAppClient.StopAsync();

            CommonDefine.RequestStopRemoteAppSite();

            if (CommonDefine.GetWirelessInterfaces(NetworkInterface.GetAllNetworkInterfaces()).Count() > 0)
            {
                WirelessLanAppAccess.StopWLAN();
            }
        }

        /// <summary>
        /// アップデート結果のファイルを削除する
        /// </summary>
        public void DeleteUpdateResult()
        {
            // Off the registry platform, the relative name resolves against the working directory,
            // as it does in GetUpdateResult.
            string path = string.Empty;

            if (_mainModel.IsExistOSRegistry)
                path = Path.Combine("D:\\DS5000", "UpdateResult.ini");
            else
                path = "UpdateResult.ini";

            // File.Delete does not throw when the file is missing, but it does throw when the
            // directory is missing.
            File.Delete(path);
        }

        /// <summary>
        /// アップデート結果を取得する
        /// </summary>
        public bool GetUpdateResult()
        {
            bool result = false;
            string path = string.Empty;

            if (_mainModel.IsExistOSRegistry)
                path = Path.Combine("D:\\DS5000", "UpdateResult.ini");
            else
                path = "UpdateResult.ini";

            if (File.Exists(path))
            {
                // Text other than "true" or "false" leaves result false. The file is then deleted,
                // so each result can be read only once.
                bool.TryParse(File.ReadAllText(path), out result);
                File.Delete(path);
            }

            return result;
        }

        /// <summary>
        /// UWF HORM Test 
        /// </summary>
        private void UWFHORMTest_Judge()
        {
            // Runs only while the check file exists. SETUP writes marker files and reboots, and
            // START checks after the reboot that the markers are still there.
            string modestr = string.Empty;

            // Without the check file, any leftover mode file is removed and the test is skipped.
            if (!IsExistChkUwfHormFile())
            {
                if (File.Exists(UWFHORMTest_MODEFILE))
                {
                    File.Delete(UWFHORMTest_MODEFILE);
                }
                return;
            }

            // A missing or unreadable mode file counts as RESET, so nothing else runs.
            try
            {
                modestr = File.ReadAllText(UWFHORMTest_MODEFILE);
            }
            catch
            {
                modestr = UWFHORMTest_RESET;
            }

            // Shows a 3-second notice, writes markers on D: and E:, moves the mode to START, then
            // forces an immediate restart.
            if (modestr == UWFHORMTest_SETUP)
            {
                AutoCloseMessageView view = new AutoCloseMessageView("Restart and Run DiskCheck.", 3000);
                view.BackgroundColor = Colors.Gray;
                view.FontColor = Colors.Black;
                view.ShowDialog();

                File.WriteAllText("D:\\uwfcheck.txt", "0");
                File.WriteAllText("E:\\uwfcheck.txt", "0");
                File.WriteAllText(UWFHORMTest_MODEFILE, UWFHORMTest_START);

                System.Threading.Thread.Sleep(100);

                ExecuteCommand("shutdown", "/r /f /t 0");
            }
            else if (modestr == UWFHORMTest_START)
            {
                // Result bits: 1 means the D: marker is gone, 2 means the E: marker is gone. For
                // example, only E: missing gives 2, and the message shows "NG (2)".
                int res = 0;
                if (!File.Exists("D:\\uwfcheck.txt"))
                    res = 1;

                if (!File.Exists("E:\\uwfcheck.txt"))
                    res += 2;

                // On success the mode is reset and both markers are deleted.
                if (res == 0)
                {
                    File.WriteAllText(UWFHORMTest_MODEFILE, UWFHORMTest_RESET);
                    AutoCloseMessageView view = new AutoCloseMessageView("DiskCheck Completed.\rresult = OK", 5000);
                    view.BackgroundColor = Colors.Gray;
                    view.FontColor = Colors.Black;
                    view.ShowDialog();

                    File.Delete("D:\\uwfcheck.txt");
                    File.Delete("E:\\uwfcheck.txt");
                }
                else
                {
                    // On failure the mode is reset but any surviving marker is left in place.
                    AutoCloseMessageView view = new AutoCloseMessageView("DiskCheck Completed. result = NG (" + res.ToString() + ")\r\rSwitch to the Config.Mode and Restart.", 8000);
                    view.BackgroundColor = Colors.Gray;
                    view.FontColor = Colors.Black;
                    view.ShowDialog();
                    File.WriteAllText(UWFHORMTest_MODEFILE, UWFHORMTest_RESET);
                }
            }
        }

        /// <summary>
        /// Starts the program with no window and with the RunAs verb, and blocks until it exits.
        /// UWFHORMTest_Judge uses it to reboot.
        /// </summary>
        private void ExecuteCommand(string fileName, string arg)
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = fileName;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.Arguments = arg;
            process.StartInfo.Verb = "RunAs";
            process.Start();
            process.WaitForExit();
        }

        /// <summary>
        /// The check file is on Z: for the registry platform and on D: otherwise.
        /// </summary>
        private bool IsExistChkUwfHormFile()
        {
            bool ret = false;

            if (_mainModel.IsExistOSRegistry)
                ret = File.Exists(Path.Combine("Z:\\", "ds50chkuwfhorm.txt"));
            else
                ret = File.Exists(Path.Combine("D:\\", "ds50chkuwfhorm.txt"));

            return ret;
        }

        /// <summary>
        /// Opens Explorer at drive D: through the shell with the runas verb, without waiting.
        /// </summary>
        public static void OpenExplorer()
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "explorer.exe";
            process.StartInfo.Verb = "runas";
            process.StartInfo.Arguments = "D:";
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }

        public static void OpenControlPanel()
        {
            // Starts Control Panel with default start settings.
            System.Diagnostics.Process.Start("control");
        }

        public static void OpenCommandPrompt()
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Verb = "runas";
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }

        public static void OpenTaskManager()
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "taskmgr.exe";
            process.StartInfo.Verb = "runas";
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }

        /// <summary>
        /// Launches the updater at a fixed path with fixed arguments plus the given path. It
        /// returns false only when Start throws and does not wait for the updater to exit.
        /// </summary>
        public bool ExecOtherApp(string path)
        {
            bool result = true;
            string fileName = path;

            string exeName = "C:\\Program Files\\Zensatro DS-5000\\DS5000Base\\DS5000Updater.exe";
            string arguments = "/DSANY /55024E84-B32A-4704-9D5A-E197139918A4 ";

            System.Diagnostics.Process process = new System.Diagnostics.Process();

            try
            {
                process.StartInfo.FileName = exeName;
                process.StartInfo.CreateNoWindow = true;
                // The path is wrapped in quotes, so a path containing spaces arrives as one
                // argument.
                process.StartInfo.Arguments = arguments + "\"" + fileName + "\"";
                process.Start();
            }
            catch
            {
                result = false;
            }

            return result;
        }

        //システム情報の取得
        public static string GetSystemInfo()
        {
            string target = string.Empty;


            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                target += nic.Name;
                target += "\r";
                foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                {
                    // Each address is also written to the console as well as added to the result.
                    Console.WriteLine(ip.Address.ToString());
                    target += ip.Address.ToString();
                    target += "\r";

                }
                target += "--------------";
                target += "\r";

            }

            return target;
        }

        /// <summary>
        /// ディスク管理を開く
        /// </summary>
        public static void OpenDiskManagement()
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "diskmgmt.msc";
            process.StartInfo.Verb = "runas";
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }

        /// <summary>
        /// Returns true only when the ReadOnly flag was set and has now been cleared. GetAttributes
        /// throws if the path does not exist.
        /// </summary>
        public static bool RemoveReadOnlyAttribute(string filepath)
        {
            bool result = false;

            FileAttributes attributes = System.IO.File.GetAttributes(filepath);

            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Clears only the ReadOnly bit and keeps every other attribute.
                attributes = attributes & ~FileAttributes.ReadOnly;
                System.IO.File.SetAttributes(filepath, attributes);

                result = true;
            }

            return result;

        }

        public static int SetRemoteDesktopSetting(int value)
        {
            // Sends "SETRDP" followed by the value, for example "SETRDP 1", and returns the
            // helper's integer unchanged.
            return CommonDefine.ExecuteAdministratorProcess("SETRDP " + value.ToString());
        }

        public static int GetRemoteDesktopSetting()
        {
            // Returns the helper's integer for the "GETRDP" command unchanged.
            return CommonDefine.ExecuteAdministratorProcess("GETRDP");
        }
    }
}
