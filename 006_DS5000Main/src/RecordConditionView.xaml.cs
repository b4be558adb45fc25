/*
 * Drives the record-condition screen by swapping one of three child panels (the condition list, a
 * storage picker and an import picker) into DisplayPanel, and turning their button events into
 * commands sent through CommandManager. Load, delete and import each ask for confirmation or check
 * the file-count limit before sending a command. The import path runs from the list to the storage
 * picker, then to the import picker and back to the list. UpdateDisplay pulls list contents, the
 * current condition name, storage presence and recording state from MainModel on each call.
 */
using DS50RecordCondition;
using RenveLin;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using AnalyzeResult = DS5000Main.CommonDefine.AnalyzeResult;
using MessageDialogType = DS5000Main.CommonDefine.MessageDialogType;
using static RenveLin.CommonDefine50;

namespace DS5000Main
{
  /// <summary>
  /// RecordConditionView.xaml の相互作用ロジック
  /// </summary>
  public partial class RecordConditionView : UserControl, IViewer
  {
    /// <summary>
    /// The three child panels are created once and reused, so only one sits in DisplayPanel at a
    /// time and each keeps its own state between swaps.
    /// </summary>
    RecordConditionMain _main;
    RecordConditionSelectStorage _selectStorage;
    RecordConditionImport _import;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RecordConditionView(MainModel model)
    {
      InitializeComponent();
      InitializeProcess(model);
    }

    /// <summary>
    /// イベント登録
    /// </summary>
    void RegisterEvent()
    {
      _main.LoadButtonClicked += ConditionMain_LoadButtonClicked;
      _main.ImportButtonClicked += ConditionMain_ImportButtonClicked;
      _main.DeleteButtonClicked += ConditionMain_DeleteButtonClicked;
      _selectStorage.SDButtonClicked += ConditionSelectStorage_SDButtonClicked;
      _selectStorage.USB1ButtonClicked += ConditionSelectStorage_USB1ButtonClicked;
      _selectStorage.USB2ButtonClicked += ConditionSelectStorage_USB2ButtonClicked;
      _selectStorage.BackButtonClicked += ConditionSelectStorage_BackButtonClicked;
      _import.ImportButtonClicked += ConditionImport_ImportButtonClicked;
      _import.BackButtonClicked += ConditionImport_BackButtonClicked;
    }


    /// <summary>
    /// The children must exist before the list is filled and the handlers are subscribed, and
    /// showing the list panel comes last so the screen opens on it.
    /// </summary>
    public void InitializeProcess(MainModel model)
    {
      _main = new RecordConditionMain();
      _selectStorage = new RecordConditionSelectStorage();
      _import = new RecordConditionImport();

      _main.SetConditionList(model.RecordConditionList.ConditionFiles);
      UpdateCurrentConditionName(model);

      RegisterEvent();
      MoveToMain();
    }


    public void UpdateDisplay(MainModel model)
    {
      // The list is reloaded when the model flags a change or when the counts differ, for example
      // after a delete, and the flag is cleared so the next refresh does not reload again.
      if (model.IsRecordConditionListUpdated || model.RecordConditionList.ConditionFiles.Count != _main.Count)
      {
        _main.SetConditionList(model.RecordConditionList.ConditionFiles);
        model.IsRecordConditionListUpdated = false;
      }

      UpdateCurrentConditionName(model);
      UpdateStorageState(model);
      UpdateEnabled(model);
    }


    /// <summary>
    /// Each time the view is shown it goes back to the list panel.
    /// </summary>
    public void PrepareDisplay()
    {
      MoveToMain();
    }


    void UpdateEnabled(MainModel model)
    {
      // While the recorder is in any state other than idle-and-stopped, the list is disabled and
      // the view is forced back to the list panel, so the storage and import panels cannot stay
      // open during recording.
      if (model.RecordingState != RenveLin.CommonDefine50.RecordingState.IdlingRecorderStop)
      {
        _main.SetIsEnabled(false);
        MoveToMain();
        return;
      }
      _main.SetIsEnabled(true);
    }


    void ConditionMain_LoadButtonClicked()
    {
      string condition = _main.GetSelectedFileName();
      // A null result means nothing is selected, and the load is skipped silently.
      if (condition == null) return;

      if (!DS5000Methods.OpenMessageDialog("Are you sure want to overwrite the current condition?", MessageDialogType.YesNo))
        return;

      string[] retValue;
      CommandManager
         .GetInstance()
         .ExecuteCommand(nameof(BraroLixReadInt32),
                            new string[]{ ((int)RenveLin.CommonDefine50.DataType.GetIsExistAWAnalyzer ).ToString(),
                                             condition}, out retValue);

      // The read command returns its value as a string in retValue[0], and only "1" counts as
      // true. This value is read before the condition is set, and the warning below is shown only
      // after the set command has been sent.
      var isExistAwAnalyzer = int.Parse(retValue[0]) == 1;

      CommandManager
         .GetInstance()
         .ExecuteCommand(nameof(BraroLixSet),
                            new string[]{ ((int)RenveLin.CommonDefine50.DataType.SetCurrentCondition).ToString(),
                                            condition});

      if (isExistAwAnalyzer)
        DS5000Methods.OpenMessageDialog("The specified frequency range is not supported by this hardware. Change to a configurable range.",
                                        MessageDialogType.OK);

    }

    void ConditionMain_ImportButtonClicked()
    {
      // The list is refused at or above the limit. The import panel checks the limit again against
      // the actual number of files selected.
      if ( _main.Count >= RecordConditionConstants.MAX_RECORD_CONDITION_FILE_COUNT_DS50)
      {
        DS5000Methods.OpenMessageDialog($"Only 10 condition files can be registered in DS-5000.", MessageDialogType.OK);
        return;
      }
      
      MoveToSelectStorage();
    }

    void ConditionMain_DeleteButtonClicked()
    {
      string condition = _main.GetSelectedFileName();
      if (condition == null) return;

      if (!DS5000Methods.OpenMessageDialog("Are you sure want to delete the selected condition?", MessageDialogType.YesNo))
        return;

      // The list is not refreshed here. UpdateDisplay picks up the deletion when the model's list
      // count changes.
      CommandManager
         .GetInstance()
         .ExecuteCommand(nameof(BraroLixSet),
                            new string[]{ ((int)RenveLin.CommonDefine50.DataType.DeleteCondition).ToString(),
                                            condition});
    }


    void ConditionSelectStorage_SDButtonClicked()
    {
      // The SD button maps to Z:\, USB1 to F:\ and USB2 to G:\.
      MoveToImport(@"Z:\");
    }

    void ConditionSelectStorage_USB1ButtonClicked()
    {
      MoveToImport(@"F:\");
    }

    void ConditionSelectStorage_USB2ButtonClicked()
    {
      MoveToImport(@"G:\");
    }

    void ConditionSelectStorage_BackButtonClicked()
    {
      MoveToMain();
    }


    void ConditionImport_ImportButtonClicked()
    {
      var targetConditions = _import.GetSelectedFilePaths();
      if (!targetConditions.Any())
      {
        DS5000Methods.OpenMessageDialog("Condition file not selected.", MessageDialogType.OK);
        return;
      }

      // The check passes when the total equals the limit and fails above it. For example, 7
      // registered plus 3 selected gives 10, which passes only if the constant is at least 10.
      if ((targetConditions.Length + _main.Count) > RecordConditionConstants.MAX_RECORD_CONDITION_FILE_COUNT_DS50)
      {
        DS5000Methods.OpenMessageDialog("Only 10 condition files can be registered in DS-5000.", MessageDialogType.OK);
        return;
      }

      var isError = false;

      foreach (var condition in targetConditions)
      {
        var result = CommandManager
                       .GetInstance()
                       .ExecuteCommand(nameof(BraroLixSet),
                                          new string[]{ ((int)RenveLin.CommonDefine50.DataType.ImportCondition).ToString(),
                                                           condition});
        // The error flag is combined with OR, so every selected file is still attempted after a
        // failure and a single message covers them all. Any negative result counts as a failure.
        isError |= (result < 0);
      }

      if (isError)
        DS5000Methods.OpenMessageDialog("Import failed.", MessageDialogType.OK);

      // The view returns to the list whether or not the import succeeded.
      MoveToMain();
    }

    void ConditionImport_BackButtonClicked()
    {
      MoveToSelectStorage();
    }

    void MoveToMain()
    {
      DisplayPanel.Children.Clear();
      DisplayPanel.Children.Add(_main);
    }

    void MoveToSelectStorage()
    {
      DisplayPanel.Children.Clear();
      DisplayPanel.Children.Add(_selectStorage);
    }

    void MoveToImport(string drivePath)
    {
      RecordConditionList list = new RecordConditionList();
      // Because the drive path is rooted, Path.Combine returns it unchanged and the current
      // directory has no effect. The import panel also gets the number of registered files.
      list.LoadConditions(System.IO.Path.Combine(Environment.CurrentDirectory, drivePath));
      _import.SetConditionList(list.ConditionFiles, _main.Count);
      DisplayPanel.Children.Clear();
      DisplayPanel.Children.Add(_import);
    }

    void UpdateCurrentConditionName(MainModel model)
    {
      _main.SetCurrentConditionDisplay(model.RecordConditionList.CurrentConditionDisplayFileName);
    }

    void UpdateStorageState(MainModel model)
    {
      _selectStorage.SetEnabled(model.IsExistSD, model.IsExistUSB1, model.IsExistUSB2);
    }

  }
}
