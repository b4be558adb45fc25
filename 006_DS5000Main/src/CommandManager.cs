/*
 * Routes each device command through one shared object. Commands named with one of four Brarolix
 * interface names are decoded, and many codes are answered here against the shared MainModel and
 * controller. Other codes, and all other command names, go on to a CommandProcessor. The two
 * string overloads wrap their text in a NetworkCommand, run it through the detailed overload and
 * turn the first return item into an int status. The detailed overload holds one lock for the
 * whole call, and several handlers send further commands back through the same instance on the
 * same thread. A command that finishes without an exception ends with a log line built from its
 * name and first return value.
 */
using System;
using System.Linq;
using RenveLin;
using CommonDefine50 = RenveLin.CommonDefine50;

namespace DS5000Main
{
    public class CommandManager
    {
        /// <summary>
        /// Created when the class is first used. The private constructor stops other code from
        /// making more, and GetInstance only builds a new one if this field is null, so callers
        /// normally share this single instance.
        /// </summary>
        private static CommandManager _commandManager = new CommandManager();

        /// <summary>
        /// Receives every command this class does not answer itself, and also carries out the
        /// device side of some handled codes. Dispose releases it.
        /// </summary>
        private CommandProcessor _commandProcessor;
        /// <summary>
        /// Stays null until SetMainModel is called. Most handlers read it, so it has to be set
        /// before such commands arrive.
        /// </summary>
        private MainModel _mainModel;
        /// <summary>
        /// Stays null until SetController is called. The power, update and wireless LAN handlers
        /// need it to be set.
        /// </summary>
        private DS5000MainController _controller;
        /// <summary>
        /// Guards the detailed ExecuteCommand. C# locks are reentrant, so a handler on the locking
        /// thread can call ExecuteCommand again without blocking itself, as the reboot, Search and
        /// monitor paths do.
        /// </summary>
        private object _lockObject = new object();

        private CommandManager()
        {
            _commandProcessor = new CommandProcessor();
        }

        /// <summary>
        /// Releases only the processor. The static field still holds this instance, so later
        /// GetInstance calls return this same object.
        /// </summary>
        public void Dispose()
        {
            _commandProcessor.Dispose();
        }

        /// <summary>
        /// The null check only matters if the field has been cleared. Otherwise the eagerly created
        /// instance is returned.
        /// </summary>
        public static CommandManager GetInstance()
        {
            if (_commandManager == null)
            {
                _commandManager = new CommandManager();
            }

            return _commandManager;
        }

        /// <summary>
        /// Both setters only store the reference. There is no null check, and a later call replaces
        /// the earlier one.
        /// </summary>
        public void SetMainModel(MainModel model)
        {
            _mainModel = model;
        }

        public void SetController(DS5000MainController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// 指定したコマンドを実行する。（簡易版）
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="argument">引数</param>
        /// <returns></returns>
        public int ExecuteCommand(string command, params string[] argument)
        {
            NetworkCommand networkCommand = new NetworkCommand();   // ユーザはここに指定した値を参照する。
            // The name decides the route. One of the four names accepted by CheckInterface makes
            // the detailed overload decode the arguments as a Brarolix code; any other name is
            // forwarded as it is.
            networkCommand.Command = command;

            // Each string becomes one argument item, in the order given. With no arguments the
            // list stays empty.
            for (int i = 0; i < argument.Length; i++)               // 個数分引数を作成する。
            {
                ArgumentItem item = new ArgumentItem();   // 各引数を作成する
                item.Argument = argument[i];                        // 引数に値をセットする。
                networkCommand.ArgumentItemList.Add(item);          // 引数リ張リストに作成した引数を追加する。
            }

            // コマンドを実行する。
            ExecuteCommand(networkCommand);

            int ret = 0;    // 0はエラーなし

            // 戻り値としてコマンドが実行されている場合
            if (networkCommand.ReturnItemList.Count >= 1) {
                // Only the first return item is read, and it must parse as an int, or int.Parse
                // throws FormatException. If the handler added no return item, 0 is returned as
                // well, for example for Play or when a nested SoltaToSet gave no reply.
                ret = int.Parse(networkCommand.ReturnItemList[0].ReturnValue);     // 戻り値を返す。
            }

            return ret;
        }

        /// <summary>
        /// 指定したコマンドを実行する。（簡易版）
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="argument">引数</param>
        /// <param name="returnValue">戻り値</param>
        /// <returns></returns>
        public int ExecuteCommand(string command, string[] argument, out string[] returnValue)
        {
            // Stays null unless the command gives at least two return items.
            returnValue = null;

            NetworkCommand networkCommand = new NetworkCommand();   // ユーザはここに指定した値を参照する。
            networkCommand.Command = command;
            for (int i = 0; i < argument.Length; i++)               // 個数分引数を作成する。
            {
                ArgumentItem item = new ArgumentItem();   // 各引数を作成する
                item.Argument = argument[i];                        // 引数に値をセットする。
                networkCommand.ArgumentItemList.Add(item);          // 引数リ張リストに作成した引数を追加する。
            }

            // コマンドを実行する。
            ExecuteCommand(networkCommand);

            int ret = 0;    // 0はエラーなし

            // 戻り値としてコマンドが実行されている場合
            if (networkCommand.ReturnItemList.Count >= 1)
            {
                ret = int.Parse(networkCommand.ReturnItemList[0].ReturnValue);     // 戻り値を返す。
            }

            // コマンドが２つ以上戻り値をもつ場合
            if (networkCommand.ReturnItemList.Count >= 2) {
                // The first return item is the status, so the array holds the rest. For example,
                // items "0", "12", "ab" give a result of 0 and returnValue "12", "ab".
                returnValue = new string[networkCommand.ReturnItemList.Count - 1];

                // 戻り値数分
                for (int i = 1; i < networkCommand.ReturnItemList.Count; i++) {
                    returnValue[i - 1] = networkCommand.ReturnItemList[i].ReturnValue ;
                }
            }

            return ret;
        }
        /// <summary>
        /// 指定したコマンドを実行する。（詳細版）
        /// </summary>
        /// <param name="networkCommand">コマンド情報</param>
        public void ExecuteCommand(NetworkCommand networkCommand)
        {
            // Decoding, handling and logging all happen inside the lock, so one command's log line
            // is written before another thread's command can start.
            lock (_lockObject)
            {
                if (CheckInterface(networkCommand.Command))     // コマンドはコールバックかを判定する。
                {
                    int[] argumentValue = null;
                    int argumentCount;
                    NetworkCommand networkCommand2 = null;
                    // The handlers below read argumentValue[0] as the Brarolix code and
                    // argumentValue[1] as its first value. Several of them insist on argumentCount
                    // being exactly 2.
                    CommandProcessor.GetBrarolixCommandInformation(networkCommand, out argumentValue, out argumentCount);
                    // With no value there is no code to switch on, so the else branch replies
                    // -500004 and adds an error item.
                    if (argumentCount >= 1)
                    {
                        switch ((CommonDefine50.BrarolixCommand)argumentValue[0])
                        {
                            // These codes are accepted without forwarding and without a return
                            // item, so the simple overloads report 0 for them.
                            case CommonDefine50.BrarolixCommand.SystemSetAppVersion:
                            case CommonDefine50.BrarolixCommand.SystemSetAppVersion2:
                            case CommonDefine50.BrarolixCommand.SystemSetBuildDate:
                            case CommonDefine50.BrarolixCommand.SetLevelCompareResult:
                                break;

                            case CommonDefine50.BrarolixCommand.ChangeConnectAppStatus:
                                int changeResult = 0;
                                try
                                {
                                    changeResult = 0;
                                    // The second argument item is parsed as the app type number
                                    // and the third is passed on unchanged. A true result from
                                    // UpdateConnectStatus becomes 0 and false becomes -1. A
                                    // missing item or a non-numeric type is caught and reported
                                    // through AddArgumentError instead.
                                    var targetConnectAppType = (CommonDefine.ConnectAppType)int.Parse(networkCommand.ArgumentItemList[1].Argument);
                                    changeResult = _mainModel.UpdateConnectStatus(targetConnectAppType, networkCommand.ArgumentItemList[2].Argument) ? 0 : -1;
                                    CommandProcessor.AddReturnItem(networkCommand, changeResult);
                                } 
                                catch(Exception e) {
                                    CommandProcessor.AddArgumentError(networkCommand, e);
                                }
                                break;

                            case CommonDefine50.BrarolixCommand.HardwareReboot:
                                // The processor performs the reboot itself. The two follow-up
                                // commands are then sent through the public overload on this
                                // thread, re-entering the held lock.
                                _commandProcessor.ExecuteCommand(networkCommand);

                                // コントローラーの音量はリブート前と同じでないのでリブート後に再度実行する。
                                CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1}", (int)CommonDefine50.BrarolixCommand.TurnOnPhone, this._mainModel.PhoneChannel) });
                                // A muted phone gets volume 0, which the SetPhoneVolume handler
                                // turns back into PhoneMute = true while PhoneVolume stays
                                // unchanged. For example, PhoneVolume 12 with PhoneMute false
                                // sends 12.
                                int volume = this._mainModel.PhoneMute ? 0 : this._mainModel.PhoneVolume;
                                CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1}", (int)CommonDefine50.BrarolixCommand.SetPhoneVolume, volume) });
                                break;

                            case CommonDefine50.BrarolixCommand.HardwareOn:
                                // The flag is cleared before forwarding. Any of the
                                // SystemSetMultiUnit codes below sets it back to true.
                                this._mainModel.IsMultiUnitConnection = false;                  // この DS5000始動時は単ユニットで開始
                                _commandProcessor.ExecuteCommand(networkCommand);
                                break;

                            case CommonDefine50.BrarolixCommand.HardwareOff:
                                // The shutdown mode is stored before EndRequest, so the controller
                                // already has it when the end is requested. The soft reboot case
                                // does the same with Restart. The reply 0 is added only after
                                // EndRequest returns.
                                _controller.SetShutdownMode(CommonDefine.ShutdownMode.Shutdown);
                                _controller.EndRequest();
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                break;

                            case CommonDefine50.BrarolixCommand.HardwareSoftReboot:
                                _controller.SetShutdownMode(CommonDefine.ShutdownMode.Restart);
                                _controller.EndRequest();
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                break;

                            case CommonDefine50.BrarolixCommand.SystemSwitchUpdateMode:
                                // The reply 0 is recorded before SwitchUpdateMode runs and does
                                // not depend on its outcome.
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                _controller.SwitchUpdateMode();
                                break;

                            case CommonDefine50.BrarolixCommand.SystemUpdate:
                                // -500001 is the failure reply used throughout this method when a
                                // model, setter or controller step reports false.
                                if (_controller.GetUpdateResult())
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500001);
                                }
                                break;

                            case CommonDefine50.BrarolixCommand.SystemGetAppVersion:
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                // Replies are ordered status first, then data. The overload with
                                // out returnValue therefore hands the version back as
                                // returnValue[0].
                                CommandProcessor.AddReturnItem(networkCommand, _mainModel.AppVersion);
                                break;

                            case CommonDefine50.BrarolixCommand.SystemSetUnitName:
                                // The second argument item becomes the new name exactly as given.
                                _mainModel.DSName = networkCommand.ArgumentItemList[1].Argument;
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                break;

                            case CommonDefine50.BrarolixCommand.SystemGetUnitName:
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                CommandProcessor.AddReturnItem(networkCommand, _mainModel.DSName);
                                break;

                            //---------- ここから

                            case CommonDefine50.BrarolixCommand.SystemSetMultiUnitConnection:
                                // Exactly two values are needed: the code and the unit index. Any
                                // other count leaves the model untouched and replies -500004. The
                                // next four cases follow the same rule and also mark this unit as
                                // part of a multi-unit connection.
                                if (argumentCount == 2)
                                {
                                    this._mainModel.IsMultiUnitConnection = true;
                                    this._mainModel.MultiUnitConnectionDSIndex = argumentValue[1];      // 2台目以降のDS番号
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }

                                break;
                            case CommonDefine50.BrarolixCommand.SystemSetMultiUnitStartInputChannelIndex:
                                // ◆複数DSの接続有り

                                if (argumentCount == 2)
                                {
                                    this._mainModel.IsMultiUnitConnection = true;
                                    this._mainModel.MultiUnitConnectionStartInputChannelIndex = argumentValue[1];  // 連続接続の1台目～の入力ch番号（1～8）
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }

                                break;
                            case CommonDefine50.BrarolixCommand.SystemSetMultiUnitEndInputChannelIndex:
                                // ◆複数DSの接続有り

                                if (argumentCount == 2)
                                {
                                    this._mainModel.IsMultiUnitConnection = true;
                                    this._mainModel.MultiUnitConnectionEndInputChannelIndex = argumentValue[1];    // 連続接続の1台目～の入力ch番号（1～8）
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }

                                break;
                            case CommonDefine50.BrarolixCommand.SystemSetMultiUnitStartExternalChannelIndex:
                                // ◆複数DSの接続有り

                                if (argumentCount == 2)
                                {
                                    this._mainModel.IsMultiUnitConnection = true;
                                    this._mainModel.MultiUnitConnectionStartExternalChannelIndex = argumentValue[1];   // 連続接続の1台目～の外部入力ch番号（9～40）
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }

                                break;
                            case CommonDefine50.BrarolixCommand.SystemSetMultiUnitEndExternalChannelIndex:
                                // ◆複数DSの接続有り

                                if (argumentCount == 2)
                                {
                                    this._mainModel.IsMultiUnitConnection = true;
                                    this._mainModel.MultiUnitConnectionEndExternalChannelIndex = argumentValue[1];     // 連続接続の1台目～の外部入力ch番号（9～40）
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }

                                break;

                            //---------- ここまで

                            case CommonDefine50.BrarolixCommand.TurnOnPhone:
                                // The channel is stored before anything is sent, so it is kept
                                // even if the device gives no reply. The same number is written
                                // twice into the SoltaToSet argument.
                                this._mainModel.PhoneChannel = argumentValue[1];
                                networkCommand2 = new NetworkCommand();
                                networkCommand2.Command = "SoltaToSet";
                                networkCommand2.ArgumentItemList.Add(new ArgumentItem()
                                {
                                    Argument = string.Format(
                                        "73,0,1,{0},{1}",
                                        this._mainModel.PhoneChannel,
                                        this._mainModel.PhoneChannel)
                                });
                                // The nested command goes straight to the processor, not through
                                // ExecuteCommand, so it is neither checked by CheckInterface nor
                                // logged. Its first reply becomes this command's reply; if it has
                                // none, this command has none.
                                _commandProcessor.ExecuteCommand(networkCommand2);
                                if (networkCommand2.ReturnItemList.Count < 1)
                                {
                                    break;
                                }

                                CommandProcessor.AddReturnItem(networkCommand, networkCommand2.ReturnItemList[0].ReturnValue);
                                break;

                            case CommonDefine50.BrarolixCommand.SetPhoneVolume:

                                UInt16 volumeu16 = 0x0000;
                                // A value of 0 means mute, and PhoneVolume keeps its last nonzero
                                // value so an unmute or the reboot path can restore it. Any other
                                // value becomes the new volume and clears mute; for example, 20
                                // stores 20 and sends CreateVolumeArgument(20).
                                if (argumentValue[1] == 0)
                                {
                                    this._mainModel.PhoneMute = true;
                                    volumeu16 = CommonDefine.CreateVolumeArgument(0);
                                }
                                else
                                {
                                    this._mainModel.PhoneVolume = argumentValue[1];
                                    this._mainModel.PhoneMute = false;
                                    volumeu16 = CommonDefine.CreateVolumeArgument(_mainModel.PhoneVolume);
                                }

                                networkCommand2 = new NetworkCommand();
                                networkCommand2.Command = "SoltaToSet";
                                networkCommand2.ArgumentItemList.Add(new ArgumentItem()
                                {
                                    Argument = string.Format(
                                        "73,0,0,{0}",
                                        volumeu16)
                                });
                                // The reply is handled as for TurnOnPhone: it is copied only if
                                // the nested command returned something.
                                _commandProcessor.ExecuteCommand(networkCommand2);
                                if (networkCommand2.ReturnItemList.Count < 1)
                                {
                                    break;
                                }

                                CommandProcessor.AddReturnItem(networkCommand, networkCommand2.ReturnItemList[0].ReturnValue);
                                break;

                            case CommonDefine50.BrarolixCommand.SetBackLightOff:
                                if (argumentCount == 2)
                                {
                                    // Only the value 1 turns the flag on. A 0, 2 or any other
                                    // value turns it off.
                                    this._mainModel.BackLightOff = argumentValue[1] == 1;
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }
                                break;

                            case CommonDefine50.BrarolixCommand.SetBackLightOffMin:
                                if (argumentCount == 2)
                                {
                                    // The minutes value is stored as given, once the count check
                                    // above has passed.
                                    this._mainModel.BackLightOffMin = argumentValue[1];
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500004);
                                }
                                break;

                            case CommonDefine50.BrarolixCommand.GetIsFanOperation:
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                // The boolean is sent as 1 or 0 after the leading status 0.
                                CommandProcessor.AddReturnItem(networkCommand, _mainModel.IsFanOperation ? 1 : 0);
                                break;

                            case CommonDefine50.BrarolixCommand.GetPowerStatus:
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                // Two data items follow the status: the power supply enum value,
                                // then the battery status enum value, in that order.
                                CommandProcessor.AddReturnItem(networkCommand, (int)_mainModel.PowerSupplyForBelraLor);
                                CommandProcessor.AddReturnItem(networkCommand, (int)_mainModel.BatteryStatusForBelraLor);
                                break;

                            case CommonDefine50.BrarolixCommand.GetBatteryLevel:
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                CommandProcessor.AddReturnItem(networkCommand, _mainModel.BatteryPower);
                                break;

                            case CommonDefine50.BrarolixCommand.Play:
                                // Only sets the model field. No return item is added, so the
                                // simple overloads report 0.
                                _mainModel.Play = 1;
                                break;

                            case CommonDefine50.BrarolixCommand.SetPhoneMute:
                                UInt16 volumeu16_2 = 0x0000;
                                // The meaning is the reverse of SetPhoneVolume. A 0 unmutes and
                                // resends the stored PhoneVolume; any other value mutes by sending
                                // volume 0. PhoneVolume itself does not change.
                                if (argumentValue[1] == 0)
                                {
                                    this._mainModel.PhoneMute = false;
                                    volumeu16_2 = CommonDefine.CreateVolumeArgument(_mainModel.PhoneVolume);
                                }
                                else
                                {
                                    this._mainModel.PhoneMute = true;
                                    volumeu16_2 = CommonDefine.CreateVolumeArgument(0);
                                }

                                networkCommand2 = new NetworkCommand();
                                networkCommand2.Command = "SoltaToSet";
                                networkCommand2.ArgumentItemList.Add(new ArgumentItem()
                                {
                                    Argument = string.Format(
                                        "73,0,0,{0}",
                                        volumeu16_2)
                                });
                                _commandProcessor.ExecuteCommand(networkCommand2);
                                if (networkCommand2.ReturnItemList.Count < 1)
                                {
                                    break;
                                }

                                CommandProcessor.AddReturnItem(networkCommand, networkCommand2.ReturnItemList[0].ReturnValue);
                                break;

                            // 記録動作関係
                            case CommonDefine50.BrarolixCommand.StartMonitoring:   // モニタ開始
                                // The state is set before StartMonitor runs and stays Monitoring
                                // whatever the combined result is.
                                _mainModel.RecordingState = CommonDefine50.RecordingState.Monitoring;
                                int result = StartMonitor();
                                CommandProcessor.AddReturnItem(networkCommand, result);
                                break;

                            case CommonDefine50.BrarolixCommand.StartRecording:    // 記録開始
                                // モニタ状態から、記録状態へ進める
                                _mainModel.RecordingState = CommonDefine50.RecordingState.Recording;
                                
                                // Only the state change happens here. The processor starts the
                                // recording and supplies the reply.
                                _commandProcessor.ExecuteCommand(networkCommand);

                                break;

                            case CommonDefine50.BrarolixCommand.StopMonitoringOrStopRecording: // モニタ停止あるいは記録停止
                                // RecordingState is left as it is in this case. The reply is the
                                // OR of the two stop steps.
                                int ret = StopMonitorOrRecording();
                                 CommandProcessor.AddReturnItem(networkCommand, ret);
                                break;
                            //-----------------------------
                            // 記録条件
                            //-----------------------------
                            case CommonDefine50.BrarolixCommand.AreRecordingConditionOrAlarmConditionOk:
                                // SwitchCurrentCondition selects the condition named by the second
                                // argument item. If that fails, nothing is applied and -500001 is
                                // returned.
                                if (_mainModel.RecordConditionList.SwitchCurrentCondition(networkCommand.ArgumentItemList[1].Argument))
                                {
                                    // 変換先を取得する

                                    double targetFrequency;
                                    // The frequency range is adjusted in the model before the
                                    // setter runs. The setter then receives a condition whose
                                    // range already fits the mounted channel counts and the
                                    // hardware maximum.
                                    if (RecordConditionSetter.NeedsFrequencyRangeChange(_mainModel.RecordConditionList.CurrentCondition, _mainModel.MountedInputChannelCount, _mainModel.MountedExternalChannelCount, _mainModel.HardwareMaxFrequencyRange, out targetFrequency))
                                    {
                                        _mainModel.RecordConditionList.SetFrequencyRangeOfCurrentCondition(targetFrequency);
                                    }

                                    // DS5000Libraryのライブラリでは周波数レンジ変更絵例外がなかなか解除できないので
                                    // MainModel側で周波数レンジをあらかじめ調整しておく。

                                    RecordConditionSetter setter = new RecordConditionSetter();
                                    // The reply reflects only the setter's result.
                                    if (setter.Execute(_mainModel.RecordConditionList.CurrentCondition, _mainModel.MountedInputChannelCount, _mainModel.MountedExternalChannelCount))
                                    {
                                        CommandProcessor.AddReturnItem(networkCommand, 0);
                                    }
                                    else
                                    {
                                        CommandProcessor.AddReturnItem(networkCommand, -500001);
                                    }
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500001);
                                }
                                break;
                            case CommonDefine50.BrarolixCommand.AreRecordingConditionOrAlarmConditionOkInList:
                                // This case deletes the named condition from the list, replying 0
                                // on success and -500001 on failure.
                                if (_mainModel.RecordConditionList.DeleteCondition(networkCommand.ArgumentItemList[1].Argument))
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500001);
                                }
                                break;
                            case CommonDefine50.BrarolixCommand.LoadRecordingConditionOrAlarmConditionOrFinalRecondingConditionToList:
                                // Imports a condition using the second argument item, replying 0
                                // on success and -500001 on failure.
                                if (_mainModel.RecordConditionList.ImportCondition(networkCommand.ArgumentItemList[1].Argument))
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, 0);
                                }
                                else
                                {
                                    CommandProcessor.AddReturnItem(networkCommand, -500001);
                                }
                                break;
                            case CommonDefine50.BrarolixCommand.SelectRecordingTargetStorage:
                                // The second argument item must parse as an int, which is cast to
                                // StorageType, and no reply is added. StartMonitor later turns
                                // this storage into a drive name.
                                this._mainModel.RecordingTargetStorage = (CommonDefine.StorageType)int.Parse(networkCommand.ArgumentItemList[1].Argument);
                                break;
                            case CommonDefine50.BrarolixCommand.AreRecordingSettingsAlarmSettingsAndSearch:
                                // With four or more items both values are passed. With exactly
                                // three, newValue2 is null, which only the Search, SerchTime and
                                // DataFactor kinds accept, because Voltage parses newValue2. No
                                // reply is added on either path.
                                if (networkCommand.ArgumentItemList.Count > 3)
                                {
                                    ChangeCurrentRecordConditionSetting((CommonDefine50.RecordConditionSettingKind)int.Parse(networkCommand.ArgumentItemList[1].Argument), networkCommand.ArgumentItemList[2].Argument, networkCommand.ArgumentItemList[3].Argument);
                                }
                                else
                                {
                                    ChangeCurrentRecordConditionSetting((CommonDefine50.RecordConditionSettingKind)int.Parse(networkCommand.ArgumentItemList[1].Argument), networkCommand.ArgumentItemList[2].Argument);
                                }

                                break;
                            case CommonDefine50.BrarolixCommand.LoadAlarmConditionOrRecondingConditionFromListByFile:
                                double targetFrequency2;
                                // Checks the named list entry without switching to it. The reply
                                // is status 0, then 1 if its frequency range would need changing
                                // and 0 if not.
                                int isNotSame = RecordConditionSetter.NeedsFrequencyRangeChange(_mainModel.RecordConditionList.GetRecordConditionInList(networkCommand.ArgumentItemList[1].Argument), _mainModel.MountedInputChannelCount, _mainModel.MountedExternalChannelCount, _mainModel.HardwareMaxFrequencyRange, out targetFrequency2) ? 1 : 0;
                                CommandProcessor.AddReturnItem(networkCommand, 0);
                                CommandProcessor.AddReturnItem(networkCommand, isNotSame);     // OnotyDC50_AreRecordingConditionOrAlarmConditionSame, OnotyDC50_AreRecordingSettingsAlarmSettingsAndSearchSame

                                break;
                            case CommonDefine50.BrarolixCommand.SetLevelMonitorDisplayType:
                                // Cast from the second argument item; no reply is added.
                                _mainModel.LevelMonitorDisplayType = (CommonDefine.LevelMonitorDisplayType)int.Parse(networkCommand.ArgumentItemList[1].Argument);
                                break;
                            case CommonDefine50.BrarolixCommand.TurnOnWirelessLanAP:
                                // Starting and stopping the wireless LAN access point are left to
                                // the controller, and neither case adds a reply.
                                _controller.StartWirelessLanAP();
                                break;
                            case CommonDefine50.BrarolixCommand.TurnOffWirelessLanAP:
                                _controller.StopWirelessLanAP();
                                break;
                            default:
                                // Every other Brarolix code goes to the processor, which supplies
                                // the reply.
                                _commandProcessor.ExecuteCommand(networkCommand);
                                break;
                        }
                    }
                    else
                    {
                        CommandProcessor.AddReturnItem(networkCommand, -500004);    // 戻り値を設定する。

                        // エラー情報を設定する。

                        CommandProcessor.AddErrorItem(networkCommand, -1, "Not found.", string.Empty);
                    }
                }
                else
                {
                    // JalnovoDrvにそのまま処理を渡す。
                    _commandProcessor.ExecuteCommand(networkCommand);
                    // The lock state is tracked only for the exact command strings "SoltaToLock"
                    // and "SoltaToUnLock". Unlocking returns the status to Boot.
                    if (networkCommand.Command == "SoltaToLock")
                    {
                        _mainModel.OperationStatusValue = CommonDefine.OperationStatus.Lock;
                    }
                    else if (networkCommand.Command == "SoltaToUnLock")
                    {
                        _mainModel.OperationStatusValue = CommonDefine.OperationStatus.Boot;
                    }
                }

                // コマンドログを保存する。
                string returnValue = string.Empty;
                // The log uses only the first return item, or an empty string when there is none.
                if (networkCommand.ReturnItemList.Count > 0)
                {
                    returnValue = networkCommand.ReturnItemList[0].ReturnValue;
                }
                // The time text is built before string.Format runs. A BraroLixSet answered with 0
                // therefore logs the current hour, minute and second followed by " BraroLixSet,
                // 0".
                _mainModel.SetCommandLog(string.Format(DateTime.Now.ToString("HH:mm:ss") + " {0}, {1}", networkCommand.Command, returnValue));
            }
        }

        /// <summary>
        /// プログラムI/Fかどうかをチェックする。
        /// </summary>
        /// <param name="interfaceName"></param>
        /// <returns></returns>
        private bool CheckInterface(string interfaceName)
        {
            // Only these four names carry an Brarolix command code that is handled here. Any other
            // name goes straight to the driver.
            bool ret = false;
            if (
               interfaceName == "BraroLixSet"         // SetFunctionの呼び出し
            || interfaceName == "BraroLixSetString"   // SetStringFunctionの呼び出し
            || interfaceName == "BraroLixReadString"  // SetReadStringFunctionの呼び出し
            || interfaceName == "BraroLixReadInt32"   // SetReadInt32Functionの呼び出し
             )
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Changes one setting of the current record condition. newValue1 carries the main value
        /// and newValue2 an optional second one. None of the paths adds a return item to the
        /// calling command.
        /// </summary>
        private void ChangeCurrentRecordConditionSetting(CommonDefine50.RecordConditionSettingKind settingKind, string newValue1, string newValue2 = null)
        {
            switch (settingKind)
            {
                case CommonDefine50.RecordConditionSettingKind.Voltage:
                    // The values are passed in swapped order, newValue2 first and newValue1
                    // second, and both must parse as ints.
                    _mainModel.RecordConditionList.SetVoltageRangeOfCurrentCondition(int.Parse(newValue2), int.Parse(newValue1));

                    RecordConditionSetter setter = new RecordConditionSetter();
                    // The setter's result is not turned into a reply.
                    setter.Execute(_mainModel.RecordConditionList.CurrentCondition, _mainModel.MountedInputChannelCount, _mainModel.MountedExternalChannelCount);
                    break;
                case CommonDefine50.RecordConditionSettingKind.Search:
                    // Search を setter で設定するとフリーズするため、ライブラリ側の機能を使用する

                    // CH_SetupSearchOnOff
                    _commandManager.ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1}", 608, newValue1) });
                    // The device call goes out first through the singleton, re-entering the lock.
                    // The model then stores true only when newValue1 parses as 1; for example, "0"
                    // stores false.
                    _mainModel.RecordConditionList.SetIsStopByRecordingTimeOfCurrentCondition(int.Parse(newValue1) == 1);
                    break;
                case CommonDefine50.RecordConditionSettingKind.SerchTime:
                    // Search を setter で設定するとフリーズするため、ライブラリ側の機能を使用する

                    // CH_SetupSearchTime
                    _commandManager.ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1}", 609, newValue1) });
                    // A non-numeric newValue1 throws FormatException here, after the device call
                    // has already gone out.
                    _mainModel.RecordConditionList.SetRecordingTimeOfCurrentCondition(int.Parse(newValue1));                // newValue1 は値
                    break;
                default:
                    // An unknown kind throws ArgumentException, which ExecuteCommand does not
                    // catch, so no log line is written; the lock statement still releases the
                    // lock. Placing default before the DataFactor label does not change case
                    // matching in C#.
                    throw new ArgumentException();
                case CommonDefine50.RecordConditionSettingKind.DataFactor:
                    // Dtaa Factor は現状設定値を維持すればいい
                    break;
            }
        }


        private int StartMonitor()
        {
            // All five commands always run, in order, because | does not short-circuit. The result
            // is their bitwise OR, so it is 0 only if every step returned 0, and two nonzero codes
            // can merge, for example 1 | 2 gives 3.
            return 
                // CH_OpenMountPath : データフォルダ名
                CommandManager._commandManager.ExecuteCommand("BraroLixSetString", new string[] { ((int)PlayPathName.SetRecordingFolder).ToString(), CommonDefine.GetDriveName(this._mainModel.RecordingTargetStorage) })

                // CH_OpenMountPath
                | CommandManager._commandManager.ExecuteCommand("BraroLixSetString", new string[] { ((int)PlayPathName.SetRecordConditionFileName).ToString(), _mainModel.RecordConditionList.CurrentConditionDisplayFileName }) // 記録条件ファイル名

                // CH_DataSummaryState2 & CH_OpenSummaryCompress
                | CommandManager._commandManager.ExecuteCommand("SoltaToSet", new string[] { "14,0,99,1" })                               // サマリーデータ保存ON

                // CH_OpenPlaying;      //オープン処理
                | CommandManager._commandManager.ExecuteCommand("SoltaToSet", new string[] { "14,0,26" })                                // プレイ開始

                // CH_StartMonitoring   //モニタ条件に従って波形の出力を開始する
                | CommandManager._commandManager.ExecuteCommand("BraroLixSet", new string[] { ((int)CommonDefine50.BrarolixCommand.StartMonitor).ToString() })
                ;
        }

        private int StopMonitorOrRecording()
        {
            // Both stop steps always run, with summary saving turned off first. The result follows
            // the same OR rule as StartMonitor.
            return 
                CommandManager._commandManager.ExecuteCommand("SoltaToSet", new string[] { "14,0,99,0" })                               // サマリーデータ保存を解除する
                | CommandManager._commandManager.ExecuteCommand("BraroLixSet", new string[] { ((int)CommonDefine50.BrarolixCommand.StopMonitor).ToString() });
        }

    }
}
