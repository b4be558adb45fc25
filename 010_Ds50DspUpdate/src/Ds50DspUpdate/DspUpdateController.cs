/*
 * Runs a firmware update of a DSP front-end reached through the Lanvaren hardware API. A caller
 * first uses LoadCondition to read the packaged firmware version from an INI file.
 * UpdateTargetInformation then finds the first supported interface, opens it, reads the front-end
 * information, closes it again and records the outcome in completedReason. The update entry points
 * reopen the device by the recorded name, reset the link, hand DSP control to the FPGA, stream
 * boot and program files in hex-text or binary form, and read the firmware version back to check
 * it. While this runs, processState carries the stage text and the byte counts used for progress.
 */
using System;
using System.Windows.Forms;
using Lanvaren;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ds50DspUpdate.Properties;

namespace Ds50DspUpdate
{
    /// <summary>
    /// Holds one HardwareController for its whole life and opens and closes the device around each
    /// operation. The class does not declare IDisposable, so whoever owns it must call Dispose.
    /// </summary>
    public class DspUpdateController
    {
        /// <summary>パケットサイズ</summary>
        const int PACKET_SIZE = 1024;

        /// <summary>ハードウェア操作コントローラ</summary>
        private HardwareController hardwareController;

        /// <summary>設定情報</summary>
        private SettingInformation settingInformation;

        /// <summary>ターゲットの情報</summary>
        private DspUpdateUtility.TargetInformation targerInformation;

        /// <summary>処理状態</summary>
        private DspUpdateUtility.ProcessState processState;

        /// <summary>完了理由</summary>
        private DspUpdateUtility.CompletedReasons completedReason;


        /// <summary>設定情報</summary>
        public SettingInformation Setting
        {
            // Returns the live SettingInformation object, so LoadCondition and
            // UpdateTargetInformation write into whichever instance was last assigned here.
            get { return this.settingInformation; }
            set { this.settingInformation = value; }
        }
        /// <summary>ターゲットの情報</summary>
        public DspUpdateUtility.TargetInformation Target
        {
            // Filled by UpdateTargetInformation and refreshed by RunUpdateCore after a verified
            // write. RunUpdate clears the version, model and channel counts when the update fails.
            get { return this.targerInformation; }
        }
        /// <summary>処理状態</summary>
        public DspUpdateUtility.ProcessState State
        {
            // Situation, TotalByte and CurrentByte are rewritten at each update stage. CurrentByte
            // and TotalByte are both counted in file bytes, so their ratio gives a progress
            // fraction.
            get { return this.processState; }
        }
        /// <summary>完了理由</summary>
        public DspUpdateUtility.CompletedReasons Reason
        {
            // Set by UpdateTargetInformation, RunPrepareAutoUpdate and RunAutoUpdate. RunUpdate
            // does not change it and reports its outcome through a message box instead.
            get { return this.completedReason; }
        }

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public DspUpdateController()
        {
            // The same controller instance serves every Open/Close cycle in this class, so Dispose
            // must come after the last update call.
            this.hardwareController = new HardwareController();
            this.settingInformation = new SettingInformation();
        }

        /// <summary>
        /// リソースを破棄します。
        /// </summary>
        public void Dispose()
        {
            // Releases the hardware controller. Calling any hardware method of this class
            // afterwards uses a disposed controller.
            this.hardwareController.Dispose();
        }

        /// <summary>
        /// 設定情報を読み込みます。
        /// </summary>
        public void LoadCondition()
        {
            //DS5000用
            string filePath = Application.StartupPath + "\\DS5000\\Update5000.Ini";
            // When the INI file is missing, Ds5000FileVersion keeps whatever value it had, and
            // only UpdateFile is set below.
            if (File.Exists(filePath))
            {
                StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default);
                // The version is expected on the fourth line in the form "Version=1.2.3", which
                // becomes "1.2.3". If the file has fewer than four lines, ReadLine returns null
                // and the Replace call throws.
                for (int i = 0; i < 3; i++)
                    sr.ReadLine();
                string version = sr.ReadLine();
                sr.Close();
                this.settingInformation.Ds5000FileVersion = version.Replace("Version=", "");
            }
            // UpdateFile is set to Ds5000 on both branches. UpdateTargetInformation may later
            // change it according to the front-end model it reads.
            this.settingInformation.UpdateFile = DspUpdateUtility.UpdateFiles.Ds5000;
        }

        /// <summary>
        /// 設定情報を保存します。
        /// </summary>
        public void SaveCondition()
        {

        }

        /// <summary>
        /// ターゲットの情報を更新します。
        /// </summary>
        public void UpdateTargetInformation()
        {
            // A fresh TargetInformation on each call keeps values from an earlier device from
            // surviving. On the early returns below the target keeps only its defaults, so no
            // device name is recorded for RunUpdate or RunAutoUpdate to open.
            this.targerInformation = new DspUpdateUtility.TargetInformation();

            //デバイスを検索
            int deviceCount = this.hardwareController.GetDeviceCount();

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceCount", "DeviceCount", deviceCount.ToString());

            // Zero devices ends the lookup with DeviceNotFound, before any device is opened.
            if (deviceCount == 0)
            {
                this.completedReason = DspUpdateUtility.CompletedReasons.DeviceNotFound;
                return;
            }

            //デバイス情報の取得
            List<LanvarenApi.DeviceInformation> deviceInformationList = new List<LanvarenApi.DeviceInformation>();
            // Collects information for every enumerated device in index order, so a position in
            // the list is also the device index passed to GetDeviceInformation.
            for (int index = 0; index < deviceCount; index++)
            {
                LanvarenApi.DeviceInformation deviceInformation = new LanvarenApi.DeviceInformation();
                this.hardwareController.GetDeviceInformation(index, ref deviceInformation);


                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", index.ToString(), "");
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "DeviceName", deviceInformation.DeviceName.ToString());
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "DeviceStatus", deviceInformation.DeviceStatus.ToString());
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "DriverVersionString", deviceInformation.DriverVersionString);
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "InterfaceModel", deviceInformation.InterfaceModel.ToString());
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "InterfaceRevision", deviceInformation.InterfaceRevision.ToString());
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "InterfaceModelName", deviceInformation.InterfaceModelName);
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "IoBaseAddress", deviceInformation.IoBaseAddress.ToString());
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "Index", deviceInformation.Index.ToString());
                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetDeviceInformation", "SupportFunction", deviceInformation.SupportFunction.ToString());
                
                deviceInformationList.Add(deviceInformation);

                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "deviceInformationList.Add(deviceInformation) execute");
            }
            //ターゲットのデバイスインデックスを取得
            int targetIndex = this.GetTargetDeviceIndex(deviceInformationList);

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "GetTargetDeviceIndex", "targetIndex", targetIndex.ToString());

            // A negative index means no device has one of the interface models accepted by
            // GetTargetDeviceIndex, including the case of an empty list.
            if (targetIndex < 0)
            {
                this.completedReason = DspUpdateUtility.CompletedReasons.LinkNotEstablished;

                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "targetIndex < 0", "exit UpdateTargetInformation");

                return;
            }

            //必要な情報を更新
            this.targerInformation.DeviceName = deviceInformationList[targetIndex].DeviceName;
            // The name, interface model and status are stored before the device is opened, so they
            // remain set even if initialisation fails below.
            this.targerInformation.InterfaceModel = deviceInformationList[targetIndex].InterfaceModel;
            this.targerInformation.DeviceStatus = deviceInformationList[targetIndex].DeviceStatus;

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "targerInformation.DeviceName", this.targerInformation.DeviceName);
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "targerInformation.InterfaceModel", this.targerInformation.InterfaceModel.ToString());
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "targerInformation.DeviceStatus", this.targerInformation.DeviceStatus.ToString());


            // This name is kept in targerInformation and is what later update calls pass to Open.
            string deviceName = deviceInformationList[targetIndex].DeviceName;

            //デバイスを開く
            this.hardwareController.Open(deviceName);

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "hardwareController.Open(" + deviceName + ")");

            //ハードウェアを初期化
            ResultCodes result = this.hardwareController.InitializeHardware();

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "InitializeHardware", "result", result.ToString());

            // On a failed initialisation the handle is closed before returning, so the next Open
            // starts from a closed device.
            if (result != ResultCodes.Success)
            {
                this.hardwareController.Close();
                this.completedReason = DspUpdateUtility.CompletedReasons.NotConnectedHardware;

                JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "InitializeHardware", "exit UpdateTargetInformation");

                return;
            }

            //ハードウェア情報を読み込む
            LanvarenApi.BRAROLIX_FrontendInformation frontendInformation = new LanvarenApi.BRAROLIX_FrontendInformation();
            // Front-end information is read while the device is open and the device is closed
            // right after. Every update method therefore reopens the device by name.
            this.hardwareController.GetBrarolixFrontendInformation(ref frontendInformation);

            //デバイス接続をクローズ
            this.hardwareController.Close();

            LanvarenApi.FrontendModels frontendModel = frontendInformation.FrontendModel;

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "FrontendModel", frontendModel.ToString());
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "FrontendModelName", frontendInformation.FrontendModelName);
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "FrontendManufacturerName", frontendInformation.FrontendManufacturerName);
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "HardwareVersionString", frontendInformation.HardwareVersionString);
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "FirmwareVersionString", frontendInformation.FirmwareVersionString);
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "InputChannelCount", frontendInformation.InputChannelCount.ToString());
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "ExternalInputChannelCount", frontendInformation.ExternalInputChannelCount.ToString());
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "frontendInformation", "SignalOutputChannelCount", frontendInformation.SignalOutputChannelCount.ToString());

            // CF9000 and DS3000 front-ends share the Ds3000 file set, and DS5000 uses its own.
            // UpdateFile decides only what GetTotalByte and IsRequiredUpdate do; RunUpdateCore
            // picks its sequence from which file version string is set.
            switch (frontendModel)
            {
                case LanvarenApi.FrontendModels.CF9000:
                case LanvarenApi.FrontendModels.DS3000:

                    JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "Enter switch DS3000/CF9000");
                    JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "LanvarenApi.FrontendModels", frontendModel.ToString());

                    this.settingInformation.UpdateFile = DspUpdateUtility.UpdateFiles.Ds3000;
                    break;
                case LanvarenApi.FrontendModels.DS5000:

                    JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "Enter switch DS5000");
                    JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "LanvarenApi.FrontendModels", frontendModel.ToString());
                    
                    this.settingInformation.UpdateFile = DspUpdateUtility.UpdateFiles.Ds5000;
                    break;
                default:

                    JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "switch = default");

                    // An unknown model is recorded as the reason and the lookup ends here, as for a
                    // front-end that does not answer.
                    this.completedReason = DspUpdateUtility.CompletedReasons.HardwareModelUnknown;
                    return;
            }

            // The firmware version string stored below is what IsRequiredUpdate compares with the
            // packaged version.
            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "settingInformation.UpdateFile", this.settingInformation.UpdateFile.ToString());
            
            //ターゲットの情報を更新
            this.targerInformation.DspVersion = frontendInformation.FirmwareVersionString;
            this.targerInformation.HardwareModel = frontendModel;
            this.targerInformation.InputChannelCount = frontendInformation.InputChannelCount;
            this.targerInformation.SignalOutputChannelCount = frontendInformation.SignalOutputChannelCount;

            // Set on every path that gets here: a known model.
            this.completedReason = DspUpdateUtility.CompletedReasons.CompletedSuccessful;

            JalnovoDebugLog.DebugOutputString("UpdateTargetInformation()", "End of UpdateTargetInformation");
        }

        /// <summary>
        /// 進捗状況ダイアログを表示します。
        /// </summary>
        public void ShowProgressDialog()
        {
            JalnovoDebugLog.DebugOutputString("ShowProgressDialog()", "Enter");

            // The dialog receives this controller. ShowDialog blocks until the dialog closes, and
            // Dispose then releases it.
            ProgressDialog dialog = new ProgressDialog(this);
            dialog.ShowDialog();
            dialog.Dispose();

            JalnovoDebugLog.DebugOutputString("ShowProgressDialog()", "Exit");
        }

        /// <summary>
        /// プログラムを更新を実行します。
        /// </summary>
        public void RunUpdate()
        {
            JalnovoDebugLog.DebugOutputString("RunUpdate()   Enter");

            // Uses the name recorded by UpdateTargetInformation. A null name means the lookup
            // stopped before a supported device was found.
            string deviceName = this.targerInformation.DeviceName;

            JalnovoDebugLog.DebugOutputString("RunUpdate()", "devicename", deviceName);
            
            if (deviceName == null) 
            {
                JalnovoDebugLog.DebugOutputString("RunUpdate()", "deviceName = null", "exit RunUpdate()");
                return;
            }
            // GetTotalByte throws NotImplementedException unless UpdateFile is Ds5000, so for a
            // DS3000 or CF9000 target the exception comes here, before the device is opened.
            this.processState.Situation = Resources.UpdateSequence_CFStart;
            this.processState.TotalByte = this.GetTotalByte();

            JalnovoDebugLog.DebugOutputString("RunUpdate()", "processState.Situation", this.processState.Situation);
            JalnovoDebugLog.DebugOutputString("RunUpdate()", "processState.TotalByte", this.processState.TotalByte.ToString());

            // The device stays open through RunUpdateCore and the message box, and is closed only
            // at the end.
            this.hardwareController.Open(deviceName);

            JalnovoDebugLog.DebugOutputString("RunUpdate()", "hardwareController.Open(" + deviceName + ")");

            ResultCodes result = this.RunUpdateCore();

            JalnovoDebugLog.DebugOutputString("RunUpdate()", "Result of RunUpdateCore", result.ToString());

            // On failure, the version, model and channel counts are cleared so the target no
            // longer shows the values from before the update. DeviceName is kept so a later call
            // can open the device again.
            if (result != ResultCodes.Success)
            {
                this.targerInformation.DspVersion = "";
                this.targerInformation.HardwareModel = LanvarenApi.FrontendModels.None;
                this.targerInformation.InputChannelCount = 0;
                this.targerInformation.SignalOutputChannelCount = 0;
            }

            // Maps the result code to a success or error dialog. That dialog is modal, so the
            // close below waits until the user dismisses it.
            this.ShowMessageBox(result);

            this.hardwareController.Close();

            JalnovoDebugLog.DebugOutputString("RunUpdate()   Exit");
        }

        /// <summary>
        /// プログラムを更新を実行する準備をします。(呼出側でConnectDataStationThread.IsComplete()がTrueを返すまで待機します。)
        /// </summary>
        public void RunPrepareAutoUpdate()
        {
            // Updates Situation before each step so the progress display names the current phase.
            this.processState.Situation = Resources.MCF_StartUpdate;
            this.LoadCondition();

            this.processState.Situation = Resources.MCF_DuringConnectDataStation;
            this.UpdateTargetInformation();
            // A successful lookup is downgraded to NoNeedUpdate when IsRequiredUpdate finds the
            // packaged version is not newer. Any other reason from the lookup is kept as it is.
            if (this.completedReason == DspUpdateUtility.CompletedReasons.CompletedSuccessful && !this.IsRequiredUpdate() )
            {
                this.completedReason = DspUpdateUtility.CompletedReasons.NoNeedUpdate;
            }
        }

        /// <summary>
        /// プログラムを更新を実行します。
        /// </summary>
        public void RunAutoUpdate()
        {
            // Unlike RunUpdate, this shows no message box and leaves targerInformation untouched
            // on failure. The outcome goes only into completedReason.
            string deviceName = this.targerInformation.DeviceName;

            if (deviceName == null) return;
            
            // As in RunUpdate, GetTotalByte throws when UpdateFile is not Ds5000.
            this.processState.Situation = Resources.UpdateSequence_MainStart;
            this.processState.TotalByte = this.GetTotalByte();

            this.hardwareController.Open(deviceName);

            JalnovoDebugLog.DebugOutputString("RunAutoUpdate()", "hardwareController.Open(" + deviceName + ")");

            // Only two outcomes are recorded: CompletedSuccessful for a Success result, and
            // UpdateFailed for any other code.
            if (this.RunUpdateCore() == ResultCodes.Success)
            {
                this.completedReason = DspUpdateUtility.CompletedReasons.CompletedSuccessful;
            }
            else
            {
                this.completedReason = DspUpdateUtility.CompletedReasons.UpdateFailed;
            }
            this.hardwareController.Close();
        }

        /// <summary>
        /// ファームウェアの更新が必要かを調べます。
        /// </summary>
        /// <returns>必要なら True を返します。そうでなければ false を返します。</returns>
        public bool IsRequiredUpdate()
        {
            // Returns true only when UpdateFile is Ds5000, both version strings have exactly three
            // dot-separated parts, and the third part of the packaged version is larger. For
            // example, "1.2.5" against "1.2.3" gives 5 > 3, so true. "2.0.1" against "1.9.3" gives
            // 1 > 3, so false.
            bool isRequiredUpdate = false;
            try
            {
                // A null version string makes Split throw. The catch turns that into false, the
                // same as "no update needed".
                string[] updateFile = this.settingInformation.Ds5000FileVersion.Split('.');
                string[] targetFile = this.targerInformation.DspVersion.Split('.');

                if (this.settingInformation.UpdateFile == DspUpdateUtility.UpdateFiles.Ds5000 && updateFile != null &&
                    updateFile.Length == 3 && targetFile != null && targetFile.Length == 3)
                {
                    
                    // A part that is not a number, such as "1.2.a", throws FormatException or
                    // OverflowException here, which is also caught and turned into false.
                    int intVersionOfUpNum = Convert.ToInt32(updateFile[2]);
                    int intVersionOfTarNum = Convert.ToInt32(targetFile[2]);
                    if (intVersionOfUpNum > intVersionOfTarNum)
                        isRequiredUpdate = true;
                }
            }
            catch
            {
                return false;
            }
            return isRequiredUpdate;
        }

        #region 非公開メソッド

        /// <summary>
        /// ターゲットのデバイスインデックスを返します。
        /// </summary>
        /// <param name="deviceInformationList">調べるデバイスインフォメーションのリスト</param>
        /// <returns>デバイスインデックス</returns>
        private int GetTargetDeviceIndex(List<LanvarenApi.DeviceInformation> deviceInformationList)
        {
            JalnovoDebugLog.DebugOutputString("GetTargetDeviceIndex()", "Enter");

            // Returns the first index whose interface model is one of the five listed. Later
            // matching devices are never chosen, and an empty list falls straight through to -1.
            int deviceCount = deviceInformationList.Count;

            JalnovoDebugLog.DebugOutputString("GetTargetDeviceIndex()", "deviceInformationList.Count", deviceInformationList.Count.ToString());

            for (int index = 0; index < deviceCount; index++)
            {
                LanvarenApi.InterfaceModels IFModel = deviceInformationList[index].InterfaceModel;

                JalnovoDebugLog.DebugOutputString("GetTargetDeviceIndex()", "InterfaceModel", IFModel.ToString());

                switch (IFModel)
                {
                    case LanvarenApi.InterfaceModels.DS2302:
                    case LanvarenApi.InterfaceModels.DS2602:
                    case LanvarenApi.InterfaceModels.DS2612:
                    case LanvarenApi.InterfaceModels.DS5000:
                    case LanvarenApi.InterfaceModels.CF9000:
                        JalnovoDebugLog.DebugOutputString("GetTargetDeviceIndex()", "Exit", "return = ", index.ToString());
                        return index;
                }
            }

            JalnovoDebugLog.DebugOutputString("GetTargetDeviceIndex()", "Exit", "return = -1");
            return -1;
        }

        /// <summary>
        /// 更新ファイルの総サイズを VDSPIII チェックサム、パッチ情報、フォーマット情報。
        /// フラッシュメモリ書込み情報を数えないので、実際の進捗状況より大きい値が返ります。
        /// </summary>
        /// <returns>ファイルの総サイズを返します。</returns>
        private long GetTotalByte()
        {
            JalnovoDebugLog.DebugOutputString("GetTotalByte()", "Enter");

            FileInfo fileInformation;
            long totalByte;

            //updateFileの値を退避
            //記述中にupdateFileの値を変更しない（特にUpdateTargetInformation関数内で）。
            DspUpdateUtility.UpdateFiles updateFile = this.settingInformation.UpdateFile;

            // Copies UpdateFile into a local so the branch below works on one value, even if the
            // setting changes while this runs.
            JalnovoDebugLog.DebugOutputString("GetTotalByte()", "updateFile=", updateFile.ToString() );

            // Sums the lengths of the seven files that RunUpdateDS5000Core sends. For example,
            // seven 1000-byte files give 7000. FileInfo.Length throws FileNotFoundException if any
            // of them is missing.
            if (updateFile == DspUpdateUtility.UpdateFiles.Ds5000)
            {

                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_FlashWrBootAIS.bin");
                totalByte = fileInformation.Length;

                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_FlashWrBoot.a0");
                totalByte += fileInformation.Length;

                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_FlashWrProgram.a0");
                totalByte += fileInformation.Length;

                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_MainBootAIS.bin");
                totalByte += fileInformation.Length;

                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_MainProgram.a0");
                totalByte += fileInformation.Length;
                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_SubBootAIS.bin");
                totalByte += fileInformation.Length;
                fileInformation = new FileInfo(Application.StartupPath + "\\DS5000\\DS5k_SubProgram.a0");
                totalByte += fileInformation.Length;

                JalnovoDebugLog.DebugOutputString("GetTotalByte()", "totalByte", totalByte.ToString());

            }
            else
                throw new NotImplementedException("GetTotalByte");

            JalnovoDebugLog.DebugOutputString("GetTotalByte()", "totalByte=", totalByte.ToString());

            JalnovoDebugLog.DebugOutputString("GetTotalByte()", "Exit");

            return totalByte;
        }

        /// <summary>
        /// 更新の実処理を行います。
        /// </summary>
        /// <returns>完了コードを返します。</returns>
        private ResultCodes RunUpdateCore()
        {
            // Resetting the link, clearing the DSP reset port and sleeping 100 ms must all happen
            // before any file is sent. They run for both the DS3000 and DS5000 sequences.
            JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "RunUpdateCore Enter");

            //V2.8 DS5100対応
            //DS5100内のFPGAにコマンドを実行するためには、先にリンクをリセットしておく必要がある。
            this.hardwareController.ResetJalnovoLink();

            JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "ResetJalnovoLink Executed");
            //DSPの制御をFPGAに移譲
            this.hardwareController.ByteWriteDspResetPort(0);

            JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "ByteWriteDspResetPort(0) Executed");
            //FPGAがDSPを制御できるようになるのを待つ
            System.Threading.Thread.Sleep(100);
            // newVersion is kept so the version read back after the write can be compared with it.
            ResultCodes result;
            string  newVersion;

            // Ds5000FileVersion is checked first. When both version strings are set, the DS5000
            // sequence runs whatever UpdateFile says.
            if (  settingInformation.Ds5000FileVersion != null)
            {
                //DS5000用
                JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "settingInformation.Ds5000FileVersion != null");
                newVersion = settingInformation.Ds5000FileVersion;
                result = this.RunUpdateDS5000Core();
            }
            else if (settingInformation.Ds3000FileVersion != null)
            {
                newVersion = settingInformation.Ds3000FileVersion;
                result = this.RunUpdateDS3000Core();
            }
            else
            {
                JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "NotImplementedException(RunUpdateCore)");
                // Neither version string is set, so no sequence runs and the exception goes to the
                // caller with the device still open.
                throw new NotImplementedException("RunUpdateCore");
            }

            // Stage text for the verification that follows. It is set whether or not the transfer
            // succeeded.
            processState.Situation = Resources.UpdateSequence_Wait;
            JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "processState.Situation", this.processState.Situation.ToString());

            //最終確認
            if (result == ResultCodes.Success)
            {
                //ハードウェアを初期化
                result = this.hardwareController.InitializeHardware();

                JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "InitializeHardware");
                JalnovoDebugLog.DebugOutputString("RunUpdateCore()", "InitializeHardware()  result = ", result.ToString());

                // A failed re-initialisation after a successful transfer is reported as
                // FrontendCommandTimeout, so the user sees the communication message.
                if (result != ResultCodes.Success)
                {
                    JalnovoDebugLog.DebugOutputString("RunUpdateCore() Exit");

                    return ResultCodes.FrontendCommandTimeout;
                }

                //更新後のハードウェア情報を読み込む
                LanvarenApi.BRAROLIX_FrontendInformation frontendInformation = new LanvarenApi.BRAROLIX_FrontendInformation();
                // Reads the post-update information into targerInformation, so callers see the
                // firmware actually running, even when verification then fails.
                this.hardwareController.GetBrarolixFrontendInformation(ref frontendInformation);

                //バージョン番号を更新
                this.targerInformation.DspVersion = frontendInformation.FirmwareVersionString;
                this.targerInformation.HardwareModel = frontendInformation.FrontendModel;
                this.targerInformation.InputChannelCount = frontendInformation.InputChannelCount;
                this.targerInformation.SignalOutputChannelCount = frontendInformation.SignalOutputChannelCount;

                // The check is an exact string match between the packaged version and the reported
                // firmware version. For example, "1.2.5" against "1.2.5" keeps Success, and any
                // other string becomes FrontendCommandTimeout.
                if (!newVersion.Equals(this.targerInformation.DspVersion))
                    result = ResultCodes.FrontendCommandTimeout; 
            }

            // Returns either the transfer code, Success, or FrontendCommandTimeout from the checks
            // above.
            return result;
        }

        /// <summary>
        /// プログラムを更新します（DS2000用）
        /// </summary>
        /// <returns></returns>
        private ResultCodes RunUpdateDS2000Core()
        {
            // Returns UnknownCommand without any hardware access.
            return ResultCodes.UnknownCommand;
        }

        /// <summary>
        /// プログラムを更新します（DS3000用）
        /// </summary>
        /// <returns></returns>
        private ResultCodes RunUpdateDS3000Core()
        {
            // readIndex is never reset between the three files. It counts the characters consumed
            // across all of them, and it is copied to CurrentByte after each packet.
            long readIndex = 0;
            byte[] byteData;
            int[] longData;
            string fileName;
            ResultCodes result;
            byte busy;

            //dsp300F updates.
            this.processState.Situation = Resources.UpdateSequence_Ds3xflwrBoot;
            byteData = new byte[PACKET_SIZE];
            longData = new int[PACKET_SIZE];

            fileName = Application.StartupPath + "\\Ds3000\\ds3xflwr.a0";
            StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Default);

            // Decodes the first 1024 hex byte values of the flash-writer file into one packet.
            // That packet is sent before boot mode is set, and the rest follows after the three
            // port writes.
            for (int i = 0; i < PACKET_SIZE; i++)
                GetByteDataA0File(sr, ref readIndex, ref byteData[i]);

            this.processState.CurrentByte = readIndex;

            this.hardwareController.SendByte(byteData, 0x03);

            // Boot mode, command flag and DSP reset port are written in this order with 100 ms
            // pauses. RunUpdateDS5000Core repeats the same order.
            this.hardwareController.ByteWriteBootModePort(1);

            System.Threading.Thread.Sleep(100);

            this.hardwareController.ByteWriteCommandFlagPort(1);

            System.Threading.Thread.Sleep(100);

            this.hardwareController.ByteWriteDspResetPort(1);

            System.Threading.Thread.Sleep(100);

            //	頭出し
            Array.Resize<byte>(ref byteData, PACKET_SIZE);
            // Streams the rest of the file in 1024-byte packets. The array must be at least
            // PACKET_SIZE long on entry, because the fill loop indexes up to 1023; it may come
            // back shortened.
            this.SendByteDataFileEnd(sr, ref readIndex, ref byteData);

            sr.Close();

            // A failed wait ends the sequence with FrontendCommandTimeout before boot mode is
            // cleared.
            result = this.hardwareController.WaitByteCommandFlagPort(15000);

            System.Threading.Thread.Sleep(100);

            if (result != ResultCodes.Success)
            {
                return ResultCodes.FrontendCommandTimeout;
            }

            // Boot mode returns to 0 before the main program file is streamed.
            this.hardwareController.ByteWriteBootModePort(0);

            System.Threading.Thread.Sleep(100);

            //ds3x00mp.a0, ds03xxup.a0 updates

            this.processState.Situation = Resources.UpdateSequence_FlashrtDone;
            // This stage text is replaced a few lines later, before the file is sent.
            fileName = Application.StartupPath + "\\Ds3000\\ds3x00mp.a0";
            sr = new StreamReader(fileName, System.Text.Encoding.Default);

            this.processState.Situation = Resources.UpdateSequence_Ds3x00mpLoad;
            // Packs four hex byte values into each int, with the first byte as the least
            // significant on a little-endian machine, and sends packets of up to 1024 ints.
            this.SendLongDataFileEnd(sr, ref readIndex, ref longData);

            sr.Close();

            System.Threading.Thread.Sleep(100);

            this.hardwareController.ByteWriteCommandFlagPort(1);

            result = this.hardwareController.WaitByteCommandFlagPort(15000);

            if (result != ResultCodes.Success)
            {
                return ResultCodes.FrontendCommandTimeout;
            }

            // A non-zero status byte becomes a negative result code. For example, 1 gives (1 + 30)
            // * -1 = -31, which ShowMessageBox reports with the general error text only.
            busy = this.hardwareController.ByteReadFifoPort();

            if (busy != 0)
            {
                result = (ResultCodes)((busy + 30) * -1);

                return result;
            }

            this.processState.Situation = Resources.UpdateSequence_Ds3x00mpDone;
            fileName = Application.StartupPath + "\\Ds3000\\ds03xxup.a0";
            sr = new StreamReader(fileName, System.Text.Encoding.Default);
            // A new full-size array is needed because the previous SendLongDataFileEnd call may
            // have returned longData shortened.
            longData = new int[PACKET_SIZE];

            this.processState.Situation = Resources.UpdateSequence_Ds03xxupLoad;
            this.SendLongDataFileEnd(sr, ref readIndex, ref longData);

            sr.Close();

            this.processState.Situation = Resources.UpdateSequence_Ds03xxupDone;

            // result still holds the Success from the earlier wait and status check, so this
            // returns Success.
            return result;
        }

        /// <summary>
        /// プログラムを更新します（DS5000用）
        /// </summary>
        /// <returns></returns>
        private ResultCodes RunUpdateDS5000Core()
        {
            // The flash writer is loaded in two parts, a binary boot file and a hex program file.
            // The main DSP files and then the sub DSP files follow, each finished by a
            // command-flag handshake.
            JalnovoDebugLog.DebugOutputString("RunUpdateDS5000Core() Enter");

            byte[] byteData;
            int[] longData;
            string fileName;
            ResultCodes result;
            byte busy;

            //ds5000f cf ds5000p updates.

            this.processState.Situation = Resources.UpdateSequence_FlashrtBoot;

            byteData = new byte[PACKET_SIZE];
            longData = new int[PACKET_SIZE];

            fileName = Application.StartupPath + "\\DS5000\\DS5k_FlashWrBootAIS.bin";

            // CurrentByte restarts at 0 here. Each send helper then adds the bytes it consumed, so
            // the count climbs towards the sum from GetTotalByte.
            this.processState.CurrentByte = 0;

            // The boot binary is sent as 16-bit values, two per four file bytes, in a single
            // SendLong call.
            result = this.SendBootBinFile_Word(fileName);

            fileName = Application.StartupPath + "\\DS5000\\DS5k_FlashWrBoot.a0";

            result = this.SendBootA0File(fileName);

            // The same port order as in the DS3000 sequence starts the flash writer after its
            // files are sent.
            this.hardwareController.ByteWriteBootModePort(1);

            System.Threading.Thread.Sleep(100);

            this.hardwareController.ByteWriteCommandFlagPort(1);

            System.Threading.Thread.Sleep(100);

            this.hardwareController.ByteWriteDspResetPort(1);

            System.Threading.Thread.Sleep(100);

            //	頭出し
            Array.Resize<byte>(ref byteData, PACKET_SIZE);

            // The first handshake: a failed wait aborts with FrontendCommandTimeout before the
            // program file is sent.
            result = this.hardwareController.WaitByteCommandFlagPort(15000);

            System.Threading.Thread.Sleep(100);

            if (result != ResultCodes.Success)
            {
                return ResultCodes.FrontendCommandTimeout;
            }

            fileName = Application.StartupPath + "\\DS5000\\DS5k_FlashWrProgram.a0";

            // The program file goes out in chunks of at most 1014 ints. On a failed chunk a
            // message box appears before the code is returned.
            result = this.SendProgramA0File(fileName);

            result = this.hardwareController.WaitByteCommandFlagPort(15000);

            System.Threading.Thread.Sleep(100);

            if (result != ResultCodes.Success)
            {
                return ResultCodes.FrontendCommandTimeout;
            }

            this.processState.Situation = Resources.UpdateSequence_MainDSPLoad;

            //ds5000p main updates.

            fileName = Application.StartupPath + "\\DS5000\\DS5k_MainBootAIS.bin";

            // Main and sub boot binaries are sent as full 32-bit values, unlike the 16-bit split
            // used for the flash-writer boot file.
            result = this.SendBootBinFile_Long(fileName);

            fileName = Application.StartupPath + "\\DS5000\\DS5k_MainProgram.a0";

            result = this.SendProgramA0File(fileName);

            System.Threading.Thread.Sleep(100);

            // Here the command flag is set after the files are sent and then waited on, for each
            // of the main and sub stages.
            this.hardwareController.ByteWriteCommandFlagPort(1);

            result = this.hardwareController.WaitByteCommandFlagPort(15000);

            if (result != ResultCodes.Success)
            {
                return ResultCodes.FrontendCommandTimeout;
            }

            //ds5000p sub updates.

            this.processState.Situation = Resources.UpdateSequence_SubDSPLoad;

            fileName = Application.StartupPath + "\\DS5000\\DS5k_SubBootAIS.bin";

            result = this.SendBootBinFile_Long(fileName);

            fileName = Application.StartupPath + "\\DS5000\\DS5k_SubProgram.a0";

            result = this.SendProgramA0File(fileName);

            System.Threading.Thread.Sleep(100);

            this.hardwareController.ByteWriteCommandFlagPort(1);

            result = this.hardwareController.WaitByteCommandFlagPort(15000);

            if (result != ResultCodes.Success)
            {
                return ResultCodes.FrontendCommandTimeout;
            }

            // The final status byte uses the same negative-code mapping as the DS3000 sequence.
            busy = this.hardwareController.ByteReadFifoPort();

            if (busy != 0)
            {
                result = (ResultCodes)((busy + 30) * -1);

                return result;
            }

            return result;
        }

        /// <summary>
        /// ファームウェアを更新します。（Feap2124ボード用）
        /// </summary>
        /// <param name="fileName">更新に使われるファイル名</param>
        /// <returns></returns>
        private ResultCodes SendBootBinFile_Word(string fileName)
        {
            // Reads the file four bytes at a time. Bytes 0 and 1 go into b1 and b2 and the value
            // read back from i1 is stored; bytes 2 and 3 then give the next entry.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                long remainingLength = fileStream.Length;
                byte[] byteData = new byte[4];
                // One entry per two file bytes. An 8-byte file gives 4 entries from 2 reads.
                int[] longData = new int[fileStream.Length / 2];
                Lanvaren.LanvarenAccess.Union4Byte union4Byte = new Lanvaren.LanvarenAccess.Union4Byte(0);
                int  index = 0;

                while (remainingLength > 0)
                {
                    // A length that is not a multiple of four leaves a short final read and throws
                    // EndOfStreamException. For example, a 10-byte file reads 4, 4 and then 2.
                    int size = fileStream.Read(byteData, 0, 4);
                    remainingLength -= size;

                    if (size != 4)
                    {
                        throw new EndOfStreamException("SendBootBinFile:" + fileName);
                    }

                    union4Byte.b1 = byteData[0];
                    union4Byte.b2 = byteData[1];

                    longData[index] = union4Byte.i1;
                    index++;
                    union4Byte.b1 = byteData[2];
                    union4Byte.b2 = byteData[3];

                    longData[index] = union4Byte.i1;
                    index++;
                }

                // index << 1 is the number of file bytes consumed, for example 4 entries give 8
                // bytes.
                this.processState.CurrentByte += (index << 1);

                Array.Resize<int>(ref longData, index);

                // The whole file is sent in one SendLong call rather than in PACKET_SIZE packets.
                return this.hardwareController.SendLong(longData, 0x03);
            }
        }

        /// <summary>
        /// ファームウェアを更新します。（DS5100用）
        /// </summary>
        /// <param name="fileName">更新に使われるファイル名</param>
        /// <returns></returns>
        private ResultCodes SendBootBinFile_Long(string fileName)
        {
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                long lengthFile = fileStream.Length;
                byte[] byteData = new byte[4];
                // The array is sized for length / 2 entries, but only one entry per four bytes is
                // used. A 16-byte file fills 4 of 8 slots, and the resize below trims it to 4.
                int[] longData = new int[fileStream.Length / 2];
                Lanvaren.LanvarenAccess.Union4Byte union4Byte = new Lanvaren.LanvarenAccess.Union4Byte(0);
                int  index = 0;

                while (lengthFile > 0)
                {
                    int size = fileStream.Read(byteData, 0, 4);
                    lengthFile -= size;

                    if (size != 4)
                    {
                        throw new EndOfStreamException("SendBootBinFile:" + fileName);
                    }

                    // Uses machine byte order, so on a little-endian machine the bytes 01 02 03 04
                    // become 0x04030201.
                    longData[index] = BitConverter.ToInt32(byteData, 0);
                    index++;
                }

                // index << 2 is the number of file bytes consumed, for example 4 entries give 16
                // bytes.
                this.processState.CurrentByte += (index << 2);

                Array.Resize<int>(ref longData, index);

                return this.hardwareController.SendLong(longData, 0x03);
            }
        }

        /// <summary>
        /// ファームウェアを更新します。（Feap2124ボード用）
        /// </summary>
        /// <param name="fileName">更新に使われるファイル名</param>
        /// <returns></returns>
        private ResultCodes SendBootA0File(string fileName)
        {
            long readIndex = 0;
            byte[] byteData = { 0, 0, 0, 0 };
            // The buffer is fixed at 1024 entries and each group of four hex bytes adds two. A
            // file holding more than 512 groups therefore overruns it and throws
            // IndexOutOfRangeException.
            int[] longData = new int[PACKET_SIZE];
            int index = 0;
            bool complete = false;

            using (StreamReader streamReader = new StreamReader(fileName, System.Text.Encoding.Default))
            {
                do
                {
                    // Returns false only when the file ends exactly at a group boundary. A group
                    // cut short throws EndOfStreamException instead.
                    complete = this.GetLongDataA0FileCF9000(streamReader, ref readIndex, ref byteData);
                    if (!complete)
                    {
                        break;
                    }
                    // Each group is split into two entries through b1, b2 and i1, in the same way
                    // as SendBootBinFile_Word.
                    Lanvaren.LanvarenAccess.Union4Byte union4Byte = new Lanvaren.LanvarenAccess.Union4Byte(0);

                    union4Byte.b1 = byteData[0];
                    union4Byte.b2 = byteData[1];

                    longData[index] = union4Byte.i1;
                    index++;
                    union4Byte.b1 = byteData[2];
                    union4Byte.b2 = byteData[3];

                    longData[index] = union4Byte.i1;
                    index++;
                }
                while (complete);
            }
            // Trims the buffer to the entries filled and sends the whole file in one call.
            Array.Resize<int>(ref longData, index);

            return this.hardwareController.SendLong(longData, 0x03);
        }

        /// <summary>
        /// ファームウェアを更新します。（DS5100とDS5000のプログラム用）
        /// </summary>
        /// <param name="fileName">更新に使われるファイル名</param>
        /// <returns></returns>
        private ResultCodes SendProgramA0File(string fileName)
        {
            using (StreamReader streamReader = new StreamReader(fileName, System.Text.Encoding.Default))
            {
                long readIndex = 0;
                byte[] byteData = new byte[4];
                // The buffer holds 1024 entries, but it is flushed every 1014 values. For example,
                // 2030 values go out as 1014, 1014 and then 2.
                int[] longData = new int[PACKET_SIZE];

                bool complete = false;

                int index = 0;

                do
                {
                    // A group cut short throws EndOfStreamException out of this method. Only a
                    // clean end at a group boundary stops the loop.
                    complete = this.GetLongDataA0FileCF9000(streamReader, ref readIndex, ref byteData);
                    if (!complete)
                    {
                        break;
                    }
                    longData[index] = BitConverter.ToInt32(byteData, 0);
                    index++;
                    // index is reset to 0 after each flush, so this test is true exactly when 1014
                    // values are waiting.
                    if (index % 1014 == 0)
                    {
                        Array.Resize<int>(ref longData, index);

                        //データサイズが1014の倍数に達したので送る。
                        ResultCodes result = this.hardwareController.SendLong(longData, 0x03);

                        // Array.Resize copies the current contents into a new full-size array. The
                        // next chunk then overwrites it from index 0.
                        Array.Resize<int>(ref longData, PACKET_SIZE);

                        index = 0;

                        if (result != ResultCodes.Success)
                        {
                            // A failed chunk shows its code in a message box here and returns at
                            // once. The remaining data is not sent.
                            System.Windows.Forms.MessageBox.Show("SendProgramA0File Error Code = " + result.ToString());
                            return result;
                        }
                    }
                }
                while (complete);

                // Sends what is left. If the value count is an exact multiple of 1014, this sends
                // an empty array.
                Array.Resize<int>(ref longData, index);

                return this.hardwareController.SendLong(longData, 0x03);
            }
        }

        /// <summary>
        /// ファイルを読み込みます。(DS1200、DS5100用)
        /// </summary>
        /// <param name="readIndex">ファイル先頭からのオフセット</param>
        /// <param name="byteData">データ</param>
        /// <returns>成功なら True を返します。</returns>
        private bool GetLongDataA0FileCF9000(StreamReader sr, ref long readIndex, ref byte[] byteData)
        {
          
            //シーク数を、ファイルの大きさの最後まで数える
            for (int j = 0; j < 4; j++)
            {
                // Fills byteData[0..3] in read order. The end of the file before the first byte
                // returns false with byteData[0] set to 0, and an end after one to three bytes
                // throws.
                if (!GetByteDataA0File(sr, ref readIndex, ref byteData[j]))
                {
                    byteData[j] = 0;
                    if (j != 0)
                        //途中で終わった場合。
                        throw new EndOfStreamException("GetLongDataA0File:");
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 指定のファイルストリームの終わりまで読み取りながら、ターゲットのファームウェアを書き換えます。
        /// </summary>
        /// <param name="streamReader">読み込むファイルストリーム</param>
        /// <param name="readIndex">ファイルストリームの先頭から読込み済みデータ数（バイトサイズ）</param>
        /// <param name="datBuf">配列(対象データ)</param>
        private void SendWordDataFileEnd(StreamReader streamReader, ref long readIndex, ref short[] datBuf)
        {
            // Fills up to 1024 values, sends them, copies readIndex to CurrentByte and repeats.
            // For example, 2500 values go out as 1024, 1024 and 452, and exactly 2048 values end
            // with an empty send.
            bool complete = true;

            do
            {
                // 1packet read
                for (int i = 0; i < PACKET_SIZE; i++)
                {
                    complete = this.GetWordDataA0File(streamReader, ref readIndex, ref datBuf[i]);
                    if (!complete)
                    {
                        // On a short final packet the buffer is cut to the read count, and the send
                        // after the loop sends it once.
                        Array.Resize<short>(ref datBuf, i);
                        break;
                    }
                }

                // datBuf must be at least PACKET_SIZE long on entry, because the fill loop indexes
                // up to 1023 before any resize.
                hardwareController.SendShort(datBuf, 0x03);
                // Overwrites the running count that GetByteDataA0File keeps with readIndex, the
                // characters consumed since the caller's first read.
                this.processState.CurrentByte = readIndex;
            }
            while (complete);
        }

        /// <summary>
        /// 指定のファイルストリームの終わりまで読み取りながら、ターゲットのファームウェアを書き換えます。
        /// </summary>
        /// <param name="streamReader">読み込むファイルストリーム</param>
        /// <param name="readIndex">ファイルストリームの先頭から読込み済みデータ数（バイトサイズ）</param>
        /// <param name="datBuf">配列(対象データ)</param>
        private void SendByteDataFileEnd(StreamReader streamReader, ref long readIndex, ref byte[] datBuf)
        {
            // Same loop as the word version with single bytes. For example, 1500 values go out as
            // 1024 and then 476.
            bool complete = true;

            do
            {
                // 1packet read
                for (int i = 0; i < PACKET_SIZE; i++)
                {
                    complete = this.GetByteDataA0File(streamReader, ref readIndex, ref datBuf[i]);
                    if (!complete)
                    {
                        // Cuts the buffer to the bytes read before the end for the send after the
                        // loop, and a caller passing the array by ref gets it back shortened.
                        Array.Resize<byte>(ref datBuf, i);
                        break;
                    }
                }

                // The caller passes 0x03 as the last argument on every send in this class.
                hardwareController.SendByte(datBuf, 0x03);
                this.processState.CurrentByte = readIndex;
            }
            while (complete);
        }

        /// <summary>
        /// 指定のファイルストリームの終わりまで読み取りながら、ターゲットのファームウェアを書き換えます。
        /// </summary>
        /// <param name="streamReader">読み込むファイルストリーム</param>
        /// <param name="readIndex">ファイルストリームの先頭から読込み済みデータ数（バイトサイズ）</param>
        /// <param name="datBuf">配列(対象データ)</param>
        private void SendLongDataFileEnd(StreamReader streamReader, ref long readIndex, ref int[] datBuf)
        {

            // 32bit= 4byte 単位：long

            bool complete = true;

            // Each entry takes four decoded bytes, so a packet of 1024 entries carries 4096 byte
            // values from the file.
            do
            {
                // 1packet read
                for (int i = 0; i < PACKET_SIZE; i++)
                {
                    // A file ending inside a group still returns true, with the missing bytes set
                    // to zero. Only the next call then returns false.
                    complete = this.GetLongDataA0File(streamReader, ref readIndex, ref datBuf[i]);

                    if (!complete)
                    {
                        // Same flow as the byte version: the cut packet is sent after the loop.
                        Array.Resize<int>(ref datBuf, i);
                        break;
                    }
                }

                // As in the byte version, the last packet may be shorter, or empty when the value
                // count is an exact multiple of 1024.
                hardwareController.SendLong(datBuf, 0x03);
                this.processState.CurrentByte = readIndex;
            }
            while (complete);
        }

        /// <summary>
        /// 指定のファイルストリームからターゲットのファームウェアを書き換えるデータを読み込みます。
        /// </summary>
        /// <param name="streamReader">読み込むファイルストリーム</param>
        /// <param name="readIndex">ファイルストリームの先頭から読込み済みデータ数（バイトサイズ）</param>
        /// <param name="byteData">データ</param>
        /// <returns>成功なら True を返します。</returns>
        private bool GetByteDataA0File(StreamReader streamReader, ref long readIndex, ref byte byteData)
        {
            // Any character that is not a hexadecimal digit is skipped. Two digits make one byte,
            // so " A5\r\n" yields 0xA5 = 165.
            Regex exp = new Regex("([0-9]|[a-f]|[A-F])");
            char c = ' ';
            string str = "";
            for (int i = 0; i < 2; i++)
            {
                bool m = false;
                // Returns false if the stream ends before two digits are found. A single digit
                // read just before the end is dropped.
                while (!m)
                {
                    //データの終わりに達したら。
                    if (streamReader.EndOfStream)
                        return false;
                    // EndOfStream is checked first, so Read does not return -1 here.
                    c = Convert.ToChar(streamReader.Read());

                    if (exp.IsMatch(Convert.ToString(c)))
                        m = true;
                    // Every character read counts, skipped separators included. This keeps
                    // readIndex and CurrentByte in step with the file length used by GetTotalByte.
                    readIndex++;
                    this.processState.CurrentByte++;

                }
                str += Convert.ToString(c);
            }
            // The string always holds exactly two hex digits at this point, so the parse gives a
            // value from 0 to 255.
            byte.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out byteData);

            return true;
        }

        /// <summary>
        /// 指定のファイルストリームからターゲットのファームウェアを書き換えるデータを読み込みます。
        /// </summary>
        /// <param name="streamReader">読み込むファイルストリーム</param>
        /// <param name="readIndex">ファイルストリームの先頭から読込み済みデータ数（バイトサイズ）</param>
        /// <param name="wordData">データ</param>
        /// <returns>成功なら True を返します。</returns>
        private bool GetWordDataA0File(StreamReader streamReader, ref long readIndex, ref short wordData)
        {
            // The first byte read goes into byteData[1] and the second into byteData[0].
            byte[] byteData = new byte[2];

            for (int i = 0; i < 2; i++)
            {
                // Returns false only when the first read of a pair fails. A failure on the second
                // read still returns true.
                if (!GetByteDataA0File(streamReader, ref readIndex, ref byteData[1 - i]))
                {
                    byteData[i] = 0;
                    if (i == 0)
                        return false;
                }
            }

            // On a little-endian machine the first hex pair becomes the high byte, so "12 34"
            // gives 0x1234.
            wordData = BitConverter.ToInt16(byteData, 0);

            return true;
        }

        /// <summary>
        /// 指定のファイルストリームからターゲットのファームウェアを書き換えるデータを読み込みます。
        /// </summary>
        /// <param name="streamReader">読み込むファイルストリーム</param>
        /// <param name="readIndex">ファイルストリームの先頭から読込み済みデータ数（バイトサイズ）</param>
        /// <param name="longData">データ</param>
        /// <returns>成功なら True を返します。</returns>
        private bool GetLongDataA0File(StreamReader streamReader, ref long readIndex, ref int longData)
        {
            // Bytes are stored in read order, and missing ones stay zero.
            byte[] byteData = new byte[4] {0,0, 0,0};

            for (int i = 0; i < 4; i++)
            {
                // Ending after the first byte still returns true. For example, "AA" followed by
                // the end of the file gives 0x000000AA, and the next call returns false.
                if (!GetByteDataA0File(streamReader, ref readIndex, ref byteData[i]))
                {
                    byteData[i] = 0;
                    if (i == 0)
                    {
                        return false;
                    }
                }
            }

            // The first byte read becomes the least significant on a little-endian machine, so "01
            // 02 03 04" gives 0x04030201.
            longData = BitConverter.ToInt32(byteData, 0);

            return true;
        }

        /// <summary>
        /// 結果コードに応じたメッセージダイアログを表示します。
        /// </summary>
        /// <param name="resultCode">結果コード</param>
        private void ShowMessageBox(ResultCodes resultCode)
        {
            // Success shows an information dialog. Every other code shows an error dialog built
            // from the general malfunction text.
            if (resultCode == ResultCodes.Success)
            {
                DspMessageBox.ShowMessageDialog(MessageBoxIcon.Information, Resources.MCF_Success);
            }
            else
            {
                string errorMessage = Resources.ECF_MalfunctionDuringUpdate;
                // Six codes append a specific second line. Any other code, including the negative
                // codes built from the status byte, shows only the general text.
                switch (resultCode)
                {
                    case ResultCodes.FrontendCommandTimeout:
                        errorMessage += "\n" + Resources.ECF_Communication;
                        break;
                    case ResultCodes.FirmwareUpdateTransferError:
                        errorMessage += "\n" + Resources.ECF_CodeSizeLarge;
                        break;
                    case ResultCodes.FirmwareUpdateFlashNotFound:
                        errorMessage += "\n" + Resources.ECF_NotFlash;
                        break;
                    case ResultCodes.FirmwareUpdateMemoryWriteError:
                        errorMessage += "\n" + Resources.ECF_WriteMemory;
                        break;
                    case ResultCodes.FirmwareUpdateMemoryEraseError:
                        errorMessage += "\n" + Resources.ECF_EraseMemory;
                        break;
                    case ResultCodes.FirmwareUpdateCollationError:
                        errorMessage += "\n" + Resources.ECF_VerificationMemory;
                        break;
                }
                DspMessageBox.ShowMessageDialog(MessageBoxIcon.Error, errorMessage);
            }

        }

        #endregion
    }
}
