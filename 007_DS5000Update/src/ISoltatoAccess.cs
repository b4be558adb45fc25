using System;
using USBTools;

namespace DS5000Update
{
    /// <summary>
    /// DS5000Updateが使用する計測器制御ドライバモジュールの機能を構成するインターフェースです
    /// </summary>
    internal interface ISoltatoAccess : IDisposable
    {

        /// <summary>
        /// 対象機器との通信路を開きます。
        /// </summary>
        /// <param name="deviceName">対象機器のデバイス名</param>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult Open(string deviceName);

        /// <summary>
        /// 計測器制御ドライバとの接続を解除します。
        /// </summary>
        void Close();

        /// <summary>
        /// フロントエンドの初期化を行います。
        /// </summary>
        /// <param name="option">初期化オプション</param>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult InitializeFrontend(int option);

        /// <summary>
        /// フロントエンドの終了処理を行います。
        /// </summary>
        /// <param name="option">終了処理オプション</param>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult FinalizeFrontend(int option); 

        /// <summary>
        /// フレーム情報を取得します。
        /// </summary>
        /// <param name="frameInformation">フレーム情報</param>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult GetFrameInformation(out HardwareInfo frameInformation);

        /// <summary>
        /// DSPのみアップデートを開始する
        /// </summary>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult DspUpdate();

        /// <summary>
        ///  DSP・アプリケーションのアップデートを開始する
        /// </summary>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult ApplicationUpdate();

        /// <summary>
        /// DSP・アプリケーションのアップデートを開始する
        /// </summary>
        /// <param name="updateInfo">更新情報</param>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult AllUpdate(UpdateInformation updateInfo);

        /// <summary>
        /// アップデート結果を取得する。
        /// </summary>
        /// <param name="updateInfo">アップデート情報</param>
        /// <returns>制御結果</returns>
        DS5000UpdateConstants.MeasurementControlResult GetUpdateResult(UpdateInformation updateInfo);

    }
}
