/*
 * Holds fixed-size per-channel ring buffers for measured data (integer, or real with an optional
 * imaginary part) and for REV, TRIG, OPT, OVER, SigOUT and address signals, plus positions and
 * absolute addresses describing their contents. The constructor resets state, CreateBuffer
 * allocates arrays from an InputCondition, and the Read/Write helpers then move samples. Each
 * helper copies one run already split by the caller at the ring end: length items at ringPosition,
 * then remainLength items from index 0. This class only resets positions and addresses; their
 * protected setters leave advancing them to subclasses.
 */
using System;

namespace Zensatro.Shared.BelmeRel
{
  /// <summary>
  /// Every buffer property starts null; once allocated it is a jagged array indexed [channel][ring
  /// index], with RingBufferSize entries per channel.
  /// </summary>
  public abstract class RingBufferBase
  {
    /// <summary>
    /// リングバッファーのサイズ
    /// </summary>
    public uint RingBufferSize { get; private set; }

    /// <summary>
    /// 先頭サンプルの絶対アドレス
    /// </summary>
    public ulong StartAddress { get; protected set; }

    /// <summary>
    /// 最終サンプルの絶対アドレス
    /// </summary>
    public ulong EndAddress { get; protected set; }

    /// <summary>
    /// バッファー内のデータ数
    /// </summary>
    protected uint DataSize { get; set; }

    /// <summary>
    /// バッファー先頭の挿入位置
    /// </summary>
    protected uint StartPosition { get; set; }

    /// <summary>
    /// バッファー末尾の挿入位置
    /// </summary>
    protected uint EndPosition { get; set; }

    /// <summary>
    /// 入力条件
    /// </summary>
    protected InputCondition InputCondition { get; private set; }

    /// <summary>
    /// 入力データバッファー（整数）
    /// </summary>
    protected int[][] DataBufferInt32 { get; set; } = null;

    /// <summary>
    /// 入力データバッファー（実数）
    /// </summary>
    protected double[][] RealDataBufferDouble { get; set; } = null;

    /// <summary>
    /// 入力データバッファー（虚数）
    /// </summary>
    protected double[][] ImagDataBufferDouble { get; set; } = null;

    /// <summary>
    /// REV信号バッファー（倍速実数）
    /// </summary>
    protected float[][] RevDataBuffer { get; set; } = null;

    /// <summary>
    /// TRIG信号バッファー
    /// </summary>
    protected int[][] TrigDataBuffer { get; set; } = null;

    /// <summary>
    /// OPT信号バッファー（倍速実数）
    /// </summary>
    protected float[][] OptDataBuffer { get; set; } = null;

    /// <summary>
    /// OVER信号バッファー
    /// </summary>
    protected ulong[][] OverDataBuffer { get; set; } = null;

    /// <summary>
    /// SigOut信号バッファー
    /// </summary>
    protected uint[][] SigoutDataBuffer { get; set; } = null;

    /// <summary>
    /// 絶対アドレス信号バッファー
    /// </summary>
    protected ulong[][] AddrDataBuffer { get; set; } = null;

    /// <summary>
    /// RingBufferSize has a private setter and only this constructor assigns it, so buffers that
    /// CreateBuffer allocates later always match it.
    /// </summary>
    public RingBufferBase(uint ringBufferSize)
    {
      this.RingBufferSize = ringBufferSize;
      // A default InputCondition has zero counts and a null ChannelEnabled until CreateBuffer
      // replaces it.
      this.InputCondition = new InputCondition();
      // Clear() calls the virtual Clear(ulong), so an override runs here before the subclass
      // constructor body and cannot rely on fields that body sets.
      this.Clear();
    }

    /// <summary>
    /// 初期クリア
    /// </summary>
    /// <remarks>
    /// 開始絶対アドレスを「0」に設定するため
    /// 取り込みが始まってから最初の呼出に留めること。
    /// </remarks>
    public void Clear()
    {
      // Gives an empty ring with both positions at 0 and both start and end address at 0.
      Clear(0UL);
    }

    /// <summary>
    /// 任意クリア
    /// </summary>
    /// <param name="startAddress">絶対開始時間</param>
    public virtual void Clear(ulong startAddress)
    {
      // Only counters and addresses are reset; the arrays keep their old samples, which are then
      // treated as absent. For an empty buffer StartAddress equals EndAddress.
      DataSize = 0U;
      StartPosition = 0U;
      EndPosition = 0U;
      StartAddress = startAddress;
      EndAddress = startAddress;
    }

    /// <summary>
    /// 内部バッファーを作成します
    /// </summary>
    /// <param name="inputCondition">入力条件</param>
    /// <param name="kind">データ種類</param>
    protected void CreateBuffer(InputCondition inputCondition, InputChannelBufferKind kind)
    {
      // The condition is stored first so that the counts below and later callers read the same
      // values. The kind parameter, not inputCondition.ChannelBufferKind, decides which data
      // arrays are built.
      InputCondition = inputCondition;

      int idx;
      int cntChannels = InputCondition.ChannelCount;
      // Each channel array gets RingBufferSize entries; for example, 4 channels with size 1000
      // allocate 4 arrays of 1000.
      int cntBufSize = (int)RingBufferSize;

      // 入力データバッファを作成。
      if (cntChannels > 0)
      {
        // IntReal data uses only DataBufferInt32; the other kinds use the real buffer, and
        // DoubleComplex also gets the imaginary one.
        if (kind == InputChannelBufferKind.IntReal)
        {
          // 整数形の場合。
          DataBufferInt32 = new int[cntChannels][];

          // ChannelEnabled must hold at least ChannelCount bits. A disabled channel's slot stays
          // null, so the read and write helpers must not be called for it.
          for (idx = 0; idx < cntChannels; idx++)
          {
            if (InputCondition.ChannelEnabled[idx])
              DataBufferInt32[idx] = new int[cntBufSize];
          }
        }
        else
        {
          // 実数形または複素数形の場合。
          RealDataBufferDouble = new double[cntChannels][];

          // Any kind other than IntReal takes this branch and leaves DataBufferInt32 untouched.
          for (idx = 0; idx < cntChannels; idx++)
          {
            if (InputCondition.ChannelEnabled[idx])
              RealDataBufferDouble[idx] = new double[cntBufSize];
          }

          // Only DoubleComplex adds imaginary arrays; other non-integer kinds leave
          // ImagDataBufferDouble as it was.
          if (kind == InputChannelBufferKind.DoubleComplex)
          {
            // 複素数形の場合。
            ImagDataBufferDouble = new double[cntChannels][];

            for (idx = 0; idx < cntChannels; idx++)
            {
              if (InputCondition.ChannelEnabled[idx])
                ImagDataBufferDouble[idx] = new double[cntBufSize];
            }
          }
        }
      }

      // REV信号用バッファーを作成。
      int cntRevChannels = InputCondition.RevChannelCount;
      int cntRevBufSize = (int)RingBufferSize;

      // With a zero count the property keeps its previous value, which is null unless an earlier
      // CreateBuffer call set it. The same holds for every signal block below.
      if (cntRevChannels > 0)
      {
        RevDataBuffer = new float[cntRevChannels][];

        // Signal buffers are allocated for every channel index; ChannelEnabled is not consulted.
        for (idx = 0; idx < cntRevChannels; idx++)
          RevDataBuffer[idx] = new float[cntRevBufSize];
      }

      // TRIG信号用バッファーを作成。
      int cntTrigChannels = InputCondition.TrigDataCount;
      int cntTrigBufSize = (int)RingBufferSize;

      if (cntTrigChannels > 0)
      {
        // TRIG samples are int, REV and OPT float, OVER and address ulong, and SigOUT uint.
        TrigDataBuffer = new int[cntTrigChannels][];

        for (idx = 0; idx < cntTrigChannels; idx++)
          TrigDataBuffer[idx] = new int[cntTrigBufSize];
      }

      // OPT信号用バッファーを作成。
      int cntOptChannels = InputCondition.OptDataCount;
      int cntOptBufSize = (int)RingBufferSize;

      if (cntOptChannels > 0)
      {
        OptDataBuffer = new float[cntOptChannels][];

        for (idx = 0; idx < cntOptChannels; idx++)
          OptDataBuffer[idx] = new float[cntOptBufSize];
      }

      // OVER信号用バッファーを作成。
      int cntOverChannels = InputCondition.OverDataCount;
      int cntOverBufSize = (int)RingBufferSize;

      if (cntOverChannels > 0)
      {
        OverDataBuffer = new ulong[cntOverChannels][];

        for (idx = 0; idx < cntOverChannels; idx++)
          OverDataBuffer[idx] = new ulong[cntOverBufSize];
      }

      // SigOUT信号用バッファーを作成。
      int cntSigoutChannels = InputCondition.SigoutDataCount;
      int cntSigoutBufSize = (int)RingBufferSize;

      if (cntSigoutChannels > 0)
      {
        SigoutDataBuffer = new uint[cntSigoutChannels][];

        for (idx = 0; idx < cntSigoutChannels; idx++)
          SigoutDataBuffer[idx] = new uint[cntSigoutBufSize];
      }

      // 絶対アドレス信号用バッファーを作成。
      int cntAddrChannels = InputCondition.AddrDataCount;
      int cntAddrBufSize = (int)RingBufferSize;

      if (cntAddrChannels > 0)
      {
        AddrDataBuffer = new ulong[cntAddrChannels][];

        // Like the other signal blocks, every address channel gets a full RingBufferSize array.
        for (int i = 0; i < cntAddrChannels; i++)
          AddrDataBuffer[i] = new ulong[cntAddrBufSize];
      }
    }

    /// <summary>
    /// Copies one run from a channel's ring into the caller's array in place, with buffer needing
    /// room for length + remainLength items from bufIndex. For example, with size 1000, position
    /// 990 and 25 samples, the caller passes length 10 and remainLength 15: ring[990..999] goes to
    /// buffer[bufIndex..bufIndex+9], and ring[0..14] to buffer[bufIndex+10..bufIndex+24].
    /// </summary>
    protected void ReadInt32Buffer(int channel, int ringPosition,
      int length, int remainLength,
      ref int[] buffer, int bufIndex)
    {
      // Array.Copy throws ArgumentException if ringPosition + length passes the ring end, so
      // length must already be cut there.
      Array.Copy(DataBufferInt32[channel], ringPosition, buffer, bufIndex, length);
      // A remainLength of 0 means the run did not wrap, and the second copy is skipped.
      if (remainLength > 0)
        Array.Copy(DataBufferInt32[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadDoubleRealBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref double[] buffer, int bufIndex)
    {
      // This uses the same split copy as ReadInt32Buffer, on the real-part ring.
      Array.Copy(RealDataBufferDouble[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(RealDataBufferDouble[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadDoubleImagBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref double[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the imaginary ring, which exists only after CreateBuffer
      // with DoubleComplex.
      Array.Copy(ImagDataBufferDouble[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(ImagDataBufferDouble[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadRevBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref float[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the REV float ring of the given REV channel.
      Array.Copy(RevDataBuffer[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(RevDataBuffer[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadTrigBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref int[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the TRIG ring.
      Array.Copy(TrigDataBuffer[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(TrigDataBuffer[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadOptBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref float[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the OPT float ring.
      Array.Copy(OptDataBuffer[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(OptDataBuffer[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadOverBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref ulong[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the OVER ring.
      Array.Copy(OverDataBuffer[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(OverDataBuffer[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadSigoutBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref uint[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the SigOUT ring.
      Array.Copy(SigoutDataBuffer[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(SigoutDataBuffer[channel], 0, buffer, bufIndex + length, remainLength);
    }

    protected void ReadAddrBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ref ulong[] buffer, int bufIndex)
    {
      // This uses the same split copy, on the address ring.
      Array.Copy(AddrDataBuffer[channel], ringPosition, buffer, bufIndex, length);
      if (remainLength > 0)
        Array.Copy(AddrDataBuffer[channel], 0, buffer, bufIndex + length, remainLength);
    }

    /// <summary>
    /// Mirrors ReadInt32Buffer, copying from the caller's array into the ring. For example, with
    /// size 1000, position 995 and 8 samples, the caller passes length 5 and remainLength 3:
    /// buffer[bufIndex..bufIndex+4] fills ring[995..999], and buffer[bufIndex+5..bufIndex+7]
    /// overwrites ring[0..2].
    /// </summary>
    protected void WriteInt32Buffer(int channel, int ringPosition,
      int length, int remainLength,
      int[] buffer, int bufIndex)
    {
      Array.Copy(buffer, bufIndex, DataBufferInt32[channel], ringPosition, length);
      // The wrapped part overwrites the oldest slots from index 0; positions, DataSize and
      // addresses are not updated here.
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, DataBufferInt32[channel], 0, remainLength);
    }

    protected void WriteDoubleRealBuffer(int channel, int ringPosition,
      int length, int remainLength,
      double[] buffer, int bufIndex)
    {
      // This uses the same split write, into the real-part ring.
      Array.Copy(buffer, bufIndex, RealDataBufferDouble[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, RealDataBufferDouble[channel], 0, remainLength);
    }

    protected void WriteDoubleImagBuffer(int channel, int ringPosition,
      int length, int remainLength,
      double[] buffer, int bufIndex)
    {
      // This uses the same split write, into the imaginary ring.
      Array.Copy(buffer, bufIndex, ImagDataBufferDouble[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, ImagDataBufferDouble[channel], 0, remainLength);
    }

    protected void WriteRevBuffer(int channel, int ringPosition,
      int length, int remainLength,
      float[] buffer, int bufIndex)
    {
      // This uses the same split write, into the REV ring.
      Array.Copy(buffer, bufIndex, RevDataBuffer[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, RevDataBuffer[channel], 0, remainLength);
    }

    protected void WriteTrigBuffer(int channel, int ringPosition,
      int length, int remainLength,
      int[] buffer, int bufIndex)
    {
      // This uses the same split write, into the TRIG ring.
      Array.Copy(buffer, bufIndex, TrigDataBuffer[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, TrigDataBuffer[channel], 0, remainLength);
    }

    protected void WriteOptBuffer(int channel, int ringPosition,
      int length, int remainLength,
      float[] buffer, int bufIndex)
    {
      // This uses the same split write, into the OPT ring.
      Array.Copy(buffer, bufIndex, OptDataBuffer[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, OptDataBuffer[channel], 0, remainLength);
    }

    protected void WriteOverBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ulong[] buffer, int bufIndex)
    {
      // This uses the same split write, into the OVER ring.
      Array.Copy(buffer, bufIndex, OverDataBuffer[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, OverDataBuffer[channel], 0, remainLength);
    }

    protected void WriteSigoutBuffer(int channel, int ringPosition,
      int length, int remainLength,
      uint[] buffer, int bufIndex)
    {
      // This uses the same split write, into the SigOUT ring.
      Array.Copy(buffer, bufIndex, SigoutDataBuffer[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, SigoutDataBuffer[channel], 0, remainLength);
    }

    protected void WriteAddrBuffer(int channel, int ringPosition,
      int length, int remainLength,
      ulong[] buffer, int bufIndex)
    {
      // This uses the same split write, into the address ring; channel must be below
      // AddrDataCount.
      Array.Copy(buffer, bufIndex, AddrDataBuffer[channel], ringPosition, length);
      if (remainLength > 0)
        Array.Copy(buffer, bufIndex + length, AddrDataBuffer[channel], 0, remainLength);
    }
  }
}
