/*
 * Shows the storage devices (SD, USB1, USB2) and lets the user pick a new recording target or
 * remove a device while recording is stopped. A MemoryInfo array is built once from the model and
 * refreshed on each model update, then copied into the MemoryInformation control together with the
 * model's current recording target. DisplayPanel holds exactly one of two reused child controls:
 * the information list or the SelectMemoryAction panel. Clicking a device while stopped opens the
 * action panel for that candidate. Switch and remove send commands through CommandManager, and any
 * state change reaches the screen only through a later UpdateDisplay call.
 */
using DS5000LibraryForRemoteApp;
using RenveLin;
using System;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// MemoryView.xaml の相互作用ロジック
    /// </summary>
    public partial class MemoryView : UserControl, IViewer
    {
        /// <summary>
        /// メモリ表示用構造体
        /// </summary>
        private struct MemoryInfo
        {
            /// <summary>
            /// メモリ番号
            /// </summary>
            public MemoryNumber Number { get; set; }

            /// <summary>
            /// メモリ名
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// メモリ使用量(GB)
            /// </summary>
            public double UsedSpaceGB { get; set; }

            /// <summary>
            /// メモリ容量(GB)
            /// </summary>
            public double TotalSpaceGB { get; set; }

            /// <summary>
            /// 記録ファイル数
            /// </summary>
            public int RecFileCount { get; set; }

            /// <summary>
            /// 接続状態
            /// </summary>
            public bool Connected { get; set; }

            /// <summary>
            /// インスタンス初期化
            /// </summary>
            /// <param name="number">メモリ番号</param>
            /// <param name="name">メモリ名</param>
            /// <param name="usedSpaceGB">メモリ使用量(GB)</param>
            /// <param name="totalSpaceGB">メモリ容量(GB)</param>
            /// <param name="recFileCount">記録ファイル数</param>
            /// <param name="connected">接続状態</param>
            public MemoryInfo(MemoryNumber number, string name, double usedSpaceGB, double totalSpaceGB, int recFileCount, bool connected)
            {
                // A struct constructor must assign every auto-property before returning, so all
                // six values are set here.
                Number = number;
                Name = name;
                UsedSpaceGB = usedSpaceGB;
                TotalSpaceGB = totalSpaceGB;
                RecFileCount = recFileCount;
                Connected = connected;
            }
        }

        /// <summary>
        /// メモリ情報
        /// </summary>
        private MemoryInfo[] _memoryList;
        /// <summary>
        /// Both child controls are created once and reused; the Move methods only swap which one
        /// DisplayPanel shows.
        /// </summary>
        private MemoryInformation _memoryInformation = new MemoryInformation();
        private SelectMemoryAction _selectMemoryAction = new SelectMemoryAction();
        /// <summary>
        /// Set only from the model's recording target in UpdateMemoryInformation; the click
        /// handlers never write it.
        /// </summary>
        private MemoryNumber _selectedMemory;
        /// <summary>
        /// The device last clicked in stop state; the switch and remove handlers act on this value,
        /// not on _selectedMemory.
        /// </summary>
        private MemoryNumber _selectionCandidateMemory;
        /// <summary>
        /// Refreshed on every UpdateDisplay; MemoryInformation_Click ignores clicks unless it is
        /// true.
        /// </summary>
        private bool _isStopState = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">Model</param>
        public MemoryView(MainModel model)
        {
            this.InitializeComponent();

            // Handlers are attached before InitializeProcess so the child controls are wired
            // before anything can be shown.
            RegisterEvent();

            // InitializeProcess must run first: it creates _memoryList, which UpdateDisplay
            // indexes and would otherwise find null.
            InitializeProcess(model);
            UpdateDisplay(model);
        }

        /// <summary>
        /// イベント登録
        /// </summary>
        private void RegisterEvent()
        {
            _memoryInformation.Click += MemoryInformation_Click;
            _selectMemoryAction.SwitchButtonClick += SelectMemoryAction_SwitchClick;
            _selectMemoryAction.RemoveButtonClick += SelectMemoryAction_RemoveClick;
            _selectMemoryAction.BackButtonClick += SelectMemoryAction_BackClick;
        }

        /// <summary>
        /// メモリ情報更新
        /// </summary>
        /// <param name="model">Model</param>
        private void UpdateMemoryInformation(MainModel model)
        {
            // Throws ArgumentException if the model reports a storage type other than SD, USB1 or
            // USB2.
            _selectedMemory = ToMemoryNumber(model.RecordingTargetStorage);
            _memoryInformation.SelectMemory(_selectedMemory);

            // foreach yields copies of the struct elements, which is enough here because they are
            // only read.
            foreach (MemoryInfo memoryInfo in _memoryList)
            {
                _memoryInformation.SetMemoryInformation(memoryInfo.Number, memoryInfo.Name, memoryInfo.UsedSpaceGB, memoryInfo.TotalSpaceGB, memoryInfo.RecFileCount, memoryInfo.Connected);
            }
        }

        #region IViewer メンバ

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="model">Model</param>
        public void InitializeProcess(MainModel model)
        {
            CreateMemoryInfoList(model);
            UpdateMemoryInformation(model);
            MoveToMemoryInformation();
        }

        /// <summary>
        /// モデル更新通知時に表示を更新する
        /// </summary>
        /// <param name="model">Model</param>
        public void UpdateDisplay(MainModel model)
        {
            // Only the STOP state allows device selection; every other recording state counts as
            // not stopped.
            _isStopState = (model.RecordingState == CommonDefine50.RecordingState.STOP);

            if (_isStopState == false)
            {
                // Leaving stop state (for example when recording starts) pulls the user out of the
                // action panel, so switch or remove cannot be used mid-recording.
                MoveToMemoryInformation();
            }

            UpdateMemoryInfoList(model);
            UpdateMemoryInformation(model);
        }

        /// <summary>
        /// 画面表示直前の表示更新を行う
        /// </summary>
        public void PrepareDisplay()
        {
            MoveToMemoryInformation();
        }

        #endregion

        /// <summary>
        /// 保存先を変換する
        /// </summary>
        /// <param name="storageType">保存先(StorageType)</param>
        /// <returns>保存先(MemoryNumber)</returns>
        private MemoryNumber ToMemoryNumber(CommonDefine.StorageType storageType)
        {
            // The initial value is overwritten on every path that returns; unmapped values throw
            // instead.
            MemoryNumber memoryNumber = MemoryNumber.Memory1;

            switch (storageType)
            {
                case CommonDefine.StorageType.SD:
                    memoryNumber = MemoryNumber.Memory1;
                    break;
                case CommonDefine.StorageType.USB1:
                    memoryNumber = MemoryNumber.Memory2;
                    break;
                case CommonDefine.StorageType.USB2:
                    memoryNumber = MemoryNumber.Memory3;
                    break;
                default:
                    throw new ArgumentException();
            }

            return memoryNumber;
        }

        /// <summary>
        /// 保存先を変換する
        /// </summary>
        /// <param name="memoryNumber">保存先(MemoryNumber)</param>
        /// <returns>保存先(StorageType)</returns>
        private CommonDefine.StorageType ToStorageType(MemoryNumber memoryNumber)
        {
            // Inverse of ToMemoryNumber: Memory1 to SD, Memory2 to USB1, Memory3 to USB2; anything
            // else throws.
            CommonDefine.StorageType storageType = CommonDefine.StorageType.SD;

            switch (memoryNumber)
            {
                case MemoryNumber.Memory1:
                    storageType = CommonDefine.StorageType.SD;
                    break;
                case MemoryNumber.Memory2:
                    storageType = CommonDefine.StorageType.USB1;
                    break;
                case MemoryNumber.Memory3:
                    storageType = CommonDefine.StorageType.USB2;
                    break;
                default:
                    throw new ArgumentException();
            }

            return storageType;
        }

        /// <summary>
        /// メモリ情報リストを生成する
        /// </summary>
        /// <param name="model">Model</param>
        private void CreateMemoryInfoList(MainModel model)
        {
            // The display names set here are the ones MemoryInformation_Click later passes to the
            // action panel.
            MemoryInfo memory1 = new MemoryInfo(MemoryNumber.Memory1, "SD", model.SDSpaceUsingSize, model.SDSpaceSize, model.SDRecFileCount, model.IsExistSD);
            MemoryInfo memory2 = new MemoryInfo(MemoryNumber.Memory2, "USB1", model.USB1SpaceUsingSize, model.USB1SpaceSize, model.USB1RecFileCount, model.IsExistUSB1);
            MemoryInfo memory3 = new MemoryInfo(MemoryNumber.Memory3, "USB2", model.USB2SpaceUsingSize, model.USB2SpaceSize, model.USB2RecFileCount, model.IsExistUSB2);

            // Array order must match the enum: UpdateMemoryInfoList and the click handler index
            // this array by casting MemoryNumber to int, so Memory1 to Memory3 are expected to
            // cast to 0, 1 and 2.
            _memoryList = new MemoryInfo[] { memory1, memory2, memory3 };
        }

        /// <summary>
        /// メモリ情報リストを更新する
        /// </summary>
        /// <param name="model">Model</param>
        private void UpdateMemoryInfoList(MainModel model)
        {
            // Assignments go through the array indexer, which reaches the stored struct itself, so
            // the changes persist; Number and Name are never refreshed after creation.
            _memoryList[(int)MemoryNumber.Memory1].UsedSpaceGB = model.SDSpaceUsingSize;
            _memoryList[(int)MemoryNumber.Memory1].TotalSpaceGB = model.SDSpaceSize;
            _memoryList[(int)MemoryNumber.Memory1].Connected = model.IsExistSD;
            _memoryList[(int)MemoryNumber.Memory1].RecFileCount = model.SDRecFileCount;

            _memoryList[(int)MemoryNumber.Memory2].UsedSpaceGB = model.USB1SpaceUsingSize;
            _memoryList[(int)MemoryNumber.Memory2].TotalSpaceGB = model.USB1SpaceSize;
            _memoryList[(int)MemoryNumber.Memory2].Connected = model.IsExistUSB1;
            _memoryList[(int)MemoryNumber.Memory2].RecFileCount = model.USB1RecFileCount;

            _memoryList[(int)MemoryNumber.Memory3].UsedSpaceGB = model.USB2SpaceUsingSize;
            _memoryList[(int)MemoryNumber.Memory3].TotalSpaceGB = model.USB2SpaceSize;
            _memoryList[(int)MemoryNumber.Memory3].Connected = model.IsExistUSB2;
            _memoryList[(int)MemoryNumber.Memory3].RecFileCount = model.USB2RecFileCount;
        }

        /// <summary>
        /// メモリ情報ボタンクリック時の処理
        /// </summary>
        /// <param name="memoryNumber">メモリ番号</param>
        private void MemoryInformation_Click(MemoryNumber memoryNumber)
        {
            //停止状態ならメモリ保存先変更動作開始
            if (_isStopState == true)
            {
                _selectionCandidateMemory = memoryNumber;
                // The candidate's name is looked up by casting it to an array index, for example
                // Memory2 selects the "USB1" entry.
                _selectMemoryAction.MemoryName = _memoryList[(int)_selectionCandidateMemory].Name;
                // Tells the action panel whether the clicked device is already the recording
                // target.
                _selectMemoryAction.IsSelectedMemory = (_selectedMemory == _selectionCandidateMemory);
                MoveToSelectMemoryAction();
            }
        }

        /// <summary>
        /// 切替ボタンクリック時の処理
        /// </summary>
        private void SelectMemoryAction_SwitchClick()
        {
            // Sends command code 703 with the candidate's StorageType as an integer string;
            // _selectedMemory stays unchanged until a model update reports the new target.
            CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSet, 703.ToString(), ((int)ToStorageType(_selectionCandidateMemory)).ToString());

            MoveToMemoryInformation();
        }

        /// <summary>
        /// 取外しボタンクリック時の処理
        /// </summary>
        private void SelectMemoryAction_RemoveClick()
        {
            // The drive name is resolved from the candidate's StorageType through the same mapping
            // ToStorageType uses.
            string driveName = CommonDefine.GetDriveName(ToStorageType(_selectionCandidateMemory));
            // Stays false when the device is not removable, so that case shows the same failure
            // message as a failed command.
            bool isSuccess = false;

            if (CommonDefine.IsRemovableDevice(driveName) == true)
            {
                // Only the first two characters of the drive name are sent with code 704, for
                // example "E:" from a name such as "E:\"; success means the return value equals
                // Jalnovo50Success.
                isSuccess = (CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSetString, 704.ToString(), driveName.Substring(0, 2)) == CommonDefine50.Jalnovo50Success);
            }

            if (isSuccess == true)
            {
                DS5000Methods.OpenMessageDialog("Storage removed.", CommonDefine.MessageDialogType.OK);
                // On success the view returns to the device list; on failure it stays on the
                // action panel so the user can retry or go back.
                MoveToMemoryInformation();
            }

            //取外し失敗時
            else
            {
                DS5000Methods.OpenMessageDialog("Storage removal failed.", CommonDefine.MessageDialogType.OK);
            }
        }

        /// <summary>
        /// 戻るボタンクリック時の処理
        /// </summary>
        private void SelectMemoryAction_BackClick()
        {
            MoveToMemoryInformation();
        }

        /// <summary>
        /// メモリ選択操作の表示に移動
        /// </summary>
        private void MoveToMemoryInformation()
        {
            // Clearing first keeps DisplayPanel to one child and avoids adding the same control
            // instance twice.
            DisplayPanel.Children.Clear();
            DisplayPanel.Children.Add(_memoryInformation);
        }

        /// <summary>
        /// メモリ変更動作表示に移動
        /// </summary>
        private void MoveToSelectMemoryAction()
        {
            DisplayPanel.Children.Clear();
            DisplayPanel.Children.Add(_selectMemoryAction);
        }
    }
}
