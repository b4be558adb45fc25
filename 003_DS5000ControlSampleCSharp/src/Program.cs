/*
 * Runs the DS5000ControlSampleCSharp form's message loop until the form closes.
 */
using System;
using System.Windows.Forms;

namespace DS5000ControlSampleCSharp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new DS5000ControlSampleCSharp());
        }
    }
}
