/*
 * Holds one filter instance handle obtained from DigitalFilterWrapper.Create and forwards each
 * configuration and processing call to the wrapper with that handle as the first argument. The Set
 * methods pass filter settings: frequency conversion, order, octave band, tacho and trigger
 * decoding, standard and weighting filters, raw IIR coefficients, and differentiation or
 * integration. The DoFilter methods pass caller-owned input and output buffers in a chosen numeric
 * type pairing. Enum arguments are cast to int before they reach the wrapper. The handle is
 * released at most once, by Dispose or by the finalizer, and is then reset to IntPtr.Zero.
 */
using System;

namespace Zensatro.DS5000Control
{
    // DigitalFilterクラスのC#ラッパー
    internal class DigitalFilterAccess : IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so DigitalFilterWrapper.Delete runs at most once, however many
        /// times Dispose is called.
        /// </summary>
        private bool _disposedValue = false;
        /// <summary>
        /// Handle returned by DigitalFilterWrapper.Create and passed to every wrapper call in this
        /// class; after Delete it is set back to IntPtr.Zero, so calls made after disposal hand the
        /// wrapper a zero handle.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;

        // TRIGGER定義
        public static readonly int TRIGGER_POSITIVE_DITECTION = 1;
        public static readonly int TRIGGER_NEGATIVE_DITECTION = 2;

        // コンストラクタ
        public DigitalFilterAccess()
        {
            // The handle is acquired once, here, and no other method replaces it, so one instance
            // keeps one filter for its whole lifetime.
            _handle = DigitalFilterWrapper.Create();
        }

        // デストラクタ
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is not read anywhere in this method, so the finalizer path and
            // the explicit Dispose path perform the same cleanup.
            if (!_disposedValue)
            {
                // The zero check skips Delete when Create produced no handle or the handle was
                // already released; clearing the field right after Delete keeps a second pass from
                // deleting the same handle.
                if (_handle != IntPtr.Zero)
                {
                    DigitalFilterWrapper.Delete(_handle);
                    _handle = IntPtr.Zero;
                }

                _disposedValue = true;
            }
        }

        /// <summary>
        /// Runs only for instances whose Dispose was never called, releasing the handle through the
        /// same Dispose(bool) path.
        /// </summary>
        ~DigitalFilterAccess()
        {
            Dispose(disposing: false);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // The handle is already released at this point, so the finalizer is suppressed to
            // avoid a redundant second cleanup pass.
            GC.SuppressFinalize(this);
        }

        // 全IIRフィルタのステートをリセット
        public void Reset()
        {
            DigitalFilterWrapper.Reset(_handle);
        }

        // 処理データ長取得
        public int GetOutputLength(int length)
        {
            // The requested input length and the handle go to the wrapper, and its int answer is
            // returned without any check or adjustment.
            return DigitalFilterWrapper.GetOutputLength(_handle, length);
        }

        // FreqConvで使うBaseband
        public void SetFreqconvBaseband(double inSmpFreq, double outSmpFreq)
        {
            // The FreqConv setters all take the input and output sampling frequency pair; only
            // SetFreqconvZoom adds a centre frequency.
            DigitalFilterWrapper.SetFreqconvBaseband(_handle, inSmpFreq, outSmpFreq);
        }

        // FreqConvで使うZoom
        public void SetFreqconvZoom(double inSmpFreq, double outSmpFreq, double centerFreq)
        {
            DigitalFilterWrapper.SetFreqconvZoom(_handle, inSmpFreq, outSmpFreq, centerFreq);
        }

        // FreqConvで使うTacho
        public void SetFreqconvTacho(double inSmpFreq, double outSmpFreq)
        {
            DigitalFilterWrapper.SetFreqconvTacho(_handle, inSmpFreq, outSmpFreq);
        }

        // FreqConvで使うTrigger
        public void SetFreqconvTrigger(double inSmpFreq, double outSmpFreq)
        {
            DigitalFilterWrapper.SetFreqconvTrigger(_handle, inSmpFreq, outSmpFreq);
        }

        // FreqConvで使う再サンプル
        public void SetFreqconvResample(double inSmpFreq, double outSmpFreq)
        {
            DigitalFilterWrapper.SetFreqconvResample(_handle, inSmpFreq, outSmpFreq);
        }

        // Orderで使うBaseband
        public void SetOrderBaseband(double inSmpFreq, double outSmpOrd, double rpmRange)
        {
            // The Order setters share the same three values, inSmpFreq, outSmpOrd and rpmRange,
            // and differ only in which wrapper entry they call.
            DigitalFilterWrapper.SetOrderBaseband(_handle, inSmpFreq, outSmpOrd, rpmRange);
        }

        // OrderのBaseband用、SQ指定ON
        public void SetOrderBasebandSQ(double inSmpFreq, double outSmpOrd, double rpmRange)
        {
            DigitalFilterWrapper.SetOrderBasebandSQ(_handle, inSmpFreq, outSmpOrd, rpmRange);
        }

        // Orderで使うTacho
        public void SetOrderTacho(double inSmpFreq, double outSmpOrd, double rpmRange)
        {
            DigitalFilterWrapper.SetOrderTacho(_handle, inSmpFreq, outSmpOrd, rpmRange);
        }

        // Orderで使うTrigger
        public void SetOrderTrigger(double inSmpFreq, double outSmpOrd, double rpmRange)
        {
            DigitalFilterWrapper.SetOrderTrigger(_handle, inSmpFreq, outSmpOrd, rpmRange);
        }

        // Orderで使う再サンプル
        public void SetOrderResample(double inSmpFreq, double outSmpOrd, double rpmRange)
        {
            DigitalFilterWrapper.SetOrderResample(_handle, inSmpFreq, outSmpOrd, rpmRange);
        }

        // OctaveBandで使うフィルタ
        public void SetOctaveBand(double inSmpFreq, OctMode octMode, TauKind tauKind, double tauVal)
        {
            // Both enums are sent as their numeric values, so renumbering an OctMode or TauKind
            // member changes what the wrapper receives.
            DigitalFilterWrapper.SetOctaveBand(_handle, inSmpFreq, (int)octMode, (int)tauKind, tauVal);
        }

        // Tacho用DEXデコード
        public void SetTachoDsextin(double inSmpFreq, DexType dexType)
        {
            DigitalFilterWrapper.SetTachoDsextin(_handle, inSmpFreq, (int)dexType);
        }

        // Trigger用パルス判定
        public void SetTriggerPulse(double inSmpFreq, TrigSlope trigSlope, double trigLevel, double trigHyst, double ampRange)
        {
            // Only the slope is converted; level, hysteresis and amplitude range are passed as
            // doubles unchanged.
            DigitalFilterWrapper.SetTriggerPulse(_handle, inSmpFreq, (int)trigSlope, trigLevel, trigHyst, ampRange);
        }

        // 通常のLPF設定
        public void SetFilterLPF(double inSmpFreq, double highFreq, int order)
        {
            DigitalFilterWrapper.SetFilterLPF(_handle, inSmpFreq, highFreq, order);
        }

        // 通常のHPF設定
        public void SetFilterHPF(double inSmpFreq, double lowFreq, int order)
        {
            DigitalFilterWrapper.SetFilterHPF(_handle, inSmpFreq, lowFreq, order);
        }

        // 通常のBPF設定
        public void SetFilterBPF(double inSmpFreq, double fpeak, double qvalue)
        {
            DigitalFilterWrapper.SetFilterBPF(_handle, inSmpFreq, fpeak, qvalue);
        }

        // バンド分割型BPF設定
        public void SetFilterBPF2(double inSmpFreq, double fcenter, double foctwidth, int order)
        {
            DigitalFilterWrapper.SetFilterBPF2(_handle, inSmpFreq, fcenter, foctwidth, order);
        }

        // ローカット＆ハイカット分割型BPF
        public void SetFilterBPF3(double inSmpFreq, double lowFreq, double highFreq, int order)
        {
            DigitalFilterWrapper.SetFilterBPF3(_handle, inSmpFreq, lowFreq, highFreq, order);
        }
    
        // 通常BRF設定
        public void SetFilterBRF(double inSmpFreq, double fpeak, double qvalue)
        {
            DigitalFilterWrapper.SetFilterBRF(_handle, inSmpFreq, fpeak, qvalue);
        }

        // バンド分割型BRF設定
        public void SetFilterBRF2(double inSmpFreq, double fcenter, double foctwidth, int order)
        {
            DigitalFilterWrapper.SetFilterBRF2(_handle, inSmpFreq, fcenter, foctwidth, order);
        }

        // ローカット＆ハイカット分割型BRF
        public void SetFilterBRF3(double inSmpFreq, double lowFreq, double highFreq, int order)
        {
            DigitalFilterWrapper.SetFilterBRF3(_handle, inSmpFreq, lowFreq, highFreq, order);
        }

        // PeakEmphasis設定
        public void SetFilterPE(double inSmpFreq, double fpeak, double qvalue, double pedb, int harmonic = 1)
        {
            // harmonic defaults to 1 when a caller omits it.
            DigitalFilterWrapper.SetFilterPE(_handle, inSmpFreq, fpeak, qvalue, pedb, harmonic);
        }

        // A特性
        public void SetFilterAWeight(double inSmpFreq)
        {
            DigitalFilterWrapper.SetFilterAWeight(_handle, inSmpFreq);
        }

        // C特性
        public void SetFilterCWeight(double inSmpFreq)
        {
            DigitalFilterWrapper.SetFilterCWeight(_handle, inSmpFreq);
        }

        // G特性（超低周波数）
        public void SetFilterGWeight(double inSmpFreq)
        {
            DigitalFilterWrapper.SetFilterGWeight(_handle, inSmpFreq);
        }

        // Vv特性（全身系振動）
        public void SetFilterVvWeight(double inSmpFreq)
        {
            DigitalFilterWrapper.SetFilterVvWeight(_handle, inSmpFreq);
        }

        // Vh特性（全身系振動）
        public void SetFilterVhWeight(double inSmpFreq)
        {
            DigitalFilterWrapper.SetFilterVhWeight(_handle, inSmpFreq);
        }

        // 固定時定数
        public void SetFilterTCBased(double inSmpFreq, Tckind tckind, double tc, WeightType weightType)
        {
            // Tckind and WeightType are sent as their numeric values alongside the time constant
            // tc.
            DigitalFilterWrapper.SetFilterTCBased(_handle, inSmpFreq, (int)tckind, tc, (int)weightType);
        }

        // IIRフィルタ係数設定
        public void SetFilterIIR(double inSmpFreq, double[] b0, double[] a1, double[] a2, double[] b1, double[] b2, int stage)
        {
            // The five coefficient arrays and the stage count are forwarded unchanged alongside
            // the sampling frequency.
            DigitalFilterWrapper.SetFilterIIR(_handle, inSmpFreq, b0, a1, a2, b1, b2, stage);
        }
        
        // 微分設定
        public void SetTimeAxisDifferential(double inSmpFreq, DiffType type)
        {
            DigitalFilterWrapper.SetTimeAxisDifferential(_handle, inSmpFreq, (int)type);
        }

        // 積分設定
        public void SetTimeAxisIntegral(double inSmpFreq, IntgType type, HpfFlag hpfFlag, double hpfFreq, int order)
        {
            // The integration type and the HPF on/off flag are converted to int; the HPF cutoff
            // frequency and order are passed as they are.
            DigitalFilterWrapper.SetTimeAxisIntegral(_handle, inSmpFreq, (int)type, (int)hpfFlag, hpfFreq, order);
        }


        // DoFilter switch (int *outdat, float *datbuf)
        // 戻り値に出力データ長が返ってくる
        public int DoFilterFloatFloat(float[] outDat, int outDatLen, float[] datBuf, int datLen, float[] optDat)
        {
            // The caller supplies both buffers with their lengths, and optDat is forwarded with
            // them; the returned count comes straight from the wrapper.
            return DigitalFilterWrapper.DoFilterFloatFloat(_handle, outDat, outDatLen, datBuf, datLen, optDat);
        }

        /// <summary>
        /// float入力、double出力型のフィルタ演算
        /// </summary>
        public int DoFilterFloatDouble(double[] outDat, int outDatLen, float[] datBuf, int datLen, float[] optDat)
        {
            return DigitalFilterWrapper.DoFilterFloatDouble(_handle, outDat, outDatLen, datBuf, datLen, optDat);
        }

        public int DoFilterFloatFloat2(float[] outDatReal, float[] outDatImag, int outDatLen, float[] datBuf, int datLen, float[] optDat)
        {
            // Complex-output variant: the real and imaginary parts go to two separate arrays that
            // share the single outDatLen.
            return DigitalFilterWrapper.DoFilterFloatFloat2(_handle, outDatReal, outDatImag, outDatLen, datBuf, datLen, optDat);
        }

        public int DoFilterFloatLong(int[] outDat, int outDatLen, float[] datBuf, int datLen, float[] optDat)
        {
            // Output is written as int values from float input.
            return DigitalFilterWrapper.DoFilterFloatLong(_handle, outDat, outDatLen, datBuf, datLen, optDat);
        }

        public int DoFilterDoubleDouble(double[] outDat, int outDatLen, double[] datBuf, int datLen, float[] optDat, DoFilterOption option = DoFilterOption.None)
        {
            // option defaults to DoFilterOption.None and is sent as its int value; no other
            // DoFilter overload here takes this extra argument.
            return DigitalFilterWrapper.DoFilterDoubleDouble(_handle, outDat, outDatLen, datBuf, datLen, optDat, (int)option);
        }

        public int DoFilterDoubleDouble2(double[] outDatReal, double[] outDatImag, int outDatLen, double[] datBuf, int datLen, float[] optDat)
        {
            return DigitalFilterWrapper.DoFilterDoubleDouble2(_handle, outDatReal, outDatImag, outDatLen, datBuf, datLen, optDat);
        }

        public int DoFilterDoubleLong(int[] outDat, int outDatLen, double[] datBuf, int datLen, float[] optDat)
        {
            return DigitalFilterWrapper.DoFilterDoubleLong(_handle, outDat, outDatLen, datBuf, datLen, optDat);
        }

        public int DoFilterLongLong(int[] outDat, int outDatLen, int[] datBuf, int datLen, float[] optDat)
        {
            return DigitalFilterWrapper.DoFilterLongLong(_handle, outDat, outDatLen, datBuf, datLen, optDat);
        }

        public int DoFilterUInt64UInt64(UInt64[] outDat, int outDatLen, UInt64[] datBuf, int datLen, float[] optDat)
        {
            // Input and output both use UInt64 arrays.
            return DigitalFilterWrapper.DoFilterUInt64UInt64(_handle, outDat, outDatLen, datBuf, datLen, optDat);
        }

        public int CheckFilterDoubleDouble2(double[] outDatReal, double[] outDatImag, int outDatLen, double[] datBuf, int datLen, float[] optDat)
        {
            // Takes the same arguments as DoFilterDoubleDouble2 but calls the wrapper's
            // CheckFilterDoubleDouble2 entry instead.
            return DigitalFilterWrapper.CheckFilterDoubleDouble2(_handle, outDatReal, outDatImag, outDatLen, datBuf, datLen, optDat);
        }
    }
}
