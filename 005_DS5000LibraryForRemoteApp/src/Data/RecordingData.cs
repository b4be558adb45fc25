/*
 * Holds one recording's details and turns its byte count and second count into display text.
 * FileSize and Length change only through UpdateFileSize and UpdateLength, so set FileSizeByte and
 * RecordingSecond before calling them.
 */
using System;

namespace DS5000LibraryForRemoteApp.Data
{
    public class RecordingData
    {
        public const string INVALID_INFO_DISPLAY = "-";
        public string Name { get; set; }
        public string Length { get; set; }
        public string FileSize { get; private set; }
        public string Date { get; set; }
        public string Comment { get; set; }
        public long FileSizeByte { get; set; }
        public int RecordingSecond { get; set; }

        /// <summary>
        /// Shows GB or MB only when the value is strictly above 1: 1,572,864 bytes gives 1.50 MB,
        /// but exactly 1,048,576 gives 1024.00 KB; F2 uses the current culture's decimal mark.
        /// </summary>
        public void UpdateFileSize() 
        {
            string strFileSize;
            string format = "F2";
            double fileSizeKB = FileSizeByte / 1024d;
            double fileSizeMB = fileSizeKB / 1024;
            double fileSizeGB = fileSizeMB / 1024;
            if (fileSizeMB > 1)
            {
                if (fileSizeGB > 1)
                {
                    strFileSize = fileSizeGB.ToString(format) + " GB";
                }
                else
                {
                    strFileSize = fileSizeMB.ToString(format) + " MB";
                }
            }
            else
            {
                strFileSize = fileSizeKB.ToString(format) + " KB";
            }

            FileSize = strFileSize;
        }

        /// <summary>
        /// Folds whole days into the hour field: 90061 seconds gives 25:01:01; zero or negative
        /// seconds give the dash.
        /// </summary>
        public void UpdateLength()
        {
            if (RecordingSecond > 0)
            {
                TimeSpan time = new TimeSpan(0, 0, RecordingSecond);
                Length = string.Format("{0:00}:{1:00}:{2:00}", (time.Days * 24) + time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                Length = INVALID_INFO_DISPLAY;
            }
        }
    }
}
