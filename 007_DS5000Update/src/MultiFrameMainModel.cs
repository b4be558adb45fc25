/*
 * Holds the state behind the main window that updates several units. UpdateInformation searches
 * from the own adapter address and connects. It then fills HardwareInfoItems with every unit
 * found, marking as online those in the connection's frame list. DatagridSelectedChanged copies
 * the selected row's online details into the bound properties and DetailInfoItems. Update and
 * AllUpdate build UpdateInformation records from online frames only, send them and hand the same
 * array to the controller's update window. WaitUpdateResult polls those records until their
 * success flags match what was asked. Close disposes the one hardware access object that all other
 * methods use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Brarolix;
using USBTools;
using static DS5000Update.DS5000UpdateConstants;

namespace DS5000Update
{
    /// <summary>
    /// Mainウィンドウ用Modelクラス: the units found from the own adapter address, the details of the
    /// selected one, and the update of one or all of them.
    /// </summary>
    public class MultiFrameMainModel : BindableBase
    {
        /// <summary>
        /// Pause between two rounds of result queries in WaitUpdateResult. The timeout is only
        /// checked between rounds, so a wait can overrun it by up to this pause plus the time the
        /// queries take.
        /// </summary>
        private static readonly TimeSpan UpdateResultInterval = TimeSpan.FromSeconds(1);

        private readonly DS5000UpdateController _ds5000UpdateController;
        /// <summary>
        /// One access object for the model's lifetime, bound to the own adapter address;
        /// UpdateInformation disconnects and reconnects it on each search.
        /// </summary>
        private readonly HardwareAccessDS5000 _hardwareAccess;
        /// <summary>
        /// Empty string when no file was given, otherwise the value from GetFileVersion; shown as
        /// NewValue in the details and copied into every UpdateInformation record.
        /// </summary>
        private readonly string _newApplicationVersion;
        private readonly string _newDspVersion;
        /// <summary>
        /// Frames from the last successful Connect, replaced whole on each search and empty after a
        /// failed one; FindOnlineFrame matches them by DetailInfo.IPAddress.
        /// </summary>
        private List<HardwareInfo> _onlineFrames = new List<HardwareInfo>();

        /// <summary>
        /// -1 means no row; every reader bounds-checks it, so an out-of-range value yields empty
        /// details and no update.
        /// </summary>
        private int _selectedIndex = -1;
        private string _inputChannelCount;
        private string _externalChannelCount;
        private string _outputChannelCount;
        private string _ipAddress;
        private string _applicationVersion;
        private string _dspVersion;
        /// <summary>
        /// Set once in the constructor from whether a file path was given; StartUpdate copies both
        /// flags into every record.
        /// </summary>
        private bool _isApplicationEnabledUpdate;
        private bool _isDspEnabledUpdate;

        /// <summary>
        /// The setter only raises the change notification; the details refresh only when
        /// DatagridSelectedChanged is called.
        /// </summary>
        public int SelectedIndex { get => _selectedIndex; set => SetProperty(ref _selectedIndex, value); }
        public string InputChannelCount { get => _inputChannelCount; set => SetProperty(ref _inputChannelCount, value); }
        public string ExternalChannelCount { get => _externalChannelCount; set => SetProperty(ref _externalChannelCount, value); }
        public string OutputChannelCount { get => _outputChannelCount; set => SetProperty(ref _outputChannelCount, value); }
        public string IPAddress { get => _ipAddress; set => SetProperty(ref _ipAddress, value); }
        public string ApplicationVersion { get => _applicationVersion; set => SetProperty(ref _applicationVersion, value); }
        public string DspVersion { get => _dspVersion; set => SetProperty(ref _dspVersion, value); }
        public bool IsApplicationEnabledUpdate { get => _isApplicationEnabledUpdate; set => SetProperty(ref _isApplicationEnabledUpdate, value); }
        public bool IsDspEnabledUpdate { get => _isDspEnabledUpdate; set => SetProperty(ref _isDspEnabledUpdate, value); }

        /// <summary>
        /// One row per distinct address string, with No counting from 1 in the order of adding.
        /// </summary>
        public ObservableCollection<DataGridSettings> HardwareInfoItems { get; } = new ObservableCollection<DataGridSettings>();
        /// <summary>
        /// Three rows (address, application, DSP) while a row is selected, empty otherwise.
        /// </summary>
        public ObservableCollection<DetailSettings> DetailInfoItems { get; } = new ObservableCollection<DetailSettings>();

        /// <summary>
        /// A given application or DSP file turns its part's update on; the file's version (or its
        /// name) is the new version shown.
        /// </summary>
        public MultiFrameMainModel(DS5000UpdateController ds5000UpdateController, string ownIPAddress, string applicationFile, string dspFile)
        {
            _ds5000UpdateController = ds5000UpdateController;
            _hardwareAccess = new HardwareAccessDS5000(ownIPAddress);
            _newApplicationVersion = GetFileVersion(applicationFile);
            _newDspVersion = GetFileVersion(dspFile);
            // A null path turns the part's update off; the flag depends only on whether a path was
            // given, and the version was already read from the file above.
            IsApplicationEnabledUpdate = applicationFile != null;
            IsDspEnabledUpdate = dspFile != null;
        }

        private static string GetFileVersion(string path)
        {
            // No path gives an empty string; a file without a version resource has a null
            // FileVersion, so its name without extension is shown instead, e.g. "dsp_2.1.bin"
            // gives "dsp_2.1".
            return path == null ? string.Empty : FileVersionInfo.GetVersionInfo(path).FileVersion ?? Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// 情報更新: searches again, opens every unit found and lists them, the opened ones online.
        /// </summary>
        public void UpdateInformation()
        {
            // Dropping an earlier connection first makes each search start from a new Connect.
            if (_hardwareAccess.IsActive)
            {
                _hardwareAccess.Disconnect();
            }
            // serverInfoList holds the units that answered the search, whether or not they can be
            // opened.
            _hardwareAccess.SearchHardware(out string modelName, out List<ServerInformation> serverInfoList);
            // Any result other than Success empties the online list, so every row then shows the
            // offline status and neither update button sends anything.
            _onlineFrames = _hardwareAccess.Connect() == MeasurementControlResult.Success
                ? _hardwareAccess.FrameInformations.ToList()
                : new List<HardwareInfo>();

            HardwareInfoItems.Clear();
            // Union keeps first-seen order and drops exact string duplicates: searched addresses
            // first, then online frames not found by the search. For example, search {A, B} and
            // online {B, C} give rows A, B, C numbered 1 to 3. The two address sources merge only
            // when written identically.
            foreach (var ipAddress in serverInfoList.Select(x => x.IPAddress.ToString())
                .Union(_onlineFrames.Select(x => x.DetailInfo.IPAddress)))
            {
                // No is taken before the row is added, so it runs 1, 2, 3. The status text is the
                // online one when FindOnlineFrame finds the address.
                HardwareInfoItems.Add(new DataGridSettings
                {
                    No = HardwareInfoItems.Count + 1,
                    IPAddress = ipAddress,
                    Status = FindOnlineFrame(ipAddress) != null ? Properties.DS5000Update.UI_DSCF20_01_007 : Properties.DS5000Update.UI_DSCF20_01_004,
                });
            }
            // Selects the first row, or none for an empty list. The explicit refresh is needed
            // because the setter does not refresh the details, and it raises nothing when the
            // index was already 0.
            SelectedIndex = HardwareInfoItems.Count > 0 ? 0 : -1;
            DatagridSelectedChanged();
        }

        /// <summary>
        /// 選択フレームの詳細を表示
        /// </summary>
        public void DatagridSelectedChanged()
        {
            // An index outside the rows counts as no selection, clearing every field below.
            var row = SelectedIndex >= 0 && SelectedIndex < HardwareInfoItems.Count ? HardwareInfoItems[SelectedIndex] : null;
            // A row found by the search but not opened keeps its address, while the channel counts
            // and versions become empty strings.
            var frame = row == null ? null : FindOnlineFrame(row.IPAddress);
            IPAddress = row?.IPAddress ?? string.Empty;
            InputChannelCount = frame?.InputChannelCount.ToString() ?? string.Empty;
            ExternalChannelCount = frame?.ExternalChannelCount.ToString() ?? string.Empty;
            OutputChannelCount = frame?.OutputChannelCount.ToString() ?? string.Empty;
            ApplicationVersion = frame?.ApplicationVersion ?? string.Empty;
            DspVersion = frame?.DspVersion ?? string.Empty;

            // The details list is rebuilt on each call, with the new versions shown next to the
            // unit's current ones.
            DetailInfoItems.Clear();
            if (row != null)
            {
                DetailInfoItems.Add(new DetailSettings { Item = Properties.DS5000Update.UI_DSCF20_01_009, Value = IPAddress });
                DetailInfoItems.Add(new DetailSettings { Item = Properties.DS5000Update.UI_DSCF20_01_010, Value = ApplicationVersion, NewValue = _newApplicationVersion });
                DetailInfoItems.Add(new DetailSettings { Item = Properties.DS5000Update.UI_DSCF20_01_011, Value = DspVersion, NewValue = _newDspVersion });
            }
        }

        /// <summary>
        /// UPDATEボタン押下: updates the selected unit, if online.
        /// </summary>
        public void Update()
        {
            // No selection or an offline row gives an empty array, which StartUpdate ignores.
            var frame = SelectedIndex >= 0 && SelectedIndex < HardwareInfoItems.Count ? FindOnlineFrame(HardwareInfoItems[SelectedIndex].IPAddress) : null;
            StartUpdate(frame == null ? new HardwareInfo[0] : new[] { frame });
        }

        /// <summary>
        /// ALL UPDATEボタン押下: updates every online unit.
        /// </summary>
        public void AllUpdate()
        {
            // The live list is passed; StartUpdate turns it into its own array before sending.
            StartUpdate(_onlineFrames);
        }

        /// <summary>
        /// CANCELボタン押下
        /// </summary>
        public void Cancel()
        {
            // Only asks the controller to close the window; disconnecting is left to Close.
            _ds5000UpdateController.CloseMainWindow();
        }

        /// <summary>
        /// Leaves the units: each is finalized and closed.
        /// </summary>
        public void Close()
        {
            if (_hardwareAccess.IsActive)
            {
                _hardwareAccess.Disconnect();
            }
            // Disposal follows the disconnect, so an active connection is ended first.
            _hardwareAccess.Dispose();
        }

        /// <summary>
        /// In the check below &amp;&amp; binds tighter than ||, so it reads: neither part chosen,
        /// or no frames given.
        /// </summary>
        private void StartUpdate(IEnumerable<HardwareInfo> frames)
        {
            // Nothing is sent when no part is chosen or no unit is online.
            if (!IsApplicationEnabledUpdate && !IsDspEnabledUpdate || !frames.Any())
            {
                return;
            }
            // Every frame gets the same flags and new versions; the one array goes to SendUpdate
            // and then to the update window.
            var updateInfoItems = frames.Select(frame => new UpdateInformation
            {
                IPAddress = frame.DetailInfo.IPAddress,
                IsApplicationEnabledUpdate = IsApplicationEnabledUpdate,
                IsDspEnabledUpdate = IsDspEnabledUpdate,
                NewApplicationVersion = _newApplicationVersion,
                NewDspVersion = _newDspVersion,
            }).ToArray();
            // Commands are sent before the update window opens with the same records.
            SendUpdate(updateInfoItems);
            _ds5000UpdateController.ShowUpdateWindow(updateInfoItems);
        }

        /// <summary>
        /// Sends each unit the update of the parts asked for: both (全アップデート), the application
        /// or the DSP only.
        /// </summary>
        internal void SendUpdate(UpdateInformation[] updateInfoItems)
        {
            foreach (var updateInfo in updateInfoItems)
            {
                // Given StartUpdate's check, a record reaching the last branch asks for the DSP
                // only.
                if (updateInfo.IsApplicationEnabledUpdate && updateInfo.IsDspEnabledUpdate)
                {
                    _hardwareAccess.AllUpdate(updateInfo);
                }
                else if (updateInfo.IsApplicationEnabledUpdate)
                {
                    _hardwareAccess.ApplicationUpdate(updateInfo);
                }
                else
                {
                    _hardwareAccess.DspUpdate(updateInfo);
                }
            }
        }

        /// <summary>
        /// Asks the units for their update result until every part asked for has succeeded (true),
        /// or the time is up or the wait is cancelled (false).
        /// </summary>
        internal bool WaitUpdateResult(UpdateInformation[] updateInfoItems, TimeSpan timeout, CancellationToken cancellationToken)
        {
            // The clock starts before the first query round, so the timeout covers the first
            // round's queries too.
            var stopwatch = Stopwatch.StartNew();
            while (true)
            {
                // Records already finished are not queried again in later rounds.
                foreach (var updateInfo in updateInfoItems.Where(x => !IsUpdateFinished(x)))
                {
                    _hardwareAccess.GetUpdateResult(updateInfo);
                }
                // An empty array counts as finished at once and returns true without a query.
                if (updateInfoItems.All(IsUpdateFinished))
                {
                    return true;
                }
                // The timeout is tested first; otherwise WaitOne blocks up to UpdateResultInterval
                // and returns true early when the token is cancelled. With a 10 s timeout, the
                // call returns false in the first round that starts after 10 s.
                if (stopwatch.Elapsed >= timeout || cancellationToken.WaitHandle.WaitOne(UpdateResultInterval))
                {
                    return false;
                }
            }
        }

        private static bool IsUpdateFinished(UpdateInformation updateInfo)
        {
            // Each success flag must equal its request flag. For an application-only update, this
            // needs application success true and DSP success false.
            return updateInfo.IsApplicationSuccessd == updateInfo.IsApplicationEnabledUpdate
                && updateInfo.IsDspSuccessed == updateInfo.IsDspEnabledUpdate;
        }

        private HardwareInfo FindOnlineFrame(string ipAddress)
        {
            // First frame whose address string matches exactly, or null when the unit is not
            // online.
            return _onlineFrames.FirstOrDefault(x => x.DetailInfo.IPAddress == ipAddress);
        }
    }
}
