using System;
using System.IO;

namespace DS5000.Tests
{
    // xunit shadow-copies the assemblies under test, and Mono looks for a DllImport library beside
    // the assembly that declares it: the native stand-ins built into the output folder are copied
    // beside the shadow copy of that assembly.
    internal static class NativeStubs
    {
        internal static void CopyBeside(Type type, params string[] names)
        {
            string to = Path.GetDirectoryName(type.Assembly.Location);
            foreach (string name in names)
            {
                string target = Path.Combine(to, name);
                if (!File.Exists(target))
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), target);
            }
        }
    }
}
