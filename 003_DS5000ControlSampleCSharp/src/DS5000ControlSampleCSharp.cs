/*
 * Drives a DS5000 measurement unit from a Windows Forms window through one DS5000Controller
 * instance. Connecting asks the controller for the hardware kind and channel counts, then builds
 * one grid row and one mirror settings object per input and external channel and fills the range,
 * audio-sample and channel pickers. The grid cells, the range pickers and the time box send each
 * edit to the controller first and keep the value only when the controller reports success. START
 * sizes the per-channel buffers and starts the hardware. MonitorTimer then polls errors, overload
 * and disconnection flags and the measurement state, and while the state is Start it copies each
 * new block of samples into the buffers and draws the selected channel. STOP, whether clicked or
 * triggered when the hardware reaches Stop, enables channel browsing and CSV export, and
 * DISCONNECT puts the fields and controls back to their startup values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zensatro.DS5000Control;

namespace DS5000ControlSampleCSharp
{
    public partial class DS5000ControlSampleCSharp : Form
    {
        /// <summary>
        /// Zero-based position of the channel picked in ChComboBox, counted within its own kind.
        /// "CH3" gives 2 and "Ext2" gives 1, so it indexes _datBuf and _InputSettingList for input
        /// channels but _revBuf and _ExternalSettingList for external ones.
        /// </summary>
        int _selectedChIndex = 0; // 指定したCHのインデックス
        string _selectedCh = string.Empty; // 指定したチャンネル
        /// <summary>
        /// Holds the first two characters of the picked channel name, so it is "CH" for input
        /// channels and "Ex" for external ones; the drawing code compares against exactly those two
        /// literals.
        /// </summary>
        string _selectedChKind = string.Empty; // 指定したチャンネルの種類(入力CH,外部CH)
        /// <summary>
        /// Passed to ConnectHardware. The picker on the external channel tab offers 0, 2, 4, 6, 8
        /// and 10 and starts on 10, and it is disabled while connected, so the count cannot change
        /// mid-session.
        /// </summary>
        int _externalEnabledChCount = 10; // 外部CHの有効CH数
        /// <summary>
        /// Rewritten on every timer tick by CheckStatus. While it is non-empty, START only shows it
        /// and Recording copies no data.
        /// </summary>
        string _errorMessage = string.Empty; // エラー文字列
        double _time = 4; // 計測時間
        /// <summary>
        /// Also the value SetFrequencyRange last accepted. The failure paths of the two range
        /// pickers use it to decide which list to reselect from.
        /// </summary>
        double _freqRange = 20000; // 周波数レンジ or オーディオサンプル
        /// <summary>
        /// Not reset on disconnect, so file names keep counting up for as long as the window is
        /// open.
        /// </summary>
        int _exportCounter = 0; // フォルダ出力時にファイル名を変えるためのカウンター
        bool _disconnectButtonClick = false; // 切断ボタン押下時にTrue
        /// <summary>
        /// Write offset shared by every channel buffer. Recording advances it by the length of each
        /// block, and STOP and disconnect put it back to 0.
        /// </summary>
        int _recordingCounter = 0; // 収録した点数
        int _inputCHCount = 0; // 入力CHの数
        int _externalCHCount = 0; // 外部CHの数
        /// <summary>
        /// Also the stride of the flat arrays returned by GetData: the block for the k-th enabled
        /// channel begins at k * _bufSize.
        /// </summary>
        int _bufSize = 10000; // バッファサイズ。このサンプルプログラムでは取得点数は10000固定。
        /// <summary>
        /// Filled by SetDataLength in UpdateBuf, together with _revAllLength.
        /// </summary>
        int _chAllLength = 0; // 全てのCHで取得する点数
        int _revAllLength = 0; // 全ての外部CHで取得する点数
        /// <summary>
        /// One slot per input channel. UpdateBuf allocates an array only for enabled channels, so
        /// disabled slots stay null, and every allocated array has CalcTotalNumberOfDataPoints()
        /// elements.
        /// </summary>
        double[][] _datBuf = new double[0][]; // 入力CHの測定結果
        /// <summary>
        /// One slot per external channel, allocated only for channels whose stored type is the
        /// revolution waveform type; other slots stay null.
        /// </summary>
        float[][] _revBuf = new float[0][]; // 外部CHの測定結果
        bool _isConnect = false; // ハードウェアに接続しているときにTrue
        /// <summary>
        /// Top of the vertical axis when an external channel is drawn; the bottom of that axis is
        /// fixed at 0 r/min.
        /// </summary>
        float _maxRevYaxisRange = 12000; // グラフの上限値

        // 入力設定条件を保持するリスト
        System.Collections.Generic.List<InputSettingCondition> _InputSettingList = new System.Collections.Generic.List<InputSettingCondition>();
        // 外部設定条件を保持するリスト
        System.Collections.Generic.List<ExternalSettingCondition> _ExternalSettingList = new System.Collections.Generic.List<ExternalSettingCondition>();

        /// <summary>
        /// Owned by the form and released in Form1_Closing once the user confirms closing.
        /// </summary>
        DS5000Controller _measurementController = new DS5000Controller(); // DS5000Controllerのインスタンス化

        public DS5000ControlSampleCSharp()
        {
            // InitializeComponent must run first, because InitializeSampleCSharp configures the
            // controls it creates.
            InitializeComponent();
            InitializeSampleCSharp();
        }

        #region ボタンを押したときの処理

        // 接続ボタンを押したとき
        private void ConnectButton_Click(object sender, System.EventArgs e)
        {
            // On failure nothing else happens: no message is shown and the controls stay as they
            // were.
            if (_measurementController.ConnectHardware(_externalEnabledChCount) == MeasurementControlResult.Success)
            {
                // ハードに接続できた場合
                _isConnect = true;

                // Unlocks the grids and pickers before rows are added, so the new rows are
                // editable.
                ChangeUiWhenConnected();
                HardwareSystemKind hardwareSystemKind = _measurementController.GetHardwareSystemKind();
                // These counts decide how many grid rows, mirror objects, buffer slots and
                // ChComboBox entries exist. They are read again from the hardware info labels
                // further down.
                _inputCHCount = _measurementController.GetExistInputChCount();
                _externalCHCount = _measurementController.GetExistExternalChCount();

                #region 入力CH設定タブ

                for (int i = 0; i < _inputCHCount; i++)
                {
                    // Each default InputSettingCondition supplies the initial cell values. Its
                    // position in the list equals the grid row index, which the cell handlers rely
                    // on when they write back through e.RowIndex.
                    InputSettingCondition inputSettingCondition = new InputSettingCondition();
                    _InputSettingList.Add(inputSettingCondition);
                    // The values must follow the column order built in InitializeSampleCSharp:
                    // name, enabled, analog range, coupling, CCLD, analog filter.
                    CHSettingGrid.Rows.Add("CH" + (i + 1), inputSettingCondition.InputChEnabled, inputSettingCondition.InputAnalogRange, inputSettingCondition.InputCoupling, inputSettingCondition.InputCCLD, inputSettingCondition.AnalogFilter);
                }
                #endregion

                #region 外部CH設定タブ

                for (int i = 0; i < _externalCHCount; i++)
                {
                    ExternalSettingCondition externalSettingCondition = new ExternalSettingCondition();
                    _ExternalSettingList.Add(externalSettingCondition);
                    // The values follow the eleven columns built in InitializeSampleCSharp, from
                    // the name at column 0 to the slope at column 10. Columns 4, 6 and 7 are the
                    // ones ChangeCellAccordingToChtype locks for the pulse connector type.
                    RevolutionCHSettingGrid.Rows.Add("Ext" + (i + 1), externalSettingCondition.ExternalType, externalSettingCondition.ExternalAnalogRange, externalSettingCondition.ExternalCupling, externalSettingCondition.ExternalPlusPerRevolution, externalSettingCondition.ExternalCCLD, externalSettingCondition.HardwareDivide, externalSettingCondition.ExternalDividingCount, externalSettingCondition.ExternalDetectionLevel, externalSettingCondition.ExternalHysteresis, externalSettingCondition.ExternalSlope);
                }
                #endregion

                #region 収録条件設定タブ・周波数レンジ

                // ハードの種類に合わせた周波数レンジのコンボボックスを生成
                if (hardwareSystemKind == HardwareSystemKind.System40kHz)
                {
                    // Only the 40 kHz and 100 kHz kinds get a frequency list; any other kind
                    // leaves FreqRangeComboBox empty.
                    double[] freqRangeTable40k = DS5000Controller.FreqRangeTable40k;
                    for (int i = 0; i < freqRangeTable40k.Length; i++)
                    {
                        FreqRangeComboBox.Items.Add(freqRangeTable40k[i]);
                    }
                }
                else if (hardwareSystemKind == HardwareSystemKind.System100kHz)
                {
                    double[] freqRangeTable100k = DS5000Controller.FreqRangeTable100k;
                    for (int i = 0; i < freqRangeTable100k.Length; i++)
                    {
                        FreqRangeComboBox.Items.Add(freqRangeTable100k[i]);
                    }
                }

                // The items are boxed doubles, so the default 20000 is matched by value. The
                // selection raises FreqRangeComboBox_SelectedIndexChanged, which sends the value
                // to SetFrequencyRange; if 20000 is not in the list, nothing is selected.
                FreqRangeComboBox.SelectedItem = _freqRange;

                // オーディオサンプルのコンボボックスを生成
                double[] freqRangeTableAudio = DS5000Controller.FreqRangeTableAudio;
                for (int i = 0; i < freqRangeTableAudio.Length; i++)
                {
                    // The audio list is filled for every hardware kind but stays disabled until
                    // its radio button is checked.
                    AudioSampleComboBox.Items.Add(freqRangeTableAudio[i]);
                }

                // The box was empty, so writing the text raises TimeToMeasureTextBox_TextChanged,
                // which sends the current _time to SetMeasurementTime.
                TimeToMeasureTextBox.Text = _time.ToString();
                TimeToMeasureTextBox.ReadOnly = false;
                #endregion

                #region ハードウェア情報タブ

                // The enum value's name is appended to the label text, for example "DS5000
                // System40kHz".
                HardwareKind.Text = "DS5000 " + hardwareSystemKind;
                InputCHCount.Text = _measurementController.GetExistInputChCount().ToString();
                ExternalCHCount.Text = _measurementController.GetExistExternalChCount().ToString();
                SignalOutputCount.Text = _measurementController.GetExistOutputChannelCount().ToString();
                #endregion

                #region _inputCHCountについて
                // Reparses the label text, which holds the same counts the controller returned
                // above.
                _inputCHCount = int.Parse(InputCHCount.Text);
                _externalCHCount = int.Parse(ExternalCHCount.Text);
                #endregion

                for (int i = 0; i < _inputCHCount; i++)
                {
                    // Input names come first, then external names. ExportButton_Click relies on
                    // this order so that its header line lines up with _datBuf followed by
                    // _revBuf.
                    ChComboBox.Items.Add("CH" + (i + 1));
                }
                for (int i = 0; i < _externalCHCount; i++)
                {
                    ChComboBox.Items.Add("Ext" + (i + 1));
                }
                // Selecting raises ChComboBox_SelectedIndexChanged. Before the first START the
                // buffers are empty arrays, so indexing them throws and that handler's empty catch
                // leaves the graph blank. With no input channels, "CH1" is not an item and nothing
                // is selected.
                ChComboBox.SelectedItem = "CH1";

                // From here on, each tick checks errors and status and, while measuring, pulls
                // data.
                MonitorTimer.Start();
            }
        }

        // 切断ボタンを押したとき
        private void DisConnectButton_Click(object sender, System.EventArgs e)
        {
            // Lets the text-changed handlers tell the blanking of their boxes in
            // ChangeUiWhenDisconnected apart from a user clearing them, so no error box appears
            // during disconnect.
            _disconnectButtonClick = true;
            _isConnect = false;
            // The timer is stopped before the hardware is released, so no tick queries a
            // disconnected controller.
            MonitorTimer.Stop();
            _measurementController.DisconnectHardware();
            ChangeUiWhenDisconnected();
            ClearGraph();

            // The values below match the field initializers, so the next connect starts from the
            // same state as a fresh window.
            _inputCHCount = 0;
            _externalCHCount = 0;
            _recordingCounter = 0;
            _time = 4;
            _freqRange = 20000;
            // Fresh lists are assigned, so ConnectButton_Click can append new mirrors whose
            // positions again match the rows of the rebuilt grids.
            _InputSettingList = new System.Collections.Generic.List<InputSettingCondition>();
            _ExternalSettingList = new System.Collections.Generic.List<ExternalSettingCondition>();
            _selectedCh = string.Empty;
            _selectedChKind = string.Empty;
            _selectedChIndex = 0;
            _bufSize = 10000;
            _chAllLength = 0;
            _revAllLength = 0;
            _datBuf = new double[0][];
            _revBuf = new float[0][];
        }

        // STARTボタンを押したとき
        private void StartButton_Click(object sender, System.EventArgs e)
        {            
            // 入力欄にエラーがなければ計測開始
            if (_errorMessage == string.Empty)
            {
                // Locks the channel picker and the maximum speed box for the duration of the run.
                ChangeUiWhenStart();
                ClearGraph();
                _bufSize = 10000;
                _chAllLength = 0;
                _revAllLength = 0;
                _datBuf = new double[0][];
                _revBuf = new float[0][];
                // Clears the red overload and yellow disconnection marks that CheckStatus painted
                // during the previous run.
                for (int i = 0; i < _inputCHCount; i++)
                {
                    CHSettingGrid[0, i].Style.BackColor = System.Drawing.Color.White;
                    CHSettingGrid[4, i].Style.BackColor = System.Drawing.Color.White;
                }
                for (int i = 0; i < _externalCHCount; i++)
                {
                    RevolutionCHSettingGrid[0, i].Style.BackColor = System.Drawing.Color.White;
                }
                // Must come before DoStart, because Recording writes into these arrays on the
                // first tick that sees the Start state. They are sized from the current frequency
                // range and measurement time.
                UpdateBuf(); // 収録条件が変更された可能性を考慮し、バッファのサイズを更新する
                // Pushes the accumulated settings to the hardware before the run starts.
                _measurementController.UpdateCondition();
                _measurementController.DoStart();
            }
            // 入力欄にエラーがあれば、エラーメッセージを出す
            else
            {
                // _errorMessage holds the overload or disconnection text found on the last tick.
                MessageBox.Show(_errorMessage, "", MessageBoxButtons.OK);
            }
        }

        // STOPボタンを押したとき
        private void StopButton_Click(object sender, System.EventArgs e)
        {
            ChangeUiWhenStop();
            _recordingCounter = 0; // 計測停止ボタンを押したので、測定結果を記録するカウンターを0にする
            _measurementController.DoStop();
        }

        // ×ボタンを押したとき
        void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel keeps the window open; OK disposes the controller, and the window then
            // closes.
            DialogResult result = MessageBox.Show(Properties.Resources.Message_001, string.Empty, MessageBoxButtons.OKCancel);
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
            else if (result == DialogResult.OK)
            {
                _measurementController.Dispose();        
            }
        }
        #endregion

        #region コンボボックスを選択したときの処理

        // チャンネルコンボボックスのチャンネルを選んだ時
        private void ChComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            object item = ChComboBox.SelectedItem;

            _selectedCh = item.ToString();
            // "CH1" yields "CH" and "Ext1" yields "Ex", which is why the external branch below
            // compares against "Ex".
            _selectedChKind = _selectedCh.Substring(0, 2);

            // The empty catch swallows any failure in this block, such as indexing _datBuf or
            // _revBuf before UpdateBuf has sized them, and leaves only the cleared graph.
            try
            {
                ClearGraph(); // 一度きれいにし
                // Horizontal scale for the whole run, for example 20000 * 4 * 2.56 = 204800 points
                // across the picture width.
                double totalDataPoint = CalcTotalNumberOfDataPoints();
                if (_selectedChKind == "CH")
                {
                    // "CH3".Substring(2) is "3", giving index 2.
                    _selectedChIndex = int.Parse(_selectedCh.Substring(2)) - 1;
                    // Null means the channel was disabled at START, so there is nothing to draw.
                    if (_datBuf[_selectedChIndex] != null)
                    {
                        string satr = _InputSettingList[_selectedChIndex].InputAnalogRange;
                        // Drops the last six characters of the stored analog range label and
                        // parses what remains as the range in dB, which DrawWaveformOne turns into
                        // the voltage scale.
                        float amp = float.Parse(satr.Substring(0, satr.Length - 6));
                        DrawWaveformOne(_datBuf[_selectedChIndex], 0, _datBuf[_selectedChIndex].Length, (long)totalDataPoint, amp);
                    }
                }
                else if (_selectedChKind == "Ex")
                {
                    // "Ext2".Substring(3) is "2", giving index 1.
                    _selectedChIndex = int.Parse(_selectedCh.Substring(3)) - 1;
                    if (_revBuf[_selectedChIndex] != null)
                    {
                        string satr = _ExternalSettingList[_selectedChIndex].ExternalAnalogRange;
                        float amp = float.Parse(satr.Substring(0, satr.Length - 6));
                        // DrawWaveformOne only takes doubles, so the float speeds are widened.
                        double[] dRevBuf = Array.ConvertAll<float, double>(_revBuf[_selectedChIndex], delegate (float f) { return (double)f; });
                        // Draws the whole buffer, including the zero-filled tail if the run
                        // stopped before the buffer was full.
                        DrawWaveformOne(dRevBuf, 0, _revBuf[_selectedChIndex].Length, (long)totalDataPoint, amp);
                    }
                }
            }
            catch
            {
            }
        }

        // サンプル取得結果の出力ボタンを押したとき
        private void ExportButton_Click(object sender, System.EventArgs e)
        {
            // Collects one column per channel in ChComboBox order, inputs first and then
            // externals.
            System.Collections.Generic.List<double[]> waveformList = new System.Collections.Generic.List<double[]>();
            System.Collections.Generic.List<string> txt = new System.Collections.Generic.List<string>();

            #region 書き込む文字列の追加

            string str = string.Empty;
            foreach (object obj in ChComboBox.Items)
            {
                // Builds a header line such as "CH1,CH2,Ext1,", with a comma after each name.
                str = str + obj.ToString() + ",";
            }
            txt.Add(str);

            // 各CHの波形を、一つのリスト内に納める
            foreach (double[] wave in _datBuf)
            {
                waveformList.Add(wave);
            }
            foreach (float[] wave in _revBuf)
            {
                // Null slots, meaning channels without a buffer, stay null so that their column is
                // written as empty fields.
                double[] dRevBuf = wave == null ? null : Array.ConvertAll<float, double>(wave, delegate (float f) { return (double)f; });
                waveformList.Add(dRevBuf);
            }

            // 各CHのうち、最も長い配列を探す
            int maxWaveformLength = 0;
            // Finds the row count. All allocated buffers share the size set in UpdateBuf, so this
            // is that size, or 0 before any START.
            for (int i = 0; i < waveformList.Count; i++)
            {
                if (waveformList[i] is null == false && waveformList[i].Length != 0)
                {
                    int length = waveformList[i].Length;
                    if (length > maxWaveformLength)
                    {
                        maxWaveformLength = length;
                    }
                }
            }

            string line = string.Empty;

            // 配列が存在していればtxtに追加する
            if (maxWaveformLength > 0)
            {
                // Writes one CSV line per sample index. A channel without data contributes an
                // empty field, as in "0.01,,1234,".
                for (int i = 0; i < maxWaveformLength; i++)
                {
                    for (int j = 0; j < waveformList.Count; j++)
                    {
                        if (waveformList[j] is null == false && waveformList[j].Length != 0)
                        {
                            line = line + waveformList[j][i].ToString() + ",";
                        }
                        else
                        {
                            line = line + string.Empty + ",";
                        }
                    }
                    txt.Add(line);
                    line = string.Empty;
                }
            }
            #endregion

            #region プロジェクトフォルダに出力

            string CsvFileName = string.Empty;

            // The first export writes C#_SAMPLE.csv, and later ones write C#_SAMPLE_(1).csv,
            // C#_SAMPLE_(2).csv and so on.
            if (_exportCounter == 0)
            {
                CsvFileName = "C#_SAMPLE";
            }
            else
            {
                CsvFileName = "C#_SAMPLE_(" + _exportCounter.ToString() + ")";
            }

            // Written next to the executable in Shift-JIS; WriteAllLines replaces any file of the
            // same name.
            System.IO.File.WriteAllLines(System.Windows.Forms.Application.StartupPath.ToString() + "/" + CsvFileName + ".csv", txt, System.Text.Encoding.GetEncoding("shift-jis"));
            _exportCounter++;
            #endregion
        }
        #endregion

        #region Formが最初に表示されたときの処理

        // ボタンや入力欄など初期化する
        private void InitializeSampleCSharp()
        {
            #region メインのボタンの設定
            // Only CONNECT is usable at start; the other main buttons unlock in
            // ChangeUiWhenConnected.
            ConnectButton.Enabled = true;
            DisConnectButton.Enabled = false;
            StartButton.Enabled = false;
            StopButton.Enabled = false;
            ExportButton.Enabled = false;
            ExternalEnabledChComboBox.Enabled = true;
            #endregion

            #region データグリッドビューに対する設定
           
            // 色を変更をできるようにする。
            CHSettingGrid.EnableHeadersVisualStyles = false;
            // With visual styles off, header colors set in code are actually shown.
            RevolutionCHSettingGrid.EnableHeadersVisualStyles = false;

            #region 入力CH設定に対する設定
            // 横の列を作る
            CHSettingGrid.ColumnCount = 1;
            // Column 0 is the unnamed text column that holds the "CH1", "CH2" row names.
            CHSettingGrid.Columns[0].HeaderText = string.Empty;

            // CHの設定項目に合わせて、縦の列を作る。
            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            // The cell handlers find a column by comparing HeaderText with these resource strings,
            // so each header must stay distinct within its grid. The resulting input column order
            // is name, enabled, analog range, coupling, CCLD, analog filter.
            dataGridViewCheckBoxColumn1.HeaderText = Properties.Resources.CHSettingTab_001;
            CHSettingGrid.Columns.Add(dataGridViewCheckBoxColumn1);

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            // The input grid offers three analog range choices, against two on the external grid.
            dataGridViewComboBoxColumn1.Items.Add(Properties.Resources.CHSettingTab_006);
            dataGridViewComboBoxColumn1.Items.Add(Properties.Resources.CHSettingTab_007);
            dataGridViewComboBoxColumn1.Items.Add(Properties.Resources.CHSettingTab_008);
            dataGridViewComboBoxColumn1.HeaderText = Properties.Resources.CHSettingTab_002;
            CHSettingGrid.Columns.Add(dataGridViewComboBoxColumn1);

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn2 = new DataGridViewComboBoxColumn();
            dataGridViewComboBoxColumn2.Items.Add(Properties.Resources.CHSettingTab_009);
            dataGridViewComboBoxColumn2.Items.Add(Properties.Resources.CHSettingTab_010);
            dataGridViewComboBoxColumn2.HeaderText = Properties.Resources.CHSettingTab_003;
            CHSettingGrid.Columns.Add(dataGridViewComboBoxColumn2);

            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            dataGridViewCheckBoxColumn2.HeaderText = Properties.Resources.CHSettingTab_004;
            CHSettingGrid.Columns.Add(dataGridViewCheckBoxColumn2);

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn3 = new DataGridViewComboBoxColumn();
            dataGridViewComboBoxColumn3.Items.Add(Properties.Resources.CHSettingTab_011);
            dataGridViewComboBoxColumn3.Items.Add(Properties.Resources.CHSettingTab_012);
            dataGridViewComboBoxColumn3.Items.Add(Properties.Resources.CHSettingTab_013);
            dataGridViewComboBoxColumn3.HeaderText = Properties.Resources.CHSettingTab_005;
            CHSettingGrid.Columns.Add(dataGridViewComboBoxColumn3);

            #endregion

            #region 外部CH設定に対する設定

            // 横の列を作る
            RevolutionCHSettingGrid.ColumnCount = 1;
            // Column 0 holds the "Ext1", "Ext2" row names.
            RevolutionCHSettingGrid.Columns[0].HeaderText = string.Empty;

            // CHの設定項目に合わせて、縦の列を作る。
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn4 = new DataGridViewComboBoxColumn();
            // Column 1, the type. Its two choices are the revolution waveform type and the pulse
            // type that RevolutionCHSettingGrid_CellValueChanged compares against.
            dataGridViewComboBoxColumn4.Items.Add(Properties.Resources.RevSettingTab_005);
            dataGridViewComboBoxColumn4.Items.Add(Properties.Resources.RevSettingTab_006);
            dataGridViewComboBoxColumn4.HeaderText = Properties.Resources.RevSettingTab_001;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewComboBoxColumn4);

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn5 = new DataGridViewComboBoxColumn();
            // Reuses the input grid's header strings for analog range, coupling and CCLD, so the
            // handlers of both grids match the same texts.
            dataGridViewComboBoxColumn5.Items.Add(Properties.Resources.CHSettingTab_007);
            dataGridViewComboBoxColumn5.Items.Add(Properties.Resources.CHSettingTab_008);
            dataGridViewComboBoxColumn5.HeaderText = Properties.Resources.CHSettingTab_002;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewComboBoxColumn5);

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn6 = new DataGridViewComboBoxColumn();
            dataGridViewComboBoxColumn6.Items.Add(Properties.Resources.CHSettingTab_009);
            dataGridViewComboBoxColumn6.Items.Add(Properties.Resources.CHSettingTab_010);
            dataGridViewComboBoxColumn6.HeaderText = Properties.Resources.CHSettingTab_003;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewComboBoxColumn6);

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            // Column 4, a free text cell that CellStateChanged parses as a float pulse count per
            // revolution.
            dataGridViewTextBoxColumn1.HeaderText = Properties.Resources.RevSettingTab_002;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewTextBoxColumn1);

            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3 = new DataGridViewCheckBoxColumn();
            dataGridViewCheckBoxColumn3.HeaderText = Properties.Resources.CHSettingTab_004;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewCheckBoxColumn3);

            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4 = new DataGridViewCheckBoxColumn();
            // Column 6, the hardware divide checkbox.
            dataGridViewCheckBoxColumn4.HeaderText = Properties.Resources.RevSettingTab_003;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewCheckBoxColumn4);

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            // Column 7, parsed as an int dividing count.
            dataGridViewTextBoxColumn2.HeaderText = Properties.Resources.RevSettingTab_004;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewTextBoxColumn2);

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            // Columns 8 and 9 hold the detection level and the hysteresis, both parsed as floats
            // in CellStateChanged.
            dataGridViewTextBoxColumn3.HeaderText = Properties.Resources.RevSettingTab_007;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewTextBoxColumn3);

            DataGridViewTextBoxColumn dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4.HeaderText = Properties.Resources.RevSettingTab_008;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewTextBoxColumn4);

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn7 = new DataGridViewComboBoxColumn();
            // Column 10, the slope choice.
            dataGridViewComboBoxColumn7.Items.Add(Properties.Resources.RevSettingTab_010);
            dataGridViewComboBoxColumn7.Items.Add(Properties.Resources.RevSettingTab_011);
            dataGridViewComboBoxColumn7.HeaderText = Properties.Resources.RevSettingTab_009;
            RevolutionCHSettingGrid.Columns.Add(dataGridViewComboBoxColumn7);

            #endregion

            CHSettingGrid.ReadOnly = true; // このあと初期に入力CHテーブル行の生成しているので、ここはReadOnly
            RevolutionCHSettingGrid.ReadOnly = true; // このあと初期に外部CHテーブル行を生成しているので、ここはReadOnly
            // Rows come only from ConnectButton_Click, never from the user.
            CHSettingGrid.AllowUserToAddRows = false;
            RevolutionCHSettingGrid.AllowUserToAddRows = false;
            #endregion

            #region 収録条件設定タブのコントロールの設定

            // The range pickers accept only choices from their lists and stay off until connected.
            FreqRangeRadioButton.Enabled = false;
            FreqRangeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            FreqRangeComboBox.Enabled = false;

            AudioSampleRadioButton.Enabled = false;
            AudioSampleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AudioSampleComboBox.Enabled = false;

            TimeToMeasureTextBox.ReadOnly = true;

            #endregion

            ChComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ChComboBox.Enabled = false;

            Closing += new System.ComponentModel.CancelEventHandler(Form1_Closing); // ×ボタンを押したときの処理

            #region 外部CH設定タブの有効CH数

            for (int i = 0; i < 12; i = i + 2) // 0, 2, 4, 6, 8, 10
            {
                ExternalEnabledChComboBox.Items.Add(i.ToString());
            }
            // Selects the last item, "10", which raises
            // ExternalEnabledChComboBox_SelectedIndexChanged and sets _externalEnabledChCount to
            // 10.
            ExternalEnabledChComboBox.SelectedItem = ExternalEnabledChComboBox.Items[ExternalEnabledChComboBox.Items.Count - 1];
            ExternalEnabledChComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            #endregion

            // Read-only until connected; once connected, its TextChanged handler redraws the graph
            // with the new top speed.
            MaximumRotationalSpeedTextBox.ReadOnly = true;
            MaximumRotationalSpeedTextBox.Text = _maxRevYaxisRange.ToString();
        }
        #endregion

        #region ボタンの有効化・無効化
        // ハードウェアに接続できたとき
        private void ChangeUiWhenConnected()
        {
            ConnectButton.Enabled = false;
            DisConnectButton.Enabled = true;
            StartButton.Enabled = true;
            StopButton.Enabled = false;
            CHSettingGrid.ReadOnly = false;
            RevolutionCHSettingGrid.ReadOnly = false;
            ChComboBox.Enabled = true;
            ExportButton.Enabled = false;

            FreqRangeRadioButton.Enabled = true;
            AudioSampleRadioButton.Enabled = true;
            // Checking the radio raises FreqRangeRadioButton_CheckedChanged. On the first connect
            // the frequency list is still empty at this point, so no range is sent from there.
            FreqRangeRadioButton.Checked = true;
            AudioSampleRadioButton.Checked = false;
            FreqRangeComboBox.Enabled = true;
            AudioSampleComboBox.Enabled = false;

            // The enabled external count stays fixed while connected, since it was passed to
            // ConnectHardware.
            ExternalEnabledChComboBox.Enabled = false;

            MaximumRotationalSpeedTextBox.ReadOnly = false;
        }

        // ハードウェアと切断したとき
        private void ChangeUiWhenDisconnected()
        {
            ConnectButton.Enabled = true;
            DisConnectButton.Enabled = false;
            StartButton.Enabled = false;
            StopButton.Enabled = false;

            ExportButton.Enabled = false;
            ExternalEnabledChComboBox.Enabled = true;

            FreqRangeRadioButton.Enabled = false;
            FreqRangeComboBox.Enabled = false;
            AudioSampleRadioButton.Enabled = false;
            AudioSampleComboBox.Enabled = false;

            ChComboBox.Enabled = false;

            TimeToMeasureTextBox.ReadOnly = true;
            MaximumRotationalSpeedTextBox.ReadOnly = true;

            CHSettingGrid.Rows.Clear();
            RevolutionCHSettingGrid.Rows.Clear();
            FreqRangeComboBox.Items.Clear();
            AudioSampleComboBox.Items.Clear();
            ChComboBox.Items.Clear();

            // Dashes are the same placeholders that InitializeComponent sets.
            HardwareKind.Text = "-";
            InputCHCount.Text = "-";
            ExternalCHCount.Text = "-";
            SignalOutputCount.Text = "-";

            
            MeasStateLabel.Text = string.Empty;
            InstantRevDataLabel.Text = string.Empty;
            // Blanking the box raises TimeToMeasureTextBox_TextChanged, where
            // _disconnectButtonClick suppresses the empty-value message.
            TimeToMeasureTextBox.Text = string.Empty;
            MaximumRotationalSpeedTextBox.Text = _maxRevYaxisRange.ToString();
        }

        // STARTボタンが押されたとき
        private void ChangeUiWhenStart()
        {
            // Channel switching and export are locked while data is arriving. The maximum speed
            // box is locked too, because its handler accepts changes only in the Stop state.
            StartButton.Enabled = false;
            StopButton.Enabled = true;

            ChComboBox.Enabled = false;
            ExportButton.Enabled = false;

            MaximumRotationalSpeedTextBox.ReadOnly = true;
        }

        // STOPボタンが押されたとき
        private void ChangeUiWhenStop()
        {
            // Export is enabled only here, so a CSV can be written only after a run has been
            // stopped.
            StartButton.Enabled = true;
            StopButton.Enabled = false;

            ChComboBox.Enabled = true;
            ExportButton.Enabled = true;

            MaximumRotationalSpeedTextBox.ReadOnly = false;
        }
        #endregion

        #region その他のイベント

        // コンボボックスを変更したときに、即座に値が変更されるようにする
        private void DataGridView_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            // Both grids use this handler, hence the cast from sender. Committing at once makes
            // checkbox and combo cells raise CellValueChanged as soon as they are clicked, rather
            // than when the cell loses focus.
            DataGridView dataGridView = sender as DataGridView;

            // 現在のセルの変更がコミットされていない場合、このセルの変更をコミットする。
            if (dataGridView.IsCurrentCellDirty == true)
            {
                // 現在のセルの変更をデータソースにコミットする。
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        #endregion

        #region 入力CH設定に対しての処理

        // セル内の値が変更されたときの処理
        private void CHSettingGrid_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The column is identified by its header text rather than its index. The row index
            // serves both as the channel number sent to the controller and as the index into
            // _InputSettingList.
            DataGridViewCell cell = CHSettingGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

            #region チャンネル
            if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_001)
            {
                // Checkbox cells hold booleans, so the cast picks the On or Off call.
                if ((bool)cell.Value == true)
                {
                    if (_measurementController.SetInputEnabled(e.RowIndex, OnOff.On) == MeasurementControlResult.Success)
                    {
                        // Only a successful call updates the mirror; a failure shows Message_003
                        // and leaves the mirror at its previous value.
                        _InputSettingList[e.RowIndex].InputChEnabled = true;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    if (_measurementController.SetInputEnabled(e.RowIndex, OnOff.Off) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputChEnabled = false;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region アナログレンジ
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_002)
            {

                // Each range choice is matched by its label text and mapped to a dB number for the
                // controller. The stored label is what DrawWaveformOne's callers later parse back
                // into a number.
                if (cell.Value.ToString() == Properties.Resources.CHSettingTab_006) // -30dB
                {
                    if (_measurementController.SetInputAnalogRange(e.RowIndex, -30) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputAnalogRange = Properties.Resources.CHSettingTab_006;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_007) // 0dB
                {
                    if (_measurementController.SetInputAnalogRange(e.RowIndex, 0) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputAnalogRange = Properties.Resources.CHSettingTab_007;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_008) // 30dB
                {
                    if (_measurementController.SetInputAnalogRange(e.RowIndex, 30) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputAnalogRange = Properties.Resources.CHSettingTab_008;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region カップリング
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_003)
            {
                if (cell.Value.ToString() == Properties.Resources.CHSettingTab_009) // AC
                {
                    if (_measurementController.SetInputCoupling(e.RowIndex, CouplingKind.Ac) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputCoupling = Properties.Resources.CHSettingTab_009;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_010) // DC
                {
                    if (_measurementController.SetInputCoupling(e.RowIndex, CouplingKind.Dc) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputCoupling = Properties.Resources.CHSettingTab_010;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region CCLD設定
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_004)
            {
                if ((bool)cell.Value == true)
                {
                    if (_measurementController.SetInputCCLD(e.RowIndex, OnOff.On) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputCCLD = true;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    if (_measurementController.SetInputCCLD(e.RowIndex, OnOff.Off) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].InputCCLD = false;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region アナログフィルタリング
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_005)
            {
                if (cell.Value.ToString() == Properties.Resources.CHSettingTab_011) // A(overall)
                {
                    if (_measurementController.SetInputAnalogFilter(e.RowIndex, AnalogFilterKind.AWeight) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].AnalogFilter = Properties.Resources.CHSettingTab_011;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_012) // C(overall)
                {
                    if (_measurementController.SetInputAnalogFilter(e.RowIndex, AnalogFilterKind.CWeight) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].AnalogFilter = Properties.Resources.CHSettingTab_012;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_013) // 10Hz H.P.
                {
                    if (_measurementController.SetInputAnalogFilter(e.RowIndex, AnalogFilterKind.Flat) == MeasurementControlResult.Success)
                    {
                        _InputSettingList[e.RowIndex].AnalogFilter = Properties.Resources.CHSettingTab_013;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            // Runs after every edit, whichever branch ran and whether or not the setter succeeded,
            // to apply the accumulated input settings to the hardware.
            _measurementController.SetHardwareInputCondition();
        }
        #endregion

        #region 外部CH設定に対しての処理

        #region 有効CH
        // 有効CHコンボボックスを選んだ時
        private void ExternalEnabledChComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The items are the strings added in InitializeSampleCSharp, so parsing gives a number
            // from 0 to 10.
            string item = ExternalEnabledChComboBox.SelectedItem.ToString(); // 有効CH数をstring型で取得

            _externalEnabledChCount = int.Parse(item);
        }
        #endregion

        // 種別のセルの値が変更されたときに、読み取り専用を切り替える処理のメソッドを切り出す
        private void ChangeCellAccordingToChtype(bool chTypeFlag, int rowIndex)
        {
            // trueなら回転波形コネクタ形式
            if (chTypeFlag == true)
            {
                // Revolution type: pulses per revolution (column 4), hardware divide (column 6)
                // and dividing count (column 7) become editable again, with a white background.
                RevolutionCHSettingGrid[4, rowIndex].ReadOnly = false;
                RevolutionCHSettingGrid[6, rowIndex].ReadOnly = false;
                RevolutionCHSettingGrid[7, rowIndex].ReadOnly = false;

                RevolutionCHSettingGrid[4, rowIndex].Style.BackColor = System.Drawing.Color.White;
                RevolutionCHSettingGrid[6, rowIndex].Style.BackColor = System.Drawing.Color.White;
                RevolutionCHSettingGrid[7, rowIndex].Style.BackColor = System.Drawing.Color.White;
            }
            // falseなら回転パルスコネクタ形式
            else
            {
                // Pulse type: those three columns are locked and greyed. Hardware divide is forced
                // off and the dividing count is set to 1 in the controller first, and the cells
                // and mirror follow only if the controller accepts.
                RevolutionCHSettingGrid[4, rowIndex].ReadOnly = true;
                RevolutionCHSettingGrid[4, rowIndex].Style.BackColor = System.Drawing.Color.Gray;

                if (_measurementController.SetExternalHardwareDivide(rowIndex, OnOff.Off) == MeasurementControlResult.Success)
                {
                    // Writing the cell raises CellValueChanged for the divide column, which sends
                    // Off to the controller once more.
                    RevolutionCHSettingGrid[6, rowIndex].Value = false;
                    RevolutionCHSettingGrid[6, rowIndex].ReadOnly = true;
                    RevolutionCHSettingGrid[6, rowIndex].Style.BackColor = System.Drawing.Color.Gray;
                    _ExternalSettingList[rowIndex].HardwareDivide = false;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                }

                if (_measurementController.SetExternalDividingCount(rowIndex, 1) == MeasurementControlResult.Success)
                {
                    // Column 7 has no branch in RevolutionCHSettingGrid_CellValueChanged, so this
                    // write only leads to SetHardwareExternalCondition there.
                    RevolutionCHSettingGrid[7, rowIndex].Value = 1;
                    RevolutionCHSettingGrid[7, rowIndex].ReadOnly = true;
                    RevolutionCHSettingGrid[7, rowIndex].Style.BackColor = System.Drawing.Color.Gray;
                    _ExternalSettingList[rowIndex].ExternalDividingCount = 1;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                }
            }
        }

        // セル内の値が変更されたとき、主に外部CH設定グリッドで選んだり、書き込んだときの処理
        private void RevolutionCHSettingGrid_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Uses the same header-text dispatch as the input grid. Text columns such as pulses
            // per revolution have no branch here and are handled in CellStateChanged instead.
            DataGridViewCell cell = RevolutionCHSettingGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

            #region 種別
            // セルが種別の場合
            if (cell.OwningColumn.HeaderText == Properties.Resources.RevSettingTab_001)
            {
                if (cell.Value.ToString() == Properties.Resources.RevSettingTab_005) // 回転波形コネクタ形式
                {
                    // The type string is stored only on success, because InstantRevDataMonitor,
                    // UpdateBuf and Recording choose revolution channels by comparing this stored
                    // string.
                    if (_measurementController.SetExternalType(e.RowIndex, ExternalChannelType.Revolution) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalType = Properties.Resources.RevSettingTab_005;
                        ChangeCellAccordingToChtype(true, e.RowIndex);
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.RevSettingTab_006) // 回転パルスコネクタ形式
                {
                    if (_measurementController.SetExternalType(e.RowIndex, ExternalChannelType.Trigger) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalType = Properties.Resources.RevSettingTab_006;
                        ChangeCellAccordingToChtype(false, e.RowIndex);
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region アナログレンジ
            // セルがアナログレンジの場合
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_002)
            {
                // The external grid offers only two range choices, 0 dB and 30 dB.
                if (cell.Value.ToString() == Properties.Resources.CHSettingTab_007) // 0dB 
                {
                    if (_measurementController.SetExternalAnalogRange(e.RowIndex, 0) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalAnalogRange = Properties.Resources.CHSettingTab_007;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_008) // 30dB
                {
                    if (_measurementController.SetExternalAnalogRange(e.RowIndex, 30) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalAnalogRange = Properties.Resources.CHSettingTab_008;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region カップリング
            // セルがカップリングの場合
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_003)
            {
                if (cell.Value.ToString() == Properties.Resources.CHSettingTab_009) // AC
                {
                    if (_measurementController.SetExternalCoupling(e.RowIndex, Zensatro.DS5000Control.CouplingKind.Ac) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalCupling = Properties.Resources.CHSettingTab_009;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.CHSettingTab_010) // DC
                {
                    if (_measurementController.SetExternalCoupling(e.RowIndex, Zensatro.DS5000Control.CouplingKind.Dc) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalCupling = Properties.Resources.CHSettingTab_010;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region CCLD
            // セルがCCLDの場合
            else if (cell.OwningColumn.HeaderText == Properties.Resources.CHSettingTab_004)
            {
                if ((bool)cell.Value == true)
                {
                    if (_measurementController.SetExternalCCLD(e.RowIndex, OnOff.On) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalCCLD = true;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    if (_measurementController.SetExternalCCLD(e.RowIndex, OnOff.Off) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalCCLD = false;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region HD
            // セルがハードウェア分周の場合
            else if (cell.OwningColumn.HeaderText == Properties.Resources.RevSettingTab_003)
            {
                if ((bool)cell.Value == true)
                {
                    if (_measurementController.SetExternalHardwareDivide(e.RowIndex, OnOff.On) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].HardwareDivide = true;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    if (_measurementController.SetExternalHardwareDivide(e.RowIndex, OnOff.Off) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].HardwareDivide = false;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            #region Slope
            // セルがスロープの場合
            else if (cell.OwningColumn.HeaderText == Properties.Resources.RevSettingTab_009)
            {
                if (cell.Value.ToString() == Properties.Resources.RevSettingTab_010) // -
                {
                    if (_measurementController.SetExternalSlope(e.RowIndex, SlopeKind.Minus) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalSlope = Properties.Resources.RevSettingTab_010;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else if (cell.Value.ToString() == Properties.Resources.RevSettingTab_011) // +
                {
                    if (_measurementController.SetExternalSlope(e.RowIndex, SlopeKind.Plus) == MeasurementControlResult.Success)
                    {
                        _ExternalSettingList[e.RowIndex].ExternalSlope = Properties.Resources.RevSettingTab_011;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion

            // Applies the accumulated external settings after every edit, whichever branch ran.
            _measurementController.SetHardwareExternalCondition();
        }

        #region 外部CH設定タブの入力欄文字列チェック

        // セル内の値が変更されたときの処理
        private void CellStateChanged(object sender, System.Windows.Forms.DataGridViewCellStateChangedEventArgs e)
        {
            #region データグリッドビューの中から、パラメータの箇所を選び現在の値を取得
            // Reads the grid's CurrentCell rather than the cell named in e, and compares its
            // column header with the four free text columns below.
            int cellColumnIndex = RevolutionCHSettingGrid.CurrentCell.ColumnIndex;
            int cellRowIndex = RevolutionCHSettingGrid.CurrentCell.RowIndex;
            object columnHeaderText = RevolutionCHSettingGrid.Columns[cellColumnIndex].HeaderCell.Value;
            object cellValue = RevolutionCHSettingGrid.CurrentCell.Value;
            #endregion
            
            #region 1回転パルス数
            // A null value, meaning an empty cell, shows ErrorMessage_001 and restores the stored
            // value. Unparsable text, or a value the controller rejects, shows ErrorMessage_002
            // and does the same, so typing "abc" brings back the last accepted number.
            if (columnHeaderText.ToString() == Properties.Resources.RevSettingTab_002)
            {
                if (cellValue != null)
                {
                    // TryParse overwrites this initial value; the revert paths read from the list
                    // instead.
                    float externalPlusPerRev = _ExternalSettingList[cellRowIndex].ExternalPlusPerRevolution; // 現在の値
                    if (float.TryParse(cellValue.ToString(), out externalPlusPerRev) == true)
                    {
                        if (_measurementController.SetExternalPlusPerRevolution(cellRowIndex, externalPlusPerRev) == MeasurementControlResult.Success)
                        {
                            _ExternalSettingList[cellRowIndex].ExternalPlusPerRevolution = externalPlusPerRev;
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.ErrorMessage_002, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                            // Writing the stored value back changes the cell again, which goes
                            // through RevolutionCHSettingGrid_CellValueChanged, where this column
                            // has no branch.
                            RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalPlusPerRevolution;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_002, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalPlusPerRevolution;
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_001, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                    RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalPlusPerRevolution;
                }

            }
            #endregion

            #region 分周
            // Same pattern for the dividing count, but parsed as an int, so "2.5" is rejected with
            // ErrorMessage_003.
            if (columnHeaderText.ToString() == Properties.Resources.RevSettingTab_004)
            {
                if (cellValue != null)
                {
                    int dividingCount = _ExternalSettingList[cellRowIndex].ExternalDividingCount; // 現在の値
                    if (int.TryParse(cellValue.ToString(), out dividingCount) == true)
                    {
                        if (_measurementController.SetExternalDividingCount(cellRowIndex, dividingCount) == MeasurementControlResult.Success)
                        {
                            _ExternalSettingList[cellRowIndex].ExternalDividingCount = dividingCount;
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.ErrorMessage_003, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                            RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalDividingCount;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_003, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalDividingCount;
                    }

                }
                else
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_001, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                    RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalDividingCount;
                }
            }
            #endregion

            #region 検出レベル
            // Same pattern for the detection level, parsed as a float, with ErrorMessage_018 on
            // rejection.
            if (columnHeaderText.ToString() == Properties.Resources.RevSettingTab_007)
            {
                if (cellValue != null)
                {
                    float externalDetectionLevel = _ExternalSettingList[cellRowIndex].ExternalDetectionLevel; // 現在の値
                    if (float.TryParse(cellValue.ToString(), out externalDetectionLevel) == true)
                    {
                        if (_measurementController.SetExternalDetectionLevel(cellRowIndex, externalDetectionLevel) == MeasurementControlResult.Success)
                        {
                            _ExternalSettingList[cellRowIndex].ExternalDetectionLevel = externalDetectionLevel;
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.ErrorMessage_018, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                            RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalDetectionLevel;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_018, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalDetectionLevel;
                    }

                }
                else
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_001, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                    RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalDetectionLevel;
                }
            }
            #endregion

            #region ヒステリシス
            // Same pattern for the hysteresis, parsed as a float, with ErrorMessage_011 on
            // rejection.
            if (columnHeaderText.ToString() == Properties.Resources.RevSettingTab_008)
            {
                if (cellValue != null)
                {
                    float externalHysteresis = _ExternalSettingList[cellRowIndex].ExternalHysteresis; // 現在の値
                    if (float.TryParse(cellValue.ToString(), out externalHysteresis) == true)
                    {
                        if (_measurementController.SetExternalHysteresis(cellRowIndex, externalHysteresis) == MeasurementControlResult.Success)
                        {
                            _ExternalSettingList[cellRowIndex].ExternalHysteresis = externalHysteresis;
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.ErrorMessage_011, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                            RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalHysteresis;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_011, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalHysteresis;
                    }

                }
                else
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_001, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                    RevolutionCHSettingGrid.CurrentCell.Value = _ExternalSettingList[cellRowIndex].ExternalHysteresis;
                }
            }
            #endregion

            // Applies the external settings even when the current cell is none of the four columns
            // above.
            _measurementController.SetHardwareExternalCondition();
        }
        #endregion
        #endregion

        #region 収録条件設定タブに対しての処理
        // 周波数レンジを選んだ時
        private void FreqRangeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The items are boxed doubles, so the cast below matches what ConnectButton_Click
            // added.
            object item = FreqRangeComboBox.SelectedItem;

            // コンボボックスに何も表示されていないとき
            if (item == null)
            {
                // A null selection occurs, for example, after FreqRangeRadioButton_CheckedChanged
                // clears it on a rejected range.
                MessageBox.Show(Properties.Resources.ErrorMessage_007, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (_measurementController.SetFrequencyRange((double)item) == MeasurementControlResult.Success)
            {
                _freqRange = (double)item;
            }
            else
            {
                MessageBox.Show(Properties.Resources.ErrorMessage_009, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);

                // 周波数レンジのコンボボックスに以前の値があるなら、それを選択し直す。
                if (FreqRangeComboBox.Items.Contains(_freqRange))
                {
                    FreqRangeComboBox.SelectedItem = _freqRange;
                }
                // 無いならオーディオサンプルに切り替え、以前の値を選択させる。
                else
                {
                    FreqRangeRadioButton.Checked = false;
                    AudioSampleComboBox.SelectedItem = _freqRange;
                }
            }
        }

        // オーディオサンプルを選んだとき
        private void AudioSampleComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Mirrors FreqRangeComboBox_SelectedIndexChanged for the audio sample list, switching
            // back to the frequency list when the previous value came from there.
            object item = AudioSampleComboBox.SelectedItem;

            // コンボボックスに何も表示されていないとき
            if (item == null)
            {
                MessageBox.Show(Properties.Resources.ErrorMessage_008, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (_measurementController.SetFrequencyRange((double)item) == MeasurementControlResult.Success)
            {
                _freqRange = (double)item;
            }
            else
            {
                MessageBox.Show(Properties.Resources.ErrorMessage_010, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);

                // オーディオサンプルのコンボボックスに以前の値があるなら、それを選択し直す。
                if (AudioSampleComboBox.Items.Contains(_freqRange))
                {
                    AudioSampleComboBox.SelectedItem = _freqRange;
                }
                // 無いなら周波数レンジに切り替え、以前の値を選択させる。
                else
                {
                    FreqRangeRadioButton.Checked = true;
                    FreqRangeComboBox.SelectedItem = _freqRange;
                }
            }
        }

        // 周波数レンジかオーディオサンプルかでラジオボタンを押したとき
        private void FreqRangeRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            object item = null;
            // Only FreqRangeRadioButton has a CheckedChanged handler, so this method sets
            // AudioSampleRadioButton itself and handles both directions.
            if (FreqRangeRadioButton.Checked)
            {
                FreqRangeComboBox.Enabled = true;
                AudioSampleComboBox.Enabled = false;
                AudioSampleRadioButton.Checked = false;

                item = FreqRangeComboBox.SelectedItem;
            }
            else
            {
                FreqRangeComboBox.Enabled = false;
                AudioSampleComboBox.Enabled = true;
                AudioSampleRadioButton.Checked = true;

                // Switching modes applies whatever selection already shows in the newly enabled
                // list. If that list has none, nothing is sent and _freqRange keeps the previous
                // mode's value.
                item = AudioSampleComboBox.SelectedItem;
            }

            // SelectedItemがnullではなく、DisConnectを押した時ではないとき
            if (item != null)
            {
                if (_measurementController.SetFrequencyRange((double)item) == MeasurementControlResult.Success)
                {
                    _freqRange = (double)item;
                }
                else
                {
                    if (FreqRangeRadioButton.Checked) // 0.1, 0.5, 1.0, 10 で 0.1を選んでも、ハードウェア的に無理ならエラーが発生する
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_009, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        // Clearing the selection raises the list's own handler with a null item,
                        // and that handler reports the empty selection.
                        FreqRangeComboBox.SelectedItem = null;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_010, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        AudioSampleComboBox.SelectedItem = null;
                    }
                }
            }
        }

        // 計測時間を入力したとき
        private void TimeToMeasureTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // An empty box is reverted to the last accepted time, unless the blanking came from
            // disconnect.
            if (TimeToMeasureTextBox.Text == string.Empty)
            {
                if (_disconnectButtonClick == false)
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_001, "", MessageBoxButtons.OK);
                    TimeToMeasureTextBox.Text = _time.ToString();
                }
            }
            else
            {
                double time = _time;
                // A value is sent to SetMeasurementTime on every keystroke that parses, so typing
                // "10" sends 1 and then 10. Rejected or unparsable text is replaced by the last
                // accepted _time, which raises this handler again with that value.
                if (double.TryParse(TimeToMeasureTextBox.Text, out time) == true)
                {
                    if (_measurementController.SetMeasurementTime(time) == MeasurementControlResult.Success)
                    {
                        _time = time;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ErrorMessage_005, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                        TimeToMeasureTextBox.Text = _time.ToString();
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_005, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                    TimeToMeasureTextBox.Text = _time.ToString();
                }
            }
        }
        #endregion

        #region その他のメソッド


        // グラフを上限を変えたときの処理
        private void MaximumRotationalSpeedTextBox_TextChanged(object sender, System.EventArgs e)
        {
            int maxRevYaxisRange;
            // Only integer text is accepted here; "12000.5" fails to parse and is reverted unless
            // a disconnect is in progress. A parsed value is kept only while connected and in the
            // Stop state; while measuring it is refused with Message_003 and the text is left as
            // typed.
            if (int.TryParse(MaximumRotationalSpeedTextBox.Text, out maxRevYaxisRange) == true)
            {
                if (_isConnect == true)
                {
                    // GetMeasState fills in the current state; only Stop lets the new top speed
                    // take effect.
                    MeasState measState = MeasState.None;
                    _measurementController.GetMeasState(ref measState);
                    if (measState == MeasState.Stop)
                    {
                        _maxRevYaxisRange = maxRevYaxisRange;
                        // Redraws only when an external channel is selected and its buffer holds
                        // data. _selectedChKind is also empty before any channel is picked, and
                        // the index and length checks cover that case.
                        if (_selectedChKind != "CH" && _selectedChIndex < _revBuf.Length && _revBuf[_selectedChIndex] != null && _revBuf[_selectedChIndex].Length != 0)
                        {
                            ClearGraph(); // 一度きれいにし
                            double totalDataPoint = CalcTotalNumberOfDataPoints();
                            string satr = _ExternalSettingList[_selectedChIndex].ExternalAnalogRange;
                            // Remove(Length - 6) keeps the same prefix as Substring(0, Length - 6)
                            // in ChComboBox_SelectedIndexChanged.
                            float amp = float.Parse(satr.Remove(satr.Length - 6));
                            double[] dRevBuf = Array.ConvertAll<float, double>(_revBuf[_selectedChIndex], delegate (float f) { return (double)f; });
                            DrawWaveformOne(dRevBuf, 0, _revBuf[_selectedChIndex].Length - 1, (long)totalDataPoint, amp);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_003, "", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    // While disconnected, changes are refused and the text is restored to the
                    // current top speed.
                    MessageBox.Show(Properties.Resources.ErrorMessage_012, "", MessageBoxButtons.OK);
                    MaximumRotationalSpeedTextBox.Text = _maxRevYaxisRange.ToString();
                }
            }
            else
            {
                if (_disconnectButtonClick == false)
                {
                    MessageBox.Show(Properties.Resources.ErrorMessage_001, "", MessageBoxButtons.OK);
                    MaximumRotationalSpeedTextBox.Text = _maxRevYaxisRange.ToString();
                }
            }
        }

        // グラフを消去する
        private void ClearGraph()
        {
            // Draws straight onto the control through CreateGraphics. The PictureBox does not keep
            // such drawing, so the graph lasts only until the control repaints.
            System.Drawing.Graphics g = picWaveform.CreateGraphics();

            g.Clear(picWaveform.BackColor); // picWaveformの背景色で塗りつぶす。

            g.Dispose();

            // DrawWaveformOne sets the axis labels again on the next draw.
            YUpperLabel.Text = string.Empty;
            YLowerLabel.Text = string.Empty;
            ZeroLabel.Text = string.Empty;
            TimeLabel.Text = string.Empty;
        }

        /// <summary>
        /// InitializeComponent sets no Interval, so the Timer ticks at its default of 100 ms. Ticks
        /// start after a successful connect and stop on disconnect.
        /// </summary>
        private void MonitorTimer_Tick(object sender, System.EventArgs e)
        {
            // On a controller error, the run is stopped and the hardware disconnected by
            // simulating the two button clicks. This resets the fields and controls the same way
            // the user would.
            if (_measurementController.GetRecentError() == MeasurementControlResult.Success)
            {
                // CheckStatus may itself call Recording, so this tick copies data only if the
                // previous tick's _errorMessage was empty; the new result then gates the next
                // tick.
                _errorMessage = CheckStatus();
                InstantRevDataMonitor();
            }
            else
            {
                StopButton.PerformClick();
                DisConnectButton.PerformClick();
                return;
            }
        }

        // 外部CHの瞬時回転速度を測る処理
        private void InstantRevDataMonitor()
        {
            // Rebuilt from scratch on each tick, with one line per revolution-type channel, such
            // as "Ext1 1500 r/min".
            InstantRevDataLabel.Text = string.Empty;
            double instantRevData = 0;
            for (int i = 0; i < _externalCHCount; i++)
            {
                if (_ExternalSettingList[i].ExternalType == Properties.Resources.RevSettingTab_005)
                {
                    _measurementController.GetInstantRevData(i, ref instantRevData);
                    InstantRevDataLabel.Text += ("Ext" + (i + 1) + " " + instantRevData + " r/min" + "\n");
                }
            }
        }

        /// <summary>
        /// Names the 0 and 1 integer flags that GetHoldOver returns.
        /// </summary>
        private enum AdOver
        {
            NotOver, // 過入力発生しなかった
            Over, // 過入力発生した
        }

        /// <summary>
        /// Names the 0 and 1 integer flags that GetDisconnection returns.
        /// </summary>
        private enum Disconnection
        {
            NotDisconnected, // パルスが外れなかった
            Disconnected, // 外れた
        }

        // 過入力発生の確認、計測状態の確認、パルス外れの確認をする。
        private string CheckStatus()
        {
            // エラー文字列
            string errorMessage = string.Empty;

            // 過入力発生時にTrue
            bool overFlag = false;

            // 切断した機器が存在時にTrue
            bool disconnectFlag = false;

            // 過入力発生の確認
            for (int i = 0; i < _inputCHCount; i++)
            {
                // The marks set here are never cleared in this method, so a red or yellow cell
                // stays after the condition ends. StartButton_Click repaints input columns 0 and 4
                // white.
                int adOver = 0;
                _measurementController.GetHoldOver(i, ref adOver);
                if (adOver == (int)AdOver.Over)
                {
                    overFlag = true;
                    // Red goes on the channel name cell in column 0.
                    CHSettingGrid[0, i].Style.BackColor = System.Drawing.Color.Red;
                }
            }

            // 入力CHに対する外れの確認
            for (int i = 0; i < _inputCHCount; i++)
            {
                int disconnection = 0;
                _measurementController.GetDisconnection(i, ref disconnection);
                if (disconnection == (int)Disconnection.Disconnected)
                {
                    disconnectFlag = true;
                    // Yellow goes on column 4 of the row.
                    CHSettingGrid[4, i].Style.BackColor = System.Drawing.Color.Yellow;
                }
            }

            // 外部CHに対する外れの確認
            for (int i = 0; i < _externalCHCount; i++)
            {
                int disconnection = 0;
                // External rows are queried with the same zero-based index i as the input rows.
                _measurementController.GetDisconnection(i, ref disconnection);
                if (disconnection == (int)Disconnection.Disconnected)
                {
                    disconnectFlag = true;
                    RevolutionCHSettingGrid[4, i].Style.BackColor = System.Drawing.Color.Yellow;
                }
            }

            // 計測状態の確認
            MeasState measState = MeasState.None;
            _measurementController.GetMeasState(ref measState);
            // Reaching Stop while STOP is still enabled means the hardware ended the run itself,
            // so the click runs the normal stop path. After a user STOP the button is already
            // disabled, and this condition skips the click.
            if (measState == MeasState.Stop && StopButton.Enabled == true) // Stopボタンが意図的に呼ばれたのであれば再度呼ばなくても良い
            {
                StopButton.PerformClick();
            }
            else if (measState == MeasState.Start)
            {
                // Each tick in the Start state pulls one block of data.
                Recording();
            }
            MeasStateLabel.Text = measState.ToString();

            if (overFlag == true)
            {
                // Each problem adds one line, so both together give two lines; any non-empty
                // result blocks START and Recording.
                errorMessage += (Properties.Resources.Message_004 + "\n");
            }
            if (disconnectFlag == true)
            {
                errorMessage += (Properties.Resources.Message_005 + "\n");
            }
            return errorMessage;
        }

        // 入力欄が変更されていなくても、呼ばれ次第毎回バッファを確保する
        private void UpdateBuf()
        {
            // _bufSize is passed as the per-channel block length, and the controller fills in the
            // two total-length fields.
            _measurementController.SetDataLength(_bufSize, ref _chAllLength, ref _revAllLength);

            // Buffer length per channel for the whole run. With a 20000 range and 4 s this is
            // 204800, so each enabled channel gets its own 204800-element array.
            int totalNumOfData = (int)CalcTotalNumberOfDataPoints(); // 全CHの点数の最大

            // 入力CHの波形
            _datBuf = new double[_inputCHCount][];
            for (int i = 0; i < _inputCHCount; i++)
            {
                if (_InputSettingList[i].InputChEnabled == true)
                {
                    // New arrays start zero-filled, which is what the graph and the CSV show for
                    // samples not yet recorded.
                    _datBuf[i] = new double[totalNumOfData];
                }
            }

            // 外部CHの瞬時回転速度
            _revBuf = new float[_externalCHCount][];
            for (int i = 0; i < _externalCHCount; i++)
            {
                // Only revolution-type external channels get a speed buffer; pulse-type slots stay
                // null and are skipped by drawing and export.
                if (_ExternalSettingList[i].ExternalType == Properties.Resources.RevSettingTab_005)
                {
                    _revBuf[i] = new float[totalNumOfData];
                }
            }
        }

        // タイマー処理で呼ばれる
        private void Recording()
        {
            
            if (_errorMessage == string.Empty)
            {
                // chData and revData are flat arrays: the k-th enabled input channel's block
                // begins at k * _bufSize, and the same layout holds for revolution channels in
                // revData. getLength is the number of new samples per channel in this block.
                int getLength = _measurementController.GetData(out double[] chData, out float[] revData); // dateBufにためていくときに配列の長さがわからないと不便なので長さを取得

                // バッファに計測結果を記録
                int arrayCounter = 0;
                // arrayCounter counts only enabled channels. With CH1 and CH3 enabled and CH2 off,
                // CH1 reads from chData[0] and CH3 reads from chData[10000].
                for (int i = 0; i < _inputCHCount; i++)
                {
                    if (_InputSettingList[i].InputChEnabled == true)
                    {
                        for (int j = 0; j < getLength; j++)
                        {
                            // Samples land from _recordingCounter onward, so successive blocks
                            // fill the buffer end to end.
                            _datBuf[i][_recordingCounter + j] = chData[j + _bufSize * arrayCounter];
                        }

                        arrayCounter++;

                        // CH波形をリアルタイムに表示させる。
                        if (_selectedChKind == "CH" && _selectedChIndex == i)
                        {
                            double totalDataPoint = CalcTotalNumberOfDataPoints();
                            string satr = _InputSettingList[i].InputAnalogRange;
                            float amp = float.Parse(satr.Remove(satr.Length - 6));
                            if (_datBuf[i] != null)
                            {
                                // Draws only the new segment. DrawWaveformOne steps back one point
                                // so that this segment joins the previous one, and earlier
                                // segments stay on screen because nothing is cleared between
                                // ticks.
                                DrawWaveformOne(_datBuf[i], _recordingCounter, _recordingCounter + getLength, (long)totalDataPoint, amp); // (収録したn回目 * ... )から始まり、(次のn回目 * ... )で終わる波形を描く
                            }
                        }
                    }
                }

                // バッファに回転速度の計測結果を記録
                int revCounter = 0;
                for (int i = 0; i < _externalCHCount; i++)
                {
                    if (_ExternalSettingList[i].ExternalType == Properties.Resources.RevSettingTab_005)
                    {
                        for (int j = 0; j < getLength; j++)
                        {
                            _revBuf[i][_recordingCounter + j] = revData[j + _bufSize * revCounter];
                        }

                        revCounter++;
                    }

                    // 回転速度波形をリアルタイムに表示させる。
                    if (_selectedChKind == "Ex" && _selectedChIndex == i)
                    {
                        // This check sits outside the type test; for a pulse-type channel
                        // _revBuf[i] is null, so nothing is drawn.
                        double totalDataPoint = CalcTotalNumberOfDataPoints();
                        string satr = _ExternalSettingList[i].ExternalAnalogRange;
                        float amp = float.Parse(satr.Remove(satr.Length - 6));
                        if (_revBuf[i] != null)
                        {
                            double[] dRevBuf = Array.ConvertAll<float, double>(_revBuf[i], delegate (float f) { return (double)f; });
                            DrawWaveformOne(dRevBuf, _recordingCounter, _recordingCounter + getLength, (long)totalDataPoint, amp); // (収録したn回目 * ... )から始まり、(次のn回目 * ... )で終わる波形を描く
                        }
                    }
                }

                // Advanced once, after all channels, so every channel shares the same write
                // offset.
                _recordingCounter += getLength;
                
            }
        }

        // 渡された配列の最初の値から順に波形を作る
        private void DrawWaveformOne(double[] buf, long posStart, long posEnd, long num, float amp)
        {
            long i; // long型の変数

            // The graph goes straight onto the control and is not retained, so it must be drawn
            // again after anything repaints the picture.
            System.Drawing.Graphics g = picWaveform.CreateGraphics(); // picWaveformのGraphicsクラスのインスタンスを取得

            System.Drawing.Pen myPen = new System.Drawing.Pen(System.Drawing.Color.Blue); // 線の色は青

            // ピクチャーボックスの外枠を黒線で描く
            g.DrawLine(System.Drawing.Pens.Black, 0, 0, picWaveform.Width - 1, 0);
            // The frame and the centre line are drawn before any transform, so they use plain
            // pixels; for the 177-pixel height the centre line is at (177 - 1) / 2 = 88.
            g.DrawLine(System.Drawing.Pens.Black, 0, 0, 0, picWaveform.Height - 1);
            g.DrawLine(System.Drawing.Pens.Black, 0, picWaveform.Height - 1, picWaveform.Width - 1, picWaveform.Height - 1);
            g.DrawLine(System.Drawing.Pens.Black, picWaveform.Width - 1, 0, picWaveform.Width - 1, picWaveform.Height - 1);

            // ピクチャーボックスの0の線、横線を描く
            g.DrawLine(System.Drawing.Pens.Black, 0, (picWaveform.Height - 1) / 2, picWaveform.Width - 1, (picWaveform.Height - 1) / 2);

            // 点描画
            System.Drawing.PointF[] pts;
            int j;

            double p = 0;

            if (_selectedChKind == "CH")
            {
                // p = sqrt(2) * 10^(dB/20), rounded to two places: 0 dB gives 1.41, 30 dB gives
                // 44.72 and -30 dB gives 0.04. The rounded p also sets the vertical scale below.
                p = Math.Sqrt(2) * Math.Pow(10, (amp / 20)); // アナログレンジ(dB)から縦軸の上限電圧を求める
                p = System.Math.Round(p, 2, MidpointRounding.AwayFromZero);
                YUpperLabel.Text = p.ToString() + "V";
                YLowerLabel.Text = "-" + YUpperLabel.Text;
                ZeroLabel.Text = "0V";
                TimeLabel.Text = _time.ToString() + "s";

            }
            else
            {
                // External channels are drawn from 0 at the bottom to _maxRevYaxisRange at the
                // top.
                string maxRotString = _maxRevYaxisRange.ToString();
                YUpperLabel.Text = maxRotString + " r/min";
                YLowerLabel.Text = "0 r/min";
                ZeroLabel.Text = string.Empty;
                TimeLabel.Text = _time.ToString() + "s";
            }

            // An empty range, such as a block with no new samples, draws only the frame and the
            // labels.
            if ((posStart < posEnd) == true)
            {
                // 前回描画した波形とつながるように、前の点から線を引くようにする。
                if (posStart > 0)
                {
                    // Starting one sample earlier makes this segment begin at the last point of
                    // the previous one, so consecutive blocks join into a single line.
                    posStart--;
                }


                // ↓のスケール拡大はピクチャーボックスの左下を原点にする。電圧は±両方あるのでwidth/2の値にすると、真ん中の縦線を原点にする。とするとピクチャーボックスの左1行分が見えなくなる。
                if (_selectedChKind == "CH")
                {
                    g.TranslateTransform(0, (picWaveform.Height / 2f)); // ここで原点座標を移動。オフセット値に相当
                    // The x factor maps sample indexes to pixels, fitting num points across the
                    // width, for example 204800 points over 795 pixels. The negative y factor
                    // flips the axis so that +p lands on the top edge and -p on the bottom; at 0
                    // dB that is 177 / (2 * 1.41), about 62.8 pixels per volt.
                    g.ScaleTransform((float)picWaveform.Width / num, -(float)picWaveform.Height / (2 * (float)p)); // 横方向をWidth/num倍、縦方向は-(Height/(2*p))倍する。
                }
                else
                {
                    g.TranslateTransform(0, (picWaveform.Height)); // ここで原点座標を移動。オフセット値に相当
                    // The origin moves to the bottom edge, and _maxRevYaxisRange, 12000 by
                    // default, maps to the top, about 0.0148 pixels per r/min for a 177-pixel
                    // height.
                    g.ScaleTransform((float)picWaveform.Width / num, -(float)picWaveform.Height / _maxRevYaxisRange); // 横方向をWidth/num倍、縦方向は-(Height/上限回転速度)倍する。
                }


                // One point per sample from the adjusted posStart up to posEnd.
                pts = new PointF[posEnd - posStart]; // 取得点数の配列

                j = 0;
                for (i = posStart; i < posEnd; i++)
                {
                    float value = (float)buf[i]; // 値。オフセットはここで追加。
                    // X is the sample index itself, not a pixel; the transform set above does the
                    // scaling.
                    pts[j] = new PointF(i, value); // 点座標

                    j++;
                }

                g.DrawLines(myPen, pts); // 点描画

                Array.Clear(pts, 0, (int)(posEnd - posStart)); // 記憶域の消去
            }

            myPen.Dispose();
            g.Dispose();
        }
        /// <summary>
        /// Total points per channel for one run: range times time times 2.56, so 20000 * 4 * 2.56 =
        /// 204800; callers truncate the result to int or long. It reads the current fields, so
        /// changing the range or time after START alters the drawing scale but not the buffers that
        /// were already allocated.
        /// </summary>
        private double CalcTotalNumberOfDataPoints()
        {
            return _freqRange * _time * 2.56;
        }
        #endregion
    }
}
