using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DS50RecordCondition
{
    /// <summary>
    /// 記録条件リスト: the condition files of the list folder (at most
    /// MAX_RECORD_CONDITION_FILE_COUNT_DS50) and the current condition, which is kept as the one
    /// condition file of the current folder so that it is loaded again after a restart.
    /// </summary>
    public class RecordConditionList
    {
        private const string FILE_EXTENSION = ".d5r";
        /// <summary>
        /// Where the current condition is saved when the current folder held none.
        /// </summary>
        private const string DEFAULT_FILE_NAME = "Default" + FILE_EXTENSION;

        private string _listDirectoryPath;
        private string _currentDirectoryPath;
        private RecordCondition _currentCondition = new RecordCondition();
        // Replaced whole, never changed in place, so that a reader on another thread keeps a whole list.
        private List<RecordCondition> _conditions = new List<RecordCondition>();

        public IRecordCondition CurrentCondition => _currentCondition;

        public string CurrentConditionDisplayFileName => Path.GetFileNameWithoutExtension(_currentCondition.FilePath) ?? string.Empty;

        public IReadOnlyCollection<IRecordCondition> ConditionFiles => _conditions;

        /// <summary>
        /// 記録条件リストの読込
        /// </summary>
        public void LoadConditions(string directoryPath)
        {
            _listDirectoryPath = directoryPath;
            _conditions = GetConditionFilePaths(directoryPath)
                .Select(RecordCondition.Load)
                .Where(condition => condition != null)
                .Take(RecordConditionConstants.MAX_RECORD_CONDITION_FILE_COUNT_DS50)
                .ToList();
        }

        /// <summary>
        /// 現在の記録条件の読込. Without a readable file the default condition becomes current.
        /// </summary>
        public void LoadCurrentCondition(string directoryPath, out bool isSuccess)
        {
            _currentDirectoryPath = directoryPath;
            RecordCondition condition = GetConditionFilePaths(directoryPath)
                .Select(RecordCondition.Load)
                .FirstOrDefault(loaded => loaded != null);
            isSuccess = (condition != null);
            _currentCondition = condition ?? new RecordCondition { FilePath = Path.Combine(directoryPath, DEFAULT_FILE_NAME) };
        }

        /// <summary>
        /// 記録条件の読込: the named list file becomes the current condition.
        /// </summary>
        public bool SwitchCurrentCondition(string fileName)
        {
            RecordCondition source = FindCondition(fileName);
            if (source == null)
            {
                return false;
            }
            try
            {
                foreach (string path in GetConditionFilePaths(_currentDirectoryPath))
                {
                    File.Delete(path);
                }
                string currentPath = Path.Combine(_currentDirectoryPath, source.FileName);
                File.Copy(source.FilePath, currentPath);
                RecordCondition condition = RecordCondition.Load(currentPath);
                if (condition == null)
                {
                    return false;
                }
                _currentCondition = condition;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 記録条件の削除
        /// </summary>
        public bool DeleteCondition(string fileName)
        {
            RecordCondition condition = FindCondition(fileName);
            if (condition == null)
            {
                return false;
            }
            try
            {
                File.Delete(condition.FilePath);
            }
            catch (Exception)
            {
                return false;
            }
            LoadConditions(_listDirectoryPath);
            return true;
        }

        /// <summary>
        /// 記録条件のインポート: copies a condition file of another folder into the list folder.
        /// Refused when the list already holds the maximum count.
        /// </summary>
        public bool ImportCondition(string filePath)
        {
            if (_conditions.Count >= RecordConditionConstants.MAX_RECORD_CONDITION_FILE_COUNT_DS50 || RecordCondition.Load(filePath) == null)
            {
                return false;
            }
            try
            {
                File.Copy(filePath, Path.Combine(_listDirectoryPath, Path.GetFileName(filePath)), true);
            }
            catch (Exception)
            {
                return false;
            }
            LoadConditions(_listDirectoryPath);
            return true;
        }

        /// <summary>
        /// リスト内の記録条件. Null when the list holds no such file.
        /// </summary>
        public IRecordCondition GetRecordConditionInList(string fileName)
        {
            return FindCondition(fileName);
        }

        public void SetFrequencyRangeOfCurrentCondition(double frequencyRange)
        {
            _currentCondition.FrequencyRange = frequencyRange;
            _currentCondition.Save();
        }

        public void SetVoltageRangeOfCurrentCondition(int channel, int voltageRange)
        {
            _currentCondition.InputChannels[channel].VoltageRange = voltageRange;
            _currentCondition.Save();
        }

        public void SetIsStopByRecordingTimeOfCurrentCondition(bool isStopByRecordingTime)
        {
            _currentCondition.IsStopBySettingTime = isStopByRecordingTime;
            _currentCondition.Save();
        }

        public void SetRecordingTimeOfCurrentCondition(int recordingTime)
        {
            _currentCondition.RecordingTime = recordingTime;
            _currentCondition.Save();
        }

        private RecordCondition FindCondition(string fileName)
        {
            return _conditions.FirstOrDefault(condition => condition.FileName == fileName);
        }

        private static IEnumerable<string> GetConditionFilePaths(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.GetFiles(directoryPath, "*" + FILE_EXTENSION).OrderBy(path => path, StringComparer.OrdinalIgnoreCase);
        }
    }
}
