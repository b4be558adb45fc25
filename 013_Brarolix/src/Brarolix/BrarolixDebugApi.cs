/*
 * Declares static entry points into the native BrarolixDebug.dll for tracing messages, integer and
 * string values, command arrays and ushort, short, int or float data blocks. Each array goes out
 * together with a separate int count.
 */
using System.Runtime.InteropServices;

namespace Brarolix
{
    public class BrarolixDebugApi
    {
        /// <summary>
        /// The library is looked up by file name on the first call to any of these methods, so if
        /// it is missing, the DllNotFoundException is thrown at that call site.
        /// </summary>
        [DllImport("BrarolixDebug.dll")]
        public static extern void Trace0(string p0);
        [DllImport("BrarolixDebug.dll")]
        public static extern void Trace1Int(string p0, int p1);
        [DllImport("BrarolixDebug.dll")]
        public static extern void Trace1Str(string p0, string p1);
        [DllImport("BrarolixDebug.dll")]
        public static extern void Trace2(string p0, string p1, int p2);
        [DllImport("BrarolixDebug.dll")]
        public static extern void Trace3(string p0, string p1, int p2, int p3);
        [DllImport("BrarolixDebug.dll")]
        public static extern void TraceCmdShort(string p0, string p1, ushort[] p2, int p3);
        [DllImport("BrarolixDebug.dll")]
        public static extern void TraceCmdInt(string p0, string p1, int[] p2, int p3);
        [DllImport("BrarolixDebug.dll")]
        public static extern void TraceDataShort(short[] data, int length);
        [DllImport("BrarolixDebug.dll")]
        public static extern void TraceDataInt(int[] data, int length);
        [DllImport("BrarolixDebug.dll")]
        public static extern void TraceDataFloat(float[] data, int length);
    }
}
