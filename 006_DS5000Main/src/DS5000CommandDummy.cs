/*
 * Implements IDS5000Command by returning fixed or random values in the shapes the interface
 * expects. The record status and the stop on/off flag are static, so all instances share them; the
 * file count and the record start time belong to each instance. Start, Record and Stop change the
 * status: Record also restarts the elapsed-time clock, and Stop counts a finished file. Most
 * setters ignore their input, and the query methods ignore their condition and file-name
 * arguments. Per-channel arrays have 13 entries to match GetInputChCount, and the rotation values
 * have 9 to match GetExtChCount.
 */
using DS5000LibraryForRemoteApp.Data;
using DS5000LibraryForRemoteApp.Enum;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DS5000Main
{
    //dummy data
    public class DS5000CommandDummy : IDS5000Command
    {
        /// <summary>
        /// Static, so every instance reports and changes the same status.
        /// </summary>
        static private RecordStatusEnum _recordStatus = RecordStatusEnum.STOP;
        static private bool _stopOnOff = false;
        /// <summary>
        /// Goes up by one on each Stop call and is never reset.
        /// </summary>
        private int _recordFileCount = 0;
        /// <summary>
        /// Set when the instance is built and again by Record; GetElapsedTime measures from it.
        /// </summary>
        private DateTime _timeStartRecord = DateTime.Now;

        #region 記録実行系
        /// <summary>記録状態</summary>
        public int GetStatus()
        {
            // Returns the enum's numeric value, not its name.
            return (int)_recordStatus;
        }
        /// <summary>記録ファイル個数</summary>
        public int GetRecordFileCount()
        {
            return _recordFileCount;
        }
        /// <summary>収録状態 周波数</summary>
        public string GetRecordFrequencyRange(int conditionType, string selectedFileName)
        {
            // A new Random on each call gives a whole number from 0 to 19 followed by kHz, e.g.
            // "7kHz". Both arguments are ignored.
            return new Random().Next(20).ToString() + "kHz";
        }
        /// <summary>経過時間</summary>
        public string GetElapsedTime()
        {
            // Only the hours, minutes and seconds parts are shown, two digits each. For example, 1
            // h 5 min 9 s gives "01:05:09"; whole days are dropped, so 25 h shows as "01".
            var timeSpan = (DateTime.Now - _timeStartRecord);
            return string.Format("{0}:{1}:{2}"
                , timeSpan.Hours.ToString("00")
                , timeSpan.Minutes.ToString("00")
                , timeSpan.Seconds.ToString("00"));
        }
        /// <summary>ファイル名</summary>
        public string GetFileName()
        {
            // Built from the current time of day, e.g. "14:05:09.orf". Two calls within the same
            // second return the same name.
            return DateTime.Now.ToString("HH:mm:ss") + ".orf";
        }
        /// <summary>記録実行コメント設定</summary>
        public bool SetMarker(string comment)
        {
            // The comment is discarded, and GetMarkerCount stays at 0.
            return true;
        }
        /// <summary>今回の録音で何回コメント設定を行ったか</summary>
        public int GetMarkerCount()
        {
            return 0;
        }
        /// <summary>記録開始</summary>
        public int Start()
        {
            // Leaves the elapsed time and the file count unchanged; only Record restarts the
            // clock.
            _recordStatus = RecordStatusEnum.START;
            return 0;
        }
        /// <summary>記録停止</summary>
        public void Stop()
        {
            // A file is counted on every Stop, whether or not Record was called before it.
            _recordFileCount++;
            _recordStatus = RecordStatusEnum.STOP;
        }
        /// <summary>記録実行</summary>
        public int Record()
        {
            _recordStatus = RecordStatusEnum.RECORD;
            // Restarting the clock here makes GetElapsedTime count from the latest Record.
            _timeStartRecord = DateTime.Now;
            return 0;
        }
        #endregion 記録実行系END

        #region 入力処理系

        /// <summary>入力チャンネル数</summary>
        public int GetInputChCount()
        {
            // This 13 matches the length of every per-channel array returned in this region and
            // the next.
            return 13;
        }
        /// <summary>チャンネルごとのレベル表示（入力チャンネル数分）</summary>
        public int[] GetInputChLevels()
        {
            Random random = new Random();
            // Thirteen independent values, each from 0 to 99.
            return new int[] { random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100), random.Next(100) };
        }
        /// <summary>チャンネルごとの電圧レンジ（入力チャンネル数分）</summary>
        public string[] GetInputChRangeValues()
        {
            Random random = new Random();
            // Each of the 13 entries is a number from 0 to 99 followed by " mV", e.g. "42 mV".
            return new string[] { random.Next(100).ToString()+ " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV", random.Next(100).ToString() + " mV" };
        }
        /// <summary>チャンネルごとの有効/無効（入力チャンネル数分）</summary>
        public bool[] GetInputChEnabled()
        {
            // The channels at index 3 and 9 are reported as disabled; all others are enabled.
            return new bool[] { true, true, true, false, true, true, true, true, true, false, true, true, true};
        }
        /// <summary>回転入力数</summary>
        public int GetExtChCount()
        {
            // Nine matches the nine values from GetExtChRevSpeedValues.
            return 9;
        }

        /// <summary>入力チャンネルの回転数</summary>
        public float[] GetExtChRevSpeedValues()
        {
            Random random = new Random();
            // NextDouble gives values from 0 up to but not including 1.
            return new float[] {(float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble()};
        }
        #endregion 入力処理系END

        #region OverRange / HoldLevel処理系

        /// <summary>チャンネル個別のオーバレンジ判定結果取得</summary>
        public bool[] GetOverRangeChs()
        {
            // Indices 0, 2, 4, 6, 8 and 10 are over range; indices 11 and 12 and the other odd
            // ones are not.
            return new bool[] { true,false, true, false, true, false, true, false, true, false, true, false ,false};
        }
        /// <summary>全チャンネルオーバレンジ判定結果取得</summary>
        public bool GetOverRangeAllChs()
        {
            // Returns true whatever GetOverRangeChs reports.
            return true;
        }

        /// <summary>チャンネルごとのホールドレベル取得</summary>
        public int[] GetInputChHoldLevels()
        {
            // All thirteen channels report a hold level of 100.
            return new int[] { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };
        }
        #endregion

        #region 電圧レンジ

        /// <summary>各チャンネルの電圧レンジ取得</summary>
        /// <returns>電圧レンジ　※GetInputChのインデックスと一致させるもの</returns>
        public string[] GetVoltRanges()
        {
            // Returns the three fixed ranges from GetVoltRangesDummy.
            return GetVoltRangesDummy();
        }

        /// <summary>
        /// Both indices are ignored, so GetVoltRanges returns the same list afterward.
        /// </summary>
        public void RegisterVoltRange(int inputChIndex,int voltRangeIndex)
        {
            // nop
        }
        #endregion 電圧レンジ

        #region サンプリング処理系

        /// <summary>標準高速選択時のサンプリング種類</summary>
        public int GetSamplingType()
        {
            // Fixed at 1; SetSampling below does not change it.
            return 1;
        }
        /// <summary>高分解能選択時のサンプリング種類</summary>
        public void SetSampling(int typeIndex, int freqRangeIndex)
        {
            // nop
        }

        /// <summary>サンプリング周波数レンジ取得 </summary>
        public string[] GetSamplingFrequencyRanges()
        {
            // Returns the 36-entry list from GetSamplingFrequencyRange40KHzDummy.
            return GetSamplingFrequencyRange40KHzDummy(); ;
        }       

        /// <summary>サンプリング周波数レンジ選択</summary>
        public int GetSamplingFrequencyRange()
        {
            // Stays 1 whatever SetSampling was given.
            return 1;
        }

        public string[] GetSamplingAudioSamples()
        {
            // Returns the ten audio sample rates from GetSamplingAudioSampleDummy.
            return GetSamplingAudioSampleDummy(); ;
        }

        public int GetSamplingAudioSample()
        {
            return 1;
        }
       

        #endregion サンプリング処理系END

        #region 自動停止系

        /// <summary>中止条件複数判定時 個別オンオフ状態取得</summary>
        public bool GetStopRecordingOnOff(int conditionType, string selectedFileName)
        {
            // The arguments are ignored. The result is the static flag last set by
            // SetStopRecordingOnOff on any instance.
            return _stopOnOff;
        }

        /// <summary>中止条件複数判定時 個別オンオフ設定</summary>
        public void SetStopRecordingOnOff(bool onOff)
        {
            // Writes the shared static flag, so every instance sees the new value.
            _stopOnOff = onOff;
        }

        /// <summary>指定レコードの記録可能時間</summary>
        public string GetRecordingTime(int conditionType, string selectedFileName)
        {
            // A fixed value; SetRecordingTime does not change it.
            return "00:11:22";
        }
        /// <summary>指定レコードの記録可能時間</summary>
        public void SetRecordingTime(string time)
        {
            // The time is only printed to the console and is not stored.
            Console.WriteLine(time);
        }
        /// <summary>記録可能時間取得</summary>
        public string GetRecordableTime()
        {
            return "00:22:11";
        }

        #endregion 自動停止系END

        #region 記録条件系

        #region 記録条件取得系

        public int GetFileCount()
        {
            // Thirty, the same count of entries that GetRecordingDataList builds.
            return 30;
        }

        public List<RecordingData> GetRecordingDataList()
        {
            List<RecordingData> recordingDataList = new List<RecordingData>();

            // Each of the 30 entries carries its index as text. FileSizeByte equals the index, 0
            // to 29, and the day part of Date runs from 30 down to 1.
            for (int i = 0; i < 30; i++)
            {
                RecordingData recordingData = new RecordingData();
                recordingData.Name = "Name of CH use Bootstrap's JavaScript modal plugin to add dialogs to your site for lightboxes,  " + i.ToString();
                recordingData.Length = "Length " + i.ToString();
                recordingData.FileSizeByte = i;
                recordingData.Date = (30 - i).ToString() + "/10/2022";
                recordingData.Comment = "Comment " + i.ToString();
                recordingDataList.Add(recordingData);
            }

            return recordingDataList;
        }

        public string GetCurrentCondition()
        {
            return "Name 2";
        }

        public List<ConditionData> GetConditionDataList()
        {
            List<ConditionData> recordingDataList = new List<ConditionData>();

            // The loop starts at 1, so there are 29 entries; both the index and the day part of
            // Date rise from 1 to 29.
            for (int i = 1; i < 30; i++)
            {
                ConditionData recordingData = new ConditionData();
                recordingData.Name = "Name of CH use Bootstrap's JavaScript modal plugin to add dialogs to your site for lightboxes" + i.ToString(); ;
                recordingData.Date = i.ToString() + "/10/2022";
                recordingDataList.Add(recordingData);
            }

            return recordingDataList;
        }

        public void LoadSelectedCondition(string fileName)
        {
            // Blocks the calling thread for 5 seconds; fileName is ignored.
            Thread.Sleep(5000);
        }

        public List<InputChannel> GetInputChList(int conditionType, string selectedFileName)
        {
            List<InputChannel> inputChannelList = new List<InputChannel>();

            // Twenty channels whatever the arguments are, and whatever GetInputChCount says.
            // Enabled holds the text "true", not a bool.
            for (int i = 0; i < 20; i++)
            {
                InputChannel inputChannel = new InputChannel();
                inputChannel.Name = "Name of CH use Bootstrap's JavaScript modal plugin to add dialogs to your site for lightboxes,   " + i.ToString();
                inputChannel.Enabled = "true";
                inputChannel.CCLD = "CCLD " + i.ToString();
                inputChannel.Coupling = "Coupling " + i.ToString();
                inputChannel.VoltRange = "VoltRange " + i.ToString();
                inputChannel.SenserDirection = "SenserDirection " + i.ToString();
                inputChannel.SenserNumber = "SenserNumber " + i.ToString();
                inputChannel.Comment = "Comment " + i.ToString();
                inputChannelList.Add(inputChannel);
            }

            return inputChannelList;
        }

        public List<CalibChannel> GetCalibChList(int conditionType, string selectedFileName)
        {
            List<CalibChannel> calibChannelList = new List<CalibChannel>();

            // Twenty calibration entries, each field set to its own label plus the index, e.g.
            // "Unit 3".
            for (int i = 0; i < 20; i++)
            {
                CalibChannel calibChannel = new CalibChannel();
                calibChannel.Name = "Name of CH use Bootstrap's JavaScript modal plugin to add dialogs to your site for lightboxes,   " + i.ToString();
                calibChannel.Unit = "Unit " + i.ToString();
                calibChannel.EUType = "EUType " + i.ToString();
                calibChannel.EUValue = "EUValue " + i.ToString();
                calibChannel.RefValue = "RefValue " + i.ToString();
                calibChannel.OffsetDb = "OffsetDb " + i.ToString();
                calibChannel.OffsetEu = "OffsetEu " + i.ToString();
                calibChannelList.Add(calibChannel);
            }

            return calibChannelList;
        }

        public List<RevChannel> GetRevChList(int conditionType, string selectedFileName)
        {
            List<RevChannel> revChannelList = new List<RevChannel>();

            // Twenty rotation entries, labelled the same way; DividingOnOff is the text "false"
            // for all of them.
            for (int i = 0; i < 20; i++)
            {
                RevChannel revChannel = new RevChannel();
                revChannel.Name = "Name of CH use Bootstrap's JavaScript modal plugin to add dialogs to your site for lightboxes,   " + i.ToString();
                revChannel.PR = "PR " + i.ToString();
                revChannel.Coupling = "Coupling " + i.ToString();
                revChannel.Slope = "Slope " + i.ToString();
                revChannel.DetectionLevel = "DetectionLevel " + i.ToString();
                revChannel.Hysteresis = "Hysteresis " + i.ToString();
                revChannel.DividingOnOff = "false";
                revChannel.DividingCount = "DividingCount " + i.ToString();
                revChannel.CCLD = "CCLD " + i.ToString();
                revChannel.VoltRange = "VoltRange " + i.ToString();
                revChannelList.Add(revChannel);
            }

            return revChannelList;
        }

        /// <summary>周波数レンジ</summary>
        public string GetFrequencyRange(int conditionType, string selectedFileName)
        {
            // A fixed text whatever the arguments are.
            return "20hz";
        }

        /// <summary>条件 個別オンオフ状態取得</summary>
        public bool GetFileStopRecordingOnOff(int conditionType, string selectedFileName)
        {
            // Always false, with no link to the flag used by GetStopRecordingOnOff.
            return false;
        }
        /// <summary>記録可能時間取得</summary>
        public string GetFileRecordingTime(int conditionType, string selectedFileName)
        {
            // The same fixed text as GetRecordingTime returns.
            return "00:11:22";
        }


        #endregion 記録条件取得

        #endregion 記録条件系END

        #region dummy data

        public string[] GetVoltRangesDummy()
        {
            // Three entries, the same ones GetVoltRanges returns.
            return new string[] { "44.7mV", "1.41V", "44.7V"};
        }

        public string[] GetSamplingFrequencyRange40KHzDummy()
        {
            // Thirty-six entries from 40.00kHz down to 1.0Hz. In each one the bracketed value is
            // 2.56 times the first, e.g. 40.00kHz and 102.40kHz, rounded where the product has
            // more digits (6.4 × 2.56 = 16.384 gives 16.38).
            return new string[] { "40.00kHz(102.40kHz)", "20.00kHz(51.20kHz)", "10.00kHz(25.60kHz)", "8.00kHz(20.48kHz)", "5.00kHz(12.80kHz)", "4.00kHz(10.24kHz)", "2.50kHz(6.40kHz)", "2.00kHz(5.12kHz)", "1.60kHz(4.10kHz)", "1.00kHz(2.56kHz)", "800.0Hz(2048.00Hz)", "500.0Hz(1280.00Hz)", "400.0Hz(1024.00Hz)", "320.0Hz(819.20Hz)", "250.0Hz(640.00Hz)", "200.0Hz(512.00Hz)", "160.0Hz(409.60Hz)", "100.0Hz(256.00Hz)", "80.0Hz(204.80Hz)", "64.0Hz(163.84Hz)", "50.0Hz(128.00Hz)", "40.0Hz(102.40Hz)", "32.0Hz(81.92Hz)", "25.0Hz(64.00Hz)", "20.0Hz(51.20Hz)", "16.0Hz(40.96Hz)", "10.0Hz(25.60Hz)", "8.0Hz(20.48Hz)", "6.4Hz(16.38Hz)", "5.0Hz(12.80Hz)", "4.0Hz(10.24Hz)", "3.2Hz(8.19Hz)", "2.5Hz(6.40Hz)", "2.0Hz(5.12Hz)", "1.6Hz(4.10Hz)", "1.0Hz(2.56Hz)" };
        }

        public string[] GetSamplingFrequencyRange100KHzDummy()
        {
            // Thirty-four entries from 100.00kHz down to 1.0Hz, with the same 2.56 ratio, e.g.
            // 100.00kHz and 256.00kHz.
            return new string[] { "100.00kHz(256.00kHz)", "50.00kHz(128.00kHz)", "25.00kHz(64.00kHz)", "20.00kHz(51.20kHz)", "10.00kHz(25.60kHz)", "5.00kHz(12.80kHz)", "4.00kHz(10.24kHz)", "2.50kHz(6.40kHz)", "2.00kHz(5.12kHz)", "1.00kHz(2.56kHz)", "800.0Hz(2048.00Hz)", "500.0Hz(1280.00Hz)", "400.0Hz(1024.00Hz)", "250.0Hz(640.00Hz)", "200.0Hz(512.00Hz)", "160.0Hz(409.60Hz)", "100.0Hz(256.00Hz)", "80.0Hz(204.80Hz)", "50.0Hz(128.00Hz)", "40.0Hz(102.40Hz)", "32.0Hz(81.92Hz)", "25.0Hz(64.00Hz)", "20.0Hz(51.20Hz)", "16.0Hz(40.96Hz)", "10.0Hz(25.60Hz)", "8.0Hz(20.48Hz)", "6.4Hz(16.38Hz)", "5.0Hz(12.80Hz)", "4.0Hz(10.24Hz)", "3.2Hz(8.19Hz)", "2.5Hz (6.40Hz)", "2.0Hz(5.12Hz)", "1.6Hz(4.10Hz)", "1.0Hz(2.56Hz)" };
        }

        public string[] GetSamplingAudioSampleDummy()
        {
            // Ten entries. Here too the bracketed value is about 2.56 times the first: 37.50kHz
            // gives 96.0kHz, and 9.38kHz gives 24.0kHz once rounded.
            return new string[] { "37.50kHz(96.0kHz)", "25.00kHz(64.0kHz)", "18.75kHz(48.0kHz)", "12.50kHz(32.0kHz)", "9.38kHz(24.0kHz)", "6.25kHz(16.0kHz)", "4.69kHz(12.0kHz)", "3.13kHz(8.0kHz)", "2.34kHz(6.0kHz)", "1.56kHz(4.0kHz)" };
        }

        #endregion dummy data


    }
}
