/*
 * Declares shared enums and interfaces for message boxes, file dialogs, input buffer kinds, time
 * display and series lines. The message box enums copy the numeric values of the WPF MessageBox
 * types, so values convert by cast. IMessageBoxShow takes those enums together with a display
 * timing, an owner object and a location. The series interfaces expose a duplicate-check key and a
 * preset color number.
 */
using System;

namespace Zensatro.Shared.BelmeRel
{
    /// <summary>
    /// Both values are negative and can be stored in the int PresetColorNo of ILineParameter.
    /// </summary>
    public enum PresetColorKind { NotSet = -2, UserSet = -1 }

    public enum CeilingOrFloor { Ceiling, Floor }

    /// <summary>メッセージダイアログを出力するまでのタイミング</summary>
    /// <remarks>メッセージダイアログの表示に失敗した場合など、
    /// Floodを防いだり、出力できるまで待つために使う。</remarks>
    public enum MessageBoxShowTiming
    {
        /// <summary>即座に表示</summary>
        Just,
        /// <summary>Idle状態になるまで延期</summary>
        Idle
    }

    /// <summary>
    /// Each member equals its WPF MessageBoxButton value, so a cast between the two types keeps the
    /// meaning.
    /// </summary>
    public enum MessageBoxButtonEnum
    {
        OK = System.Windows.MessageBoxButton.OK,
        OKCancel = System.Windows.MessageBoxButton.OKCancel,
        YesNoCancel = System.Windows.MessageBoxButton.YesNoCancel,
        YesNo = System.Windows.MessageBoxButton.YesNo,
    }
    public enum DialogShowLocation
    {
        MainWindow,
        ActiveWindow,
        SpecifiedWindow,
    }
    public enum MessageBoxIconEnum
    {
        /// <summary>
        /// Several names share a value (Hand, Stop and Error are all 16), so they compare equal and
        /// converting 16 back to a name may give any of them.
        /// </summary>
        None = System.Windows.MessageBoxImage.None,             // 0
        Hand = System.Windows.MessageBoxImage.Hand,             // 16
        Stop = System.Windows.MessageBoxImage.Stop,              // 16
        Error = System.Windows.MessageBoxImage.Error,           // 16

        Question = System.Windows.MessageBoxImage.Question,     // 32
        Exclamation = System.Windows.MessageBoxImage.Exclamation,   // 48
        Warning = System.Windows.MessageBoxImage.Warning,       // 48

        Asterisk = System.Windows.MessageBoxImage.Asterisk,     // 64
        Information = System.Windows.MessageBoxImage.Information,  // 64
    } //list code of  MessageIcon

    /// <summary>The set of flags that specify how a message box is displayed.</summary>
    [Flags]
    public enum MessageBoxOptionsEnum
    {
        /// <summary>
        /// Members mirror WPF MessageBoxOptions bits and may be combined with bitwise OR.
        /// </summary>
        None = System.Windows.MessageBoxOptions.None, // 0x00000000,
        DefaultDesktopOnly = System.Windows.MessageBoxOptions.DefaultDesktopOnly, // 0x00020000,
        RightAlign = System.Windows.MessageBoxOptions.RightAlign, // 0x00080000,
        RtlReading = System.Windows.MessageBoxOptions.RtlReading, // 0x00100000,
        ServiceNotification = System.Windows.MessageBoxOptions.ServiceNotification // 0x00200000
    }

    public enum FileDialogKind
    {
        /// <summary>
        /// NoUse is 0, so it is the default value of an unassigned field.
        /// </summary>
        NoUse = 0,
        OpenFileDialog,
        SaveFileDialog,
        FolderDialog,
    }
    public enum MessageBoxResultEnum
    {
        /// <summary>
        /// Values follow WPF MessageBoxResult, so a WPF dialog result casts directly to this enum.
        /// </summary>
        None = System.Windows.MessageBoxResult.None,    // 0
        OK = System.Windows.MessageBoxResult.OK,    // 1
        Cancel = System.Windows.MessageBoxResult.Cancel,// 2
        Yes = System.Windows.MessageBoxResult.Yes,   // 6
        No = System.Windows.MessageBoxResult.No,    // 7
    }
    public enum InputChannelBufferKind
    {
        IntReal,
        DoubleReal,
        DoubleComplex
    }

    /// <summary>時(時間)の表示形式</summary>
    public enum TimeFormat
    {
        /// <summary>
        /// Clock is explicitly 0, so it is the default; the later members count up from it.
        /// </summary>
        Clock = 0,     //時刻
        HClock,        //経過時間
        Second,        //経過時間(秒)
        Millisecond,   //経過時間(ミリ秒)
        Microsecond,   //経過時間(マイクロ秒)
        Nanosecond,    //経過時間(ナノ秒)
    }

    /// <summary>系列リストの全てのデータのインターフェース</summary>
    public interface IKeyedElement
    {
        object KeyDupCheck { get; }
    }

    /// <summary>系列の線のデータのインターフェース</summary>
    public interface ILineParameter
    {
        /// <summary>線の色番号を表すプロパティ</summary>
        int PresetColorNo { get; set; }
        void ChangeColorOnly(ILineParameter colorOnly);
    }

    public interface IMessageBoxShow
    {
        /// <summary>
        /// Apart from timing and message, every parameter is optional: OK button, no icon, None
        /// result, sound on, no owner and the active window.
        /// </summary>
        MessageBoxResultEnum MessageBoxShow(MessageBoxShowTiming timing, string message, string? caption = null, MessageBoxButtonEnum button = MessageBoxButtonEnum.OK, MessageBoxIconEnum icon = MessageBoxIconEnum.None,
            MessageBoxResultEnum defaultResult = MessageBoxResultEnum.None, bool noSound = false, object? ownerObject = null, DialogShowLocation location = DialogShowLocation.ActiveWindow);
        // ownerはObject?でMessageBoxLib.MsgBoxOwnerとかにするとプログラム作成者が別々の場合に対応できない
    }
}
