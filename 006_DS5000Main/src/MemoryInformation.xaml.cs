/*
 * Shows three storage blocks side by side and reports which one the user clicks. The constructor
 * maps the blocks Storage1, Storage2 and Storage3 to array positions 0, 1 and 2, and these
 * positions double as `MemoryNumber` values. Callers push each storage's figures in through
 * `SetMemoryInformation` and mark the current one with `SelectMemory`. A click on a block is
 * turned back into its position and raised as `Click`.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// MemoryInformation.xaml の相互作用ロジック
    /// </summary>
    public partial class MemoryInformation : UserControl
    {
        private MemoryInformationBlock[] _storageInfoList;

        public event Action<MemoryNumber> Click;

        public MemoryInformation()
        {
            InitializeComponent();
            // The order here fixes the mapping: a `MemoryNumber` with value 2 addresses Storage3
            // in every method below.
            _storageInfoList = new[] { Storage1, Storage2, Storage3 };
            foreach (var storage in _storageInfoList)
            {
                storage.Click += MemoryInformationBlock_Click;
            }
        }

        //メモリの選択状況の更新
        public void SelectMemory(MemoryNumber memoryNumber)
        {
            for (int i = 0; i < _storageInfoList.Length; ++i)
            {
                // Exactly one block is marked, for example value 1 selects Storage2 and clears
                // Storage1 and Storage3.
                _storageInfoList[i].IsSelected = (i == (int)memoryNumber);
            }
        }

        //外部から操作する用
        public void SetMemoryInformation(
            MemoryNumber memoryNumber, 
            string name, 
            double usedSpaceGB, 
            double totalSpaceGB, 
            int fileCount, 
            bool connected)
        {
            // The enum value is used directly as the array index.
            _storageInfoList[(int)memoryNumber].SetStorageInformation(name, usedSpaceGB, totalSpaceGB, fileCount, connected);
        }

        //メモリブロッククリック時のイベント
        private void MemoryInformationBlock_Click(object sender, EventArgs e)
        {
            //クリックされたメモリ情報ブロックのインデックスを取得
            (MemoryInformationBlock block, int index) = _storageInfoList
                .Select((block, index) => (block, index))
                .Where(info => info.block == (sender as MemoryInformationBlock))
                .FirstOrDefault();

            //外部にメモリ番号を通知
            Click?.Invoke((MemoryNumber)index);
        }
    }
}
