/*
 * Shows a recording popup that displays the recording time once and refreshes the recordable time
 * every 500 ms from a shared RecordingPopupInfo. Two check boxes send record-option and
 * level-monitor settings through the CommandManager singleton. The window closes as soon as it
 * loses activation. Its timer stops when it closes.
 */
using RenveLin;
using Zensatro.Shared.BelraLor;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LevelMonitorDisplayType = DS5000Main.CommonDefine.LevelMonitorDisplayType;
using static RenveLin.CommonDefine50;

namespace DS5000Main
{
  /// <summary>
  /// RecordingPopup.xaml の相互作用ロジック
  /// </summary>
  public partial class RecordingPopup : Window
  {
    RecordingPopupInfo _info;
    /// <summary>
    /// Ticks on the dispatcher thread, so UpdateDisplay can touch controls directly; it rereads the
    /// same _info object, so changes the caller makes to that instance appear on the next tick.
    /// </summary>
    DispatcherTimer _timer;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RecordingPopup(RecordingPopupInfo info)
    {
      InitializeComponent();

      _info = info;
      InitializeDisplay();

      UpdateDisplay();
      
      _timer = new DispatcherTimer();
      _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
      _timer.Tick += Timer_Tick;
      _timer.Start();
      // Stops the timer on close so the closed window is no longer refreshed.
      this.Closed += (s, e) => _timer.Stop();
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
      UpdateDisplay();
    }

    void InitializeDisplay()
    {
      // RecordingTime is taken as seconds; for example 3725 becomes 1 hour, 2 minutes and 5
      // seconds.
      var time = new TimeSpan(0, 0, _info.RecordingTime);
      this.RecordingTimeTextBlock.Text = CommonDefine.GetDisplayTime(time);

      this.IsStopCheckBox.IsChecked = _info.IsStopByRecTime;
      this.IsDisplayLogCheckBox.IsChecked = (_info.LevelMonitorDisplayType == LevelMonitorDisplayType.Log);
      // The stop option can be changed only while the state is IdlingRecorderStop; in every other
      // state the box is read-only.
      this.IsStopCheckBox.IsEnabled = (_info.RecordingState == CommonDefine50.RecordingState.IdlingRecorderStop); 
      UpdateDisplay();
    }


    void UpdateDisplay()
    {
      this.RecordableTimeTextBlock.Text = CommonDefine.GetDisplayRecordableTime(_info.RecordingState, _info.RecordableTime);
    }



    /// <summary>
    /// Closing on deactivation makes any click outside the window dismiss it like a popup.
    /// </summary>
    protected override void OnDeactivated(EventArgs e)
    {
      base.OnDeactivated(e);
      this.Close();
    }

    private void IsStopCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      // Sends only when the setting would change, so a check that matches _info, such as the
      // initial IsChecked assignment, sends no command.
      if (!_info.IsStopByRecTime)
      {
        CommandManager
           .GetInstance()
           .ExecuteCommand(nameof(BraroLixSet),
                              new string[]{ ((int)CommonDefine50.DataType.SetRecordOption).ToString(),
                                                 ((int)CommonDefine50.RecordOptionIndex.StopByRecordingTime).ToString(),
                                                 "1"});
      }
    }

    private void IsStopCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      if (_info.IsStopByRecTime)
      {
        CommandManager
           .GetInstance()
           .ExecuteCommand(nameof(BraroLixSet),
                              new string[]{ ((int)CommonDefine50.DataType.SetRecordOption).ToString(),
                                              ((int)CommonDefine50.RecordOptionIndex.StopByRecordingTime).ToString(),
                                              "0"});
      }
    }

    private void IsDisplayLogCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      // Value "1" selects the log display and "0" the other type; the guard skips sending when
      // _info already matches.
      if (_info.LevelMonitorDisplayType != LevelMonitorDisplayType.Log)
      {
        CommandManager
          .GetInstance()
          .ExecuteCommand(nameof(BraroLixSet),
                             new string[]{ ((int)CommonDefine50.DataType.SetLevelMonitorDisplayType).ToString(),
                                             "1"});
      }
    }

    private void IsDisplayLogCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      if (_info.LevelMonitorDisplayType == LevelMonitorDisplayType.Log)
      {
        CommandManager
           .GetInstance()
           .ExecuteCommand(nameof(BraroLixSet),
                              new string[]{ ((int)CommonDefine50.DataType.SetLevelMonitorDisplayType).ToString(),
                                            "0"});
      }
    }
  }


  /// <summary>
  /// Plain data carrier filled by the caller.
  /// </summary>
  public class RecordingPopupInfo
  {
    public bool IsStopByRecTime { get; set; }
    public int RecordingTime { get; set; }
    public int RecordableTime { get; set; }
    public CommonDefine50.RecordingState RecordingState { get; set; }
    public LevelMonitorDisplayType LevelMonitorDisplayType { get; set; }
  }
}
