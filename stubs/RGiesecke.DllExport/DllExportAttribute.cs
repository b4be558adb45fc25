// Stand-in for the RGiesecke.DllExport attribute assembly (no package is served).
// Only the attribute: the rewrite that turns marked statics into native exports (and reads the calling
// convention) is a Windows build step.
using System;
using System.Runtime.InteropServices;

namespace RGiesecke.DllExport
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class DllExportAttribute : Attribute
    {
        public DllExportAttribute(CallingConvention callingConvention)
        {
        }
    }
}
