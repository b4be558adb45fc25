/*
 * Shows one settings panel at a time from a fixed list of viewers, stepping through them with
 * increment and decrement buttons and skipping the recording-related panels while the connect
 * status is Application. A polling loop on a worker thread calls UpdateAllView about every 600 ms
 * on the UI thread. That refresh updates the header, pushes recording status to the remote app
 * client while the wireless access point is on, raises a dialog when recording stops on an error,
 * and refreshes each panel the connect status allows. Mouse and key handlers send a backlight
 * command, clear the power popup flag and open disk management.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DS5000LibraryForRemoteApp;
using RenveLin;


using static DS5000Main.CommonDefine;
using static DS5000Main.DS5000Methods;
using static DS5000Main.MainModel;
using static RenveLin.CommonDefine50;
using DS5000LibraryForRemoteApp.Enum;

namespace DS5000Main
{
    public partial class MainView : Window
    {
        /// <summary>
        /// Win32 call that sets this process's shutdown order relative to other processes at system
        /// shutdown; the constructor calls it once with fixed arguments.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int SetProcessShutdownParameters(int level, int flags);
        private DS5000MainController _controller;
        private MainModel _mainModel;
        private SignalRClient _remoteAppClient;
        /// <summary>
        /// Members follow the order in which the constructor adds viewers, because the current
        /// index is cast to this enum for the label and compared with it for the skip rule; the
        /// three Development values have viewers only in development mode.
        /// </summary>
        private enum PanelType
        {
            Communication,
            Device,
            PhoneOut,
            Recording,
            Wireless,
            Condition,
            Memory,
            BackLight,
            Unit,
            Power,
            Version,
            System,
            Development,
            Development2,
            Development3,
        }
        /// <summary>
        /// Recording, Wireless, Condition and Memory are indices 3 to 6, a contiguous run, so
        /// stepping past them while connected moves between PhoneOut (2) and BackLight (7).
        /// </summary>
        static private PanelType[] _recordingRelatedPanel =
        {
            PanelType.Recording,
            PanelType.Condition,
            PanelType.Memory,
            PanelType.Wireless
        };

        private List<IViewer> _displayPanels = new List<IViewer>();

        private int _displayPanelNo;
        /// <summary>
        /// Copy of the model's connect status, taken at the start of each UpdateDisplay; the step
        /// methods read this copy rather than the model.
        /// </summary>
        private ConnectStatus _connectStatus;

        public MainView(DS5000MainController controller, MainModel model, SignalRClient remoteAppClient)
        {
            InitializeComponent();



            SetProcessShutdownParameters(1279, 0);

            _controller = controller;
            _mainModel = model;
            _remoteAppClient = remoteAppClient;

            _displayPanels.Add(new CommunicationView(model));
            _displayPanels.Add(new DeviceView(model));
            _displayPanels.Add(new PhoneOutView(model));
            _displayPanels.Add(new InternalRecordingView(model));
            _displayPanels.Add(new WirelessLANView(model));
            _displayPanels.Add(new RecordConditionView(model));
            _displayPanels.Add(new MemoryView(model));
            _displayPanels.Add(new BackLightView(model));
            _displayPanels.Add(new UnitView(model));
            _displayPanels.Add(new PowerView(model));
            _displayPanels.Add(new VersionView(model));
            _displayPanels.Add(new SystemView(_controller, model));

            // Only in development mode are the three extra viewers added, which raises the panel
            // count from 12 to 15 and so moves the point where the step methods wrap.
            if (_mainModel.DevelopmentMode)
            {
                _displayPanels.Add(new DevelopmentView(_controller, model));
                _displayPanels.Add(new Development2View(_controller, model));
                _displayPanels.Add(new Development3View(_controller, model));
            }

            DisplayPanel.Children.Add(GetDisplayPanel());

            DisplayPanelLabel.Content = GetDisplayPanelLabel();

            UpdateAllView(_mainModel);
        }

        public UserControl GetDisplayPanel()
        {
            // PrepareDisplay runs every time a panel is selected, not only the first time; the
            // cast requires each IViewer in the list to be a UserControl.
            IViewer p = _displayPanels[_displayPanelNo];
            p.PrepareDisplay();

            return (UserControl) p;
        }
        public string GetDisplayPanelLabel()
        {
            return ((PanelType) _displayPanelNo).ToString();
        }

        public UserControl IncrementDisplayPanel()
        {
            // The loop always moves at least one step, then keeps going while the app is connected
            // and the index is on a recording panel. With Application connected, from PhoneOut (2)
            // it passes 3 to 6 and stops at BackLight (7); from the last panel it reaches the
            // count, which the check below wraps to 0.
            do
            {
                _displayPanelNo++;
            } while (IsApplicationConnected() && IsRecordingRelatedPanelDisplayed());
            
            if (_displayPanelNo == GetDisplayPanelCount())
            {
                _displayPanelNo = 0;
            }
            return GetDisplayPanel();
        }

        public UserControl DecrementDisplayPanel()
        {
            // Mirror of the forward step: with Application connected, from BackLight (7) it passes
            // 6 down to 3 and stops at PhoneOut (2); from 0 it reaches -1 and wraps to the last
            // panel.
            do
            {
                _displayPanelNo--;
            } while (IsApplicationConnected() && IsRecordingRelatedPanelDisplayed());

            if (_displayPanelNo < 0)
            {
                _displayPanelNo = GetDisplayPanelCount() - 1;
            }
            return GetDisplayPanel();
        }

        private void IncrementDisplay(object sender, RoutedEventArgs e)
        {
            DisplayPanel.Children.Clear();
            DisplayPanel.Children.Add(IncrementDisplayPanel());
            DisplayPanelLabel.Content = GetDisplayPanelLabel();
        }

        private void DecrementDisplay(object sender, RoutedEventArgs e)
        {
            DisplayPanel.Children.Clear();
            DisplayPanel.Children.Add(DecrementDisplayPanel());
            DisplayPanelLabel.Content = GetDisplayPanelLabel();
        }

        private void ResetDisplay()
        {
            _displayPanelNo = 0;
            DisplayPanel.Children.Clear();
            DisplayPanel.Children.Add(GetDisplayPanel());
            DisplayPanelLabel.Content = GetDisplayPanelLabel();
        }

        private bool IsRecordingRelatedPanelDisplayed()
        {
            return IsRecordingRelatedPanel(_displayPanelNo);
        }

        private bool IsRecordingRelatedPanel(int panelNo)
        {
            foreach (PanelType panel in _recordingRelatedPanel)
            {
                if((int)panel == panelNo)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsApplicationConnected()
        {
            return _connectStatus == ConnectStatus.Application;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            _controller.Close();
        }

        private void DisplayPanelLabel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_mainModel.DevelopmentMode)
            {
                WindowState = WindowState.Minimized;
            }
        }

        private int GetDisplayPanelCount()
        {
            return _displayPanels.Count();
        }

        private void UpdateDisplay(MainModel model)
        {
            _connectStatus = model.ConnectStatusValue;

            // If the app connects while a recording panel is on screen, the view returns to panel
            // 0, since the step methods can no longer land on that panel.
            if(IsApplicationConnected() && IsRecordingRelatedPanelDisplayed())
            {
                ResetDisplay();
            }

            TimeLabel.Content = DateTime.Now.ToShortTimeString();

            TestLabel.Content = model.BackLightTimerDisplay;

            if (model.ExistBatteryUnit)
            {
                BatteryDisplay.Visibility = Visibility.Visible;
                BatteryDisplay.PowerSupply = model.PowerSupplyForBelraLor;
                BatteryDisplay.BatteryStatus = model.BatteryStatusForBelraLor;
                BatteryDisplay.Percentage = (double) model.BatteryPower;
            }
            else
            {
                BatteryDisplay.Visibility = Visibility.Collapsed;
            }


            if (model.IsFanOperation)
            {
                FanOperationImage.Visibility = Visibility.Visible;
            }
            else
            {
                FanOperationImage.Visibility = Visibility.Collapsed;
            }

            RecordingState preState = model.PreRecordingState;
            RecordingState currentState = model.RecordingState;

            // While the access point is on, the monitor tab is refreshed on every cycle, but the
            // record status is sent only when the state differs from the previous one; any state
            // other than Standby, Progress or Pause is reported as Standby.
            if (model.IsWirelessLanApOn)
            {
                _remoteAppClient.UpdateMonitorTab();

                if (preState != currentState)
                {
                    RecordStatusEnum status =  currentState switch
                    {
                        RecordingState.Standby => RecordStatusEnum.Standby,
                        RecordingState.Progress => RecordStatusEnum.Progress,
                        RecordingState.Pause => RecordStatusEnum.Pause,
                        _ => RecordStatusEnum.Standby,
                    };

                    _remoteAppClient.UpdateStatusRecordFromDS5000(status);
                }
            }

            CheckRecordingError(preState, currentState, model.RecordingStopState, model);

            switch (model.OperationStatusValue)
            {
                case OperationStatus.Boot:
                    MainGrid.IsEnabled = true;
                    break;
                case OperationStatus.Running:
                    MainGrid.IsEnabled = false;
                    break;
                case OperationStatus.Closing:
                    MainGrid.IsEnabled = false;
                    break;
            }
        }

        private void CheckRecordingError(RecordingState preState, RecordingState currentState, RecordingStopState stopState, MainModel model)
        {
            // Only a Progress to Standby transition is checked; an error stop reason on any other
            // transition shows nothing.
            if (preState == RecordingState.Progress && currentState == RecordingState.Standby)
            {
                bool isError = false;
                string message = string.Empty;

                switch (stopState)
                {
                    case RecordingStopState.WriteDelay:
                        isError = true;
                        message = "There was a write delay to the file during recording. Recording is stopped.";
                        break;
                    case RecordingStopState.CapacityIsNotSufficient:
                        isError = true;
                        message = "Recording was stopped because the destination to save the recorded files does not have sufficient capacity.";
                        break;
                    case RecordingStopState.WriteError:
                        isError = true;
                        message = "An error occurred while writing data to a file.";
                        break;
                    default:
                        break;
                }

                // The remote client gets the message only while the access point is on;
                // IsErrorDialogDisplaying is true only for the span of the OpenMessageDialog call.
                if (isError)
                {
                    if (model.IsWirelessLanApOn)
                    {
                        _remoteAppClient.ReceiveMsgFromDS5000(message);
                    }
                    model.IsErrorDialogDisplaying = true;

                    OpenMessageDialog(message, MessageDialogType.OK);
                    model.IsErrorDialogDisplaying = false;
                }
            }
        }

        public void UpdateAllView(MainModel model)
        {
            UpdateDisplay(model);
            // While Application is connected the recording-related panels are not refreshed; with
            // 12 panels, indices 3 to 6 are skipped and the other 8 are updated.
            for (int i = 0; i < GetDisplayPanelCount(); i++)
            {
                if (!IsApplicationConnected() || !IsRecordingRelatedPanel(i))
                {
                    CallUpdateDisplay(_displayPanels[i], model);
                }
            }
        }

        static private void CallUpdateDisplay(IViewer iv, MainModel model)
        {
            iv.UpdateDisplay(model);
        }

        public void UpdateDisplayProcess(MainModel model, CancellationToken token)
        {
            // Runs on the thread started by the controller's OnUpdateDisplay. Each idle pass
            // sleeps 10 ms, and once more than 600 ms have passed it refreshes through
            // InvokeOnUiThread, because WPF controls may only be touched by the thread that owns
            // them.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Cancellation is checked only after each pass, so at least one pass always runs.
            do
            {
                if (sw.ElapsedMilliseconds > 600)
                {
                    InvokeOnUiThread(() =>
                    {
                        UpdateAllView(model);
                    });

                    sw.Stop();
                    sw.Reset();
                    sw.Start();
                }
                else
                {
                    Thread.Sleep(10);
                }
            } while (!token.IsCancellationRequested);
        }


        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // BackLightClickCheck acts as a latch: the output command runs on a mouse down only
            // while the flag is false, and not again until other code clears it. The preview event
            // tunnels, so it fires before child controls handle the click.
            if (!_mainModel.BackLightClickCheck)
            {
                _mainModel.BackLightClickCheck = true;

                uint offsetControler = 0x2C;
                byte value = 0x00;
                // Both arguments are passed as decimal text, so the offset goes out as "44" and
                // the value as "0".
                CommandManager.GetInstance().ExecuteCommand("SoltaToOutpByte", new string[] { offsetControler.ToString(), value.ToString() });
            }

            _mainModel.IsDisplayPowerPopup = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            ModifierKeys control = Keyboard.Modifiers;

            if(e.Key == Key.Back && (control & ModifierKeys.Shift) != 0)
            {
                DS5000MainController.OpenDiskManagement();
            }
        }
    }
}
