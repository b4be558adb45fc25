/*
 * Storage and bookkeeping shared by the ring buffers. It holds jagged per-channel arrays for the
 * main samples in one of three element layouts, arrays for the side streams, and the counters that
 * locate the stored data. StartPosition and EndPosition are array indices that wrap modulo
 * RingBufferSize. StartAddress and EndAddress are absolute sample addresses that begin at the
 * value passed to Clear and grow with writes, and their difference stays equal to DataSize. A
 * subclass calls the base constructor, which fixes the size and clears, and then CreateBuffer to
 * allocate arrays for its condition. The Read and Write helpers copy one channel's run in at most
 * two pieces and never change a counter; callers compute the wrap split, update positions and take
 * the lock.
 */
using System;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 各データのリングバッファの基本クラス
    /// </summary>
    public abstract class RingBufferBase
    {
        /// <summary>
        /// リングバッファのサイズ
        /// </summary>
        public uint RingBufferSize { get; private set; }

        /// <summary>
        /// 開始アドレス
        /// </summary>
        /// <remarks>リングバッファに書き込んだデータのスタートアドレスを示す(算出)</remarks>
        public ulong StartAddress { get; protected set; }

        /// <summary>
        /// 最終アドレス
        /// </summary>
        /// <remarks>リングバッファに書き込んだデータの終端のアドレスを示す(算出)</remarks>
        public ulong EndAddress { get; protected set; }


        /// <summary>
        /// リングバッファに書き込んだデータのサイズ
        /// </summary>
        protected uint DataSize { get; set; }

        /// <summary>
        /// データの開始リングバッファ位置
        /// </summary>
        protected uint StartPosition { get; set; }

        /// <summary>
        /// データの終了リングバッファ位置
        /// </summary>
        protected uint EndPosition { get; set; }

        /// <summary>
        /// 入力条件
        /// </summary>
        protected InputCondition InputCondition { get; private set; }

        /// <summary>
        /// リングバッファ(InputChannelBufferKind.IntRealの場合のみ使用)
        /// </summary>
        protected int[][] DataBufferInt32 { get; set; }

        /// <summary>
        /// リングバッファ(InputChannelBufferKind.DoubleRealの場合のみ使用)
        /// </summary>
        protected double[][] RealDataBufferDouble { get; set; }

        /// <summary>
        /// リングバッファ(InputChannelBufferKind.Complexの場合のみ使用)
        /// </summary>
        protected double[][] ImagDataBufferDouble { get; set; }

        /// <summary>
        /// 回転数リングバッファ
        /// </summary>
        protected float[][] RevDataBuffer { get; set; }

        /// <summary>
        /// トリガリングバッファ
        /// </summary>
        protected int[][] TrigDataBuffer { get; set; }

        /// <summary>
        /// 外部入力(拡張型)リングバッファ
        /// </summary>
        protected float[][] OptDataBuffer { get; set; }

        /// <summary>
        /// オーバー状態リングバッファ
        /// </summary>
        protected ulong[][] OverDataBuffer { get; set; }

        /// <summary>
        /// SigOut状態リングバッファ
        /// </summary>
        protected uint[][] SigoutDataBuffer { get; set; }

        /// <summary>
        /// 開始位置アドレス
        /// </summary>
        protected ulong[][] AddrDataBuffer { get; set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ringBufferSize">リングバッファのサイズ</param>
        public RingBufferBase(uint ringBufferSize)
        {
            // The setter is private, so the size is fixed for the object's lifetime. Every
            // allocation and every modulo in the subclasses uses it.
            RingBufferSize = ringBufferSize;
            // A default condition keeps InputCondition non-null until a subclass calls
            // CreateBuffer.
            InputCondition = new InputCondition();

            // Clear(ulong) is virtual, so a derived override runs here, before the derived
            // constructor body has run.
            Clear();
        }

        /// <summary>
        /// バッファのクリア(読み位置のアドレス = 0)
        /// </summary>
        public void Clear()
        {
            // Delegates to the virtual overload so that an override also applies to this call.
            Clear(0);
        }

        /// <summary>
        /// バッファのクリア(読み位置のアドレスを指定)
        /// </summary>
        /// <param name="startAddress">読み位置のアドレス</param>
        public virtual void Clear(ulong startAddress)
        {
            // Only the counters are reset. The arrays keep their old contents, which cannot be
            // read back because DataSize is 0.
            DataSize = 0;
            StartPosition = 0;
            EndPosition = 0;
            // Setting both addresses to startAddress gives the next written sample that address.
            // For example, Clear(5000) followed by a write of 10 samples gives addresses 5000
            // through 5009.
            StartAddress = startAddress;
            EndAddress = startAddress;
        }

        /// <summary>
        /// バッファの生成
        /// </summary>
        /// <param name="inputCondition">入力条件</param>
        /// <param name="kind">チャネルバッファの種類</param>
        protected void CreateBuffer(InputCondition inputCondition, InputChannelBufferKind kind)
        {
            // Only the condition and the arrays are replaced; positions and addresses are left as
            // they were.
            InputCondition = inputCondition;

            // ChannelEnabled is indexed for every channel below ChannelCount, so it needs at least
            // that many bits. Slots for disabled channels stay null, and any helper called on such
            // a slot throws, which is why callers skip disabled channels.
            int chCount = InputCondition.ChannelCount;
            // RingBufferSize is a uint used as an int array length, so a size above int.MaxValue
            // turns negative and the allocation throws.
            int bufSize = (int)RingBufferSize;
            // With no channels, none of the main arrays is created and they stay null.
            if (chCount > 0)
            {
                // IntReal fills only DataBufferInt32. Every other kind fills RealDataBufferDouble,
                // and DoubleComplex also fills ImagDataBufferDouble.
                if (kind == InputChannelBufferKind.IntReal)
                {
                    DataBufferInt32 = new int[chCount][];
                    for (int i = 0; i < chCount; i++)
                    {
                        if (InputCondition.ChannelEnabled[i])
                        {
                            DataBufferInt32[i] = new int[bufSize];
                        }
                    }
                }
                else
                {
                    RealDataBufferDouble = new double[chCount][];
                    for (int i = 0; i < chCount; i++)
                    {
                        if (InputCondition.ChannelEnabled[i])
                        {
                            RealDataBufferDouble[i] = new double[bufSize];
                        }
                    }

                    if (kind == InputChannelBufferKind.DoubleComplex)
                    {
                        ImagDataBufferDouble = new double[chCount][];
                        for (int i = 0; i < chCount; i++)
                        {
                            if (InputCondition.ChannelEnabled[i])
                            {
                                ImagDataBufferDouble[i] = new double[bufSize];
                            }
                        }
                    }
                }
            }

            // Side streams ignore the enable mask: every index below the stream's count gets a
            // full-size array, and a count of 0 leaves the stream null.
            chCount = InputCondition.RevChannelCount;
            bufSize = (int)RingBufferSize;
            if (chCount > 0)
            {
                RevDataBuffer = new float[chCount][];
                for (int i = 0; i < chCount; i++)
                {
                    RevDataBuffer[i] = new float[bufSize];
                }
            }

            chCount = InputCondition.TrigDataCount;
            bufSize = (int)RingBufferSize;
            if (chCount > 0)
            {
                TrigDataBuffer = new int[chCount][];
                for (int i = 0; i < chCount; i++)
                {
                    TrigDataBuffer[i] = new int[bufSize];
                }
            }

            chCount = InputCondition.OptDataCount;
            bufSize = (int)RingBufferSize;
            if (chCount > 0)
            {
                OptDataBuffer = new float[chCount][];
                for (int i = 0; i < chCount; i++)
                {
                    OptDataBuffer[i] = new float[bufSize];
                }
            }

            chCount = InputCondition.OverDataCount;
            bufSize = (int)RingBufferSize;
            if (chCount > 0)
            {
                OverDataBuffer = new ulong[chCount][];
                for (int i = 0; i < chCount; i++)
                {
                    OverDataBuffer[i] = new ulong[bufSize];
                }
            }

            chCount = InputCondition.SigoutDataCount;
            bufSize = (int)RingBufferSize;
            if (chCount > 0)
            {
                SigoutDataBuffer = new uint[chCount][];
                for (int i = 0; i < chCount; i++)
                {
                    SigoutDataBuffer[i] = new uint[bufSize];
                }
            }

            // The address stream is sized from AddrDataCount in the same way; a count of 0 leaves
            // AddrDataBuffer null.
            chCount = InputCondition.AddrDataCount;
            bufSize = (int)RingBufferSize;
            if (chCount > 0)
            {
                AddrDataBuffer = new ulong[chCount][];
                for (int i = 0; i < chCount; i++)
                {
                    AddrDataBuffer[i] = new ulong[bufSize];
                }
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <remarks>InputChannelBufferKind.IntRealの場合のみ有効</remarks>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadInt32Buffer(int channel, int ringPosition,
            int length, int remainLength, ref int[] buffer, int bufIndex)
        {
            // Copies length elements from ringPosition onward, then remainLength elements from
            // index 0 right after them. For example, on a 1000-element ring, ringPosition 950 with
            // length 50 and remainLength 50 fill buffer[bufIndex..bufIndex+99] with ring 950..999
            // followed by 0..49. ringPosition + length must stay within the ring, and buffer must
            // hold bufIndex + length + remainLength elements, or Array.Copy throws.
            Array.Copy(DataBufferInt32[channel],
                ringPosition, buffer, bufIndex, length);
            // A remainLength of 0 means the run did not reach the physical end, so the second copy
            // is skipped.
            if (remainLength > 0)
            {
                Array.Copy(DataBufferInt32[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <remarks>InputChannelBufferKind.DoubleRealの場合のみ有効</remarks>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadDoubleRealBuffer(int channel, int ringPosition,
            int length, int remainLength, ref double[] buffer, int bufIndex)
        {
            // The same two-piece copy from the real-part array, which exists only for kinds other
            // than IntReal and only for enabled channels.
            Array.Copy(RealDataBufferDouble[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(RealDataBufferDouble[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <remarks>InputChannelBufferKind.Complexの場合のみ有効</remarks>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadDoubleImagBuffer(int channel, int ringPosition,
            int length, int remainLength, ref double[] buffer, int bufIndex)
        {
            // The imaginary-part array exists only for DoubleComplex. This copy is meaningful only
            // for that kind, using the same positions as the real-part read.
            Array.Copy(ImagDataBufferDouble[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(ImagDataBufferDouble[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadRevBuffer(int channel, int ringPosition,
            int length, int remainLength, ref float[] buffer, int bufIndex)
        {
            // Revolution arrays exist for every index below RevChannelCount, so channel is bounded
            // by that count rather than by the enable mask.
            Array.Copy(RevDataBuffer[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(RevDataBuffer[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadTrigBuffer(int channel, int ringPosition,
            int length, int remainLength, ref int[] buffer, int bufIndex)
        {
            // Trigger arrays exist for every index below TrigDataCount; the split works as in
            // ReadInt32Buffer.
            Array.Copy(TrigDataBuffer[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(TrigDataBuffer[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadOptBuffer(int channel, int ringPosition,
            int length, int remainLength, ref float[] buffer, int bufIndex)
        {
            // Option arrays exist for every index below OptDataCount; the split works as in
            // ReadInt32Buffer.
            Array.Copy(OptDataBuffer[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(OptDataBuffer[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadOverBuffer(int channel, int ringPosition,
            int length, int remainLength, ref ulong[] buffer, int bufIndex)
        {
            // Over-state arrays exist for every index below OverDataCount; the split works as in
            // ReadInt32Buffer.
            Array.Copy(OverDataBuffer[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(OverDataBuffer[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadSigoutBuffer(int channel, int ringPosition,
            int length, int remainLength, ref uint[] buffer, int bufIndex)
        {
            // Sigout arrays exist for every index below SigoutDataCount; the split works as in
            // ReadInt32Buffer.
            Array.Copy(SigoutDataBuffer[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(SigoutDataBuffer[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }

        /// <summary>
        /// リングバッファから読み込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ読み込み開始位置</param>
        /// <param name="length">読み込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から読み込む長さ</param>
        /// <param name="buffer">データ読み込み先配列</param>
        /// <param name="bufIndex">データ読み込み先配列Index</param>
        /// <returns>なし</returns>
        protected void ReadAddrBuffer(int channel, int ringPosition,
            int length, int remainLength, ref ulong[] buffer, int bufIndex)
        {
            // Address arrays exist for every index below AddrDataCount; the split works as in
            // ReadInt32Buffer.
            Array.Copy(AddrDataBuffer[channel],
                ringPosition, buffer, bufIndex, length);
            if (remainLength > 0)
            {
                Array.Copy(AddrDataBuffer[channel],
                    0, buffer, bufIndex + length, remainLength);
            }
        }


        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <remarks>InputChannelBufferKind.IntRealの場合のみ有効</remarks>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteInt32Buffer(int channel, int ringPosition,
            int length, int remainLength, int[] buffer, int bufIndex)
        {
            // The mirror of ReadInt32Buffer: the first length source elements go to ringPosition
            // onward and the rest to index 0 onward. For example, ringPosition 950 with length 50
            // and remainLength 50 overwrites ring 950..999 and 0..49. Only storage changes; the
            // caller then advances EndPosition, the addresses and DataSize.
            Array.Copy(buffer, bufIndex, DataBufferInt32[channel],
                ringPosition, length);
            // Without a wrap the second copy is skipped and index 0 is not touched.
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    DataBufferInt32[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <remarks>InputChannelBufferKind.DoubleRealの場合のみ有効</remarks>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteDoubleRealBuffer(int channel, int ringPosition,
            int length, int remainLength, double[] buffer, int bufIndex)
        {
            // The same split into the real-part array, which exists for kinds other than IntReal
            // and only for enabled channels.
            Array.Copy(buffer, bufIndex, RealDataBufferDouble[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    RealDataBufferDouble[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <remarks>InputChannelBufferKind.Complexの場合のみ有効</remarks>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteDoubleImagBuffer(int channel, int ringPosition,
            int length, int remainLength, double[] buffer, int bufIndex)
        {
            // Writes the imaginary part for DoubleComplex only. This call moves no position, so
            // the caller keeps it in step with the real-part write.
            Array.Copy(buffer, bufIndex, ImagDataBufferDouble[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    ImagDataBufferDouble[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteRevBuffer(int channel, int ringPosition,
            int length, int remainLength, float[] buffer, int bufIndex)
        {
            // Revolution stream write; channel must be below RevChannelCount, with no enable mask
            // involved.
            Array.Copy(buffer, bufIndex, RevDataBuffer[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    RevDataBuffer[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteTrigBuffer(int channel, int ringPosition,
            int length, int remainLength, int[] buffer, int bufIndex)
        {
            // Trigger stream write; channel must be below TrigDataCount.
            Array.Copy(buffer, bufIndex, TrigDataBuffer[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    TrigDataBuffer[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteOptBuffer(int channel, int ringPosition,
            int length, int remainLength, float[] buffer, int bufIndex)
        {
            // Option stream write; channel must be below OptDataCount.
            Array.Copy(buffer, bufIndex, OptDataBuffer[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    OptDataBuffer[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteOverBuffer(int channel, int ringPosition,
            int length, int remainLength, ulong[] buffer, int bufIndex)
        {
            // Over-state stream write; channel must be below OverDataCount.
            Array.Copy(buffer, bufIndex, OverDataBuffer[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    OverDataBuffer[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteSigoutBuffer(int channel, int ringPosition,
            int length, int remainLength, uint[] buffer, int bufIndex)
        {
            // Sigout stream write; channel must be below SigoutDataCount.
            Array.Copy(buffer, bufIndex, SigoutDataBuffer[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    SigoutDataBuffer[channel], 0, remainLength);
            }
        }

        /// <summary>
        /// リングバッファへ書き込む(オーバーロード用)
        /// </summary>
        /// <param name="channel">チャネル</param>
        /// <param name="ringPosition">リングバッファ書き込み開始位置</param>
        /// <param name="length">書き込み長</param>
        /// <param name="remainLength">リングバッファ開始位置から書き込む長さ</param>
        /// <param name="buffer">データ書き込み元配列</param>
        /// <param name="bufIndex">データ書き込み元配列Index</param>
        /// <returns>なし</returns>
        protected void WriteAddrBuffer(int channel, int ringPosition,
            int length, int remainLength, ulong[] buffer, int bufIndex)
        {
            // Address stream write; channel must be below AddrDataCount, and the two-piece split
            // works as in WriteInt32Buffer.
            Array.Copy(buffer, bufIndex, AddrDataBuffer[channel],
                ringPosition, length);
            if (remainLength > 0)
            {
                Array.Copy(buffer, bufIndex + length,
                    AddrDataBuffer[channel], 0, remainLength);
            }
        }
    }
}
