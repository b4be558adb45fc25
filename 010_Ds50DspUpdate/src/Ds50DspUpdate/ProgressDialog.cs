/*
 * A fixed modal dialog runs the controller's update on a BackgroundWorker. A UI timer samples the
 * controller's State into a label and a progress bar. Both start only once the dialog is shown.
 * When the work completes, the timer stops and the dialog closes itself.
 */
using System.Windows.Forms;

namespace Ds50DspUpdate
{
    /// <summary>
    /// Modal dialog that runs DspUpdateController.RunUpdate on a worker thread and shows its
    /// progress. It closes itself when the update has finished.
    /// </summary>
    public class ProgressDialog : Form
    {
        private DspUpdateController controller;
        private Label situationLabel = new Label();
        private ProgressBar progressBar = new ProgressBar();
        private Timer timer = new Timer();
        private System.ComponentModel.BackgroundWorker updateThred = new System.ComponentModel.BackgroundWorker();

        public ProgressDialog(DspUpdateController controller)
        {
            this.controller = controller;

            this.situationLabel.SetBounds(11, 11, 220, 40);
            this.progressBar.SetBounds(11, 60, 220, 25);
            this.Controls.Add(this.situationLabel);
            this.Controls.Add(this.progressBar);
            this.ClientSize = new System.Drawing.Size(242, 100);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.ManualUpdate_DialogCaption;

            // Ticks run on the UI thread, so the controls are updated there, reading only the
            // State copy taken at each tick.
            this.timer.Tick += (sender, e) => this.UpdateProgress();
            // RunUpdate runs on a pool thread; it must not touch this dialog's controls.
            this.updateThred.DoWork += (sender, e) => this.controller.RunUpdate();
            // BackgroundWorker raises this on the UI thread; stopping the timer first keeps a tick
            // from running while the dialog closes.
            this.updateThred.RunWorkerCompleted += (sender, e) => { this.timer.Enabled = false; this.Close(); };
            // Starting in Shown means the completion handler can only close a dialog that is
            // already visible.
            this.Shown += (sender, e) => { this.timer.Enabled = true; this.updateThred.RunWorkerAsync(); };
        }

        /// <summary>
        /// Shows the situation text and the sent share of the total bytes.
        /// </summary>
        private void UpdateProgress()
        {
            DspUpdateUtility.ProcessState state = this.controller.State;
            this.situationLabel.Text = state.Situation;
            // TotalByte 0 means no size is known yet, and dividing by it would throw.
            if (state.TotalByte != 0)
            {
                // For 3000 of 12000 bytes: 300000 / 12000 = 25. Min caps the bar at 100 should the
                // sent count pass the total.
                this.progressBar.Value = (int)System.Math.Min(100, state.CurrentByte * 100 / state.TotalByte);
            }
        }
    }
}
