/*
 * Checks the command line, then builds the main model and window and starts reading unit
 * information. On invalid arguments it shows the message and shuts the application down.
 * ShowUpdateWindow runs the wait for the units' update result on a worker thread while the update
 * dialog is modal, and hands the result back to the UI thread. ChancelGetUpdateResult keeps that
 * result from being shown.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace DS5000Update
{
    /// <summary>
    /// Starts the updater: DS5000Update.exe &lt;own IP address&gt; [application file] [DSP file]. The
    /// own address is the PC adapter's, on which the units are searched.
    /// </summary>
    public class DS5000UpdateController
    {
        /// <summary>
        /// How long the units are asked for their result before the update counts as failed.
        /// </summary>
        private static readonly TimeSpan UpdateResultTimeout = TimeSpan.FromMinutes(10);

        private MultiFrameMainModel _model;
        private MultiFrameMainView _mainView;
        private UpdateView _updateView;
        private CancellationTokenSource _getUpdateResultCancellation;

        public DS5000UpdateController(string[] args)
        {
            string error = null;
            // The files are optional and positional, so a DSP file can only be given after an
            // application file.
            string applicationFile = args.Length > 1 ? args[1] : null;
            string dspFile = args.Length > 2 ? args[2] : null;
            // Checks run in order, and only the first failure is reported.
            if (args.Length < 1)
            {
                error = Properties.DS5000Update.UI_DSCF20_01_001;
            }
            else if (!System.Net.IPAddress.TryParse(args[0], out _))
            {
                error = string.Format(Properties.DS5000Update.UI_DSCF20_01_003, args[0]);
            }
            else if (applicationFile != null && !File.Exists(applicationFile))
            {
                error = string.Format(Properties.DS5000Update.UI_DSCF20_01_024, applicationFile);
            }
            else if (dspFile != null && !File.Exists(dspFile))
            {
                error = string.Format(Properties.DS5000Update.UI_DSCF20_01_025, dspFile);
            }
            if (error != null)
            {
                MessageBox.Show(error);
                // Shutdown does not end the constructor, so the return keeps the model and windows
                // from being created.
                Application.Current.Shutdown();
                return;
            }

            _model = new MultiFrameMainModel(this, args[0], applicationFile, dspFile);
            _mainView = new MultiFrameMainView { DataContext = new MultiFrameMainViewModel(_model) };
            // Closing the main window calls _model.Close and ends the application.
            _mainView.Closed += (sender, e) =>
            {
                _model.Close();
                Application.Current.Shutdown();
            };
            _mainView.Show();
            // Called after Show, so the window is visible while the information is read.
            _model.UpdateInformation();
        }

        /// <summary>
        /// Shows the update window while the units' result is awaited.
        /// </summary>
        internal void ShowUpdateWindow(UpdateInformation[] updateInfoItems)
        {
            var updateModel = new UpdateModel(this)
            {
                FrameCount = updateInfoItems.Length,
                UpdateStatus = Properties.DS5000Update.UI_DSCF20_01_019,
            };
            _updateView = new UpdateView { DataContext = new UpdateViewModel(updateModel), Owner = _mainView };
            // A new source per update window, so a cancel from an earlier window does not affect
            // this wait.
            _getUpdateResultCancellation = new CancellationTokenSource();
            var cancellationToken = _getUpdateResultCancellation.Token;
            // Captured on the UI thread; the worker must go through it to touch updateModel.
            var dispatcher = _updateView.Dispatcher;
            Task.Run(() =>
            {
                bool updateResult = _model.WaitUpdateResult(updateInfoItems, UpdateResultTimeout, cancellationToken);
                // After a cancel the result is never shown.
                if (!cancellationToken.IsCancellationRequested)
                {
                    dispatcher.Invoke(() => updateModel.ShowUpdateResult(updateInfoItems, updateResult));
                }
            });
            // Blocks until the dialog closes, while the worker keeps waiting for the result.
            _updateView.ShowDialog();
        }

        internal void CloseMainWindow()
        {
            _mainView.Close();
        }

        public void CloseUpdateWindow()
        {
            _updateView.Close();
        }

        public void ChancelGetUpdateResult()
        {
            _getUpdateResultCancellation.Cancel();
        }
    }
}
