namespace DS5000ControlSampleCSharp
{
    partial class DS5000ControlSampleCSharp
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ConnectButton = new System.Windows.Forms.Button();
            this.DisConnectButton = new System.Windows.Forms.Button();
            this.StartButton = new System.Windows.Forms.Button();
            this.picWaveform = new System.Windows.Forms.PictureBox();
            this.StopButton = new System.Windows.Forms.Button();
            this.ChComboBox = new System.Windows.Forms.ComboBox();
            this.YUpperLabel = new System.Windows.Forms.Label();
            this.YLowerLabel = new System.Windows.Forms.Label();
            this.ZeroLabel = new System.Windows.Forms.Label();
            this.TimeLabel = new System.Windows.Forms.Label();
            this.ExportButton = new System.Windows.Forms.Button();
            this.MonitorTimer = new System.Windows.Forms.Timer(this.components);
            this.MeasStateLabel = new System.Windows.Forms.Label();
            this.InstantRevDataLabel = new System.Windows.Forms.Label();
            this.HardwareInfomationTab = new System.Windows.Forms.TabPage();
            this.HardwareKind = new System.Windows.Forms.Label();
            this.InputCHCount = new System.Windows.Forms.Label();
            this.ExternalCHCount = new System.Windows.Forms.Label();
            this.SignalOutputCount = new System.Windows.Forms.Label();
            this.SignalOutputCHCount = new System.Windows.Forms.Label();
            this.ExternalCHCountLabel = new System.Windows.Forms.Label();
            this.InputCHCountLabel = new System.Windows.Forms.Label();
            this.HardwareKindLabel = new System.Windows.Forms.Label();
            this.MeasurementConditionSettingTab = new System.Windows.Forms.TabPage();
            this.AudioSampleRadioButton = new System.Windows.Forms.RadioButton();
            this.FreqRangeRadioButton = new System.Windows.Forms.RadioButton();
            this.AudioSampleComboBox = new System.Windows.Forms.ComboBox();
            this.FreqRangeComboBox = new System.Windows.Forms.ComboBox();
            this.TimeToMeasureTextBox = new System.Windows.Forms.TextBox();
            this.MeasurementConditionSettingLabel2 = new System.Windows.Forms.Label();
            this.RevolutionCHSettingTab = new System.Windows.Forms.TabPage();
            this.ExternalEnabledChComboBox = new System.Windows.Forms.ComboBox();
            this.ExternalEnabledLabel = new System.Windows.Forms.Label();
            this.RevolutionCHSettingGrid = new System.Windows.Forms.DataGridView();
            this.CHSettingTab = new System.Windows.Forms.TabPage();
            this.CHSettingGrid = new System.Windows.Forms.DataGridView();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.MaximumRotationalSpeedLabel = new System.Windows.Forms.Label();
            this.MaximumRotationalSpeedTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picWaveform)).BeginInit();
            this.HardwareInfomationTab.SuspendLayout();
            this.MeasurementConditionSettingTab.SuspendLayout();
            this.RevolutionCHSettingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RevolutionCHSettingGrid)).BeginInit();
            this.CHSettingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CHSettingGrid)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectButton
            // 
            this.ConnectButton.Location = new System.Drawing.Point(12, 12);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(75, 23);
            this.ConnectButton.TabIndex = 0;
            this.ConnectButton.Text = "接続";
            this.ConnectButton.UseVisualStyleBackColor = true;
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            // 
            // DisConnectButton
            // 
            this.DisConnectButton.Location = new System.Drawing.Point(93, 12);
            this.DisConnectButton.Name = "DisConnectButton";
            this.DisConnectButton.Size = new System.Drawing.Size(75, 23);
            this.DisConnectButton.TabIndex = 1;
            this.DisConnectButton.Text = "切断";
            this.DisConnectButton.UseVisualStyleBackColor = true;
            this.DisConnectButton.Click += new System.EventHandler(this.DisConnectButton_Click);
            // 
            // StartButton
            // 
            this.StartButton.Location = new System.Drawing.Point(174, 12);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(75, 23);
            this.StartButton.TabIndex = 2;
            this.StartButton.Text = "START";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // picWaveform
            // 
            this.picWaveform.Location = new System.Drawing.Point(40, 97);
            this.picWaveform.Name = "picWaveform";
            this.picWaveform.Size = new System.Drawing.Size(795, 177);
            this.picWaveform.TabIndex = 3;
            this.picWaveform.TabStop = false;
            // 
            // StopButton
            // 
            this.StopButton.Location = new System.Drawing.Point(255, 13);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(75, 23);
            this.StopButton.TabIndex = 4;
            this.StopButton.Text = "STOP";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // ChComboBox
            // 
            this.ChComboBox.FormattingEnabled = true;
            this.ChComboBox.Location = new System.Drawing.Point(714, 71);
            this.ChComboBox.Name = "ChComboBox";
            this.ChComboBox.Size = new System.Drawing.Size(121, 20);
            this.ChComboBox.TabIndex = 6;
            this.ChComboBox.SelectedIndexChanged += new System.EventHandler(this.ChComboBox_SelectedIndexChanged);
            // 
            // YUpperLabel
            // 
            this.YUpperLabel.AutoSize = true;
            this.YUpperLabel.Location = new System.Drawing.Point(10, 97);
            this.YUpperLabel.Name = "YUpperLabel";
            this.YUpperLabel.Size = new System.Drawing.Size(0, 12);
            this.YUpperLabel.TabIndex = 7;
            // 
            // YLowerLabel
            // 
            this.YLowerLabel.AutoSize = true;
            this.YLowerLabel.Location = new System.Drawing.Point(10, 261);
            this.YLowerLabel.Name = "YLowerLabel";
            this.YLowerLabel.Size = new System.Drawing.Size(0, 12);
            this.YLowerLabel.TabIndex = 8;
            // 
            // ZeroLabel
            // 
            this.ZeroLabel.AutoSize = true;
            this.ZeroLabel.Location = new System.Drawing.Point(10, 174);
            this.ZeroLabel.Name = "ZeroLabel";
            this.ZeroLabel.Size = new System.Drawing.Size(0, 12);
            this.ZeroLabel.TabIndex = 9;
            // 
            // TimeLabel
            // 
            this.TimeLabel.AutoSize = true;
            this.TimeLabel.Location = new System.Drawing.Point(820, 281);
            this.TimeLabel.Name = "TimeLabel";
            this.TimeLabel.Size = new System.Drawing.Size(0, 12);
            this.TimeLabel.TabIndex = 10;
            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(336, 13);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(75, 23);
            this.ExportButton.TabIndex = 11;
            this.ExportButton.Text = "EXPORT";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // MonitorTimer
            // 
            this.MonitorTimer.Tick += new System.EventHandler(this.MonitorTimer_Tick);
            // 
            // MeasStateLabel
            // 
            this.MeasStateLabel.AutoSize = true;
            this.MeasStateLabel.Location = new System.Drawing.Point(679, 74);
            this.MeasStateLabel.Name = "MeasStateLabel";
            this.MeasStateLabel.Size = new System.Drawing.Size(0, 12);
            this.MeasStateLabel.TabIndex = 21;
            // 
            // InstantRevDataLabel
            // 
            this.InstantRevDataLabel.AutoSize = true;
            this.InstantRevDataLabel.Location = new System.Drawing.Point(649, 18);
            this.InstantRevDataLabel.Name = "InstantRevDataLabel";
            this.InstantRevDataLabel.Size = new System.Drawing.Size(0, 12);
            this.InstantRevDataLabel.TabIndex = 22;
            // 
            // HardwareInfomationTab
            // 
            this.HardwareInfomationTab.Controls.Add(this.HardwareKind);
            this.HardwareInfomationTab.Controls.Add(this.InputCHCount);
            this.HardwareInfomationTab.Controls.Add(this.ExternalCHCount);
            this.HardwareInfomationTab.Controls.Add(this.SignalOutputCount);
            this.HardwareInfomationTab.Controls.Add(this.SignalOutputCHCount);
            this.HardwareInfomationTab.Controls.Add(this.ExternalCHCountLabel);
            this.HardwareInfomationTab.Controls.Add(this.InputCHCountLabel);
            this.HardwareInfomationTab.Controls.Add(this.HardwareKindLabel);
            this.HardwareInfomationTab.Location = new System.Drawing.Point(4, 22);
            this.HardwareInfomationTab.Name = "HardwareInfomationTab";
            this.HardwareInfomationTab.Size = new System.Drawing.Size(819, 159);
            this.HardwareInfomationTab.TabIndex = 3;
            this.HardwareInfomationTab.Text = "ハードウェア情報";
            this.HardwareInfomationTab.UseVisualStyleBackColor = true;
            // 
            // HardwareKind
            // 
            this.HardwareKind.AutoSize = true;
            this.HardwareKind.Location = new System.Drawing.Point(133, 17);
            this.HardwareKind.Name = "HardwareKind";
            this.HardwareKind.Size = new System.Drawing.Size(11, 12);
            this.HardwareKind.TabIndex = 7;
            this.HardwareKind.Text = "-";
            // 
            // InputCHCount
            // 
            this.InputCHCount.AutoSize = true;
            this.InputCHCount.Location = new System.Drawing.Point(133, 45);
            this.InputCHCount.Name = "InputCHCount";
            this.InputCHCount.Size = new System.Drawing.Size(11, 12);
            this.InputCHCount.TabIndex = 6;
            this.InputCHCount.Text = "-";
            // 
            // ExternalCHCount
            // 
            this.ExternalCHCount.AutoSize = true;
            this.ExternalCHCount.Location = new System.Drawing.Point(133, 75);
            this.ExternalCHCount.Name = "ExternalCHCount";
            this.ExternalCHCount.Size = new System.Drawing.Size(11, 12);
            this.ExternalCHCount.TabIndex = 5;
            this.ExternalCHCount.Text = "-";
            // 
            // SignalOutputCount
            // 
            this.SignalOutputCount.AutoSize = true;
            this.SignalOutputCount.Location = new System.Drawing.Point(133, 105);
            this.SignalOutputCount.Name = "SignalOutputCount";
            this.SignalOutputCount.Size = new System.Drawing.Size(11, 12);
            this.SignalOutputCount.TabIndex = 4;
            this.SignalOutputCount.Text = "-";
            // 
            // SignalOutputCHCount
            // 
            this.SignalOutputCHCount.AutoSize = true;
            this.SignalOutputCHCount.Location = new System.Drawing.Point(23, 105);
            this.SignalOutputCHCount.Name = "SignalOutputCHCount";
            this.SignalOutputCHCount.Size = new System.Drawing.Size(81, 12);
            this.SignalOutputCHCount.TabIndex = 3;
            this.SignalOutputCHCount.Text = "信号出力CH数";
            // 
            // ExternalCHCountLabel
            // 
            this.ExternalCHCountLabel.AutoSize = true;
            this.ExternalCHCountLabel.Location = new System.Drawing.Point(21, 75);
            this.ExternalCHCountLabel.Name = "ExternalCHCountLabel";
            this.ExternalCHCountLabel.Size = new System.Drawing.Size(57, 12);
            this.ExternalCHCountLabel.TabIndex = 2;
            this.ExternalCHCountLabel.Text = "外部CH数";
            // 
            // InputCHCountLabel
            // 
            this.InputCHCountLabel.AutoSize = true;
            this.InputCHCountLabel.Location = new System.Drawing.Point(21, 46);
            this.InputCHCountLabel.Name = "InputCHCountLabel";
            this.InputCHCountLabel.Size = new System.Drawing.Size(57, 12);
            this.InputCHCountLabel.TabIndex = 1;
            this.InputCHCountLabel.Text = "入力CH数";
            // 
            // HardwareKindLabel
            // 
            this.HardwareKindLabel.AutoSize = true;
            this.HardwareKindLabel.Location = new System.Drawing.Point(19, 17);
            this.HardwareKindLabel.Name = "HardwareKindLabel";
            this.HardwareKindLabel.Size = new System.Drawing.Size(29, 12);
            this.HardwareKindLabel.TabIndex = 0;
            this.HardwareKindLabel.Text = "種類";
            // 
            // MeasurementConditionSettingTab
            // 
            this.MeasurementConditionSettingTab.Controls.Add(this.AudioSampleRadioButton);
            this.MeasurementConditionSettingTab.Controls.Add(this.FreqRangeRadioButton);
            this.MeasurementConditionSettingTab.Controls.Add(this.AudioSampleComboBox);
            this.MeasurementConditionSettingTab.Controls.Add(this.FreqRangeComboBox);
            this.MeasurementConditionSettingTab.Controls.Add(this.TimeToMeasureTextBox);
            this.MeasurementConditionSettingTab.Controls.Add(this.MeasurementConditionSettingLabel2);
            this.MeasurementConditionSettingTab.Location = new System.Drawing.Point(4, 22);
            this.MeasurementConditionSettingTab.Name = "MeasurementConditionSettingTab";
            this.MeasurementConditionSettingTab.Size = new System.Drawing.Size(819, 159);
            this.MeasurementConditionSettingTab.TabIndex = 2;
            this.MeasurementConditionSettingTab.Text = "収録条件設定";
            this.MeasurementConditionSettingTab.UseVisualStyleBackColor = true;
            // 
            // AudioSampleRadioButton
            // 
            this.AudioSampleRadioButton.AutoSize = true;
            this.AudioSampleRadioButton.Location = new System.Drawing.Point(10, 51);
            this.AudioSampleRadioButton.Name = "AudioSampleRadioButton";
            this.AudioSampleRadioButton.Size = new System.Drawing.Size(106, 16);
            this.AudioSampleRadioButton.TabIndex = 9;
            this.AudioSampleRadioButton.TabStop = true;
            this.AudioSampleRadioButton.Text = "オーディオサンプル";
            this.AudioSampleRadioButton.UseVisualStyleBackColor = true;
            // 
            // FreqRangeRadioButton
            // 
            this.FreqRangeRadioButton.AutoSize = true;
            this.FreqRangeRadioButton.Location = new System.Drawing.Point(10, 17);
            this.FreqRangeRadioButton.Name = "FreqRangeRadioButton";
            this.FreqRangeRadioButton.Size = new System.Drawing.Size(87, 16);
            this.FreqRangeRadioButton.TabIndex = 8;
            this.FreqRangeRadioButton.TabStop = true;
            this.FreqRangeRadioButton.Text = "周波数レンジ";
            this.FreqRangeRadioButton.UseVisualStyleBackColor = true;
            this.FreqRangeRadioButton.CheckedChanged += new System.EventHandler(this.FreqRangeRadioButton_CheckedChanged);
            // 
            // AudioSampleComboBox
            // 
            this.AudioSampleComboBox.FormattingEnabled = true;
            this.AudioSampleComboBox.Location = new System.Drawing.Point(126, 48);
            this.AudioSampleComboBox.Name = "AudioSampleComboBox";
            this.AudioSampleComboBox.Size = new System.Drawing.Size(121, 20);
            this.AudioSampleComboBox.TabIndex = 7;
            this.AudioSampleComboBox.SelectedIndexChanged += new System.EventHandler(this.AudioSampleComboBox_SelectedIndexChanged);
            // 
            // FreqRangeComboBox
            // 
            this.FreqRangeComboBox.FormattingEnabled = true;
            this.FreqRangeComboBox.Location = new System.Drawing.Point(126, 14);
            this.FreqRangeComboBox.Name = "FreqRangeComboBox";
            this.FreqRangeComboBox.Size = new System.Drawing.Size(121, 20);
            this.FreqRangeComboBox.TabIndex = 5;
            this.FreqRangeComboBox.SelectedIndexChanged += new System.EventHandler(this.FreqRangeComboBox_SelectedIndexChanged);
            // 
            // TimeToMeasureTextBox
            // 
            this.TimeToMeasureTextBox.Location = new System.Drawing.Point(126, 83);
            this.TimeToMeasureTextBox.Name = "TimeToMeasureTextBox";
            this.TimeToMeasureTextBox.Size = new System.Drawing.Size(121, 19);
            this.TimeToMeasureTextBox.TabIndex = 3;
            this.TimeToMeasureTextBox.TextChanged += new System.EventHandler(this.TimeToMeasureTextBox_TextChanged);
            // 
            // MeasurementConditionSettingLabel2
            // 
            this.MeasurementConditionSettingLabel2.AutoSize = true;
            this.MeasurementConditionSettingLabel2.Location = new System.Drawing.Point(10, 90);
            this.MeasurementConditionSettingLabel2.Name = "MeasurementConditionSettingLabel2";
            this.MeasurementConditionSettingLabel2.Size = new System.Drawing.Size(53, 12);
            this.MeasurementConditionSettingLabel2.TabIndex = 1;
            this.MeasurementConditionSettingLabel2.Text = "計測時間";
            // 
            // RevolutionCHSettingTab
            // 
            this.RevolutionCHSettingTab.Controls.Add(this.ExternalEnabledChComboBox);
            this.RevolutionCHSettingTab.Controls.Add(this.ExternalEnabledLabel);
            this.RevolutionCHSettingTab.Controls.Add(this.RevolutionCHSettingGrid);
            this.RevolutionCHSettingTab.Location = new System.Drawing.Point(4, 22);
            this.RevolutionCHSettingTab.Name = "RevolutionCHSettingTab";
            this.RevolutionCHSettingTab.Padding = new System.Windows.Forms.Padding(3);
            this.RevolutionCHSettingTab.Size = new System.Drawing.Size(819, 159);
            this.RevolutionCHSettingTab.TabIndex = 1;
            this.RevolutionCHSettingTab.Text = "外部CH設定";
            this.RevolutionCHSettingTab.UseVisualStyleBackColor = true;
            // 
            // ExternalEnabledChComboBox
            // 
            this.ExternalEnabledChComboBox.FormattingEnabled = true;
            this.ExternalEnabledChComboBox.Location = new System.Drawing.Point(76, 6);
            this.ExternalEnabledChComboBox.Name = "ExternalEnabledChComboBox";
            this.ExternalEnabledChComboBox.Size = new System.Drawing.Size(121, 20);
            this.ExternalEnabledChComboBox.TabIndex = 3;
            this.ExternalEnabledChComboBox.SelectedIndexChanged += new System.EventHandler(this.ExternalEnabledChComboBox_SelectedIndexChanged);
            // 
            // ExternalEnabledLabel
            // 
            this.ExternalEnabledLabel.AutoSize = true;
            this.ExternalEnabledLabel.Location = new System.Drawing.Point(25, 9);
            this.ExternalEnabledLabel.Name = "ExternalEnabledLabel";
            this.ExternalEnabledLabel.Size = new System.Drawing.Size(45, 12);
            this.ExternalEnabledLabel.TabIndex = 2;
            this.ExternalEnabledLabel.Text = "有効CH";
            // 
            // RevolutionCHSettingGrid
            // 
            this.RevolutionCHSettingGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RevolutionCHSettingGrid.Location = new System.Drawing.Point(19, 32);
            this.RevolutionCHSettingGrid.Name = "RevolutionCHSettingGrid";
            this.RevolutionCHSettingGrid.RowTemplate.Height = 21;
            this.RevolutionCHSettingGrid.Size = new System.Drawing.Size(780, 121);
            this.RevolutionCHSettingGrid.TabIndex = 0;
            this.RevolutionCHSettingGrid.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.CellStateChanged);
            this.RevolutionCHSettingGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.RevolutionCHSettingGrid_CellValueChanged);
            this.RevolutionCHSettingGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridView_CurrentCellDirtyStateChanged);
            // 
            // CHSettingTab
            // 
            this.CHSettingTab.Controls.Add(this.CHSettingGrid);
            this.CHSettingTab.Location = new System.Drawing.Point(4, 22);
            this.CHSettingTab.Name = "CHSettingTab";
            this.CHSettingTab.Padding = new System.Windows.Forms.Padding(3);
            this.CHSettingTab.Size = new System.Drawing.Size(819, 159);
            this.CHSettingTab.TabIndex = 0;
            this.CHSettingTab.Text = "入力CH設定";
            this.CHSettingTab.UseVisualStyleBackColor = true;
            // 
            // CHSettingGrid
            // 
            this.CHSettingGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CHSettingGrid.Location = new System.Drawing.Point(20, 7);
            this.CHSettingGrid.Name = "CHSettingGrid";
            this.CHSettingGrid.RowTemplate.Height = 21;
            this.CHSettingGrid.Size = new System.Drawing.Size(729, 146);
            this.CHSettingGrid.TabIndex = 0;
            this.CHSettingGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.CHSettingGrid_CellValueChanged);
            this.CHSettingGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridView_CurrentCellDirtyStateChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.CHSettingTab);
            this.tabControl.Controls.Add(this.RevolutionCHSettingTab);
            this.tabControl.Controls.Add(this.MeasurementConditionSettingTab);
            this.tabControl.Controls.Add(this.HardwareInfomationTab);
            this.tabControl.Location = new System.Drawing.Point(8, 309);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(827, 185);
            this.tabControl.TabIndex = 5;
            // 
            // MaximumRotationalSpeedLabel
            // 
            this.MaximumRotationalSpeedLabel.AutoSize = true;
            this.MaximumRotationalSpeedLabel.Location = new System.Drawing.Point(14, 45);
            this.MaximumRotationalSpeedLabel.Name = "MaximumRotationalSpeedLabel";
            this.MaximumRotationalSpeedLabel.Size = new System.Drawing.Size(77, 12);
            this.MaximumRotationalSpeedLabel.TabIndex = 23;
            this.MaximumRotationalSpeedLabel.Text = "上限回転速度";
            // 
            // MaximumRotationalSpeedTextBox
            // 
            this.MaximumRotationalSpeedTextBox.Location = new System.Drawing.Point(97, 42);
            this.MaximumRotationalSpeedTextBox.Name = "MaximumRotationalSpeedTextBox";
            this.MaximumRotationalSpeedTextBox.Size = new System.Drawing.Size(100, 19);
            this.MaximumRotationalSpeedTextBox.TabIndex = 24;
            this.MaximumRotationalSpeedTextBox.Text = "12000";
            this.MaximumRotationalSpeedTextBox.TextChanged += new System.EventHandler(this.MaximumRotationalSpeedTextBox_TextChanged);
            // 
            // DS5000ControlSampleCSharp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 497);
            this.Controls.Add(this.MaximumRotationalSpeedTextBox);
            this.Controls.Add(this.MaximumRotationalSpeedLabel);
            this.Controls.Add(this.InstantRevDataLabel);
            this.Controls.Add(this.MeasStateLabel);
            this.Controls.Add(this.ExportButton);
            this.Controls.Add(this.TimeLabel);
            this.Controls.Add(this.ZeroLabel);
            this.Controls.Add(this.YLowerLabel);
            this.Controls.Add(this.YUpperLabel);
            this.Controls.Add(this.ChComboBox);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.picWaveform);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.DisConnectButton);
            this.Controls.Add(this.ConnectButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DS5000ControlSampleCSharp";
            this.Text = "DS5000ControlSampleCSharp";
            ((System.ComponentModel.ISupportInitialize)(this.picWaveform)).EndInit();
            this.HardwareInfomationTab.ResumeLayout(false);
            this.HardwareInfomationTab.PerformLayout();
            this.MeasurementConditionSettingTab.ResumeLayout(false);
            this.MeasurementConditionSettingTab.PerformLayout();
            this.RevolutionCHSettingTab.ResumeLayout(false);
            this.RevolutionCHSettingTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RevolutionCHSettingGrid)).EndInit();
            this.CHSettingTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CHSettingGrid)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.Button DisConnectButton;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.PictureBox picWaveform;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.ComboBox ChComboBox;
        private System.Windows.Forms.Label YUpperLabel;
        private System.Windows.Forms.Label YLowerLabel;
        private System.Windows.Forms.Label ZeroLabel;
        private System.Windows.Forms.Label TimeLabel;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.Timer MonitorTimer;
        private System.Windows.Forms.Label MeasStateLabel;
        private System.Windows.Forms.Label InstantRevDataLabel;
        private System.Windows.Forms.TabPage HardwareInfomationTab;
        private System.Windows.Forms.Label HardwareKind;
        private System.Windows.Forms.Label InputCHCount;
        private System.Windows.Forms.Label ExternalCHCount;
        private System.Windows.Forms.Label SignalOutputCount;
        private System.Windows.Forms.Label SignalOutputCHCount;
        private System.Windows.Forms.Label ExternalCHCountLabel;
        private System.Windows.Forms.Label InputCHCountLabel;
        private System.Windows.Forms.Label HardwareKindLabel;
        private System.Windows.Forms.TabPage MeasurementConditionSettingTab;
        private System.Windows.Forms.RadioButton AudioSampleRadioButton;
        private System.Windows.Forms.RadioButton FreqRangeRadioButton;
        private System.Windows.Forms.ComboBox AudioSampleComboBox;
        private System.Windows.Forms.ComboBox FreqRangeComboBox;
        private System.Windows.Forms.TextBox TimeToMeasureTextBox;
        private System.Windows.Forms.Label MeasurementConditionSettingLabel2;
        private System.Windows.Forms.TabPage RevolutionCHSettingTab;
        private System.Windows.Forms.ComboBox ExternalEnabledChComboBox;
        private System.Windows.Forms.Label ExternalEnabledLabel;
        private System.Windows.Forms.DataGridView RevolutionCHSettingGrid;
        private System.Windows.Forms.TabPage CHSettingTab;
        private System.Windows.Forms.DataGridView CHSettingGrid;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Label MaximumRotationalSpeedLabel;
        private System.Windows.Forms.TextBox MaximumRotationalSpeedTextBox;
    }
}
