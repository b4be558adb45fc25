/*
 * Answers a remote app's status queries and control requests for the recorder. Reads come straight
 * from MainModel and its RecordConditionList. Changes are sent as a command name plus a string
 * parameter array, whose first element is a numeric ID, through the CommandManager singleton.
 * Start, Record and the setting methods check RecordingState before sending anything. Start and
 * Record return negative codes when they refuse. Condition queries choose between the current
 * condition and a named condition file through GetRecordCondition.
 */
using DS50RecordCondition;
using RenveLin;
using DS5000LibraryForRemoteApp.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static RenveLin.CommonDefine50;

namespace DS5000Main
{
	class RemoteAppCommandAdapter : IDS5000Command
	{
		/// <summary>
		/// The command name tells CommandManager how to read the parameter array: a plain set, a
		/// set with a string payload, or a read whose values come back through an out array.
		/// </summary>
		private const string CommandSet = "BraroLixSet";
		private const string CommandSetString = "BraroLixSetString";
		private const string CommandReadInt32 = "BraroLixReadInt32";

		/// <summary>
		/// Command IDs always go as the first parameter, formatted as decimal strings.
		/// </summary>
		private const int IdStartRecord = 400;
		private const int IdStartManualRecording = 401;
		private const int IdStopRecord = 402;
		private const int IdReadMarkerCount = 508;
		private const int IdSetMarkerComment = 612;
		private const int IdLoadRecordingCondition = 700;
		private const int IdSetRecordingCondition = 705;

		/// <summary>
		/// Sub-types for IdSetRecordingCondition, sent as the second parameter to choose which
		/// setting the third parameter changes.
		/// </summary>
		private const int SetTypeInputChannelVoltageRange = 0;
		private const int SetTypeStopRecordingOnOff = 2;
		private const int SetTypeRecordingTime = 3;

		private MainModel _mainModel;
		private CommandManager _commandManager;

		public RemoteAppCommandAdapter(MainModel mainModel)
		{
			_mainModel = mainModel;
			_commandManager = CommandManager.GetInstance();
		}

		#region --- ステータス系コマンド ---
		public int GetStatus()
		{
			// Casts the RecordingState enum to its underlying integer, so the remote side receives
			// the enum's numeric value.
			return (int)_mainModel.RecordingState;
		}

		public int GetFileCount()
		{
			return CommonDefine.GetRecordingFileCountInTargetStorage(_mainModel);
		}

		public int GetRecordFileCount()
		{
			return GetFileCount();
		}

		public string GetElapsedTime()
		{
			// RecordingTime is taken as whole seconds; for example 125 becomes 00:02:05 before it
			// is formatted.
			return CommonDefine.GetDisplayTime(new TimeSpan(0, 0, _mainModel.RecordingTime));
		}

		public string GetFileName()
		{
			return Path.GetFileName(_mainModel.RecordingFilePath);
		}

		public int GetInputChCount()
		{
			return _mainModel.MountedInputChannelCount;
		}

		public int[] GetInputChLevels()
		{
			// Display values are scaled by 100 and then truncated, so 0.456 becomes 45. The array
			// length follows the mounted channel count, not the condition's channel list.
			var chCount = GetInputChCount();
			var result = new int[chCount];
			for (int i = 0; i < chCount; i++)
				result[i] = (int)(_mainModel.GetDisplayInstInputChValue(i) * 100);
			return result;
		}

		public int[] GetInputChHoldLevels()
		{
			var chCount = GetInputChCount();
			var result = new int[chCount];
			for (int i = 0; i < chCount; i++)
				result[i] = (int)(_mainModel.GetDisplayHoldInputChValue(i) * 100);
			return result;
		}

		public string[] GetInputChRangeValues()
		{
			var chCount = GetInputChCount();
			var result = new string[chCount];
			// The unit is read once and used to format every channel's range. Indexing assumes
			// InputChannels holds at least as many entries as there are mounted channels.
			var unit = _mainModel.RecordConditionList.CurrentCondition.VoltageRangeUnit;
			for (int i = 0; i < chCount; i++)
				result[i] = CommonDefine.GetDisplayVoltageRange(_mainModel.RecordConditionList.CurrentCondition.InputChannels[i].VoltageRange, unit);
			return result;
		}

		public bool[] GetInputChEnabled()
		{
			var chCount = GetInputChCount();
			var result = new bool[chCount];
			for (int i = 0; i < chCount; i++)
				result[i] = _mainModel.RecordConditionList.CurrentCondition.InputChannels[i].Enabled;
			return result;
		}

		public int GetExtChCount()
		{
			return _mainModel.MountedExternalChannelCount;
		}

		public float[] GetExtChRevSpeedValues()
		{
			var chCount = GetExtChCount();
			var result = new float[chCount];
			// External channel values are passed through as raw floats, with no scaling.
			for (int i = 0; i < chCount; i++)
				result[i] = _mainModel.GetInstExtChValue(i);
			return result;
		}

		public bool[] GetOverRangeChs()
		{
			var chCount = GetInputChCount();
			var result = new bool[chCount];
			for (int i = 0; i < chCount; i++)
				result[i] = _mainModel.GetIsOverOccurred(i);
			return result;
		}

		public bool GetOverRangeAllChs()
		{
			var chInfo = GetOverRangeChs();
			if (chInfo != null) {
				// Any returns false on an empty array, so with no mounted channels the result is
				// false.
				return chInfo.Any(x => x);
			} else {
				return false;
			}
		}

		public bool SetMarker(string comment)
		{
			// Reports success only when ExecuteCommand returns 0; the marker comment goes
			// unchanged as the second parameter.
			return CommandManager.GetInstance().ExecuteCommand(
				CommandSetString,
				new string[] { IdSetMarkerComment.ToString(), comment }) == 0;
		}

		public int GetMarkerCount()
		{
			string[] outstring;
			// The command's return value is not checked; the count comes from the first element of
			// the out array, and int.Parse throws if that text is not an integer.
			CommandManager.GetInstance().ExecuteCommand(
				CommandReadInt32,
				new string[] { IdReadMarkerCount.ToString(), "1" },
				out outstring);
			return int.Parse(outstring[0]);
		}
		#endregion

		#region --- 操作系コマンド ---

		/// <summary>
		/// Checks run in this order: missing storage returns -1, a displayed error dialog returns
		/// -5, any state other than Waiting returns -2. A result of 0 only means the start command
		/// was sent, not that it succeeded.
		/// </summary>
		public int Start()
		{
			// エラー条件を満たしている場合
			if (_mainModel.RecordingTargetStorageExists == false) {
				return -1;  //未装着エラーを返却
			}
			if (_mainModel.IsErrorDialogDisplaying == true) {
				return -5;  //致命的なエラーを返却
			}

			int result = 0;
			if (_mainModel.RecordingState == CommonDefine50.RecordingState.Waiting) //現状が待機中なら記録開始
			{
				CommandManager.GetInstance().ExecuteCommand(
							CommandSet,
						   new string[] { IdStartRecord.ToString() });
			} else {
				result = -2;    //動作中エラー
			}
			return result;
		}

		/// <summary>
		/// Follows the same checks as Start, but it requires the Ready state and sends the
		/// manual-recording ID instead.
		/// </summary>
		public int Record()
		{
			// エラー条件を満たしている場合
			if (_mainModel.RecordingTargetStorageExists == false) {
				return -1;      //未装着エラーを返却
			}
			if (_mainModel.IsErrorDialogDisplaying == true) {
				return -5;      //致命的なエラーを返却
			}
			
			int result = 0;
			if (_mainModel.RecordingState == CommonDefine50.RecordingState.Ready) {
				CommandManager.GetInstance().ExecuteCommand(
							CommandSet,
						   new string[] { IdStartManualRecording.ToString() });
			} else {
				result = -2; //動作中エラー
			}
			return result;
		}

		/// <summary>
		/// Sends the stop command whatever the current state is.
		/// </summary>
		public void Stop()
		{
			CommandManager.GetInstance().ExecuteCommand(
						CommandSet,
					   new string[] { IdStopRecord.ToString() });
		}

		public string[] GetVoltRanges()
		{
			var unit = _mainModel.RecordConditionList.CurrentCondition.VoltageRangeUnit;
			// These three entries match the raw values -30, 0 and 30 in RegisterVoltRange, so a
			// list index here is the voltRangeIndex that method expects.
			return new string[] { CommonDefine.GetDisplayVoltageRange(-30, unit), CommonDefine.GetDisplayVoltageRange(0, unit), CommonDefine.GetDisplayVoltageRange(30, unit) };
		}

		public void RegisterVoltRange(int inputChIndex, int voltRangeIndex)
		{
			// Changes are ignored while Recording. In Ready, the method stops, applies the range,
			// then sends a start again, so the setting is never changed while the model is
			// running.
			if (_mainModel.RecordingState == RecordingState.Recording) {
				// 記録中の変更は無視
				return;
			}

			// 必要に応じて記録停止
			bool needRestartRecording = false;
			needRestartRecording = _mainModel.RecordingState == RecordingState.Ready;
			if (needRestartRecording == true) {
				CommandManager.GetInstance().ExecuteCommand(
							CommandSet,
						   new string[] { IdStopRecord.ToString() });
			}

			// 列挙体からレンジ数値を取得
			int[] voltRangeValues = { -30, 0, 30 };
			int voltRangeValue = 0;
			// An index outside 0 to 2 leaves voltRangeValue at 0, the middle entry.
			switch (voltRangeIndex) {
				case 0:
					voltRangeValue = voltRangeValues[0];
					break;
				case 1:
					voltRangeValue = voltRangeValues[1];
					break;
				case 2:
					voltRangeValue = voltRangeValues[2];
					break;
			}

			// 設定変更
			string id = IdSetRecordingCondition.ToString();
			string type = SetTypeInputChannelVoltageRange.ToString();
			string target = voltRangeValue.ToString();
			string subtarget = inputChIndex.ToString();
			CommandManager.GetInstance().ExecuteCommand(
						CommandSet,
					   new string[] { id, type, target, subtarget });

			// The restart uses IdStartRecord, the same ID that Start sends from Waiting.
			if (needRestartRecording == true) {
				CommandManager.GetInstance().ExecuteCommand(
							CommandSet,
						   new string[] { IdStartRecord.ToString() });
			}
		}

		/// <summary>
		/// Sampling is fixed: there is one frequency range and one audio sample entry, so every
		/// index getter returns 0, and SetSampling has no effect.
		/// </summary>
		public int GetSamplingType()
		{
			return 0;
		}

		public void SetSampling(int typeIndex, int freqRangeIndex)
		{
			// ダミー実装
		}
		public string[] GetSamplingFrequencyRanges()
		{
			return new string[] { "20 kHz" };
		}
		public int GetSamplingFrequencyRange()
		{
			return 0;
		}
		public string[] GetSamplingAudioSamples()
		{
			return new string[] { "17.24 kHz" };
		}
		public int GetSamplingAudioSample()
		{
			return 0;
		}

		public void SetStopRecordingOnOff(bool onOff)
		{
			// 記録中の変更は無視
			if (_mainModel.RecordingState != RecordingState.Waiting) {
				return;
			}

			string param0 = IdSetRecordingCondition.ToString();
			string param1 = SetTypeStopRecordingOnOff.ToString();
			string param2 = onOff == true ? "1" : "0";
			CommandManager.GetInstance().ExecuteCommand(
						CommandSet,
					   new string[] { param0, param1, param2 });
		}

		public void SetRecordingTime(string time)
		{
			// 記録中の変更は無視
			if (_mainModel.RecordingState != RecordingState.Waiting) {
				return;
			}

			TimeSpan timespan;
			// Text that TryParse cannot read sends nothing. Fractional seconds are truncated, so
			// "00:01:30.7" sends 90, and a day part counts as well, so "1.02:00:00" sends 93600.
			if (TimeSpan.TryParse(time, out timespan) == true) {
				int t = (int)timespan.TotalSeconds;

				string param0 = IdSetRecordingCondition.ToString();
				string param1 = SetTypeRecordingTime.ToString();
				string param2 = t.ToString();
				CommandManager.GetInstance().ExecuteCommand(
							CommandSet,
						   new string[] { param0, param1, param2 });
			}
		}

		public String GetRecordableTime()
		{
			return CommonDefine.GetDisplayRecordableTime(_mainModel.RecordingState, _mainModel.RecordableTime);
		}

		#endregion

		#region --- 記録アイテム情報系 ---

		public List<RecordingData> GetRecordingDataList()
		{
			// Lists the recordings found on the current target storage.
			return CommonDefine.GetRecordingDataInformationList(_mainModel.RecordingTargetStorage);
		}

		public string GetCurrentCondition()
		{
			return _mainModel.RecordConditionList.CurrentConditionDisplayFileName;
		}

		public List<ConditionData> GetConditionDataList()
		{
			var result = new List<ConditionData>();
			// Each condition file becomes one entry holding its file name and its creation date
			// string.
			foreach (var item in _mainModel.RecordConditionList.ConditionFiles) {
				var data = new ConditionData();
				data.Name = item.FileName;
				data.Date = item.DateCreatedString;
				result.Add(data);
			}
			return result;
		}

		public void LoadSelectedCondition(string fileName)
		{
			// The file name goes unchanged as the second parameter; nothing is checked here.
			CommandManager.GetInstance().ExecuteCommand(
				CommandSet,
				new string[] { IdLoadRecordingCondition.ToString(), fileName });
		}

		public List<InputChannel> GetInputChList(int conditionType, string selectedFileName)
		{
			var result = new List<InputChannel>();

			var cond = GetRecordCondition(conditionType, selectedFileName);
			if (cond == null) {
				return result;
			}

			var unit = cond.VoltageRangeUnit;
			var chCount = GetInputChCount();
			// Loops over the mounted input count, not the condition's channel count. Boolean
			// fields are lower-cased to "true" or "false".
			for (var i = 0; i < chCount; i++) {
				var item = cond.InputChannels[i];
				var data = new InputChannel();
				data.Name = $"CH{item.Number}";
				data.Enabled = item.Enabled.ToString().ToLower();
				data.CCLD = item.CCLD.ToString().ToLower();
				data.Coupling = item.Coupling.ToString();
				data.VoltRange = CommonDefine.GetDisplayVoltageRange(item.VoltageRange, unit);
				data.SenserNumber = item.SenserNumber.ToString();
				data.SenserDirection = item.SenserDirection.ToString();
				data.Comment = item.Comment;
				result.Add(data);
			}

			return result;
		}
		public List<CalibChannel> GetCalibChList(int conditionType, string selectedFileName)
		{
			var result = new List<CalibChannel>();

			var cond = GetRecordCondition(conditionType, selectedFileName);
			if (cond == null) {
				return result;
			}

			var chCount = GetInputChCount();
			for (var i = 0; i < chCount; i++) {
				var item = cond.InputChannels[i];
				var data = new CalibChannel();
				data.Name = $"CH{item.Number}";
				data.Unit = item.Unit;
				// Only EU_V maps to "EU/V"; every other EUType value is shown as "V/EU".
				data.EUType = item.EUType == EUType.EU_V ? "EU/V" : "V/EU";
				data.EUValue = item.EUValue.ToString();
				data.RefValue = item.ZeroDecibelReferenceValue.ToString();
				data.OffsetDb = CommonDefine.GetDisplayDbOffset(item.EUGain);
				data.OffsetEu = item.EUOffset.ToString();
				result.Add(data);
			}

			return result;
		}
		public List<RevChannel> GetRevChList(int conditionType, string selectedFileName)
		{
			var result = new List<RevChannel>();

			var cond = GetRecordCondition(conditionType, selectedFileName);
			if (cond == null) {
				return result;
			}

			// Uses RevChannels with the external channel count. Ranges are always formatted in
			// volts, whatever unit the condition uses.
			var chCount = GetExtChCount();
			for (var i = 0; i < chCount; i++) {
				var item = cond.RevChannels[i];
				var data = new RevChannel();
				data.Name = $"Ext{item.Number}";
				data.PR = item.PulsePerRevolution.ToString();
				data.Coupling = item.Coupling.ToString();
				// Only SlopeKind.Plus gives "+"; any other value gives "-".
				data.Slope = item.Slope == SlopeKind.Plus ? "+" : "-";
				data.DetectionLevel = item.DetectionLevel.ToString();
				data.Hysteresis = item.Hysteresis.ToString();
				data.DividingOnOff = item.HardwereDivideOnOff.ToString().ToLower();
				data.DividingCount = item.DividingCount.ToString();
				data.CCLD = item.CCLD.ToString().ToLower();
				data.VoltRange = CommonDefine.GetDisplayVoltageRange(item.VoltageRange, VoltageRangeUnit.V);
				result.Add(data);
			}

			return result;
		}
		public string GetFrequencyRange(int conditionType, string selectedFileName)
		{
			var cond = GetRecordCondition(conditionType, selectedFileName);
			if (cond != null) {
				return CommonDefine.GetDisplayFrequencyRange(cond.FrequencyRange);
			} else {
				// A missing condition gives an empty string here, just as the list methods give an
				// empty list and GetStopRecordingOnOff gives false.
				return string.Empty;
			}
		}
		/// <summary>
		/// This and the other Get...File/Record... methods below only forward to their counterparts
		/// with the same arguments.
		/// </summary>
		public string GetRecordFrequencyRange(int conditionType, string selectedFileName)
		{
			return GetFrequencyRange(conditionType, selectedFileName);
		}
		public bool GetStopRecordingOnOff(int conditionType, string selectedFileName)
		{
			var cond = GetRecordCondition(conditionType, selectedFileName);
			return cond != null ? cond.IsStopBySettingTime : false;
		}
		public bool GetFileStopRecordingOnOff(int conditionType, string selectedFileName)
		{
			return GetStopRecordingOnOff(conditionType, selectedFileName);
		}
		public string GetRecordingTime(int conditionType, string selectedFileName)
		{
			var cond = GetRecordCondition(conditionType, selectedFileName);
			if (cond != null) {
				return CommonDefine.GetDisplayTime(new TimeSpan(0, 0, cond.RecordingTime));
			} else {
				return string.Empty;
			}
		}
		public string GetFileRecordingTime(int conditionType, string selectedFileName)
		{
			return GetRecordingTime(conditionType, selectedFileName);
		}

		private IRecordCondition GetRecordCondition(int conditionType, string selectedFileName)
		{
			// A conditionType of 0 selects the current condition; any other value looks up
			// selectedFileName in the list. The lookup may return null, which every caller above
			// handles.
			if (conditionType == 0) {
				// 現在のコンディション
				return _mainModel.RecordConditionList.CurrentCondition;
			} else {
				// 選択中のファイルに対応したコンディション
				return _mainModel.RecordConditionList.GetRecordConditionInList(selectedFileName);
			}
		}

		#endregion
	}
}
