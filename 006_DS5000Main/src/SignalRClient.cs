/*
 * Connects the unit to the relay server's SignalR hub and answers remote-app requests. The
 * constructor registers handlers that call the IDS5000Command adapter and, for most requests, send
 * the answer back under a matching reply name. Each handler returns the Send task, and Send drops
 * messages while the connection is not Connected. StartAsync keeps retrying the connection until
 * it succeeds or StopAsync cancels it. The Update and ReceiveMsg methods push unrequested notices
 * to the remote app.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using DS5000LibraryForRemoteApp;
using DS5000LibraryForRemoteApp.Enum;
using Microsoft.AspNetCore.SignalR.Client;

namespace DS5000Main
{
    /// <summary>
    /// リモートアプリ用SignalRクライアント
    /// 中継サーバー(RelayServerSignalR)が中継するリモートアプリの要求(Send...)を内部指令で処理し、
    /// 中継サーバーのReceive...メソッドで応答する
    /// </summary>
    public class SignalRClient
    {
        /// <summary>
        /// All handlers are attached to this connection in the constructor, before StartAsync opens
        /// it.
        /// </summary>
        private HubConnection _connection;
        private IDS5000Command _command;
        /// <summary>
        /// Cancels the retry loop of the latest StartAsync; StartAsync replaces it on each call and
        /// StopAsync cancels it.
        /// </summary>
        private CancellationTokenSource _startCancel = new CancellationTokenSource();

        public SignalRClient(MainModel model)
        {
            // Every handler below goes through this adapter over the model, not through the model
            // itself.
            _command = new RemoteAppCommandAdapter(model);
            // The hub URL is the web host from IPHelper plus the hub path; Build only creates the
            // connection and does not connect.
            _connection = new HubConnectionBuilder()
                .WithUrl(IPHelper.GetUrlHostWebSignalR() + IPHelper.SignalRHubPath)
                .Build();

            // 記録実行系
            Reply(CommandName.SEND_GET_RECORD_STATUS, CommandName.RECEIVE_RECORD_STATUS, () => _command.GetStatus().ToString());
            Reply(CommandName.SEND_GET_RECORD_FILE_COUNT, CommandName.RECEIVE_RECORD_FILE_COUNT, () => (double)_command.GetRecordFileCount());
            // 要求に引数が無いため、現在の記録条件(項目種別0)の周波数を返す
            Reply(CommandName.SEND_GET_RECORD_FREQUENCY_RANGE, CommandName.RECEIVE_RECORD_FREQUENCY_RANGE, () => _command.GetRecordFrequencyRange(0, string.Empty));
            Reply(CommandName.SEND_GET_RECORD_TIME, CommandName.RECEIVE_RECORD_TIME, () => _command.GetElapsedTime());
            Reply(CommandName.SEND_GET_RECORD_FILE_NAME, CommandName.RECEIVE_RECORD_FILE_NAME, () => _command.GetFileName());
            // One-way request: the marker comment is passed on and no reply is sent.
            _connection.On<string>(CommandName.SEND_SET_MARKER, comment => _command.SetMarker(comment));
            Reply(CommandName.SEND_GET_MARKER_COUNT, CommandName.RECEIVE_GET_MARKER_COUNT, () => _command.GetMarkerCount());
            // Start and Record return an int code, and SendResult turns it into either the OK
            // reply or the error reply.
            _connection.On(CommandName.SEND_START_RECORDING, () => SendResult(_command.Start(), CommandName.RECEIVE_START_OK));
            _connection.On(CommandName.SEND_RECORDING, () => SendResult(_command.Record(), CommandName.RECEIVE_RECORDING_OK));
            // The stop reply is sent once Stop returns, whatever happened inside it.
            _connection.On(CommandName.SEND_STOP_RECORDING, () => { _command.Stop(); return Send(CommandName.RECEIVE_STOP_OK); });

            // 入力処理系 (モニタ / 外部チャネル設定)
            Reply(CommandName.SEND_GET_INPUT_CH_COUNT, CommandName.RECEIVE_GET_INPUT_CH_COUNT, () => _command.GetInputChCount());
            Reply(CommandName.SEND_GET_EXT_CH_COUNT, CommandName.RECEIVE_GET_EXT_CH_COUNT, () => _command.GetExtChCount());
            // Both counts go in one reply as two arguments, input count first.
            _connection.On(CommandName.SEND_GET_INPUT_EXT_CH_COUNT, () => Send(CommandName.RECEIVE_GET_INPUT_EXT_CH_COUNT, _command.GetInputChCount(), _command.GetExtChCount()));
            _connection.On(CommandName.SEND_GET_SETTING_INPUT_EXT_CH_COUNT, () => Send(CommandName.RECEIVE_GET_SETTING_INPUT_EXT_CH_COUNT, _command.GetInputChCount(), _command.GetExtChCount()));
            Reply(CommandName.SEND_GET_INPUT_CH_HOLD_LEVELS, CommandName.RECEIVE_GET_INPUT_CH_HOLD_LEVELS, () => _command.GetInputChHoldLevels());
            Reply(CommandName.SEND_GET_INPUT_CH_LEVELS, CommandName.RECEIVE_GET_INPUT_CH_LEVELS, () => _command.GetInputChLevels());
            // The SETTING requests here and below return the same data as their plain
            // counterparts, under their own reply names.
            Reply(CommandName.SEND_GET_SETTING_INPUT_CH_LEVELS, CommandName.RECEIVE_GET_SETTING_INPUT_CH_LEVELS, () => _command.GetInputChLevels());
            Reply(CommandName.SEND_GET_INPUT_CH_RANGE_VALUES, CommandName.RECEIVE_GET_INPUT_CH_RANGE_VALUES, () => _command.GetInputChRangeValues());
            Reply(CommandName.SEND_GET_SETTING_INPUT_CH_RANGE_VALUES, CommandName.RECEIVE_GET_SETTING_INPUT_CH_RANGE_VALUES, () => _command.GetInputChRangeValues());
            Reply(CommandName.SEND_GET_INPUT_CH_ENABLED, CommandName.RECEIVE_GET_INPUT_CH_ENABLED, () => _command.GetInputChEnabled());
            Reply(CommandName.SEND_GET_SETTING_INPUT_CH_ENABLED, CommandName.RECEIVE_GET_SETTING_INPUT_CH_ENABLED, () => _command.GetInputChEnabled());
            // 中継サーバーは回転数を文字列の配列で受け取る
            Reply(CommandName.SEND_GET_EXT_CH_REV_SPEED_VALUES, CommandName.RECEIVE_GET_EXT_CH_REV_SPEED_VALUES, () => _command.GetExtChRevSpeedValues().Select(x => x.ToString()).ToArray());
            Reply(CommandName.SEND_GET_SETTING_EXT_CH_REV_SPEED_VALUES, CommandName.RECEIVE_GET_SETTING_EXT_CH_REV_SPEED_VALUES, () => _command.GetExtChRevSpeedValues().Select(x => x.ToString()).ToArray());
            Reply(CommandName.SEND_GET_OVER_RANGE_CHS, CommandName.RECEIVE_GET_OVER_RANGE_CHS, () => _command.GetOverRangeChs());
            Reply(CommandName.SEND_GET_SETTING_OVER_RANGE_CHS, CommandName.RECEIVE_GET_SETTING_OVER_RANGE_CHS, () => _command.GetOverRangeChs());
            Reply(CommandName.SEND_GET_OVER_RANGE_All_CHS, CommandName.RECEIVE_GET_OVER_RANGE_All_CH, () => _command.GetOverRangeAllChs());
            Reply(CommandName.SEND_GET_SETTING_OVER_RANGE_All_CHS, CommandName.RECEIVE_GET_SETTING_OVER_RANGE_All_CH, () => _command.GetOverRangeAllChs());

            // 入力チャネル設定 (チャネル名と、電圧レンジ登録に使うチャネル番号)
            _connection.On(CommandName.SEND_GET_INPUT_CHANNEL, () =>
            {
                // Uses the same arguments, 0 and an empty name, as the frequency-range request
                // above.
                var channels = _command.GetInputChList(0, string.Empty);
                // Names and indices go as two parallel arrays; with three channels the indices are
                // [0, 1, 2], the inputChIndex values the register request takes.
                return Send(CommandName.RECEIVE_GET_INPUT_CHANNEL, channels.Select(x => x.Name).ToArray(), Enumerable.Range(0, channels.Count).ToArray());
            });
            Reply(CommandName.SEND_GET_VOLGATE_RANGE, CommandName.RECEIVE_GET_VOLGATE_RANGE, () => _command.GetVoltRanges());
            // One-way: both indices come from the remote app and no reply follows.
            _connection.On<int, int>(CommandName.SEND_REGISTER_VOLGATE_RANGE, (inputChIndex, voltRangeIndex) => _command.RegisterVoltRange(inputChIndex, voltRangeIndex));

            // 記録設定
            Reply(CommandName.SEND_GET_SAMPLING_TYPE, CommandName.RECEIVE_GET_SAMPLING_TYPE, () => _command.GetSamplingType());
            _connection.On<int, int>(CommandName.SEND_SET_SAMPLING, (typeIndex, freqRangeIndex) => _command.SetSampling(typeIndex, freqRangeIndex));
            Reply(CommandName.SEND_GET_SAMPLING_FREQUENCY_RANGES, CommandName.RECEIVE_GET_SAMPLING_FREQUENCY_RANGES, () => _command.GetSamplingFrequencyRanges());
            Reply(CommandName.SEND_GET_SAMPLING_FREQUENCY_RANGE, CommandName.RECEIVE_GET_SAMPLING_FREQUENCY_RANGE, () => _command.GetSamplingFrequencyRange());
            Reply(CommandName.SEND_GET_SAMPLING_AUDIO_SAMPLES, CommandName.RECEIVE_GET_SAMPLING_AUDIO_SAMPLES, () => _command.GetSamplingAudioSamples());
            Reply(CommandName.SEND_GET_SAMPLING_AUDIO_SAMPLE, CommandName.RECEIVE_GET_SAMPLING_AUDIO_SAMPLE, () => _command.GetSamplingAudioSample());
            // This overload reads the condition type and file name from the request and hands them
            // to the command.
            Reply(CommandName.SEND_GET_STOP_RECORDING_ONOFF, CommandName.RECEIVE_GET_STOP_RECORDING_ONOFF, (type, fileName) => _command.GetStopRecordingOnOff(type, fileName));
            _connection.On<bool>(CommandName.SEND_SET_STOP_RECORDING_ONOFF, onOff => _command.SetStopRecordingOnOff(onOff));
            Reply(CommandName.SEND_GET_RECORDING_TIME, CommandName.RECEIVE_GET_RECORDING_TIME, (type, fileName) => _command.GetRecordingTime(type, fileName));
            _connection.On<string>(CommandName.SEND_SET_RECORDING_TIME, time => _command.SetRecordingTime(time));

            // 記録ファイル
            Reply(CommandName.SEND_GET_RECORDABLE_TIME, CommandName.RECEIVE_GET_RECORDABLE_TIME, () => _command.GetRecordableTime());
            Reply(CommandName.SEND_GET_FILE_COUNT, CommandName.RECEIVE_GET_FILE_COUNT, () => _command.GetFileCount());
            Reply(CommandName.SEND_GET_RECORDING_DATA_LIST, CommandName.RECEIVE_GET_RECORDING_DATA_LIST, () => _command.GetRecordingDataList());

            // 記録条件ファイル
            Reply(CommandName.SEND_GET_CURRENT_CONDITION, CommandName.RECEIVE_GET_CURRENT_CONDITION, () => _command.GetCurrentCondition());
            Reply(CommandName.SEND_GET_CONDITION_DATA_LIST, CommandName.RECEIVE_GET_CONDITION_DATA_LIST, () => _command.GetConditionDataList());
            _connection.On<string>(CommandName.SEND_LOAD_SELECTED_CONDITION, fileName =>
            {
                // After the load, RECEIVE_ENABLE_CONTROL_LOAD_CONDITION is sent with no arguments.
                _command.LoadSelectedCondition(fileName);
                return Send(CommandName.RECEIVE_ENABLE_CONTROL_LOAD_CONDITION);
            });
            Reply(CommandName.SEND_GET_INPUT_CH_LIST, CommandName.RECEIVE_GET_INPUT_CH_LIST, (type, fileName) => _command.GetInputChList(type, fileName));
            Reply(CommandName.SEND_GET_CALIB_CH_LIST, CommandName.RECEIVE_GET_CALIB_CH_LIST, (type, fileName) => _command.GetCalibChList(type, fileName));
            Reply(CommandName.SEND_GET_REV_CH_LIST, CommandName.RECEIVE_GET_REV_CH_LIST, (type, fileName) => _command.GetRevChList(type, fileName));
            Reply(CommandName.SEND_GET_FILE_FREQ_RANGE, CommandName.RECEIVE_GET_FILE_FREQ_RANGE, (type, fileName) => _command.GetFrequencyRange(type, fileName));
            Reply(CommandName.SEND_GET_FILE_STOP_RECORDING_ONOFF, CommandName.RECEIVE_GET_FILE_STOP_RECORDING_ONOFF, (type, fileName) => _command.GetFileStopRecordingOnOff(type, fileName));
            Reply(CommandName.SEND_GET_FILE_RECORDING_TIME, CommandName.RECEIVE_GET_FILE_RECORDING_TIME, (type, fileName) => _command.GetFileRecordingTime(type, fileName));
        }

        /// <summary>
        /// 中継サーバーに接続する (サイトの起動を待ち、StopAsyncまで接続を試みる)
        /// </summary>
        public async Task StartAsync()
        {
            // A fresh source per call, so a token cancelled by an earlier StopAsync does not end
            // this loop at once.
            _startCancel = new CancellationTokenSource();
            var token = _startCancel.Token;
            // Loops only while Disconnected; once an attempt has moved the state on, to connecting
            // or connected, the method returns.
            while (_connection.State == HubConnectionState.Disconnected && !token.IsCancellationRequested)
            {
                try
                {
                    // A failed or cancelled attempt throws and is handled below.
                    await _connection.StartAsync(token);
                }
                catch (Exception)
                {
                    // Waits one second before the next attempt; after a cancel, the loop condition
                    // then ends the loop.
                    await Task.Delay(1000).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// 中継サーバーから切断する
        /// </summary>
        public async Task StopAsync()
        {
            // Cancelling first stops the retry loop from starting new attempts.
            _startCancel.Cancel();
            await _connection.StopAsync();
        }

        /// <summary>
        /// リモートアプリにモニタ表示の更新を要求する
        /// </summary>
        public void UpdateMonitorTab()
        {
            // The discard means callers do not wait for the send; while disconnected nothing is
            // sent.
            _ = Send(CommandName.RECEIVE_MSG_UPDATE_SETTING, ErrorDefine.UPDATE_SETTING);
        }

        /// <summary>
        /// リモートアプリに記録状態の変化を通知する
        /// </summary>
        public void UpdateStatusRecordFromDS5000(RecordStatusEnum status)
        {
            // The status goes as the text of its int value; a member with value 2 is sent as "2".
            _ = Send(CommandName.RECEIVE_UPDATE_STATUS_RECORD, ((int)status).ToString());
        }

        /// <summary>
        /// リモートアプリにダイアログ表示を要求する
        /// </summary>
        public void ReceiveMsgFromDS5000(string message)
        {
            _ = Send(CommandName.RECEIVE_MSG_SHOW_DIALOG, CommonDefine.MessageDialogTitle, message);
        }

        /// <summary>
        /// Registers a handler for a request without arguments; answer runs when the request
        /// arrives, so each reply carries current values.
        /// </summary>
        private void Reply(string request, string reply, Func<object> answer)
        {
            _connection.On(request, () => Send(reply, answer()));
        }

        private void Reply(string request, string reply, Func<int, string, object> answer)
        {
            // Same for requests carrying a condition type and a selected file name, which reach
            // answer in that order.
            _connection.On<int, string>(request, (conditionType, selectedFileName) => Send(reply, answer(conditionType, selectedFileName)));
        }

        /// <summary>
        /// 操作結果を返す (成功はOK応答、失敗はエラーコードとメッセージ)
        /// </summary>
        private Task SendResult(int result, string okReply)
        {
            // Any code other than Success gets the error reply.
            if (result == (int)ReturnCode.Success)
            {
                return Send(okReply);
            }
            // Error reply arguments: the code, the dialog title and the message looked up for that
            // code.
            return Send(CommandName.RECEIVE_ERROR_CODE, result, CommonDefine.MessageDialogTitle, ErrorDefine.GetErrorMessage((ReturnCode)result));
        }

        /// <summary>
        /// 中継サーバーのメソッドを呼ぶ (未接続の間は送らない)
        /// </summary>
        private Task Send(string method, params object[] args)
        {
            // While connecting, reconnecting or disconnected, the message is dropped and a
            // completed task is returned.
            if (_connection.State != HubConnectionState.Connected)
            {
                return Task.CompletedTask;
            }
            // SendCoreAsync invokes the hub method without waiting for a return value.
            return _connection.SendCoreAsync(method, args);
        }
    }
}
