/*
 * Relays messages between the clients connected to one SignalR hub. Each public method is a hub
 * method that a client invokes by name, and each one does the same thing: it calls
 * Clients.All.SendAsync with one CommandName constant followed by the method's own parameters, in
 * declared order. The hub holds no fields and keeps no state between calls, so nothing links a
 * request to its answer. Request methods, such as GetRecordableTime, broadcast a SEND_ command.
 * Reply methods, such as ReceiveGetRecordableTime, broadcast a RECEIVE_ command with the data.
 * Every connected client, the caller included, receives both.
 */
using DS5000LibraryForRemoteApp;
using DS5000LibraryForRemoteApp.Data;
using Microsoft.AspNetCore.SignalR;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RelayServerSignalR
{
    /// <summary>
    /// RelayServerクラス
    /// SignalRの中継クラス
    /// </summary>
    public class RelayServerHub : Hub
    {
        /// <summary>
        /// ダイアログ表示メッセージ受信処理
        /// </summary>
        public async Task ReceiveMsgShowDialog(string title,string msg)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_MSG_SHOW_DIALOG
                , title
                , msg
            );
        }

        /// <summary>
        /// 設定反映要求受信処理
        /// </summary>
        public async Task ReceiveMsgUpdateSetting(string mess)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_MSG_UPDATE_SETTING
                , mess
            );
        }

        /// <summary>
        /// エラーコード受信処理
        /// </summary>
        public async Task ReceiveErrorCode(int errcode
                                         , string title
                                         , string errInfo)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_ERROR_CODE
                , errcode
                , title
                , errInfo
            );
        }

        /// <summary>
        /// 測定開始受信処理
        /// </summary>
        public async Task ReceiveStartOK()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_START_OK
            );
        }

        /// <summary>
        /// 測定停止受信処理
        /// </summary>
        public async Task ReceiveStopOK()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_STOP_OK
            );
        }

        /// <summary>
        /// 待機受信処理
        /// </summary>
        public async Task ReceiveRecordingOK()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_RECORDING_OK
            );
        }

        /// <summary>
        /// 設定情報更新結果受信処理
        /// </summary>
        public async Task ReceiveUpdateStatusRecord(string status)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_UPDATE_STATUS_RECORD
                , status
            );
        }
        /// <summary>
        /// 記録可能時間取得要求送信処理
        /// </summary>
        public async Task GetRecordableTime()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORDABLE_TIME
            );
        }
        /// <summary>
        /// 記録ファイル数取得要求送信処理
        /// </summary>
        public async Task GetFileCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_FILE_COUNT
            );
        }
        /// <summary>
        /// 記録データリスト情報取得要求送信処理
        /// </summary>
        public async Task GetRecordingDataList()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORDING_DATA_LIST
            );
        }
        /// <summary>
        /// 現在の測定条件要求送信処理
        /// </summary>
        public async Task GetCurrentCondition()
        {
            // Broadcasts the request for the current measurement condition with no arguments, so
            // every client gets a bare SEND_GET_CURRENT_CONDITION message. The hub does not note
            // which connection asked. When some client later invokes ReceiveGetCurrentCondition,
            // that answer goes to all clients as well, not just to the one that called this
            // method. A client that needs the reply must therefore listen for the
            // RECEIVE_GET_CURRENT_CONDITION name itself. If several clients ask at about the same
            // time, each gets every reply and can't tell which request it answers, because no
            // identifier travels with either message.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_CURRENT_CONDITION
            );
        }
        /// <summary>
        /// 測定条件データリスト要求送信処理
        /// </summary>
        public async Task GetConditionDataList()
        {
            // Sends only the command constant, with no payload. The list itself arrives later
            // through ReceiveGetConditionDataList, which forwards a List<ConditionData> unchanged.
            // The hub never reads or checks that list, so an empty list, or a null one, is
            // broadcast just as a full list would be. Because the method is awaited, the caller's
            // invocation completes only when the broadcast task completes. If the send faults, the
            // caller sees its invocation fail, while other clients may or may not have received
            // the message.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_CONDITION_DATA_LIST
            );
        }
        /// <summary>
        /// 測定条件読み込み要求送信処理
        /// </summary>
        public async Task LoadSelectedCondition(string fileName)
        {
            // Forwards the file name exactly as the caller supplied it. No check is made here for
            // null, empty or nonexistent names, so any such value reaches every client inside the
            // SEND_LOAD_SELECTED_CONDITION message. The hub takes no lock and keeps no flag while
            // a load is in progress. Any blocking of repeated load requests has to be done by the
            // clients. The hub's only part in this is relaying the separate
            // RECEIVE_ENABLE_CONTROL_LOAD_CONDITION broadcast when some client invokes
            // ReceiveEnableControlLoadCondition. Two callers invoking this method at once simply
            // produce two broadcasts.
            await this.Clients.All.SendAsync(
                CommandName.SEND_LOAD_SELECTED_CONDITION
                , fileName
            );
        }
        /// <summary>
        /// 入力CH名リスト要求送信処理
        /// </summary>
        public async Task GetInputChList(int conditionType
                                       , string selectedFileName)
        {
            // Sends conditionType first and selectedFileName second. Client handlers registered
            // for SEND_GET_INPUT_CH_LIST must therefore take an int and then a string, in that
            // order. SignalR passes the arguments by position, not by name. The int is not
            // range-checked, so any integer the caller sends, including a negative one, is
            // relayed. A caller whose first argument can't be bound to an int fails before this
            // method runs, and nothing is broadcast. The matching list comes back through
            // ReceiveGetInputChList as a List<InputChannel>.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CH_LIST
                , conditionType
                , selectedFileName
            );
        }
        /// <summary>
        /// 入力較正チャネル名リスト要求送信処理
        /// </summary>
        public async Task GetCalibChList(int conditionType
                                       , string selectedFileName)
        {
            // Uses the same two-argument shape as GetInputChList, an int followed by a string, but
            // sends SEND_GET_CALIB_CH_LIST instead. Clients can only tell the two requests apart
            // by the command name, since the arguments look alike. The answer is relayed by
            // ReceiveGetCalibChList, which takes only the list of CalibChannel and does not echo
            // conditionType or the file name. A client that sent several of these requests cannot
            // match a reply to its request from the payload alone.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_CALIB_CH_LIST
                , conditionType
                , selectedFileName
            );
        }
        /// <summary>
        /// 外部チャネル名リスト要求送信処理
        /// </summary>
        public async Task GetRevChList(int conditionType
                                     , string selectedFileName)
        {
            // Relays the request for the REV_CH list with conditionType and selectedFileName,
            // passed through unchanged and in order. This hub method is named GetRevChList, but
            // the overview notes in its Japanese summary name the channels external. The command
            // actually sent is whichever CommandName.SEND_GET_REV_CH_LIST holds. The reply path is
            // ReceiveGetRevChList, which broadcasts a List<RevChannel> to all connections. A null
            // selectedFileName is not rejected here and reaches clients as a null argument.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_REV_CH_LIST
                , conditionType
                , selectedFileName
            );
        }
        /// <summary>
        /// サンプリング周波数帯域取得要求送信処理
        /// </summary>
        public async Task GetFileFrequencyRange(int conditionType
                                                , string selectedFileName)
        {
            // Differs from GetSamplingFrequencyRange and GetSamplingFrequencyRanges further down.
            // This method carries a condition type and a file name, while those two carry no
            // arguments, and each of the three sends its own CommandName constant. The answer to
            // this request is relayed by ReceiveGetFileFrequencyRange as a single string, not by
            // ReceiveGetSamplingFrequencyRange, which sends an int index. Mixing up the hub method
            // names on the client side would route the request to handlers expecting a different
            // command and different argument types.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_FILE_FREQ_RANGE
                , conditionType
                , selectedFileName
            );
        }

        /// <summary>
        /// 記録停止設定ON/OFF取得要求送信処理
        /// </summary>
        public async Task GetFileStopRecordingOnOff(int conditionType
                                                      , string selectedFileName)
        {
            // Has the same parameters as GetStopRecordingOnOff, an int then a string, but
            // broadcasts SEND_GET_FILE_STOP_RECORDING_ONOFF rather than
            // SEND_GET_STOP_RECORDING_ONOFF. Its reply comes back through
            // ReceiveGetFileStopRecordingOnOff, which carries a single bool. Since the payloads of
            // the two request pairs match in type, swapping the hub method a client calls would
            // not cause a binding error. The request would just reach a different client handler,
            // so the command name is the only thing that keeps the two flows separate.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_FILE_STOP_RECORDING_ONOFF
                , conditionType
                , selectedFileName
            );
        }

        /// <summary>
        /// 記録時間取得要求送信処理
        /// </summary>
        public async Task GetFileRecordingTime(int conditionType
                                                 , string selectedFileName)
        {
            // Relays the recording-time request for a given condition type and file. Its
            // companion, GetRecordingTime, takes the same arguments but sends a different command.
            // The reply method ReceiveGetFileRecordingTime forwards the time as a string, and the
            // hub never parses it, so whatever format the answering client uses is what every
            // other client receives. An empty string or null is relayed without change, and the
            // hub adds no default value.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_FILE_RECORDING_TIME
                , conditionType
                , selectedFileName
            );
        }

        /// <summary>
        /// 記録可能時間取得受信処理
        /// </summary>
        public async Task ReceiveGetRecordableTime(string time)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_RECORDABLE_TIME
                , time
            );
        }
        /// <summary>
        /// 記録ファイル数取得受信処理
        /// </summary>
        public async Task ReceiveGetFileCount(int fileCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_FILE_COUNT
                , fileCount
            );
        }
        /// <summary>
        /// 記録データリスト情報取得要求情報受信処理
        /// </summary>
        public async Task ReceiveGetRecordingDataList(List<RecordingData> datas)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_RECORDING_DATA_LIST
                , datas
            );
        }
        /// <summary>
        /// 現在の測定条件の受信処理
        /// </summary>
        public async Task ReceiveGetCurrentCondition(string conditonName)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_CURRENT_CONDITION
                , conditonName
            );
        }

        /// <summary>
        /// 測定条件データリストの受信処理
        /// </summary>
        public async Task ReceiveGetConditionDataList(List<ConditionData> datas)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_CONDITION_DATA_LIST
                , datas
            );
        }

        /// <summary>
        /// 入力CH名リストの受信処理
        /// </summary>
        public async Task ReceiveGetInputChList(List<InputChannel> datas)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CH_LIST
                , datas
            );
        }

        /// <summary>
        /// 入力較正CH名リストの受信処理（アナログ）
        /// </summary>
        public async Task ReceiveGetCalibChList(List<CalibChannel> datas)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_CALIB_CH_LIST
                , datas
            );
        }

        /// <summary>
        /// 外部CH名リストの受信処理
        /// </summary>
        public async Task ReceiveGetRevChList(List<RevChannel> datas)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_REV_CH_LIST
                , datas
            );
        }

        /// <summary>
        /// サンプリング周波数帯域取得受信処理
        /// </summary>
        public async Task ReceiveGetFileFrequencyRange(string freqencyRange)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_FILE_FREQ_RANGE
                , freqencyRange
            );
        }

        /// <summary>
        /// 記録停止設定ON/OFF取得受信処理
        /// </summary>
        public async Task ReceiveGetFileStopRecordingOnOff(bool onOff)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_FILE_STOP_RECORDING_ONOFF
                , onOff
            );
        }
        /// <summary>
        /// 記録時間取得受信処理
        /// </summary>
        public async Task ReceiveGetFileRecordingTime(string time)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_FILE_RECORDING_TIME
                , time
            );
        }

        /// <summary>
        /// 測定条件読み込み操作ロック解除受信処理
        /// </summary>
        public async Task ReceiveEnableControlLoadCondition()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_ENABLE_CONTROL_LOAD_CONDITION
            );
        }
        /// <summary>
        /// レコード状態取得要求送信処理
        /// </summary>
        public async Task GetRecordStatus()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORD_STATUS
            );
        }
        /// <summary>
        /// 記録ファイル数取得要求送信処理
        /// </summary>
        public async Task GetRecordFileCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORD_FILE_COUNT
            );
        }
        /// <summary>
        /// 周波数帯域取得要求送信処理
        /// </summary>
        public async Task GetRecordFrequencyRange()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORD_FREQUENCY_RANGE
            );
        }
        /// <summary>
        /// 記録時間取得要求送信処理
        /// </summary>
        public async Task GetRecordTime()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORD_TIME
            );
        }
        /// <summary>
        /// 記録ファイル名取得要求送信処理
        /// </summary>
        public async Task GetRecordFileName()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORD_FILE_NAME
            );
        }
        /// <summary>
        /// マーカー登録要求送信処理
        /// </summary>
        public async Task SetMarker(string message)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_SET_MARKER
                , message
            );
        }
        /// <summary>
        /// 記録マーカー数取得要求送信処理
        /// </summary>
        public async Task GetMarkerCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_MARKER_COUNT
            );
        }
        /// <summary>
        /// 記録開始要求送信処理
        /// </summary>
        public async Task StartRecording()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_START_RECORDING
            );
        }
        /// <summary>
        /// 記録中要求送信処理
        /// </summary>
        public async Task Recording()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_RECORDING
            );
        }

        /// <summary>
        /// 記録停止要求送信処理
        /// </summary>
        public async Task StopRecording()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_STOP_RECORDING
            );
        }
        /// <summary>
        /// 入力チャネル数取得要求送信処理
        /// </summary>
        public async Task GetInputChCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CH_COUNT
            );
        }
        /// <summary>
        /// 入力チャネルレベル取得要求送信処理
        /// </summary>
        public async Task GetInputChLevels()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CH_LEVELS
            );
        }
        /// <summary>
        /// 入力チャネルレンジ値取得要求送信処理
        /// </summary>
        public async Task GetInputChRangeValues()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CH_RANGE_VALUES
            );
        }
        /// <summary>
        /// 入力チャネル有効設定取得要求送信処理
        /// </summary>
        public async Task GetInputChEnabled()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CH_ENABLED
            );
        }
        /// <summary>
        /// 外部入力チャネル数取得要求送信処理
        /// </summary>
        public async Task GetExtChCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_EXT_CH_COUNT
            );
        }
        /// <summary>
        /// 外部入力回転数取得要求送信処理
        /// </summary>
        public async Task GetExtChRevSpeedValues()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_EXT_CH_REV_SPEED_VALUES
            );
        }
        /// <summary>
        /// オーバーレンジチャンネル状態取得要求送信処理
        /// </summary>
        public async Task GetOverRangeChs()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_OVER_RANGE_CHS
            );
        }
        /// <summary>
        /// オーバーレンジ状態取得要求送信処理
        /// </summary>
        public async Task GetOverRangeAllChs()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_OVER_RANGE_All_CHS
            );
        }
        /// <summary>
        /// 入力外部チャネル数取得要求送信処理
        /// </summary>
        public async Task GetInputExtChCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_EXT_CH_COUNT
            );
        }
        /// <summary>
        /// 入力チャネルホールドレベル取得要求送信処理
        /// </summary>
        public async Task GetInputChHoldLevels()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CH_HOLD_LEVELS
            );
        }
        /// <summary>
        /// レコード状態取得要求受信処理
        /// </summary>
        public async Task ReceiveRecordStatus(string recordStatus)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_RECORD_STATUS
                , recordStatus
            );
        }
        /// <summary>
        /// 記録ファイル数取得要求受信処理
        /// </summary>
        public async Task ReceiveRecordFileCount(double recordFileCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_RECORD_FILE_COUNT
                , recordFileCount
            );
        }
        /// <summary>
        /// 周波数帯域取得要求受信処理
        /// </summary>
        public async Task ReceiveRecordFrequencyRange(string recordFrequencyRange)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_RECORD_FREQUENCY_RANGE
                , recordFrequencyRange
            );
        }
        /// <summary>
        /// 記録時間取得要求受信処理
        /// </summary>
        public async Task ReceiveRecordTime(string recordTime)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_RECORD_TIME
                , recordTime
            );
        }
        /// <summary>
        /// 記録ファイル名取得要求受信処理
        /// </summary>
        public async Task ReceiveRecordFileName(string recordFileName)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_RECORD_FILE_NAME
                , recordFileName
            );
        }
        /// <summary>
        /// 記録マーカー数取得要求受信処理
        /// </summary>
        public async Task ReceiveGetMarkerCount(int markerCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_MARKER_COUNT
                , markerCount
            );
        }
        /// <summary>
        /// 入力チャネル数取得受信処理
        /// </summary>
        public async Task ReceiveGetInputChCount(int inputChCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CH_COUNT
                , inputChCount
            );
        }
        /// <summary>
        /// 入力チャネルレベル取得受信処理
        /// </summary>
        public async Task ReceiveGetInputChLevels(int[] inputChLevels)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CH_LEVELS
                , inputChLevels
            );
        }
        /// <summary>
        /// 入力チャネルレンジ値取得受信処理
        /// </summary>
        public async Task ReceiveGetInputChRangeValues(string[] inputChRangeValues)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CH_RANGE_VALUES
                , inputChRangeValues
            );
        }
        /// <summary>
        /// 入力チャネル有効設定取得受信処理
        /// </summary>
        public async Task ReceiveGetInputChEnabled(bool[] inputChEnabled)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CH_ENABLED
                , inputChEnabled
            );
        }
        /// <summary>
        /// 外部入力チャネル数取得受信処理
        /// </summary>
        public async Task ReceiveGetExtChCount(int extChCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_EXT_CH_COUNT
                , extChCount
            );
        }
        /// <summary>
        /// 入力外部チャネル数取得受信処理
        /// </summary>
        public async Task ReceiveGetInputExtChCount(int inputChCount
                                                  , int extChCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_EXT_CH_COUNT
                , inputChCount
                , extChCount
            );
        }
        /// <summary>
        /// 外部入力回転数取得受信処理
        /// </summary>
        public async Task ReceiveGetExtChRevSpeedValues(string[] extChRevSpeedValues)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_EXT_CH_REV_SPEED_VALUES
                , extChRevSpeedValues
            );
        }
        /// <summary>
        /// オーバーレンジチャンネル状態取得受信処理
        /// </summary>
        public async Task ReceiveGetOverRangeChs(bool[] overRangeChs)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_OVER_RANGE_CHS
                , overRangeChs
            );
        }
        /// <summary>
        /// オーバーレンジ状態取得受信処理
        /// </summary>
        public async Task ReceiveGetOverRangeAllChs(bool overRangeAllChs)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_OVER_RANGE_All_CH
                , overRangeAllChs
            );
        }

        /// <summary>
        /// 入力チャネルホールドレベル取得受信処理
        /// </summary>
        public async Task ReceiveGetInputChHoldLevels(int[] inputChHoldLevels)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CH_HOLD_LEVELS
                , inputChHoldLevels
            );
        }

        /// <summary>
        /// 入力チャネル要求送信処理
        /// </summary>
        public async Task GetInputChannel()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_INPUT_CHANNEL
            );
        }

        /// <summary>
        /// 電圧レンジ取得要求送信処理
        /// </summary>
        public async Task GetVolgateRange()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_VOLGATE_RANGE
            );
        }

        /// <summary>
        /// 入力チャネル要求受信処理
        /// </summary>
        public async Task ReceiveGetInputChannel(string[] inputChannel, int[] inputChannelIds)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_INPUT_CHANNEL
                , inputChannel
                , inputChannelIds
            );
        }

        /// <summary>
        /// ボルトレンジ取得受信処理
        /// </summary>
        public async Task ReceiveGetVoltRange(string[] voltRanges)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_VOLGATE_RANGE
                , voltRanges
            );
        }

        /// <summary>
        /// ボルトレンジ登録要求送信処理
        /// </summary>
        public async Task RegisterVoltRange(int inputChIndex,int voltRangeIndex)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_REGISTER_VOLGATE_RANGE
                ,inputChIndex
                ,voltRangeIndex
            );
        }

        /// <summary>
        /// サンプリング形式取得要求送信処理
        /// </summary>
        public async Task GetSamplingType()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SAMPLING_TYPE
            );
        }

        /// <summary>
        /// サンプリング設定要求送信処理
        /// </summary>
        public async Task SetSampling(int typeIndex, int freqRangeIndex)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_SET_SAMPLING
                , typeIndex
                , freqRangeIndex
            );
        }
        /// <summary>
        /// サンプリング形式取得受信処理
        /// </summary>
        public async Task ReceiveGetSamplingType(int samplingType)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SAMPLING_TYPE
                , samplingType
            );
        }

        /// <summary>
        /// サンプリング周波数帯域取得要求送信処理
        /// </summary>
        public async Task GetSamplingFrequencyRanges()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SAMPLING_FREQUENCY_RANGES
            );
        }

        /// <summary>
        /// サンプリング周波数帯域取得要求送信処理
        /// </summary>
        public async Task GetSamplingFrequencyRange()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SAMPLING_FREQUENCY_RANGE
            );
        }

        /// <summary>
        /// サンプリングデータ数取得要求送信処理
        /// </summary>
        public async Task GetSamplingAudioSamples()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SAMPLING_AUDIO_SAMPLES
            );
        }

        /// <summary>
        /// サンプリングデータ数取得要求送信処理
        /// </summary>
        public async Task GetSamplingAudioSample()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SAMPLING_AUDIO_SAMPLE
            );
        }
        /// <summary>
        /// 記録停止設定ON/OFF取得要求送信処理
        /// </summary>
        public async Task GetStopRecordingOnOff(int conditionType
                                                   , string selectedFileName)
        {
            // Forwards conditionType and selectedFileName under SEND_GET_STOP_RECORDING_ONOFF.
            // This is the non-File counterpart of GetFileStopRecordingOnOff. The answer comes back
            // through ReceiveGetStopRecordingOnOff, a bool broadcast to every connection. The
            // value written by SetStopRecordingOnOff, which follows, travels as a separate SEND_
            // command. The hub keeps no copy of it, so a later get request is answered only by
            // whichever client replies, never from data stored in the hub.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_STOP_RECORDING_ONOFF
                , conditionType
                , selectedFileName
            );
        }
        /// <summary>
        /// 記録停止設定ON/OFF設定要求送信処理
        /// </summary>
        public async Task SetStopRecordingOnOff(bool onOff)
        {
            // Relays the new on/off value as a bool. A client using the JSON protocol must send
            // true or false. A string or a number that can't bind to bool makes the invocation
            // fail before this body runs, and no broadcast takes place. The hub does not confirm
            // that the setting was applied, and no reply is sent from here. Clients that need
            // confirmation have to query it again through GetStopRecordingOnOff.
            await this.Clients.All.SendAsync(
                CommandName.SEND_SET_STOP_RECORDING_ONOFF
                , onOff
            );
        }
        /// <summary>
        /// 記録時間取得要求送信処理
        /// </summary>
        public async Task GetRecordingTime(int conditionType
                                              , string selectedFileName)
        {
            // Sends the two lookup arguments under SEND_GET_RECORDING_TIME, keeping their order.
            // The reply method ReceiveGetRecordingTime forwards a single string named
            // recordingTime, with no condition type or file name. Any client listening will
            // therefore get the value without knowing which file it belongs to, unless it tracks
            // its own outstanding request. Calls from separate connections can run at the same
            // time, and this method imposes no ordering among them.
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_RECORDING_TIME
                , conditionType
                , selectedFileName
            );
        }
        /// <summary>
        /// 記録時間記録設定要求送信処理
        /// </summary>
        public async Task SetRecordingTime(string time)
        {
            // Broadcasts the time to set as a raw string. It is neither parsed nor validated here,
            // so a malformed value, an empty one or null reaches every client, and only the
            // clients can reject it. This pairs with GetRecordingTime and ReceiveGetRecordingTime.
            // The hub stores nothing, so the value only persists if some connected client keeps
            // it. Because the broadcast goes to all connections, the calling client also gets its
            // own SEND_SET_RECORDING_TIME message, and its handler needs to allow for that echo.
            await this.Clients.All.SendAsync(
                CommandName.SEND_SET_RECORDING_TIME
                , time
            );
        }

        /// <summary>
        /// 入力外部チャネル数取得要求送信処理
        /// </summary>
        public async Task GetSettingInputExtChCount()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_INPUT_EXT_CH_COUNT
            );
        }
        /// <summary>
        /// 入力チャネルレベル取得要求送信処理
        /// </summary>
        public async Task GetSettingInputChLevels()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_INPUT_CH_LEVELS
            );
        }
        /// <summary>
        /// 入力チャネルレンジ値取得要求送信処理
        /// </summary>
        public async Task GetSettingInputChRangeValues()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_INPUT_CH_RANGE_VALUES
            );
        }
        /// <summary>
        /// 入力チャネル有効設定取得要求送信処理
        /// </summary>
        public async Task GetSettingInputChEnabled()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_INPUT_CH_ENABLED
            );
        }
        /// <summary>
        /// 外部入力回転数取得要求送信処理
        /// </summary>
        public async Task GetSettingExtChRevSpeedValues()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_EXT_CH_REV_SPEED_VALUES
            );
        }
        /// <summary>
        /// オーバーレンジチャンネル状態取得要求送信処理
        /// </summary>
        public async Task GetSettingOverRangeChs()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_OVER_RANGE_CHS
            );
        }
        /// <summary>
        /// オーバーレンジ状態取得要求送信処理
        /// </summary>
        public async Task GetSettingOverRangeAllChs()
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.SEND_GET_SETTING_OVER_RANGE_All_CHS
            );
        }
        /// <summary>
        /// サンプリングデータ数取得要求受信処理
        /// </summary>
        public async Task ReceiveGetSamplingAudioSamples(string[] samplingAudioSamples)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SAMPLING_AUDIO_SAMPLES
                , samplingAudioSamples
            );
        }

        /// <summary>
        /// サンプリングデータ数取得要求受信処理
        /// </summary>
        public async Task ReceiveGetSamplingAudioSample(int index)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SAMPLING_AUDIO_SAMPLE
                , index
            );
        }

        /// <summary>
        /// サンプリング周波数帯域取得要求受信処理
        /// </summary>
        public async Task ReceiveGetSamplingFrequencyRanges(string[] samplingFreqRange)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SAMPLING_FREQUENCY_RANGES
                , samplingFreqRange
            );
        }
        /// <summary>
        /// サンプリング周波数帯域取得要求受信処理
        /// </summary>
        public async Task ReceiveGetSamplingFrequencyRange(int index)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SAMPLING_FREQUENCY_RANGE
                , index
            );
        }
        /// <summary>
        /// 記録停止設定ON/OFF取得要求受信処理
        /// </summary>
        public async Task ReceiveGetStopRecordingOnOff(bool onOff)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_STOP_RECORDING_ONOFF
                , onOff
            );
        }
        /// <summary>
        /// 記録時間取得要求受信処理
        /// </summary>
        public async Task ReceiveGetRecordingTime(string recordingTime)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_RECORDING_TIME
                , recordingTime
            );
        }
        /// <summary>
        /// 入力外部チャネル数取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingInputExtChCount(int inputChCount
                                                         , int extChCount)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_INPUT_EXT_CH_COUNT
                , inputChCount
                , extChCount
            );
        }
        /// <summary>
        /// 入力チャネルレベル取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingInputChLevels(int[] inputChLevels)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_INPUT_CH_LEVELS
                , inputChLevels
            );
        }
        /// <summary>
        /// 入力チャネルレンジ値取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingInputChRangeValues(string[] inputChRangeValues)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_INPUT_CH_RANGE_VALUES
                , inputChRangeValues
            );
        }
        /// <summary>
        /// 入力チャネル有効設定取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingInputChEnabled(bool[] inputChEnabled)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_INPUT_CH_ENABLED
                , inputChEnabled
            );
        }
        /// <summary>
        /// 外部入力回転数取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingExtChRevSpeedValues(string[] extChRevSpeedValues)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_EXT_CH_REV_SPEED_VALUES
                , extChRevSpeedValues
            );
        }
        /// <summary>
        /// オーバーレンジチャンネル状態取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingOverRangeChs(bool[] overRangeChs)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_OVER_RANGE_CHS
                , overRangeChs
            );
        }
        /// <summary>
        /// オーバーレンジ状態取得受信処理
        /// </summary>
        public async Task ReceiveGetSettingOverRangeAllChs(bool overRangeAllChs)
        {
            // 全クライアントにメッセージを送る
            await this.Clients.All.SendAsync(
                CommandName.RECEIVE_GET_SETTING_OVER_RANGE_All_CH
                , overRangeAllChs
            );
        }
    }
}
