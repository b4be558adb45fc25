/*
 * Declares the entry points of a native digital-filter library and exposes them to the rest of the
 * assembly as static methods, with no managed logic of their own. Every function except Create
 * takes the IntPtr handle that Create returns. That handle carries one native filter object's
 * settings from the Set functions into the DoFilter and CheckFilter calls, through Reset, until
 * Delete. Nothing here tracks the handle or checks the order of calls, so the caller owns the
 * handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// Has only static extern members. The native library is loaded on the first call to any of
    /// them, so a missing DLL or entry point shows up then, as DllNotFoundException or
    /// EntryPointNotFoundException, not when the program starts.
    /// </summary>
    internal class DigitalFilterWrapper
    {
        /// <summary>
        /// The name has no directory, so the loader finds the DLL through the normal DLL search
        /// order, and its bitness has to match the process.
        /// </summary>
        private const string DLLNAME = "Zensatro.Library.DigitalFilter.dll";

        // 基本機能
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern IntPtr Create();
        /// <summary>
        /// Delete frees the native object behind the handle, so the same handle must not be passed
        /// to any function after it, Delete included.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void Delete(IntPtr handle);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void Reset(IntPtr handle);
        /// <summary>
        /// Takes a sample count and returns the native library's int result for that handle.
        /// Nothing on this side caches or checks the value.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int GetOutputLength(IntPtr handle, Int32 length);

        // シェイプ設定機能
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFreqconvBaseband(IntPtr handle, double inSmpFreq, double outSmpFreq);
        /// <summary>
        /// Zoom adds centerFreq to the two rates that the Baseband, Tacho, Trigger and Resample
        /// setters share. All frequencies cross as plain doubles, with no unit or range check here.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFreqconvZoom(IntPtr handle, double inSmpFreq, double outSmpFreq, double centerFreq);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFreqconvTacho(IntPtr handle, double inSmpFreq, double outSmpFreq);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFreqconvTrigger(IntPtr handle, double inSmpFreq, double outSmpFreq);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFreqconvResample(IntPtr handle, double inSmpFreq, double outSmpFreq);
        /// <summary>
        /// The order setters take outSmpOrd in place of an output rate and add rpmRange, again
        /// unchecked on this side.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetOrderBaseband(IntPtr handle, double inSmpFreq, double outSmpOrd, double rpmRange);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetOrderBasebandSQ(IntPtr handle, double inSmpFreq, double outSmpOrd, double rpmRange);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetOrderTacho(IntPtr handle, double inSmpFreq, double outSmpOrd, double rpmRange);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetOrderTrigger(IntPtr handle, double inSmpFreq, double outSmpOrd, double rpmRange);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetOrderResample(IntPtr handle, double inSmpFreq, double outSmpOrd, double rpmRange);
        /// <summary>
        /// octMode and tauKind are Int32, so OctMode and TauKind values need an explicit cast.
        /// OctMode's numbers are the band denominators; for example, Oct1_3 sends 3.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetOctaveBand(IntPtr handle, double inSmpFreq, Int32 octMode, Int32 tauKind, double tauVal);
        /// <summary>
        /// dexType is Int32, so a DexType value must be cast. Its numbers don't follow declaration
        /// order: Tacho2P1 sends 5 and Tacho2P2 sends 4.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetTachoDsextin(IntPtr handle, double inSmpFreq, Int32 dexType);
        /// <summary>
        /// trigSlope is Int32, so a TrigSlope value must be cast. PlusMinus sends 6, not 4, the
        /// number after Lower's 3.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetTriggerPulse(IntPtr handle, double inSmpFreq, Int32 trigSlope, double trigLevel, double trigHyst, double ampRange);

        // 吸込み設定機能
        // ･フィルタリングおよび変換結果の取り出し
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterFloatFloat(IntPtr handle, [Out] float[] outDat, int outDatLen, float[] datBuf, int datLen, float[] optDat);
        /// <summary>
        /// Each DoFilter name gives the input type, then the output type. The arrays cross as
        /// pointers without their lengths, so datLen and outDatLen must not exceed the real array
        /// sizes. [Out] makes the marshaler copy native writes back into the managed output array.
        /// The int result is handed back uninterpreted.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterFloatDouble(IntPtr handle, [Out] double[] outDat, int outDatLen, float[] datBuf, int datLen, float[] optDat);
        /// <summary>
        /// The variants ending in 2 fill two arrays, outDatReal and outDatImag, and the single
        /// outDatLen covers both.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterFloatFloat2(IntPtr handle, [Out] float[] outDatReal, [Out] float[] outDatImag, int outDatLen, float[] datBuf, int datLen, float[] optDat);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterFloatLong(IntPtr handle, [Out] Int32[] outDat, int outDatLen, float[] datBuf, int datLen, float[] optDat);
        /// <summary>
        /// option defaults to 0 at the call site, which equals DoFilterOption.None. Passing
        /// Termination (1) needs a cast.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterDoubleDouble(IntPtr handle, [Out] double[] outDat, int outDatLen, double[] datBuf, int datLen, float[] optDat, int option = 0);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterDoubleDouble2(IntPtr handle, [Out] double[] outDatReal, [Out] double[] outDatImag, int outDatLen, double[] datBuf, int datLen, float[] optDat);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterDoubleLong(IntPtr handle, [Out] Int32[] outDat, int outDatLen, double[] datBuf, int datLen, float[] optDat);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterLongLong(IntPtr handle, [Out] Int32[] outDat, int outDatLen, Int32[] datBuf, int datLen, float[] optDat);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int DoFilterUInt64UInt64(IntPtr handle, [Out] ulong[] outDat, int outDatLen, ulong[] datBuf, int datLen, float[] optDat);
        /// <summary>
        /// Takes exactly the parameter list of DoFilterDoubleDouble2, so the same buffers and
        /// lengths fit either call.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern int CheckFilterDoubleDouble2(IntPtr handle, [Out] double[] outDatReal, [Out] double[] outDatImag, int outDatLen, double[] datBuf, int datLen, float[] optDat);

        // 周波数軸処理
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterLPF(IntPtr handle, double inSmpFreq, double highFreq, Int32 order);
        /// <summary>
        /// LPF and HPF take one edge frequency and an order. The BPF and BRF forms take fpeak with
        /// qvalue, fcenter with foctwidth and order, or lowFreq and highFreq with order.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterHPF(IntPtr handle, double inSmpFreq, double lowFreq, Int32 order);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterBPF(IntPtr handle, double inSmpFreq, double fpeak, double qvalue);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterBPF2(IntPtr handle, double inSmpFreq, double fcenter, double foctwidth, Int32 order);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterBPF3(IntPtr handle, double inSmpFreq, double lowFreq, double highFreq, Int32 order);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterBRF(IntPtr handle, double inSmpFreq, double fpeak, double qvalue);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterBRF2(IntPtr handle, double inSmpFreq, double fcenter, double foctwidth, Int32 order);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterBRF3(IntPtr handle, double inSmpFreq, double lowFreq, double highFreq, Int32 order);
        /// <summary>
        /// C# inserts harmonic's default of 1 at each call site, so that value lives in the
        /// callers' builds, not in the native library.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterPE(IntPtr handle, double inSmpFreq, double fpeak, double qvalue, double pedb, Int32 harmonic = 1);

        // 周波数軸上での加重関係
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterAWeight(IntPtr handle, double inSmpFreq);
        /// <summary>
        /// The weighting setters take only the input rate; which function is called chooses the
        /// curve.
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterCWeight(IntPtr handle, double inSmpFreq);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterGWeight(IntPtr handle, double inSmpFreq);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterVvWeight(IntPtr handle, double inSmpFreq);
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterVhWeight(IntPtr handle, double inSmpFreq);

        // 時間軸加重
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterTCBased(IntPtr handle, double inSmpFreq, Int32 tckind, double tc, Int32 weightType);

        // 時間軸フィルタ
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetFilterIIR(IntPtr handle, double inSmpFreq, double[] b0, double[] a1, double[] a2, double[] b1, double[] b2, Int32 stage);

        // 時間軸上の微積分
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetTimeAxisDifferential(IntPtr handle, double inSmpFreq, Int32 type);
        /// <summary>
        /// type and hpfFlag are Int32, so IntgType and HpfFlag values are cast. hpfFreq and order
        /// must be supplied even when hpfFlag is HpfOff (0).
        /// </summary>
        [DllImport(DLLNAME, CharSet = CharSet.Unicode)]
        public static extern void SetTimeAxisIntegral(IntPtr handle, double inSmpFreq, Int32 type, Int32 hpfFlag, double hpfFreq, Int32 order);
    }
}
