using System;
using System.Text;

namespace DS5000Main
{
    /// <summary>
    /// DS5000AccessAccessorクラス
    /// </summary>
    public partial class DS5000AccessAccessor : IDisposable
    {
        #region Public
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DS5000AccessAccessor()
        {
            // The handle is taken once here and held for the whole lifetime of the object. Every
            // driver call below passes this same handle.
            _handle = DS5000AccessApi.Create();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DS5000AccessAccessor()
        {
            // Passes false because on the finalizer thread other managed objects may already have
            // been finalized. Only the handle may be released on this path.
            Dispose(false);
        }
        #endregion

        #region Private
        /// <summary>
        /// 文字列バイト数
        /// </summary>
        private const int STRING_MAXLENGTH = 256;

        /// <summary>
        /// dispose済みか
        /// </summary>
        private bool _disposedValue = false;

        /// <summary>
        /// ハンドル
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;

        /// <summary>
        /// 文字列バッファ
        /// </summary>
        private StringBuilder _stringBuilder = new StringBuilder(STRING_MAXLENGTH);
        #endregion

        #region IDisposable
        /// <summary>
        /// dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This runs after Dispose(true), so if disposal throws, the finalizer is still
            // registered and can release the handle later.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region SoltaTo
        /// <summary>
        /// 排他ロック
        /// </summary>
        /// <returns></returns>
        public int SoltaToLock()
        {
            // Exclusive lock on the device. Pair it with SoltaToUnLock. The driver's return code is
            // passed back unchanged and not checked here.
            return DS5000AccessApi.SoltaToLock(_handle);
        }

        /// <summary>
        /// 排他ロック解除
        /// </summary>
        /// <returns></returns>
        public int SoltaToUnLock()
        {
            // Releases the lock taken by SoltaToLock, with the same return convention.
            return DS5000AccessApi.SoltaToUnLock(_handle);
        }

        /// <summary>
        /// DSPにデータを送信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLength"></param>
        /// <returns></returns>
        public int SoltaToSet(ushort[] cmdBuf, int cmdLength)
        {
            // cmdLength is not compared with cmdBuf.Length here, so the caller must keep it within
            // the array.
            return DS5000AccessApi.SoltaToSet(_handle, cmdBuf, cmdLength);
        }

        /// <summary>
        /// DSPにコマンドを送信し、shortデータを受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLength"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToReadShort(ushort[] cmdBuf, int cmdLength, short[] datBuf, int datLen)
        {
            // The driver fills datBuf. datLen is not compared with datBuf.Length here, so the
            // caller must allocate at least datLen elements.
            return DS5000AccessApi.SoltaToReadShort(_handle, cmdBuf, cmdLength, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、longデータを受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLength"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToReadLong(ushort[] cmdBuf, int cmdLength, int[] datBuf, int datLen)
        {
            return DS5000AccessApi.SoltaToReadLong(_handle, cmdBuf, cmdLength, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、floatデータを受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLength"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToReadFloat(ushort[] cmdBuf, int cmdLength, float[] datBuf, int datLen)
        {
            return DS5000AccessApi.SoltaToReadFloat(_handle, cmdBuf, cmdLength, datBuf, datLen);
        }

        /// <summary>
        /// DSPからshortデータを受信する
        /// </summary>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <param name="timeOutCount"></param>
        /// <returns></returns>
        public int SoltaToReceiveShort(short[] datBuf, int datLen, int timeOutCount)
        {
            // Receives without sending a command first, so a command must already have been sent.
            // timeOutCount goes to the driver unchanged.
            return DS5000AccessApi.SoltaToReceiveShort(_handle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// DSPからlongデータを受信する
        /// </summary>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <param name="timeOutCount"></param>
        /// <returns></returns>
        public int SoltaToReceiveLong(int[] datBuf, int datLen, int timeOutCount)
        {
            return DS5000AccessApi.SoltaToReceiveLong(_handle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// ポートからshortデータを受信する
        /// </summary>
        /// <param name="portOffset"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToInpShort(uint portOffset, short[] datBuf, int datLen)
        {
            // portOffset is passed unchanged. datBuf must hold at least datLen elements.
            return DS5000AccessApi.SoltaToInpShort(_handle, portOffset, datBuf, datLen);
        }

        /// <summary>
        /// ポートにbyteデータを送信する
        /// </summary>
        /// <param name="portOffset"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToOutpByte(uint portOffset, byte[] datBuf, int datLen)
        {
            // Writes datLen bytes from datBuf to the port at portOffset. datLen must not exceed
            // datBuf.Length.
            return DS5000AccessApi.SoltaToOutpByte(_handle, portOffset, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、longデータを送信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLength"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToWriteLong(ushort[] cmdBuf, int cmdLength, int[] datBuf, int datLen)
        {
            // The command and the data travel in one call. Both length values must stay within
            // their arrays.
            return DS5000AccessApi.SoltaToWriteLong(_handle, cmdBuf, cmdLength, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、floatデータを送信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLength"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int SoltaToWriteFloat(ushort[] cmdBuf, int cmdLength, float[] datBuf, int datLen)
        {
            return DS5000AccessApi.SoltaToWriteFloat(_handle, cmdBuf, cmdLength, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <returns></returns>
        public int BraroLixSet(int[] cmdBuf, int cmdLen)
        {
            // The BraroLix calls take int[] command buffers, while the older calls above take
            // ushort[]. The two sets are not interchangeable.
            return DS5000AccessApi.BraroLixSet(_handle, cmdBuf, cmdLen);
        }

        /// <summary>
        /// DSPにコマンドとfloat値を送信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <param name="newVal"></param>
        /// <returns></returns>
        public int BraroLixSetFloat(int[] cmdBuf, int cmdLen, float newVal)
        {
            return DS5000AccessApi.BraroLixSetFloat(_handle, cmdBuf, cmdLen, newVal);
        }

        /// <summary>
        /// DSPにコマンドと文字列を送信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <param name="newVal"></param>
        /// <returns></returns>
        public int BraroLixSetString(int[] cmdBuf, int cmdLen, string newVal)
        {
            // newVal is passed to the driver as is. The string length is not checked here.
            return DS5000AccessApi.BraroLixSetString(_handle, cmdBuf, cmdLen, newVal);
        }

        /// <summary>
        /// DSPにコマンドを送信し、int32データを受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int BraroLixReadInt32(int[] cmdBuf, int cmdLen, int[] datBuf, int datLen)
        {
            // datBuf receives datLen Int32 values. The caller must allocate at least that many.
            return DS5000AccessApi.BraroLixReadInt32(_handle, cmdBuf, cmdLen, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、uint64データを受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int BraroLixReadUInt64(int[] cmdBuf, int cmdLen, ulong[] datBuf, int datLen)
        {
            // Same as BraroLixReadInt32, but with ulong elements.
            return DS5000AccessApi.BraroLixReadUInt64(_handle, cmdBuf, cmdLen, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、floatデータを受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <param name="datBuf"></param>
        /// <param name="datLen"></param>
        /// <returns></returns>
        public int BraroLixReadFloat(int[] cmdBuf, int cmdLen, float[] datBuf, int datLen)
        {
            return DS5000AccessApi.BraroLixReadFloat(_handle, cmdBuf, cmdLen, datBuf, datLen);
        }

        /// <summary>
        /// DSPにコマンドを送信し、文字列を受信する
        /// </summary>
        /// <param name="cmdBuf"></param>
        /// <param name="cmdLen"></param>
        /// <param name="datBuf"></param>
        /// <returns></returns>
        public int BraroLixReadString(int[] cmdBuf, int cmdLen, ref string datBuf)
        {
            // Clear empties the buffer shared by every string read on this instance, so no text
            // from an earlier read carries over. It keeps the capacity of STRING_MAXLENGTH, which
            // is 256 characters.
            _stringBuilder.Clear();
            // The driver writes its text into the shared StringBuilder, so two string reads on one
            // instance must not run at the same time.
            int ret = DS5000AccessApi.BraroLixReadString(_handle, cmdBuf, cmdLen, _stringBuilder);
            // datBuf is set even when ret reports a failure, so callers should check ret before
            // using the text.
            datBuf = _stringBuilder.ToString();
            return ret;
        }
        #endregion

        #region SoltaToGetThroughput
        /// <summary>
        /// DS3000専用のスループット取得関数
        /// </summary>
        /// <param name="retParam1"></param>
        /// <param name="retParam2"></param>
        /// <param name="retParam3"></param>
        /// <param name="retParam4"></param>
        /// <param name="retParam5"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <returns></returns>
        public int BraroLixGetThroughputDataDS3000(
            int[] retParam1,
            float[] retParam2,
            uint[] retParam3,
            int[] retParam4,
            int[] retParam5,
            int param1,
            ulong param2)
        {
            // Five output arrays are filled by the driver. param1 and param2 are passed unchanged.
            return DS5000AccessApi.BraroLixGetThroughputDataDS3000(_handle, retParam1,
                retParam2, retParam3, retParam4, retParam5, param1, param2);
        }

        /// <summary>
        /// スループット取得関数
        /// </summary>
        /// <param name="retParam1"></param>
        /// <param name="retParam2"></param>
        /// <param name="retParam3"></param>
        /// <param name="retParam4"></param>
        /// <param name="retParam5"></param>
        /// <param name="retParam6"></param>
        /// <param name="retParam7"></param>
        /// <param name="retParam8"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <returns></returns>
        public int BraroLixGetThroughputData(
            int[] retParam1,
            float[] retParam2,
            float[] retParam3,
            ulong[] retParam4,
            ulong[] retParam5,
            uint[] retParam6,
            int[] retParam7,
            int[] retParam8,
            int param1,
            ulong param2)
        {
            // Eight output arrays are filled by the driver. Their element types differ from the
            // DS3000 variant, so the two calls are not interchangeable.
            return DS5000AccessApi.BraroLixGetThroughputData(_handle, retParam1, retParam2,
                retParam3, retParam4, retParam5, retParam6, retParam7, retParam8, param1, param2);
        }

        /// <summary>
        /// DirectDSPからスループット取得関数
        /// </summary>
        /// <param name="retParam1"></param>
        /// <param name="retParam2"></param>
        /// <param name="retParam3"></param>
        /// <param name="retParam4"></param>
        /// <param name="retParam5"></param>
        /// <param name="retParam6"></param>
        /// <param name="retParam7"></param>
        /// <param name="retParam8"></param>
        /// <returns></returns>
        public int SoltaToGetThroughputDataDirectDsp(
            int[] retParam1,
            float[] retParam2,
            float[] retParam3,
            ulong[] retParam4,
            ulong[] retParam5,
            uint[] retParam6,
            int[] retParam7,
            int[] retParam8)
        {
            // Takes the same eight output arrays as BraroLixGetThroughputData but no param1 or
            // param2.
            return DS5000AccessApi.SoltaToGetThroughputDataDirectDsp(_handle, retParam1, retParam2,
                retParam3, retParam4, retParam5, retParam6, retParam7, retParam8);
        }
        #endregion
    }
}
