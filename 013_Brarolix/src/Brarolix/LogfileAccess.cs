/*
 * Appends text lines to a log file placed beside the executing assembly, encoded as Shift_JIS.
 * PrepareLogFile must run first: until it sets the path, both write methods silently drop their
 * input.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Brarolix
{
    public class LogfileAccess
    {
        private string _logFilePath = string.Empty;
        private object _lockObject = new object();
        private static System.Text.Encoding _enc = Encoding.GetEncoding("shift_jis");
        public void PrepareLogFile(string name)
        {
            string logFileFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // With name "trace" this yields something like "yyyyMMdd_HHmmss_trace.txt", so each
            // preparation gets a fresh file.
            string logFileName = DateTime.Now.ToString("yyyyMMdd_HHmmss_") + name + ".txt";
            _logFilePath = Path.Combine(logFileFolder, logFileName);
            // Create also truncates an existing file; Close releases the handle so the later
            // appends can open it.
            File.Create(_logFilePath).Close();
        }

        // ログファイルに書込み
        public void WriteLine(string log)
        {
            if (_logFilePath != String.Empty)
            {
                // This lock only orders writers that share this instance.
                lock (_lockObject)
                {
                    File.AppendAllText(_logFilePath, log + "\n", _enc);
                }
            }
        }

        // ログファイルへ日時付き書込み
        public void WriteLineWithDataTime(string log)
        {
            if (_logFilePath != String.Empty)
            {
                lock (_lockObject)
                {
                    // Lines look like "13:05:09,message".
                    File.AppendAllText(_logFilePath, DateTime.Now.ToString("HH:mm:ss,") + log + "\n", _enc);
                }
            }
        }
    }
}
