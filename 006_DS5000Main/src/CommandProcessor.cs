/*
 * Turns one incoming NetworkCommand into a call on a single DS5000AccessAccessor and writes the
 * outcome back into the same command object. ExecuteCommand picks a branch by the command string,
 * parses the text arguments, calls the matching accessor method, and appends the result code, any
 * read values and any binary buffers to the command's return and buffer lists. Errors go to its
 * error list. The helpers below do the shared work: parsing comma lists into code arrays, wrapping
 * values as return or error items, and copying numeric arrays byte for byte into buffer items. The
 * one piece of state kept between commands is the Solta lock flag, which the SoltaToSet branch
 * checks.
 */
using System;
using System.Runtime.InteropServices;

using RenveLin;

namespace DS5000Main
{
    /// <summary>
    /// Owns the accessor for its whole lifetime and releases it through the dispose pattern. The
    /// lock flag lives on the instance, so lock and unlock only affect later commands sent to this
    /// same instance.
    /// </summary>
    public class CommandProcessor : IDisposable
    {
        /// <summary>
        /// Created in the constructor and set to null on dispose. Any command executed after
        /// Dispose fails on a null reference, and that failure is reported as an argument error by
        /// the branch's catch.
        /// </summary>
        DS5000AccessAccessor _ds5000Access;

        // ロック状態
        Boolean _isSoltaToLock = false;

        //--------------------------------------------------------------
        //  コンストラクタ
        //--------------------------------------------------------------
        public CommandProcessor()
        {
            // DS5000Access生成
            _ds5000Access = new DS5000AccessAccessor();
        }
        #region <<<<<<<<<<<<<<<<< Dispose >>>>>>>>>>>>>>>>>>>


        // 重複する呼び出しを検出するには
        private bool _disposedValue = false;

        /// <summary>
        /// The disposing argument is never read. An explicit Dispose and the finalizer both release
        /// the accessor, and _disposedValue makes a second call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                // Nulling the field after disposing it keeps a later pass, or a command run after
                // disposal, from reaching the released accessor.
                if (_ds5000Access != null)
                {
                    _ds5000Access.Dispose();
                    _ds5000Access = null;
                }

                _disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizer path, used only when Dispose was not called. It still disposes the accessor,
        /// because Dispose(bool) does not look at its argument.
        /// </summary>
        ~CommandProcessor()
        {
            Dispose(false);
        }

        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion
        //--------------------------------------------------------------
        //  ローカルメソッド
        //--------------------------------------------------------------
        #region <<<<<<<<<<<<<<<<< ローカルメソッド >>>>>>>>>>>>>>>>>>>
        //--------------------------------------------------------------
        //  コマンド受信、デリゲート
        //--------------------------------------------------------------
        public void ExecuteCommand(NetworkCommand networkCommand)
        {
            // Shared by the branches that return a single result code from the accessor. Each
            // branch has its own try block, so a parse failure or an accessor exception becomes an
            // "Argument error." return item plus an error item, and the method itself does not
            // throw for those cases. The command's lists are changed in place, and the caller
            // reads the results from the same object it passed in.
            int iret;

            // The command name is matched exactly, case included. For example "SoltaToUnLock"
            // matches but "SoltaToUnlock" falls to default.
            switch (networkCommand.Command)
            {
                #region <<<<<<<<<<<<<<<<< SoltaToLock >>>>>>>>>>>>>>>>>>>
                // SoltaToLock
                case "SoltaToLock":
                    try
                    {
                        // The return code is passed back as it comes from the accessor. The flag
                        // below is set once the call returns without throwing, whatever that code
                        // is.
                        iret = _ds5000Access.SoltaToLock();

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                        // If SoltaToLock throws, the catch runs before this line, so the lock
                        // state is left as it was.
                        _isSoltaToLock = true;
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToUnlock >>>>>>>>>>>>>>>>>>>
                // SoltaToUnlock
                case "SoltaToUnLock":
                    try
                    {
                        iret = _ds5000Access.SoltaToUnLock();

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                        // Clears the flag that SoltaToSet checks, again regardless of the returned
                        // code.
                        _isSoltaToLock = false;
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToSet >>>>>>>>>>>>>>>>>>>
                // SoltaToSet
                case "SoltaToSet":
                    try
                    {
                        // ロック中はエラー
                        if (_isSoltaToLock == true)
                        {
                            // While locked, the accessor is not called at all, and -10 is the only
                            // return item the caller gets.
                            AddReturnItem(networkCommand, -10);
                            // This break leaves the switch from inside the try. The finally-free
                            // try has nothing further to run, so the command goes back with just
                            // the -10.
                            break;
                        }

                        ushort[] cmdBuf;
                        int cmdLen;
                        // Argument 0 holds the command codes as a comma list, for example
                        // "3,17,5", which becomes cmdBuf {3,17,5} and cmdLen 3.
                        GetLanvarenCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        iret = _ds5000Access.SoltaToSet(cmdBuf, cmdLen);

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToReadShort >>>>>>>>>>>>>>>>>>>
                // SoltaToReadShort
                case "SoltaToReadShort":
                    try
                    {
                        ushort[] cmdBuf;
                        int cmdLen;
                        GetLanvarenCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        // Argument 1 gives how many values to read, and that count fixes the
                        // length of the output array the accessor fills. A negative count makes
                        // the array allocation throw, which is reported as an argument error.
                        int size = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        short[] data = new short[size];

                        iret = _ds5000Access.SoltaToReadShort(cmdBuf, cmdLen, data, size);

                        // 返り値
                        AddReturnItem(networkCommand, iret);

                        // The return list holds the code first, then exactly size values in order.
                        // With size 3 the caller gets four return items, each turned into a string
                        // by AddReturnItem.
                        for (Int32 i = 0; i < size; i++) AddReturnItem(networkCommand, data[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToReadLong >>>>>>>>>>>>>>>>>>>
                // SoltaToReadLong
                case "SoltaToReadLong":
                    try
                    {
                        ushort[] cmdBuf;
                        int cmdLen;
                        GetLanvarenCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        int size = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        Int32[] data = new Int32[size];

                        iret = _ds5000Access.SoltaToReadLong(cmdBuf, cmdLen, data, size);

                        // 返り値
                        AddReturnItem(networkCommand, iret);

                        for (Int32 i = 0; i < size; i++) AddReturnItem(networkCommand, data[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToReadFloat >>>>>>>>>>>>>>>>>>>
                // SoltaToReadFloat
                case "SoltaToReadFloat":
                    try
                    {
                        ushort[] cmdBuf;
                        int cmdLen;
                        GetLanvarenCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        int size = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        float[] data = new float[size];

                        iret = _ds5000Access.SoltaToReadFloat(cmdBuf, cmdLen, data, size);

                        // 返り値
                        AddReturnItem(networkCommand, iret);

                        for (Int32 i = 0; i < size; i++) AddReturnItem(networkCommand, data[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToReceiveShort >>>>>>>>>>>>>>>>>>>
                // SoltaToReceiveShort
                case "SoltaToReceiveShort":
                    try
                    {
                        // Unlike the Read branches, these receive calls take no code list.
                        // Argument 0 is the element count and argument 1 is the mode.
                        int size = int.Parse(networkCommand.ArgumentItemList[0].Argument);
                        int mode = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        short[] data = new short[size];

                        iret = _ds5000Access.SoltaToReceiveShort(data, size, mode);

                        // 返り値
                        AddReturnItem(networkCommand, iret);

                        for (Int32 i = 0; i < size; i++) AddReturnItem(networkCommand, data[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToReceiveLong >>>>>>>>>>>>>>>>>>>
                // SoltaToReceiveLong
                case "SoltaToReceiveLong":
                    try
                    {
                        int size = int.Parse(networkCommand.ArgumentItemList[0].Argument);
                        int mode = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        Int32[] data = new Int32[size];

                        iret = _ds5000Access.SoltaToReceiveLong(data, size, mode);

                        // 返り値
                        AddReturnItem(networkCommand, iret);

                        for (Int32 i = 0; i < size; i++) AddReturnItem(networkCommand, data[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToInpShort >>>>>>>>>>>>>>>>>>>
                // SoltaToInpShort
                case "SoltaToInpShort":
                    try
                    {
                        // The address is parsed as an unsigned value, so a negative text such as
                        // "-1" throws and is reported as an argument error.
                        uint address = uint.Parse(networkCommand.ArgumentItemList[0].Argument);
                        int size = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        short[] data = new short[size];

                        iret = _ds5000Access.SoltaToInpShort(address, data, size);

                        // 返り値
                        AddReturnItem(networkCommand, iret);

                        for (Int32 i = 0; i < size; i++) AddReturnItem(networkCommand, data[i]);

                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToOutpByte >>>>>>>>>>>>>>>>>>>
                // SoltaToOutpByte
                case "SoltaToOutpByte":
                    try
                    {
                        uint address = uint.Parse(networkCommand.ArgumentItemList[0].Argument);
                        // For example "1,2,255" gives three bytes. Any element outside 0..255, or
                        // an empty element such as in "1,,2", makes byte.Parse throw before the
                        // accessor is called.
                        byte[] data = Array.ConvertAll(networkCommand.ArgumentItemList[1].Argument.Split(','), byte.Parse);     // the PC sends the bytes as a comma list
                        // The byte count comes from the list itself rather than from a separate
                        // argument.
                        int size = data.Length;

                        iret = _ds5000Access.SoltaToOutpByte(address, data, size);

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToWriteLong >>>>>>>>>>>>>>>>>>>
                // SoltaToWriteLong
                case "SoltaToWriteLong":
                    try
                    {
                        ushort[] cmdBuf;
                        int cmdLen;
                        GetLanvarenCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        Int32[] data = null;

                        // The values to write arrive as raw bytes in the first buffer item, not as
                        // text arguments. They are decoded with BitConverter in the machine's byte
                        // order.
                        var try1 = ((BufferItem)networkCommand.BufferItemList.Member[0]).Buffer;
                        // Integer division drops any trailing partial value. For example a 10-byte
                        // buffer gives cnt 2, and the last 2 bytes are ignored.
                        int cnt = try1.Length / 4;

                        // Resizing a null array allocates a new array of length cnt, so data is
                        // never null after this line.
                        Array.Resize(ref data, cnt);

                        int j = 0;
                        for (int i = 0; i < cnt; i++)
                        {
                            // j steps through the buffer in 4-byte strides: values come from
                            // offsets 0, 4, 8 and so on, so data[i] is read from offset 4*i.
                            data[i] = BitConverter.ToInt32(try1, j);
                            j += 4;
                        }

                        iret = _ds5000Access.SoltaToWriteLong(cmdBuf, cmdLen, data, cnt);

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToWriteFloat >>>>>>>>>>>>>>>>>>>
                // SoltaToWriteFloat
                case "SoltaToWriteFloat":
                    try
                    {
                        ushort[] cmdBuf;
                        int cmdLen;
                        GetLanvarenCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        float[] data = null;

                        var try1 = ((BufferItem)networkCommand.BufferItemList.Member[0]).Buffer;
                        int cnt = try1.Length / 4;
                        Array.Resize(ref data, cnt);

                        int j = 0;
                        for (int i = 0; i < cnt; i++)
                        {
                            // Same layout as the Int32 branch: each 4-byte group is read as one
                            // float in machine byte order.
                            data[i] = BitConverter.ToSingle(try1, j);
                            j += 4;
                        }

                        iret = _ds5000Access.SoltaToWriteFloat(cmdBuf, cmdLen, data, cnt);

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixSet >>>>>>>>>>>>>>>>>>>
                // The BraroLix branches take their code list as Int32 values rather than ushort,
                // through GetBrarolixCommandInformation. A value such as "70000" is accepted here
                // where the Solta parser would throw.
                case "BraroLixSet":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        iret = _ds5000Access.BraroLixSet(cmdBuf, cmdLen);
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixSetFloat >>>>>>>>>>>>>>>>>>>
                case "BraroLixSetFloat":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        // Argument 1 is parsed with the current culture's number format, so the
                        // decimal separator the sender uses has to match it.
                        float value = float.Parse(networkCommand.ArgumentItemList[1].Argument);
                        iret = _ds5000Access.BraroLixSetFloat(cmdBuf, cmdLen, value);
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixSetString >>>>>>>>>>>>>>>>>>>
                case "BraroLixSetString":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        // The string is passed on exactly as received, with no parsing.
                        string value = networkCommand.ArgumentItemList[1].Argument;
                        iret = _ds5000Access.BraroLixSetString(cmdBuf, cmdLen, value);
                        AddReturnItem(networkCommand, iret);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixReadInt32 >>>>>>>>>>>>>>>>>>>
                case "BraroLixReadInt32":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        // Argument 1 sets both the length of rdata and the count passed to the
                        // accessor. The return list then holds the code followed by value2 values.
                        int value2 = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        int[] rdata = new int[value2];

                        iret = _ds5000Access.BraroLixReadInt32(cmdBuf, cmdLen, rdata, value2);

                        AddReturnItem(networkCommand, iret);
                        for (int i = 0; i < value2; i++) AddReturnItem(networkCommand, rdata[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixReadUInt64 >>>>>>>>>>>>>>>>>>>
                case "BraroLixReadUInt64":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        int value2 = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        UInt64[] rdata = new UInt64[value2];

                        iret = _ds5000Access.BraroLixReadUInt64(cmdBuf, cmdLen, rdata, value2);

                        AddReturnItem(networkCommand, iret);
                        for (int i = 0; i < value2; i++) AddReturnItem(networkCommand, rdata[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixReadFloat >>>>>>>>>>>>>>>>>>>
                case "BraroLixReadFloat":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        int value2 = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        float[] rdata = new float[value2];

                        iret = _ds5000Access.BraroLixReadFloat(cmdBuf, cmdLen, rdata, value2);

                        AddReturnItem(networkCommand, iret);
                        for (int i = 0; i < value2; i++) AddReturnItem(networkCommand, rdata[i]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixReadString >>>>>>>>>>>>>>>>>>>
                case "BraroLixReadString":
                    try
                    {
                        int[] cmdBuf;
                        int cmdLen;
                        GetBrarolixCommandInformation(networkCommand, out cmdBuf, out cmdLen);

                        // svalue is passed by ref, so the accessor can replace it. If the accessor
                        // leaves it alone, an empty string goes back as the second return item.
                        string svalue = String.Empty;

                        iret = _ds5000Access.BraroLixReadString(cmdBuf, cmdLen, ref svalue);

                        AddReturnItem(networkCommand, iret);
                        AddReturnItem(networkCommand, svalue);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixGetThroughputDataDS3000 >>>>>>>>>>>>>>>>>>>
                case "BraroLixGetThroughputDataDS3000":
                    try
                    {
                        // Arguments are the channel count, the per-channel size and a position.
                        // size is used only to allocate the sample buffer and is not passed to the
                        // accessor.
                        int ch = int.Parse(networkCommand.ArgumentItemList[0].Argument);
                        int size = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        ulong position = ulong.Parse(networkCommand.ArgumentItemList[2].Argument);

                        // The checked multiply turns an overflowing product into an exception,
                        // which is reported as an argument error. For example ch 4 and size 1024
                        // give 4096 ints.
                        int[] samplingBufferArray = new int[checked(ch * size)];
                        float[] oScaleArray = new float[ch];
                        UInt32[] triposArray = new UInt32[ch];
                        int[] returnWaveformSize = new int[1];
                        int[] mSampleCountInterval = new int[1];

                        iret = _ds5000Access.BraroLixGetThroughputDataDS3000(
                             samplingBufferArray,
                             oScaleArray,
                             triposArray,
                             returnWaveformSize,
                             mSampleCountInterval,
                             ch,
                             position);

                        // Buffer items are added only when the accessor reports at least one
                        // interval. Otherwise the caller receives just the code and the count,
                        // with no buffers.
                        if (mSampleCountInterval[0] > 0)
                        {
                            //返却するBufferのSizeを指定したSizeに変更する
                            Array.Resize(ref samplingBufferArray, mSampleCountInterval[0] * returnWaveformSize[0]);
                            Array.Resize(ref oScaleArray, mSampleCountInterval[0]);
                            Array.Resize(ref triposArray, mSampleCountInterval[0]);

                            // The three arrays are cut to what the accessor filled before being
                            // sent. For example 2 intervals with a waveform size of 500 leave 1000
                            // samples and 2 scale and position entries. They are then sent as
                            // three buffer items in the order samples, scale, positions.
                            AddBufferItem(networkCommand, samplingBufferArray, oScaleArray, triposArray);
                        }

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                        // The interval count follows the code in the return list, so the caller
                        // can tell how many entries each buffer item holds.
                        AddReturnItem(networkCommand, mSampleCountInterval[0]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< BraroLixGetThroughputData >>>>>>>>>>>>>>>>>>>
                case "BraroLixGetThroughputData":
                    try
                    {
                        int ch = int.Parse(networkCommand.ArgumentItemList[0].Argument);
                        int size = int.Parse(networkCommand.ArgumentItemList[1].Argument);
                        ulong position = ulong.Parse(networkCommand.ArgumentItemList[2].Argument);

                        // Same checked sizing as the DS3000 branch. The per-channel arrays start
                        // with ch entries and are trimmed after the call.
                        int[] data = new int[checked(ch * size)];
                        float[] throughputData = new float[ch];
                        float[] thresholdData = new float[ch];
                        ulong[] durationData = new ulong[ch];
                        ulong[] timeData = new ulong[ch];
                        uint[] serial = new uint[ch];
                        int[] returnChannel = new int[1];
                        int[] returnLast = new int[1];

                        // timeData is passed before durationData, and the buffer items below keep
                        // that same order.
                        iret = _ds5000Access.BraroLixGetThroughputData(
                            data, 
                            throughputData,
                            thresholdData, 
                            timeData, 
                            durationData, 
                            serial, 
                            returnChannel, 
                            returnLast, 
                            ch,
                            position);

                        // Trims all six arrays to the count the accessor reports. For example
                        // returnLast 3 with returnChannel 48 leaves 144 samples and 3 entries in
                        // each of the other five arrays.
                        if (returnLast[0] > 0)
                        {
                            //返却するBufferのSizeを指定したSizeに変更する
                            Array.Resize(ref data, returnLast[0] * returnChannel[0]);
                            Array.Resize(ref throughputData, returnLast[0]);
                            Array.Resize(ref thresholdData, returnLast[0]);
                            Array.Resize(ref durationData, returnLast[0]);
                            Array.Resize(ref timeData, returnLast[0]);
                            Array.Resize(ref serial, returnLast[0]);

                            // Sent as six buffer items in the order data, throughput, threshold,
                            // time, duration, serial.
                            AddBufferItem(networkCommand, data, throughputData, thresholdData, timeData, durationData, serial);

                        }

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                        // As in the other throughput branches, returnLast follows the code, and
                        // buffers are present only when it is above zero.
                        AddReturnItem(networkCommand, returnLast[0]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                #region <<<<<<<<<<<<<<<<< SoltaToGetThroughputDataDirectDsp >>>>>>>>>>>>>>>>>>>
                case "SoltaToGetThroughputDataDirectDsp":
                    try
                    {
                        // No arguments are read here. The arrays are sized from these two fixed
                        // values, so data starts with 4096 × 48 = 196608 ints and the other arrays
                        // with 4096 entries each.
                        int return_size_wf1 = 4096;
                        int return_size_thr = 48;

                        int[] data = new int[return_size_wf1 * return_size_thr];
                        float[] throughputData = new float[return_size_wf1];
                        float[] thresholdData = new float[return_size_wf1];
                        ulong[] durationData = new ulong[return_size_wf1];
                        ulong[] timeData = new ulong[return_size_wf1];
                        uint[] serial = new uint[return_size_wf1];
                        int[] returnChannel = new int[1];
                        int[] returnLast = new int[1];

                        iret = _ds5000Access.SoltaToGetThroughputDataDirectDsp(
                            data, 
                            throughputData,
                            thresholdData, 
                            timeData, 
                            durationData, 
                            serial, 
                            returnChannel, 
                            returnLast);

                        // The trimming and six-buffer layout match BraroLixGetThroughputData, so a
                        // caller can decode both replies the same way.
                        if (returnLast[0] > 0)
                        {
                            // 返却するBufferのSizeを指定したSizeに変更する
                            Array.Resize(ref data, returnLast[0] * returnChannel[0]);
                            Array.Resize(ref throughputData, returnLast[0]);
                            Array.Resize(ref thresholdData, returnLast[0]);
                            Array.Resize(ref durationData, returnLast[0]);
                            Array.Resize(ref timeData, returnLast[0]);
                            Array.Resize(ref serial, returnLast[0]);

                            AddBufferItem(networkCommand, data, throughputData, thresholdData, timeData, durationData, serial);
                        }

                        // 返り値
                        AddReturnItem(networkCommand, iret);
                        AddReturnItem(networkCommand, returnLast[0]);
                    }
                    catch (Exception e)
                    {
                        AddArgumentError(networkCommand, e);
                    }
                    break;
                #endregion

                // サポートされていないコマンド
                default:
                    // An unknown command is not wrapped in a try block, and it gets both a return
                    // item of -500004 and an error item with ID -1.
                    AddReturnItem(networkCommand, -500004);
                    AddErrorItem(networkCommand, -1, "Not found.", "");
                    break;
            }
        }
        #endregion

        //--------------------------------------------------------------
        //  サブ関数
        //--------------------------------------------------------------
        #region <<<<<<<<<<<<<<<<< GetLanvarenCommandInformation >>>>>>>>>>>>>>>>>>>
        //--------------------------------------------------------------
        //  NetworkCommandの引数よりコマンド情報の取得
        //--------------------------------------------------------------
        void GetLanvarenCommandInformation(NetworkCommand networkCommand, out ushort[] cmdBuf, out int cmdLen)
        {
            // Argument 0 is split on commas and each part is parsed as a ushort. An empty string
            // splits into one empty part, so it throws a FormatException, and values above 65535
            // throw an OverflowException. The calling branch reports either one as an argument
            // error.
            string[] splitedData = networkCommand.ArgumentItemList[0].Argument.Split(',');
            cmdLen = splitedData.Length;
            cmdBuf = new ushort[cmdLen];

            // cmdLen always equals the number of comma-separated parts, so the accessor gets a
            // length that matches the array.
            for (int i = 0; i < cmdLen; i++)
                cmdBuf[i] = ushort.Parse(splitedData[i]);
        }
        #endregion

        #region <<<<<<<<<<<<<<<<< GetBrarolixCommandInformation >>>>>>>>>>>>>>>>>>>
        //--------------------------------------------------------------
        //  NetworkCommandの引数よりコマンド情報の取得
        //--------------------------------------------------------------
        public static void GetBrarolixCommandInformation(NetworkCommand networkCommand, out int[] cmdBuf, out int cmdLen)
        {
            // Same parsing as the Lanvaren variant, but each part becomes an Int32. Negative
            // values and values up to Int32.MaxValue are therefore accepted. Being public and
            // static, it needs no instance.
            string[] splitedData = networkCommand.ArgumentItemList[0].Argument.Split(',');
            cmdLen = splitedData.Length;
            cmdBuf = new int[cmdLen];

            for (int i = 0; i < cmdLen; i++)
                cmdBuf[i] = int.Parse(splitedData[i]);
        }
        #endregion

        #region <<<<<<<<<<<<<<<<< AddReturnItem >>>>>>>>>>>>>>>>>>>
        //--------------------------------------------------------------
        //  返値の追加
        //--------------------------------------------------------------
        public static void AddReturnItem(NetworkCommand message, object returnValue)
        {
            // Each value is stored as its ToString text in the current culture, so a float such as
            // 1.5 may reach the caller with a comma in some cultures. A null returnValue throws
            // here.
            var retItem = new ReturnItem();
            retItem.ReturnValue = returnValue.ToString();

            // ReturnItemListに積む
            message.ReturnItemList.Add(retItem);
        }

        /// <summary>
        /// Both object parameters are cast to string. Null passes through, but a non-string value
        /// throws InvalidCastException. Every caller shown passes strings.
        /// </summary>
        public static void AddErrorItem(NetworkCommand message, int errorID, object errorMessage, object detail)
        {
            var errItem = new ErrorItem();
            errItem.ErrorID = errorID;
            errItem.Message = (string)errorMessage;
            errItem.Detail = (string)detail;

            // ErrorItemListに積む
            message.ErrorItemList.Add(errItem);
        }

        public static void AddArgumentError(NetworkCommand message, Exception e)
        {
            // The caller gets a text marker in the return list, in the slot where a numeric code
            // would normally be, plus an error item whose detail is the full exception text
            // including the stack trace.
            AddReturnItem(message, "Argument error.");
            AddErrorItem(message, -1, "Argument error.", e.ToString());
        }

        /// <summary>
        /// Copies the int array's raw memory into a byte buffer of 4 bytes per element, in machine
        /// byte order. An empty array produces a zero-length buffer item.
        /// </summary>
        private void AddBufferItem(NetworkCommand message, int[] bufferData1)
        {
            var bufItem1 = new BufferItem();

            bufItem1.Buffer = new byte[bufferData1.Length * 4];
            // Pinning an empty array gives a null pointer, which Marshal.Copy does not accept, so
            // the copy is skipped and the zero-length buffer stays as allocated.
            if (bufferData1.Length != 0)
            {
                unsafe
                {
                    fixed (int* ptr = bufferData1)
                    {
                        Marshal.Copy((IntPtr)ptr, bufItem1.Buffer, 0, bufItem1.Buffer.Length);
                    }
                }
            }

            // BufferItemListに積む
            message.BufferItemList.Add(bufItem1);
        }

        /// <summary>
        /// データ3本を追加する
        /// </summary>
        /// <param name="message"></param>
        /// <param name="bufferData1"></param>
        /// <param name="bufferData2"></param>
        /// <param name="bufferData3"></param>
        private void AddBufferItem(
            NetworkCommand message,
            int[] bufferData1,
            float[] bufferData2,
            uint[] bufferData3
            )
        {
            // The three buffers are always added, in argument order, each sized at 4 bytes per
            // element.
            var bufItem1 = new BufferItem();
            var bufItem2 = new BufferItem();
            var bufItem3 = new BufferItem();

            bufItem1.Buffer = new byte[bufferData1.Length * 4];
            bufItem2.Buffer = new byte[bufferData2.Length * 4];
            bufItem3.Buffer = new byte[bufferData3.Length * 4];

            // The copy runs only when all three arrays are non-empty. If any one is empty, none is
            // copied, and the non-empty ones go out as zero-filled buffers of their full length.
            if (bufferData1.Length != 0 && bufferData2.Length != 0 && bufferData3.Length != 0)
            {
                unsafe
                {
                    fixed (int* ptr1 = bufferData1)
                    {
                        fixed (float* ptr2 = bufferData2)
                        {
                            fixed (uint* ptr3 = bufferData3)
                            {
                                // Each copy moves exactly the buffer's byte length from the pinned
                                // array, which is element count × 4, so it never reads past the
                                // array.
                                Marshal.Copy((IntPtr)ptr1, bufItem1.Buffer, 0, bufItem1.Buffer.Length);
                                Marshal.Copy((IntPtr)ptr2, bufItem2.Buffer, 0, bufItem2.Buffer.Length);
                                Marshal.Copy((IntPtr)ptr3, bufItem3.Buffer, 0, bufItem3.Buffer.Length);
                            }
                        }
                    }
                }
            }

            // BufferItemListに積む
            message.BufferItemList.Add(bufItem1);
            // The receiver has to take the items in this order (ints, floats, uints) to decode
            // them.
            message.BufferItemList.Add(bufItem2);
            message.BufferItemList.Add(bufItem3);
        }

        /// <summary>
        /// データ6本を追加する
        /// </summary>
        /// <param name="message"></param>
        /// <param name="bufferData1"></param>
        /// <param name="bufferData2"></param>
        /// <param name="bufferData3"></param>
        /// <param name="bufferData4"></param>
        /// <param name="bufferData5"></param>
        /// <param name="bufferData6"></param>
        private void AddBufferItem(
            NetworkCommand message,
            int[] bufferData1,
            float[] bufferData2,
            float[] bufferData3,
            UInt64[] bufferData4,
            UInt64[] bufferData5,
            UInt32[] bufferData6
            )
        {
            // Each of the six arrays is pinned and copied on its own, so an empty array only
            // leaves its own buffer empty. Each buffer item gets the raw bytes of its array in
            // machine byte order.
            var bufItem1 = new BufferItem();
            var bufItem2 = new BufferItem();
            var bufItem3 = new BufferItem();
            var bufItem4 = new BufferItem();
            var bufItem5 = new BufferItem();
            var bufItem6 = new BufferItem();

            bufItem1.Buffer = new byte[bufferData1.Length * 4];
            bufItem2.Buffer = new byte[bufferData2.Length * 4];
            bufItem3.Buffer = new byte[bufferData3.Length * 4];
            // The two 64-bit arrays take 8 bytes per element, and the others take 4. For example 3
            // entries give 24-byte buffers here and 12-byte buffers for the 32-bit arrays.
            bufItem4.Buffer = new byte[bufferData4.Length * 8];
            bufItem5.Buffer = new byte[bufferData5.Length * 8];
            bufItem6.Buffer = new byte[bufferData6.Length * 4];


            // The guard avoids passing the null pointer from pinning an empty array to
            // Marshal.Copy. The same check is repeated for each of the six arrays.
            if (bufferData1.Length != 0)
            {
                unsafe
                {
                    fixed (int* ptr1 = bufferData1)
                    {
                        Marshal.Copy((IntPtr)ptr1, bufItem1.Buffer, 0, bufItem1.Buffer.Length);
                    }
                }
            }
            if (bufferData2.Length != 0)
            {
                unsafe
                {
                    fixed (float* ptr2 = bufferData2)
                    {
                        Marshal.Copy((IntPtr)ptr2, bufItem2.Buffer, 0, bufItem2.Buffer.Length);
                    }
                }
            }
            if (bufferData3.Length != 0)
            {
                unsafe
                {
                    fixed (float* ptr3 = bufferData3)
                    {
                        Marshal.Copy((IntPtr)ptr3, bufItem3.Buffer, 0, bufItem3.Buffer.Length);
                    }
                }
            }
            if (bufferData4.Length != 0)
            {
                unsafe
                {
                    fixed (ulong* ptr4 = bufferData4)
                    {
                        Marshal.Copy((IntPtr)ptr4, bufItem4.Buffer, 0, bufItem4.Buffer.Length);
                    }
                }
            }
            if (bufferData5.Length != 0)
            {
                unsafe
                {
                    fixed (ulong* ptr5 = bufferData5)
                    {
                        Marshal.Copy((IntPtr)ptr5, bufItem5.Buffer, 0, bufItem5.Buffer.Length);
                    }
                }
            }
            if (bufferData6.Length != 0)
            {
                unsafe
                {
                    fixed (uint* ptr6 = bufferData6)
                    {
                        Marshal.Copy((IntPtr)ptr6, bufItem6.Buffer, 0, bufItem6.Buffer.Length);
                    }
                }
            }

            // BufferItemListに積む
            message.BufferItemList.Add(bufItem1);
            // Items are appended after whatever the buffer list already holds, in parameter order.
            // A caller passing time before duration therefore gets them in that order at positions
            // 4 and 5.
            message.BufferItemList.Add(bufItem2);
            message.BufferItemList.Add(bufItem3);
            message.BufferItemList.Add(bufItem4);
            message.BufferItemList.Add(bufItem5);
            message.BufferItemList.Add(bufItem6);
        }
        #endregion

    }
}
