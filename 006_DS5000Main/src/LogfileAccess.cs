/*
 * Appends timestamped text lines to a log file that PrepareLogFile creates at the root of Z:\;
 * before that, and whenever the file is gone, both write methods skip writing.
 */
using System;
using System.IO;
using System.Text;

namespace DS5000Main
{
    public class LogfileAccess
    {

        private string _logFilePath = string.Empty;
        private Object _lockObject = new Object();
        /// <summary>
        /// Shift_JIS must be resolvable at first use; on .NET Core and later this needs a
        /// code-pages provider registered, or the type initializer throws.
        /// </summary>
        private static Encoding _enc = Encoding.GetEncoding("shift_jis");
        public void PrepareLogFile(string name)
        {
            string logFileName = System.DateTime.Now.ToString("yyyyMMdd_HHmmss_") + name + ".txt";
            _logFilePath = Path.Combine("Z:\\", logFileName);
            File.Create(_logFilePath).Close();
        }

        public bool IsExistFile()
        {
            return File.Exists(_logFilePath);
        }

        public void WriteLine(string log)
        {
            if (_logFilePath != string.Empty && File.Exists(_logFilePath))
            {
                lock (_lockObject)
                {
                    File.AppendAllText(_logFilePath, log + "\n", _enc);
                }
            }
        }

        public void WriteLineWithDataTime(string log)
        {
            if (_logFilePath != string.Empty && File.Exists(_logFilePath))
            {
                lock (_lockObject)
                {
                    File.AppendAllText(_logFilePath, DateTime.Now.ToString("HH:mm:ss,") + log + "\n", _enc);
                }
            }
        }


    }
}
