/*
 * Exposes a DS5000Controller through static methods, so code that holds only a controller
 * reference can drive it. Create returns the instance, every other method takes it as its first
 * argument, and Dispose hands it back to the controller's own Dispose. Almost every method passes
 * its arguments unchanged to the controller method of the same name and returns the result
 * converted to int, so results reach the caller as plain integers. The class keeps no state of its
 * own; all configuration and measurement state lives inside the controller that is passed in.
 * GetData is the one method that does more: it copies the controller's managed result arrays into
 * buffers that the caller supplies.
 */
using System;
using System.Runtime.InteropServices;

namespace DS5000Control
{
    /// <summary>
    /// Has no fields and only static members, so nothing here ties calls to one controller; the
    /// device a call affects depends only on the instance passed in.
    /// </summary>
    public class DS5000ControllerExport
    {
        #region 基本

        /// <summary>
        /// Each call builds a new controller, and the returned reference is the handle every other
        /// method in this class expects.
        /// </summary>
        public static Zensatro.DS5000Control.DS5000Controller Create() =>
            new Zensatro.DS5000Control.DS5000Controller();

        /// <summary>
        /// Calls the controller's own Dispose with no null check here, so a null handle throws
        /// NullReferenceException, as it does in every other wrapper in this class.
        /// </summary>
        public static void Dispose(Zensatro.DS5000Control.DS5000Controller controller)
        {
            controller.Dispose();
        }

        /// <summary>
        /// The parameter carries OptionalAttribute with no default value, so a C# caller that
        /// leaves it out passes 0, the default of int.
        /// </summary>
        public static int ConnectHardware(Zensatro.DS5000Control.DS5000Controller controller, [Optional] int maxExChCount)
        {
            int ret = (int)controller.ConnectHardware(maxExChCount);
            return ret;
        }

        public static int DisconnectHardware(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.DisconnectHardware();
            return ret;
        }

        public static int DoStart(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.DoStart();
            return ret;
        }

        public static int DoStop(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.DoStop();
            return ret;
        }

        #endregion

        #region 入力条件

        // チャンネルの有効/無効指定
        public static int SetInputEnabled(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.OnOff onoff)
        {
            // The channel number and the value pass through unchecked, and the same holds for
            // every per-channel setter below; any range check on ch happens inside the controller,
            // if at all.
            int ret = (int)controller.SetInputEnabled(ch, onoff);
            return ret;
        }

        // 入力カップリングモード指定
        public static int SetInputCoupling(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.CouplingKind coupling)
        {
            int ret = (int)controller.SetInputCoupling(ch, coupling);
            return ret;
        }

        // CCLD指定
        public static int SetInputCCLD(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.OnOff onoff)
        {
            int ret = (int)controller.SetInputCCLD(ch, onoff);
            return ret;
        }

        // アナログフィルタ指定
        public static int SetInputAnalogFilter(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.AnalogFilterKind filter)
        {
            int ret = (int)controller.SetInputAnalogFilter(ch, filter);
            return ret;
        }

        // 値域指定
        public static int SetInputAnalogRange(Zensatro.DS5000Control.DS5000Controller controller, int ch, int analogRange)
        {
            int ret = (int)controller.SetInputAnalogRange(ch, analogRange);
            return ret;
        }

        public static int SetHardwareInputCondition(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.SetHardwareInputCondition();
            return ret;
        }

        #endregion

        #region 外部条件

        // 外部チャンネルの入力タイプ(回転数,周波数)指定
        public static int SetExternalType(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.ExternalChannelType type)
        {
            int ret = (int)controller.SetExternalType(ch, type);
            return ret;
        }

        // 外部入力カップリングモード指定
        public static int SetExternalCoupling(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.CouplingKind coupling)
        {
            int ret = (int)controller.SetExternalCoupling(ch, coupling);
            return ret;
        }

        // 入力極性指定
        public static int SetExternalSlope(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.SlopeKind slope)
        {
            int ret = (int)controller.SetExternalSlope(ch, slope);
            return ret;
        }

        // 検出レベル[V]指定
        public static int SetExternalDetectionLevel(Zensatro.DS5000Control.DS5000Controller controller, int ch, float detectionLevel)
        {
            int ret = (int)controller.SetExternalDetectionLevel(ch, detectionLevel);
            return ret;
        }

        // 1 回転当たりの検出数指定
        public static int SetExternalPlusPerRevolution(Zensatro.DS5000Control.DS5000Controller controller, int ch, float plusPerRevolution)
        {
            int ret = (int)controller.SetExternalPlusPerRevolution(ch, plusPerRevolution);
            return ret;
        }

        // ヒステリス設定
        public static int SetExternalHysteresis(Zensatro.DS5000Control.DS5000Controller controller, int ch, float hysteresis)
        {
            int ret = (int)controller.SetExternalHysteresis(ch, hysteresis);
            return ret;
        }

        // ハードウエア分周設定
        public static int SetExternalHardwareDivide(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.OnOff onoff)
        {
            int ret = (int)controller.SetExternalHardwareDivide(ch, onoff);
            return ret;
        }

        // 分周数設定
        public static int SetExternalDividingCount(Zensatro.DS5000Control.DS5000Controller controller, int ch, int dividingCount)
        {
            int ret = (int)controller.SetExternalDividingCount(ch, dividingCount);
            return ret;
        }

        // 外部 CCLD 設定
        public static int SetExternalCCLD(Zensatro.DS5000Control.DS5000Controller controller, int ch, Zensatro.DS5000Control.OnOff ccld)
        {
            int ret = (int)controller.SetExternalCCLD(ch, ccld);
            return ret;
        }

        // 外部アナログ値域設定
        public static int SetExternalAnalogRange(Zensatro.DS5000Control.DS5000Controller controller, int ch, int analogRange)
        {
            int ret = (int)controller.SetExternalAnalogRange(ch, analogRange);
            return ret;
        }

        public static int SetHardwareExternalCondition(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.SetHardwareExternalCondition();
            return ret;
        }

        #endregion

        public static int UpdateCondition(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.UpdateCondition();
            return ret;
        }

        // 周波数レンジ指定
        public static double SetFrequencyRange(Zensatro.DS5000Control.DS5000Controller controller, double freqRange)
        {
            int ret = (int)controller.SetFrequencyRange(freqRange);
            return ret;
        }

        // 計測方式指定
        public static int SetMeasurementMode(Zensatro.DS5000Control.DS5000Controller controller, Zensatro.DS5000Control.MeasMode measMode)
        {
            int ret = (int)controller.SetMeasurementMode(measMode);
            return ret;
        }

        // 計測点数指定
        public static int SetMeasurementCount(Zensatro.DS5000Control.DS5000Controller controller, int measurementCount)
        {
            int ret = (int)controller.SetMeasurementCount(measurementCount);
            return ret;
        }

        // 計測時間[秒]指定
        public static double SetMeasurementTime(Zensatro.DS5000Control.DS5000Controller controller, double measurementTime)
        {
            int ret = (int)controller.SetMeasurementTime(measurementTime);
            return ret;
        }

        // データ長[byte]指定
        public static int SetDataLength(Zensatro.DS5000Control.DS5000Controller controller, int length, ref int allChLength, ref int allRevChLength)
        {
            // Both counts are passed by reference straight into the controller, so the values it
            // writes into them are what the caller's own variables hold after return.
            int ret = (int)controller.SetDataLength(length, ref allChLength, ref allRevChLength);
            return ret;
        }

        // 外部トリガ機能に使用するチャンネルの指定
        public static int SetExternalTrigCh(Zensatro.DS5000Control.DS5000Controller controller, int ch)
        {
            int ret = (int)controller.SetExternalTrigCh(ch);
            return ret;
        }

        // トリガ機能 有効/無効設定
        public static int SetTrigOnOff(Zensatro.DS5000Control.DS5000Controller controller, Zensatro.DS5000Control.OnOff onoff)
        {
            int ret = (int)controller.SetTrigOnOff(onoff);
            return ret;
        }

        // トリガ機能 緒源設定
        public static int SetTriggerSource(Zensatro.DS5000Control.DS5000Controller controller, Zensatro.DS5000Control.TriggerSourceKind triggerSource)
        {
            int ret = (int)controller.SetTriggerSource(triggerSource);
            return ret;
        }

        /// <summary>
        /// Turns managed arrays into raw memory. The controller returns its channel data as
        /// double[] and its rev data as float[], and these are copied into the caller's two
        /// buffers.
        /// </summary>
        public static int GetData(Zensatro.DS5000Control.DS5000Controller controller, IntPtr chAllData, IntPtr revAllData)
        {
            // The controller already returns an int here, so unlike the other wrappers no cast is
            // applied.
            int ret = controller.GetData(out double[] chDataArray, out float[] revDataArray);

            // The copy runs only for a positive result. On zero or a negative value neither buffer
            // is touched, so the caller has to check the return value before reading them.
            if (ret > 0)
            {
                // Marshal.Copy writes the whole array with no knowledge of the destination's size,
                // so each buffer must hold at least that many elements. For example, 1024 doubles
                // need 8192 bytes at chAllData.
                Marshal.Copy(chDataArray, 0, chAllData, chDataArray.Length);
                // Same rule for the second buffer, sized in floats. For example, 1024 floats need
                // 4096 bytes at revAllData.
                Marshal.Copy(revDataArray, 0, revAllData, revDataArray.Length);
            }

            // Passes on the controller's value unchanged, whether or not the copy ran.
            return ret;
        }

        // 計測中の経過時間取得（単位は秒）
        public static int GetCurrentTime(Zensatro.DS5000Control.DS5000Controller controller, ref double time)
        {
            // time is passed by reference, so the controller writes the elapsed value straight
            // into the caller's variable, and the returned int is the controller's result for the
            // call.
            int ret = (int)controller.GetCurrentTime(ref time);
            return ret;
        }

        // オーバーフロー情報取得
        public static int GetHoldOver(Zensatro.DS5000Control.DS5000Controller controller, int ch, ref int over)
        {
            // The channel index and the ref output pass straight through. GetDisconnection and
            // GetInstantRevData below follow the same pattern: one value comes back through ref,
            // and the int result comes back separately.
            int ret = (int)controller.GetHoldOver(ch, ref over);
            return ret;
        }

        // 外部入力に何らかの異常が発生しているかどうかを返します
        public static int GetDisconnection(Zensatro.DS5000Control.DS5000Controller controller, int ch, ref int disconnection)
        {
            int ret = (int)controller.GetDisconnection(ch, ref disconnection);
            return ret;
        }

        // ライブラリの DS5000Controller クラス内部で記録しているエラー番号を取得します
        public static int GetRecentError(Zensatro.DS5000Control.DS5000Controller controller)
        {
            int ret = (int)controller.GetRecentError();
            return ret;
        }

        /// <summary>
        /// Unlike the setters, these four getters return the controller's values directly with no
        /// cast, so their types match the controller's own return types.
        /// </summary>
        public static Zensatro.DS5000Control.HardwareSystemKind GetHardwareSystemKind(Zensatro.DS5000Control.DS5000Controller controller) =>
            controller.GetHardwareSystemKind();

        public static int GetExistInputChCount(Zensatro.DS5000Control.DS5000Controller controller) =>
            controller.GetExistInputChCount();

        public static int GetExistExternalChCount(Zensatro.DS5000Control.DS5000Controller controller) =>
            controller.GetExistExternalChCount();

        public static int GetExistOutputChannelCount(Zensatro.DS5000Control.DS5000Controller controller) =>
            controller.GetExistOutputChannelCount();

        // 指定した外部チャンネルの現在の回転数（分周後）を取得します
        public static int GetInstantRevData(Zensatro.DS5000Control.DS5000Controller controller, int extCh, ref double revData)
        {
            int ret = (int)controller.GetInstantRevData(extCh, ref revData);
            return ret;
        }

        // 計測状態を取得します
        public static int GetMeasState(Zensatro.DS5000Control.DS5000Controller controller, ref Zensatro.DS5000Control.MeasState state)
        {
            // state is an enum passed by reference, so the caller's starting value goes in and the
            // controller can overwrite it in place.
            int ret = (int)controller.GetMeasState(ref state);
            return ret;
        }
    }
}
