using System;
using System.IO;
using Newtonsoft.Json;

namespace DS5000Main
{
    /// <summary>
    /// DS5000の設定ファイル (DS5000Condition.d5c) の内容
    /// </summary>
    public class Condition
    {
        /// <summary> DS名 </summary>
        public string DSName { get; set; } = string.Empty;
        /// <summary> フォン出力チャンネル番号 </summary>
        public int PhoneOutCHNumber { get; set; }
        /// <summary> フォン出力音量 </summary>
        public int PhoneOutVolume { get; set; } = 1;
        /// <summary> バックライトOFFタイマー利用有無 </summary>
        public bool IsLightOffTimer { get; set; }
        /// <summary> バックライトOFF時間[分] </summary>
        public int LightOffTimeMinute { get; set; } = 1;
        /// <summary> 記録対象ストレージ </summary>
        public CommonDefine.StorageType RecordingTargetStorage { get; set; }
        /// <summary> レベルモニタの表示方法 </summary>
        public CommonDefine.LevelMonitorDisplayType LevelMonitorDisplayType { get; set; }
        /// <summary> 無線LANのパスワード (空なら起動時に作成) </summary>
        public string WirelessPassword { get; set; } = string.Empty;
    }

    /// <summary>
    /// 設定ファイルの読み書き (JSON)
    /// </summary>
    public class ConditionFileAccess
    {
        /// <summary> 設定 </summary>
        public Condition Condition { get; private set; } = new Condition();

        /// <summary>
        /// 設定をファイルに保存する
        /// </summary>
        public void Serialize(string path)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(Condition, Formatting.Indented));
        }

        /// <summary>
        /// ファイルから設定を読み込む。ファイルが無いか読めない場合は初期値のまま。
        /// </summary>
        public void Deserialize(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }

            try
            {
                Condition = JsonConvert.DeserializeObject<Condition>(File.ReadAllText(path)) ?? new Condition();
            }
            catch (Exception)
            {
                Condition = new Condition();
            }
        }
    }
}
