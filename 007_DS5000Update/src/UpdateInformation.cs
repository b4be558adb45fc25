namespace DS5000Update
{
    /// <summary>
    /// DM情報
    /// </summary>
    public class UpdateInformation
    {
        // IPAddress
        public string IPAddress { get; set; }

        // Applications更新　アップデートのバージョン確認　-> はい
        public bool IsApplicationEnabledUpdate { get; set; }

        // Dsp更新　アップデートのバージョン確認　-> はい
        public bool IsDspEnabledUpdate { get; set; }

        // New Applications version
        public string NewApplicationVersion { get; set; }

        // New Dsp version
        public string NewDspVersion { get; set; }

        // Application更新成否
        public bool IsApplicationSuccessd { get; set; }

        // Dsp更新成否
        public bool IsDspSuccessed { get; set; }
    }
}
