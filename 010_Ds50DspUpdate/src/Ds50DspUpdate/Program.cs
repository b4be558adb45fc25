/*
 * Starts the process with visual styles and runs the automatic update window as the main form
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace Ds50DspUpdate
{
    static class Program
    {
        /// <summary>
        /// 自動更新ウィンドウを表示します。結果は Environment.ExitCode に残ります。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new AutoUpdateWindow());
        }
    }
}
