/*
 * Runs the automatic update screen. When shown, it launches an elevated runtime installer and
 * waits for it to exit. It then runs the controller's connection sequence on one background worker
 * and, if that reports success, the update sequence on a second worker. While a worker runs, a
 * timer polls the controller's shared State to refresh the progress text and bar. Each worker's
 * completion handler reads controller.Reason to fill the display, and final results stay on screen
 * for three seconds before the window closes itself.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;
using System.Threading;
using System.Reflection;

namespace Ds50DspUpdate
{
    public class AutoUpdateWindow : System.Windows.Forms.Form
    {
        #region メンバ変数

        /// <summary>
        /// Shared by both workers and the UI thread: the workers run its sequences, Timer_Tick
        /// reads its State, and the completion handlers read its Reason. It is disposed when the
        /// form closes.
        /// </summary>
        private DspUpdateController controller;
        /// <summary>
        /// Milliseconds a final result stays on screen before the window closes itself.
        /// </summary>
        private const int WAIT_MS = 3000;
        /// <summary>
        /// Folder holding the runtime batch file; InstallRuntime combines it with RuntimeBatFile to
        /// form the argument passed to the updater.
        /// </summary>
        public static string RuntimeFilePath = @"C:\Program Files\Zensatro DS-5000\DS5000Main\SettingRemoteDSFiles";
        public static string RuntimeBatFile = @"InstallRuntime.bat";
        /// <summary>
        /// Executable that InstallRuntime starts with elevation.
        /// </summary>
        public const string DS5000UpdaterPath = @"C:\Program Files\Zensatro DS-5000\DS5000Base\DS5000Updater.exe";
        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox situationTextBox;
        private System.Windows.Forms.ProgressBar situationProgressBar;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Button reconnectButton;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.Button closeButton;
        private System.ComponentModel.BackgroundWorker prepareUpdateThred;
        private System.ComponentModel.BackgroundWorker updateThred;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label secondTitleLabel;
        private System.Windows.Forms.Label firstTitleLabel;
        private System.Windows.Forms.Label label1;

        public AutoUpdateWindow()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            this.InitializeComponent();

            this.controller = new DspUpdateController();
        }

        #region メソッド
        /// <summary>
        /// The order matters: InstallRuntime blocks on WaitForExit, so the timer and the connection
        /// worker start only after the installer has finished. For the title, assembly version 1.5
        /// appends "1.05" to the label.
        /// </summary>
        private void AutoUpdateWindow_Shown(object sender, System.EventArgs e)
        {
            this.InitializeDisplay();

            updateButton.Hide();
            reconnectButton.Hide();
            closeButton.Hide();

            var version = Assembly.GetExecutingAssembly().GetName().Version;
            secondTitleLabel.Text += version.Major.ToString() + "." + version.Minor.ToString("00");

            InstallRuntime();

            //処理中を示すタイマーを開始
            this.timer.Enabled = true;

            //接続順序開始
            this.prepareUpdateThred.RunWorkerAsync();
        }

        /// <summary>
        /// Cancelling the event keeps both the form and the controller alive; the controller is
        /// disposed only when the close goes ahead.
        /// </summary>
        private void AutoUpdateWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {

            //更新処理中はウィンドウを閉じれないようにする
            if (this.updateThred.IsBusy == true)
            {
                DspMessageBox.ShowMessageDialog(MessageBoxIcon.Warning, Properties.Resources.ECF_CannotEndDuringUpdate);
                e.Cancel = true;
                return;
            }

            //メモリの開放を行う
            this.controller.Dispose();
        }


        /// <summary>
        /// Runs on a worker thread. The timer is switched off when the sequence returns, so polling
        /// stops before the completion handler runs on the UI thread.
        /// </summary>
        private void PrepareUpdateThred_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //接続順序を実行
            this.controller.RunPrepareAutoUpdate();

            //処理中を示すタイマーを終了
            this.timer.Enabled = false;
        }

        /// <summary>
        /// Here CompletedSuccessful means the connection sequence found an update to apply, so the
        /// update worker is chained; every other reason is final for this run.
        /// </summary>
        private void PrepareUpdateThred_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            DspUpdateUtility.CompletedReasons reason = this.controller.Reason;

            //更新が必要ならば
            if (reason == DspUpdateUtility.CompletedReasons.CompletedSuccessful)
            {
                //処理中を示すタイマーを開始
                this.timer.Enabled = true;

                //更新順序開始
                this.updateThred.RunWorkerAsync();
            }
            else
            {
                //画面状況を更新
                UpdateDisplay(reason);
                // DoEvents lets the new text paint before Sleep blocks the UI thread for WAIT_MS.
                Application.DoEvents();
                Thread.Sleep(AutoUpdateWindow.WAIT_MS);

                //自動更新終了
                Close();
            }
        }

        /// <summary>
        /// Follows the same pattern as the connection worker and leaves its result in
        /// controller.Reason for UpdateThred_Completed.
        /// </summary>
        private void UpdateThred_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //更新順序実行
            this.controller.RunAutoUpdate();

            //処理中を示すタイマーを終了
            this.timer.Enabled = false;
        }

        /// <summary>
        /// Every reason ends the run here: the result is shown, held for WAIT_MS, and then the
        /// window closes.
        /// </summary>
        private void UpdateThred_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            DspUpdateUtility.CompletedReasons reason = this.controller.Reason;

            //処理状況を更新
            UpdateDisplay(reason);
            Application.DoEvents();
            Thread.Sleep(AutoUpdateWindow.WAIT_MS);

            //自動更新終了
            Close();
        }

        /// <summary>
        /// After the user confirms, this starts the update worker directly and skips the connection
        /// sequence. It reads Setting and Target as the controller last left them.
        /// </summary>
        private void UpdateButton_Click(object sender, System.EventArgs e)
        {
            string version = "";
            // Picks the version of the file that will be written; if UpdateFile matches none of
            // the three cases, version stays empty.
            switch (this.controller.Setting.UpdateFile)
            {
                case DspUpdateUtility.UpdateFiles.Ds2000:
                    version = this.controller.Setting.Ds2000FileVersion;
                    break;
                case DspUpdateUtility.UpdateFiles.Ds3000:
                    version = this.controller.Setting.Ds3000FileVersion;
                    break;
                case DspUpdateUtility.UpdateFiles.Ds5000:
                    version = this.controller.Setting.Ds5000FileVersion;
                    break;
            }
            string currentVersion = this.controller.Target.DspVersion;
            string message = string.Format(Properties.Resources.ManualUpdate_Reconfirmation, currentVersion, version);
            // Button2 makes No the default, so pressing Enter does not start an update.
            DialogResult confirmation = MessageBox.Show(
                                            message,
                                            Properties.Resources.ManualUpdate_DialogCaption,
                                            System.Windows.Forms.MessageBoxButtons.YesNo,
                                            System.Windows.Forms.MessageBoxIcon.Warning,
                                            System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (confirmation == DialogResult.Yes)
            {
                this.InitializeDisplay();

                //処理中を示すタイマーを開始
                this.timer.Enabled = true;

                //更新順序開始
                this.updateThred.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Re-runs the connection sequence from a cleared display; its completion handler then
        /// decides again whether to update.
        /// </summary>
        private void ReconnectButton_Click(object sender, System.EventArgs e)
        {
            this.InitializeDisplay();

            //処理中を示すタイマーを開始
            this.timer.Enabled = true;

            //接続順序開始
            this.prepareUpdateThred.RunWorkerAsync();
        }

        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            //ウィンドウを閉じる
            Close();
        }

        private void Timer_Tick(object sender, System.EventArgs e)
        {
            //処理状況を更新
            this.UpdateProgress();
        }

        /// <summary>
        /// Clears the texts and disables all three buttons; UpdateDisplay re-enables only the
        /// buttons that fit the result.
        /// </summary>
        private void InitializeDisplay()
        {
            this.situationTextBox.Text = "";
            this.messageLabel.Text = "";
            this.reconnectButton.Enabled = false;
            this.updateButton.Enabled = false;
            this.closeButton.Enabled = false;
        }

        /// <summary>
        /// Maps a completion reason to the status text and to the buttons left usable. Reasons
        /// without a case here leave the text and the buttons unchanged.
        /// </summary>
        private void UpdateDisplay(DspUpdateUtility.CompletedReasons reason)
        {
            string currentVersion = this.controller.Target.DspVersion;
            switch (reason)
            {
                case DspUpdateUtility.CompletedReasons.CompletedSuccessful:
                    this.situationTextBox.Text = Properties.Resources.MCF_Success + "\r\n" + " (" + Properties.Resources.VersionLabel + currentVersion + ")";
                    this.closeButton.Enabled = true;
                    break;

                // Shows the device version and the file version as "current -> file", each
                // prefixed with the version label. Only this case enables the update button.
                case DspUpdateUtility.CompletedReasons.NoNeedUpdate:
                    string version = "";
                    switch (this.controller.Setting.UpdateFile)
                    {
                        case DspUpdateUtility.UpdateFiles.Ds2000:
                            version = this.controller.Setting.Ds2000FileVersion;
                            break;
                        case DspUpdateUtility.UpdateFiles.Ds3000:
                            version = this.controller.Setting.Ds3000FileVersion;
                            break;
                        case DspUpdateUtility.UpdateFiles.Ds5000:
                            version = this.controller.Setting.Ds5000FileVersion;
                            break;
                    }
                    this.situationTextBox.Text = Properties.Resources.MCF_NoNeedUpdate + "\r\n" + " (" + Properties.Resources.VersionLabel + currentVersion + " -> " + Properties.Resources.VersionLabel + version + ")";
                    this.updateButton.Enabled = true;
                    this.closeButton.Enabled = true;
                    break;

                case DspUpdateUtility.CompletedReasons.DeviceNotFound:
                    this.situationTextBox.Text = Properties.Resources.ECF_NotInterface;
                    this.closeButton.Enabled = true;
                    break;

                // These three connection-related reasons share one message and are the only ones
                // that enable reconnect.
                case DspUpdateUtility.CompletedReasons.HardwareModelUnknown:
                case DspUpdateUtility.CompletedReasons.NotConnectedHardware:
                case DspUpdateUtility.CompletedReasons.LinkNotEstablished:
                    this.situationTextBox.Text = Properties.Resources.ECF_NotConnectedDataStation;
                    this.messageLabel.Text = Properties.Resources.MCF_CaptionReconnect;
                    this.reconnectButton.Enabled = true;
                    this.closeButton.Enabled = true;
                    break;

                case DspUpdateUtility.CompletedReasons.UpdateFailed:
                    this.situationTextBox.Text = Properties.Resources.ECF_MalfunctionDuringUpdate;
                    this.closeButton.Enabled = true;
                    break;
            }

            // The exit code carries the numeric value of the reason only when that value lies
            // between HardwareModelUnknown and NeedForcesUpdate inclusive, or for success and
            // no-need. Any other reason leaves Environment.ExitCode as it was.
            if ((DspUpdateUtility.CompletedReasons.HardwareModelUnknown <= reason && reason <= DspUpdateUtility.CompletedReasons.NeedForcesUpdate)
                || (reason == DspUpdateUtility.CompletedReasons.CompletedSuccessful || reason == DspUpdateUtility.CompletedReasons.NoNeedUpdate))
            {
                Environment.ExitCode = (int)reason;
            }
        }

        /// <summary>
        /// Converts byte counts to MiB (1048576 bytes) and sets the bar to a percentage, matching
        /// its unchanged Maximum of 100. For example, 1048576 of 4194304 bytes gives 1 * 100 / 4 =
        /// 25. When the total is zero the bar keeps its last value.
        /// </summary>
        private void UpdateProgress()
        {
            string situation = this.controller.State.Situation;
            float totalMByte = this.controller.State.TotalByte / 1048576f;
            float currentMByte = this.controller.State.CurrentByte / 1048576f;

            this.situationTextBox.Text = situation;

            if (totalMByte != 0)
            {
                this.situationProgressBar.Value = (int)(currentMByte * 100 / totalMByte);
            }
        }

        /// <summary>
        /// Runs the updater elevated, through the shell's RunAs verb, with the quoted batch file
        /// path as its argument, and blocks the UI thread until it exits. Any exception while
        /// starting or waiting, such as a refused elevation prompt, is caught and ignored, so
        /// startup continues. The finally block restores the bar style and clears the text in every
        /// case.
        /// </summary>
        private void InstallRuntime()
        {
            // These switches go first and the batch file path is appended after them, quoted, as
            // it holds spaces.
            string optionArgs = @"/DSANY /55024E84-B32A-4704-9D5A-E197139918A4 ";
            try
            {
                // Marquee animates without a value while the installer's progress is unknown.
                situationProgressBar.Style = ProgressBarStyle.Marquee;
                situationTextBox.Text = Properties.Resources.UpdateSequence_RuntimeInstall;

                var arg = Path.Combine(RuntimeFilePath, RuntimeBatFile);

                Process process = new Process()
                {
                    StartInfo =
                    {
                        FileName = DS5000UpdaterPath,
                        CreateNoWindow = true,
                        Arguments = optionArgs + "\"" + arg + "\"",
                        Verb = "RunAs",
                        UseShellExecute = true
                    }
                };

                process.Start();
                process.WaitForExit();
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                situationProgressBar.Style = ProgressBarStyle.Blocks;
                situationTextBox.Text = "";
            }
        }
        #endregion
        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// components holds the timer, so disposing it also releases the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that also wires both workers' DoWork and completion handlers, the
        /// timer's Tick, and the form's Shown and FormClosing events. The timer keeps its default
        /// 100 ms interval, and with no border or control box the window offers no title-bar close
        /// button.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoUpdateWindow));
			this.situationTextBox = new System.Windows.Forms.TextBox();
			this.situationProgressBar = new System.Windows.Forms.ProgressBar();
			this.messageLabel = new System.Windows.Forms.Label();
			this.reconnectButton = new System.Windows.Forms.Button();
			this.updateButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.prepareUpdateThred = new System.ComponentModel.BackgroundWorker();
			this.updateThred = new System.ComponentModel.BackgroundWorker();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.secondTitleLabel = new System.Windows.Forms.Label();
			this.firstTitleLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// situationTextBox
			// 
			this.situationTextBox.Location = new System.Drawing.Point(11, 74);
			this.situationTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.situationTextBox.Multiline = true;
			this.situationTextBox.Name = "situationTextBox";
			this.situationTextBox.ReadOnly = true;
			this.situationTextBox.Size = new System.Drawing.Size(220, 54);
			this.situationTextBox.TabIndex = 0;
			this.situationTextBox.TabStop = false;
			// 
			// situationProgressBar
			// 
			this.situationProgressBar.Location = new System.Drawing.Point(11, 136);
			this.situationProgressBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.situationProgressBar.Name = "situationProgressBar";
			this.situationProgressBar.Size = new System.Drawing.Size(220, 29);
			this.situationProgressBar.TabIndex = 3;
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(11, 168);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(220, 15);
			this.messageLabel.TabIndex = 4;
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// reconnectButton
			// 
			this.reconnectButton.Location = new System.Drawing.Point(145, 235);
			this.reconnectButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.reconnectButton.Name = "reconnectButton";
			this.reconnectButton.Size = new System.Drawing.Size(82, 32);
			this.reconnectButton.TabIndex = 1;
			this.reconnectButton.Text = "&Reconnect";
			this.reconnectButton.UseVisualStyleBackColor = true;
			this.reconnectButton.Click += new System.EventHandler(this.ReconnectButton_Click);
			// 
			// updateButton
			// 
			this.updateButton.Location = new System.Drawing.Point(13, 275);
			this.updateButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.updateButton.Name = "updateButton";
			this.updateButton.Size = new System.Drawing.Size(82, 32);
			this.updateButton.TabIndex = 2;
			this.updateButton.Text = "&Update";
			this.updateButton.UseVisualStyleBackColor = true;
			this.updateButton.Click += new System.EventHandler(this.UpdateButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(145, 275);
			this.closeButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(82, 32);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "&Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// prepareUpdateThred
			// 
			this.prepareUpdateThred.DoWork += new System.ComponentModel.DoWorkEventHandler(this.PrepareUpdateThred_DoWork);
			this.prepareUpdateThred.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.PrepareUpdateThred_Completed);
			// 
			// updateThred
			// 
			this.updateThred.DoWork += new System.ComponentModel.DoWorkEventHandler(this.UpdateThred_DoWork);
			this.updateThred.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.UpdateThred_Completed);
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.Timer_Tick);
			// 
			// secondTitleLabel
			// 
			this.secondTitleLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
			this.secondTitleLabel.Location = new System.Drawing.Point(12, 47);
			this.secondTitleLabel.Name = "secondTitleLabel";
			this.secondTitleLabel.Size = new System.Drawing.Size(220, 15);
			this.secondTitleLabel.TabIndex = 5;
			this.secondTitleLabel.Text = "DSP Update Ver ";
			this.secondTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// firstTitleLabel
			// 
			this.firstTitleLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
			this.firstTitleLabel.Location = new System.Drawing.Point(3, 25);
			this.firstTitleLabel.Name = "firstTitleLabel";
			this.firstTitleLabel.Size = new System.Drawing.Size(232, 17);
			this.firstTitleLabel.TabIndex = 6;
			this.firstTitleLabel.Text = "DS-5000 Series Data Station";
			this.firstTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.GrayText;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
			this.label1.ForeColor = System.Drawing.SystemColors.Control;
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 19);
			this.label1.TabIndex = 7;
			this.label1.Text = "Auto Update";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AutoUpdateWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.firstTitleLabel);
			this.Controls.Add(this.secondTitleLabel);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.updateButton);
			this.Controls.Add(this.reconnectButton);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.situationProgressBar);
			this.Controls.Add(this.situationTextBox);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutoUpdateWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Auto Update";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoUpdateWindow_FormClosing);
			this.Shown += new System.EventHandler(this.AutoUpdateWindow_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
    }
}
