/*
 * Stores per-block analysis results as fixed-size buffers of doubles in a temporary binary file
 * and reads them back by block and channel. Create builds the path under a subfolder of the given
 * directory, opens the stream, and records the channel mask, buffer length and data kind that
 * every later offset depends on. Each Write or Read overload turns a block and channel into a
 * buffer index with GetBufferNo, then into a byte offset with GetFilePosition, and seeks there.
 * The two-array overloads store a real array followed by an imaginary array, and the one-array
 * overloads store a single array. Create must come before the other calls, and Dispose closes the
 * stream and deletes the file.
 */
#region using

using System;
using System.Collections;
using System.IO;

#endregion

namespace Zensatro.Shared.BelmeRel
{
    /// <summary>
    /// Block毎の解析結果（ブロック）
    /// OS5000_OLDのLassie.GrComponent.GrSpectrumから［2020.1.23］
    /// </summary>
    public class AnalysisBlockData : IDisposable
    {
        #region プライベート変数

        /// <summary>
        /// The open block file, replaced by Create and by the reopen steps whenever it no longer
        /// reports CanSeek.
        /// </summary>
        private FileStream _fileStream;
        private string _filePath = string.Empty;
        /// <summary>
        /// Channel mask from Create; its Count bounds every channel loop, and its set bits decide
        /// which channels get a slot in each block.
        /// </summary>
        private BitArray _chEnable;
        /// <summary>
        /// Number of doubles in every buffer (dataLen in Create); all buffers in the file share
        /// this length.
        /// </summary>
        private int _bufferLength;
        /// <summary>
        /// Number of set bits in _chEnable, which is how many buffers each block takes up.
        /// </summary>
        private int _writeChCount;
        
        /// <summary>
        /// Chooses the file name, and for FOURIER doubles the stride in GetFilePosition, because a
        /// real array and an imaginary array share each slot.
        /// </summary>
        private DataKind _dataKind;

        #endregion

        #region 定数

        /// <summary>
        /// ブロックフォルダ名
        /// </summary>
        private const string BLOCK_FOLDER_NAME = "_os5000_tmp";
        /// <summary>
        /// 時間波形ファイル名
        /// </summary>
        private const string TIME_BLOCK_FILE_NAME = "TimeBlockData";
        /// <summary>
        /// フーリエ解析ファイル名
        /// </summary>
        private const string FOURIER_BLOCK_FILE_NAME = "FoureirBlockData";
        /// <summary>
        /// パワー解析ファイル名
        /// </summary>
        private const string POWER_BLOCK_FILE_NAME = "PowerBlockData";
        /// <summary>
        /// オクターブバンド解析ファイル名
        /// </summary>
        private const string OCTAVEBAND_BLOCK_FILE_NAME = "OctaveBandBlockData";
        /// <summary>
        /// 拡張子
        /// </summary>
        private const string BLOCK_FILE_EXTENSION = ".blk";

        /// <summary>
        /// double 8 byte
        /// </summary>
        private const int BUFFER_SIZE_DOUBLE = 8;

        #endregion

        #region デストラクタ
        #region IDisposable機能 実装
#pragma warning disable 1591
        /// <summary>
        /// Set after the first call, so repeated Dispose calls do not close or delete again.
        /// </summary>
        private bool _disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                // Closing first releases this object's handle on the file before the delete is
                // attempted.
                _fileStream?.Close();
                if (File.Exists(_filePath))
                {
                    File.Delete(_filePath);
                }
                _disposedValue = true;
            }
        }

        /// <summary>
        /// If Dispose is never called, the finalizer still closes the stream and removes the
        /// temporary file.
        /// </summary>
        ~AnalysisBlockData()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#pragma warning restore 1591
        #endregion
        #endregion

        #region 外部から操作;

        /// <summary>
        /// FourierData構造体用ファイル作成2020.1.23
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.CreateFourierFileを元に作成
        /// </remarks>
        /// <param name="directocy">保存ディレクトリ</param>
        /// <param name="dataLen">波形サイズ</param>
        /// <param name="dataKind">データの種類</param>
        public void Create(string directocy, BitArray channelEnable, int dataLen, DataKind dataKind, int groupNo, bool needsRandom)
        {
            // Files always go into a fixed subfolder of the given directory, which is created if
            // it does not exist.
            directocy = Path.Combine(directocy, BLOCK_FOLDER_NAME);
            if(!Directory.Exists(directocy))
            {
                Directory.CreateDirectory(directocy);
            }

            string fileName = string.Empty;
            // The name is "G", the group number, "_" and the kind's name; for example groupNo 2
            // with POWER gives "G2_PowerBlockData". NONE adds no name, so only the extension
            // remains.
            switch(dataKind)
            {
                case DataKind.TIME:
                    fileName = string.Concat(
                        "G", groupNo.ToString(), "_", TIME_BLOCK_FILE_NAME);
                    break;
                case DataKind.FOURIER:
                    fileName = "G" + groupNo.ToString() + "_" + FOURIER_BLOCK_FILE_NAME;
                    break;
                case DataKind.POWER:
                    fileName = "G" + groupNo.ToString() + "_" + POWER_BLOCK_FILE_NAME;
                    break;
                case DataKind.OCTAVEBAND:
                    fileName = "G" + groupNo.ToString() + "_" + OCTAVEBAND_BLOCK_FILE_NAME;
                    break;
                default:
                    break;
            }
            string fullPath = string.Empty;
            // Without needsRandom the name is fixed, so a later Create with the same group and
            // kind reuses the same path.
            if(needsRandom)
            {
                fullPath = BlockDataFileExt.SynthesizeTemporaryFileName(directocy, fileName, 5, BLOCK_FILE_EXTENSION);
            }
            else
            {
                fullPath = Path.Combine(directocy, (fileName + BLOCK_FILE_EXTENSION));
                // The previous stream is closed before FileMode.Create reopens the same file, so
                // the old handle does not keep it open.
                if (File.Exists(fullPath) && _fileStream != null)
                {
                    _fileStream.Close();
                }
            }
            // FileMode.Create truncates an existing file, so any blocks already in it are lost.
            _fileStream = new FileStream(fullPath, System.IO.FileMode.Create);
            _filePath = fullPath;

            _chEnable = channelEnable;

            _bufferLength = dataLen;

            // Counts the enabled channels; for example, a mask of {true, false, true, true} gives
            // 3 buffers per block.
            int writeChCount = 0;
            for(int i = 0; i<channelEnable.Count; ++i)
            {
                if(channelEnable[i])
                {
                    writeChCount++;
                }
            }

            _writeChCount = writeChCount;
            _dataKind = dataKind;
        }

        /// <summary>
        /// Closes only the stream; the file stays on disk until Dispose deletes it.
        /// </summary>
        public void Close()
        {
            _fileStream?.Close();
        }

        public void Write(double[][] realData, double[][] imagData, int block)
        {
            // Returns without writing if Create has not been called.
            if(_fileStream == null)
            {
                return;
            }
            // Only enabled channels are written, and the arrays are indexed by absolute channel
            // number, not by write position.
            for(int i = 0; i < _chEnable.Count; ++i)
            {
                if(_chEnable[i])
                {
                    WriteBlockDataDouble(realData[i], imagData[i], GetBufferNo(block ,i));
                }
            }
        }

        /// <summary>
        /// The caller's arrays are replaced with new ones of _bufferLength doubles, so their
        /// previous contents and sizes do not matter.
        /// </summary>
        public void Read(ref double[] realData, ref double[] imagData, int block, int ch)
        {
            ReadBlockDataDouble(ref realData, ref imagData, GetBufferNo(block, ch));
        }

        /// <summary>
        /// Double波形の書込み
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.WriteFourierDataを元に作成
        /// </remarks>
        /// <param name="realData"></param>
        /// <param name="imagData"></param>
        /// <param name="bufferNo"></param>
        private void WriteBlockDataDouble(double[] realData, double[] imagData, int bufferNo)
        {
            //文字をWriteしたとかで、stream.CanSeekがfalseに切り替わる現象が発生するので対策。
            //https://social.msdn.microsoft.com/Forums/en-US/c3a6f593-271d-481a-8204-9c2282bca2c4/why-is-filestreamcanseek-sometimes-set-to-false?forum=csharpgeneral
            if(_fileStream.CanSeek == false)
            {
                // FileMode.Open keeps the existing contents, unlike the FileMode.Create used in
                // Create, so blocks already written survive the reopen.
                _fileStream = new FileStream(_filePath, FileMode.Open);
            }

            //シーク位置を算出
            long filePosition = GetFilePosition((int)bufferNo);
            // Seeks from the start of the file, so each write lands in its slot no matter what the
            // previous call did.
            _fileStream.Seek(filePosition, SeekOrigin.Begin);

            //データ変換
            int sizeOfBuffer = GetSizeOfBuffer();
            // The byte size is _bufferLength × 8; for example, 1024 doubles gives 8192 bytes.
            byte[] byteData = new byte[sizeOfBuffer];
            // The writer is left undisposed, because disposing a BinaryWriter also closes the
            // underlying stream that later calls reuse.
            var writer = new BinaryWriter(_fileStream);

            //リアル系書込み
            Buffer.BlockCopy(realData, 0, byteData, 0, sizeOfBuffer);
            // Buffer.BlockCopy counts bytes, so a source array shorter than _bufferLength doubles
            // makes it throw ArgumentException.
            writer.Write(byteData, 0, sizeOfBuffer);

            //イマジナル系書込み
            Buffer.BlockCopy(imagData, 0, byteData, 0, sizeOfBuffer);
            // The imaginary array follows the real one directly, so a FOURIER slot spans twice the
            // buffer size, which matches the doubled stride in GetFilePosition.
            writer.Write(byteData, 0, sizeOfBuffer);
        }

        /// <summary>
        /// double波形の読込み
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.GetFourierDataを元に作成
        /// </remarks>
        /// <param name="realBuff"></param>
        /// <param name="imagBuff"></param>
        /// <param name="bufferNo"></param>
        void ReadBlockDataDouble(ref double[] realBuff, ref double[] imagBuff, int bufferNo)
        {
            int bufferLength = 0;

            //文字をWriteしたとかで、stream.CanSeekがfalseに切り替わる現象が発生するので対策。
            //https://social.msdn.microsoft.com/Forums/en-US/c3a6f593-271d-481a-8204-9c2282bca2c4/why-is-filestreamcanseek-sometimes-set-to-false?forum=csharpgeneral
            if(_fileStream.CanSeek == false)
            {
                _fileStream = new FileStream(_filePath, FileMode.Open);
            }
            //シーク位置を算出
            long filePosition = GetFilePosition((int)bufferNo);
            _fileStream.Seek(filePosition, SeekOrigin.Begin);

            //データ変換用
            var reader = new BinaryReader(_fileStream);

            //データ長取得
            int nSizeOfBuffer = GetSizeOfBuffer();

            //1データ単あたりのbyte長
            int unitDataSize = GetSizeOfUnitData();
            //バッファ長
            if(unitDataSize > 0)
            {
                // Dividing the byte size by 8 gives back _bufferLength, the element count of the
                // returned arrays.
                bufferLength = nSizeOfBuffer / unitDataSize;
            }

            //リアル系波形読込
            byte[] realByteBuff = reader.ReadBytes(nSizeOfBuffer);
            realBuff = new double[bufferLength];
            // ReadBytes returns fewer bytes near the end of the file, for example for a block
            // never written; then the array is left as all zeros.
            if(realByteBuff.Length == nSizeOfBuffer)
            {
                Buffer.BlockCopy(realByteBuff, 0, realBuff, 0, nSizeOfBuffer);
            }

            //イマジナル系波形読込
            realByteBuff = reader.ReadBytes(nSizeOfBuffer);
            // The imaginary half is read right after the real half, from the second half of the
            // same slot.
            imagBuff = new double[bufferLength];
            if(realByteBuff.Length == nSizeOfBuffer)
            {
                Buffer.BlockCopy(realByteBuff, 0, imagBuff, 0, nSizeOfBuffer);
            }
        }

        /// <summary>
        /// Single-array overload: one buffer per enabled channel, and for kinds other than FOURIER
        /// the stride in GetFilePosition is one buffer.
        /// </summary>
        public void Write(double[][] octData, int block)
        {
            if(_fileStream == null)
            {
                return;
            }
            for(int i = 0; i < _chEnable.Count; ++i)
            {
                if(_chEnable[i])
                {
                    WriteBlockDataDouble(octData[i], GetBufferNo(block, i));
                }
            }
        }

        /// <summary>
        /// Replaces the caller's array with a new one of _bufferLength doubles read from the slot
        /// for this block and channel.
        /// </summary>
        public void Read(ref double[] data, int block, int ch)
        {
            ReadBlockDataDouble(ref data, GetBufferNo(block, ch));
        }

        /// <summary>
        /// Writes one array per slot, using the same reopen and seek steps as the two-array
        /// version.
        /// </summary>
        void WriteBlockDataDouble(double[] octData, int bufferNo)
        {
            //文字をWriteしたとかで、stream.CanSeekがfalseに切り替わる現象が発生するので対策。
            //https://social.msdn.microsoft.com/Forums/en-US/c3a6f593-271d-481a-8204-9c2282bca2c4/why-is-filestreamcanseek-sometimes-set-to-false?forum=csharpgeneral
            if(_fileStream.CanSeek == false)
            {
                _fileStream = new FileStream(_filePath, FileMode.Open);
            }

            //シーク位置を算出
            long filePosition = GetFilePosition((int)bufferNo);
            _fileStream.Seek(filePosition, SeekOrigin.Begin);

            //データ変換
            int sizeOfBuffer = GetSizeOfBuffer();
            byte[] byteData = new byte[sizeOfBuffer];
            var writer = new BinaryWriter(_fileStream);

            //リアル系書込み
            Buffer.BlockCopy(octData, 0, byteData, 0, sizeOfBuffer);
            // Only one buffer is written here. With FOURIER the stride still doubles, so each
            // slot's second half is left unwritten.
            writer.Write(byteData, 0, sizeOfBuffer);
        }

        /// <summary>
        /// Reads one buffer from the slot and zero-fills the result if the file holds too few bytes
        /// there.
        /// </summary>
        void ReadBlockDataDouble(ref double[] buff, int bufferNo)
        {
            int bufferLength = 0;

            //文字をWriteしたとかで、stream.CanSeekがfalseに切り替わる現象が発生するので対策。
            //https://social.msdn.microsoft.com/Forums/en-US/c3a6f593-271d-481a-8204-9c2282bca2c4/why-is-filestreamcanseek-sometimes-set-to-false?forum=csharpgeneral
            if(_fileStream.CanSeek == false)
            {
                _fileStream = new FileStream(_filePath, FileMode.Open);
            }
            //シーク位置を算出
            long filePosition = GetFilePosition((int)bufferNo);
            _fileStream.Seek(filePosition, SeekOrigin.Begin);

            //データ変換用
            var reader = new BinaryReader(_fileStream);
            //データ長取得
            int nSizeOfBuffer = GetSizeOfBuffer();
            //1データ単あたりのbyte長
            int unitDataSize = GetSizeOfUnitData();
            //バッファ長
            if(unitDataSize > 0)
            {
                bufferLength = nSizeOfBuffer / unitDataSize;
            }

            //リアル系波形読込
            byte[] realByteBuff = reader.ReadBytes(nSizeOfBuffer);
            buff = new double[bufferLength];
            if(realByteBuff.Length == nSizeOfBuffer)
            {
                Buffer.BlockCopy(realByteBuff, 0, buff, 0, nSizeOfBuffer);
            }

        }

        #region ファイルサイズ算出
        /// <summary>
        /// ユニットデータのデータ長を算出
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.GetSizeOfUnitDataを元に作成
        /// </remarks>
        /// <returns></returns>
        private int GetSizeOfUnitData()
        {
            // Every stored value is a double of 8 bytes.
            return BUFFER_SIZE_DOUBLE;
        }

        /// <summary>
        /// バッファ長を算出
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.GetOneBufferLengthを元に作成
        /// 元の関数ではcCAnalyzeResultにテーブル内容を取得しているが、コード変更時に
        /// テーブル内容は変わるはずがないから固定値に置き換えました。
        /// </remarks>
        /// <param name="bufferNo"></param>
        /// <returns></returns>
        private int GetBufferLength(int bufferNo)
        {
            // Ignores bufferNo, because all buffers have the one length given to Create.
            return _bufferLength;
        }

        /// <summary>
        /// 1バッファ分のサイズを算出
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.GetSizeOfBufferを元に作成
        /// </remarks>
        /// <returns></returns>
        private int GetSizeOfBuffer()
        {
            int nWriteSize = GetSizeOfUnitData();
            int nBuffSize = GetBufferLength(0);
            // Bytes per buffer, which is 8 × _bufferLength.
            return nWriteSize * nBuffSize;
        }
        #endregion

        #region ファイル位置算出

        /// <summary>
        /// ファイルのシーク位置を算出
        /// </summary>
        /// <remarks>
        /// OldRef:GrAnalyzeFourier.GetFilePositionを元に作成
        /// 引数が少々変更になってますので注意が必要。
        /// </remarks>
        /// <param name="bufferNo"></param>
        /// <returns></returns>
        private long GetFilePosition(int bufferNo)
        {
            // Offset = bufferNo × buffer bytes × (2 for FOURIER, otherwise 1); for example,
            // FOURIER with 1024 doubles and bufferNo 5 gives 5 × 8192 × 2 = 81920. Because
            // nSizeOfBuffer is a long, the product is computed in 64 bits.
            long nSizeOfBuffer = GetSizeOfBuffer();
            long nOffset = _dataKind == DataKind.FOURIER ? 2 : 1;
            return bufferNo * nSizeOfBuffer * nOffset;
        }

        /// <summary>
        /// Slot index = block × _writeChCount + the number of enabled channels below ch. For
        /// example, with mask {T, F, T, T}, block 2 and channel 3: channels 0 and 2 give 2, so the
        /// slot is 2 × 3 + 2 = 8.
        /// </summary>
        private int GetBufferNo(int block, int ch)
        {
            //チャンネル有効状態から保存時インデックスを取得
            int buffNoInBlock = 0;
            int writeChNo = 0;
            for(int i = 0; i< _chEnable.Count;++i)
            {
                if(i == ch)
                {
                    break;
                }
                if(_chEnable[i])
                {
                    writeChNo++;
                }
            }


            // For block 0 the formula reduces to writeChNo, so both branches give the same index.
            if(block == 0)
            {
                buffNoInBlock = writeChNo;
            }
            else
            {
                buffNoInBlock = block * _writeChCount + writeChNo;
            }

            return buffNoInBlock;
        }

        #endregion

        #endregion

        /// <summary>
        /// Kind given to Create; NONE has no file name in Create's switch.
        /// </summary>
        public enum DataKind
        {
            NONE,
            TIME,
            FOURIER,
            POWER,
            OCTAVEBAND
        }
    }
}
