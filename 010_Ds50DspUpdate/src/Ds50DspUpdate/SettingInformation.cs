namespace Ds50DspUpdate
{
    /// <summary>
    /// Firmware versions bundled with the updater and the firmware set to write.
    /// A version stays null when its INI file was not found.
    /// </summary>
    public class SettingInformation
    {
        /// <summary>DS2000用ファームウェアのバージョン</summary>
        public string Ds2000FileVersion { get; set; }

        /// <summary>DS3000用ファームウェアのバージョン</summary>
        public string Ds3000FileVersion { get; set; }

        /// <summary>DS5000用ファームウェアのバージョン</summary>
        public string Ds5000FileVersion { get; set; }

        /// <summary>書き込むファームウェア</summary>
        public DspUpdateUtility.UpdateFiles UpdateFile { get; set; }
    }
}
