/*
 * Offers static logging entry points whose bodies are all empty, so every call returns at once and
 * records nothing.
 */
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;


namespace Ds50DspUpdate
{
    public class JalnovoDebugLog
    {
        public static void Start()
        { }

        public static void Stop()
        { }

        public static void SetFilePath(string str)
        { }

        public static void DebugOutputString(params string[] items)
        { }
    }
}
