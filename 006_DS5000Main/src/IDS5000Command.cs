using DS5000LibraryForRemoteApp.Data;
using System.Collections.Generic;

namespace DS5000Main
{
    /// <summary>
    /// 内部指令インターフェイス
    /// </summary>
    interface IDS5000Command
    {
        /// <summary>
        /// 装置状態を取得する
        /// </summary>
        /// <returns></returns>
        int GetStatus();

        /// <summary>
        /// 記録ファイル数を取得する
        /// </summary>
        /// <returns></returns>
        int GetRecordFileCount();

        /// <summary>
        /// Record時の周波数を取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>周波数</returns>
        string GetRecordFrequencyRange(int conditionType, string selectedFileName);

        /// <summary>
        /// 経過時間を取得する
        /// </summary>
        /// <returns></returns>
        string GetElapsedTime();

        /// <summary>
        /// ファイル名を取得する
        /// </summary>
        /// <returns></returns>
        string GetFileName();

        /// <summary>
        /// マーカー入力
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        bool SetMarker(string comment);

        /// <summary>
        /// マーカー入力回数を取得する
        /// </summary>
        /// <returns></returns>
        int GetMarkerCount();

        /// <summary>
        /// 計測を起動する
        /// </summary>
        /// <returns></returns>
        int Start();

        /// <summary>
        /// 計測を停止する
        /// </summary>
        void Stop();

        /// <summary>
        /// 記録を実行する
        /// </summary>
        /// <returns></returns>
        int Record();

        /// <summary>
        /// 記録可物理チャンネル数を取得する
        /// </summary>
        /// <returns>記録可物理チャンネル数</returns>
        int GetInputChCount();

        /// <summary>
        /// 選択中入力レベルインジケータチャネルのレベルを取得する
        /// </summary>
        /// <returns>レベル</returns>
        int[] GetInputChLevels();

        /// <summary>
        /// 入力チャンネルの測定レンジ値を取得する
        /// </summary>
        /// <returns>入力チャンネルの測定レンジ値</returns>
        string[] GetInputChRangeValues();

        /// <summary>
        /// 入力チャンネルの記録可否を取得する
        /// </summary>
        /// <returns>記録可否</returns>
        bool[] GetInputChEnabled();

        /// <summary>
        /// 記録可チャンネル数を取得する
        /// </summary>
        /// <returns>記録可チャンネル数</returns>
        int GetExtChCount();

        /// <summary>
        /// 外部チャンネル回転数インジケータのNo.と回転数を取得する
        /// </summary>
        /// <returns>回転数</returns>
        float[] GetExtChRevSpeedValues();

        /// <summary>
        /// Over Range状態を取得する
        /// </summary>
        /// <returns></returns>
        bool[] GetOverRangeChs();

        /// <summary>
        /// Over Range状態を取得する
        /// </summary>
        /// <returns></returns>
        bool GetOverRangeAllChs();

        /// <summary>
        /// 入力レベルホールドを取得する
        /// </summary>
        /// <returns>入力レベルホールド</returns>
        int[] GetInputChHoldLevels();

        /// <summary>
        /// 変更可能な電圧レンジの一覧を取得する
        /// </summary>
        /// <returns>変更可能な電圧レンジの一覧</returns>
        string[] GetVoltRanges();

        /// <summary>
        /// 電圧レンジを選択する
        /// </summary>
        /// <param name="voltRangeIndex">選択した電圧レンジ</param>
        void RegisterVoltRange(int inputChIndex,int voltRangeIndex);

        /// <summary>
        /// 現在のサンプリングタイプのインデックスを取得する
        /// </summary>
        /// <returns></returns>
        int GetSamplingType();

        /// <summary>
        /// サンプリング周波数レンジを選択する
        /// </summary>
        /// <param name="freqRangeIndex"></param>
        void SetSampling(int typeIndex, int freqRangeIndex);

        /// <summary>
        /// サンプリング周波数レンジの一覧を取得する
        /// </summary>
        /// <returns></returns>
        string[] GetSamplingFrequencyRanges();

        /// <summary>
        /// 現在のサンプリング周波数レンジを取得する
        /// </summary>
        /// <returns></returns>
        int GetSamplingFrequencyRange();

        /// <summary>
        /// サンプリングオーディオサンプルの一覧を取得する
        /// </summary>
        /// <returns></returns>
        string[] GetSamplingAudioSamples();

        /// <summary>
        /// 現在のサンプリングオーディオサンプルを取得する
        /// </summary>
        /// <returns></returns>
        int GetSamplingAudioSample();

        /// <summary>
        /// 自動停止 ON/OFFを取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>自動停止 ON/OFF</returns>
        bool GetStopRecordingOnOff(int conditionType, string selectedFileName);

        /// <summary>
        /// 自動停止 ON/OFFを設定する
        /// </summary>
        /// <param name="onOff">自動停止 ON/OFF</param>
        void SetStopRecordingOnOff(bool onOff);

        /// <summary>
        /// 自動停止時間を取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>自動停止時間(hh:mm:ss:tt)</returns>
        string GetRecordingTime(int conditionType, string selectedFileName);

        /// <summary>
        /// 自動停止時間を設定する
        /// </summary>
        /// <param name="time">自動停止時間(hh:mm:ss:tt)</param>
        void SetRecordingTime(string time);

        /// <summary>
        /// 記録可能時間を取得する
        /// </summary>
        /// <returns>記録可能時間(hh:mm:ss:tt)</returns>
        string GetRecordableTime();

        /// <summary>
        /// ファイル数を取得する
        /// </summary>
        /// <returns></returns>
        int GetFileCount();

        /// <summary>
        /// 録音データリスト取得する
        /// </summary>
        /// <returns>録音データリスト</returns>
        List<RecordingData> GetRecordingDataList();

        /// <summary>
        /// 条件ファイル名を取得する
        /// </summary>
        /// <returns>条件ファイル名</returns>
        string GetCurrentCondition();

        /// <summary>
        /// 条件データリストを取得する
        /// </summary>
        /// <returns>条件データリスト</returns>
        List<ConditionData> GetConditionDataList();

        /// <summary>
        /// 選択したファイルを画面に読み込む
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        void LoadSelectedCondition(string fileName);

        /// <summary>
        /// 入力チャンネル強制の測定条件リストを取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>入力チャンネル強制の測定条件リスト</returns>
        List<InputChannel> GetInputChList(int conditionType, string selectedFileName);

        /// <summary>
        /// 校正の測定条件リストを取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>校正の測定条件リスト</returns>
        List<CalibChannel> GetCalibChList(int conditionType, string selectedFileName);

        /// <summary>
        /// 回転数入力の測定条件リストを取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>回転数入力の測定条件リスト</returns>
        List<RevChannel> GetRevChList(int conditionType, string selectedFileName);

        /// <summary>
        /// サンプリング周波数を取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>サンプリング周波数</returns>
        string GetFrequencyRange(int conditionType, string selectedFileName);

        /// <summary>
        /// 自動停止ON/OFFを取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>自動停止ON/OFF</returns>
        bool GetFileStopRecordingOnOff(int conditionType, string selectedFileName);

        /// <summary>
        /// 自動停止時間を取得する
        /// </summary>
        /// <param name="conditionType">項目種別</param>
        /// <param name="selectedFileName">選択したファイル名</param>
        /// <returns>自動停止時間</returns>
        string GetFileRecordingTime(int conditionType, string selectedFileName);
    }
}
