/*
 * Shows a modal message dialog of the chosen type and returns the user's answer to the caller as a
 * boolean.
 */
namespace DS5000Main
{
    using System;

    public class DS5000Methods
    {
        /// <summary>
        /// メッセージ表示ダイアログを開きます。
        /// </summary>
        /// <param name="message">表示メッセージ</param>
        /// <param name="messageDialogType">YesNoダイアログかどうか</param>
        public static bool OpenMessageDialog(string message, CommonDefine.MessageDialogType messageDialogType = CommonDefine.MessageDialogType.YesNo)
        {
            var view = new MessageDialogView(message)
            {
                Type = messageDialogType,
            };
            view.ShowDialog();

            // Read only after ShowDialog returns; stays true unless No was pressed.
            return view.IsExecute;
        }
    }
}
