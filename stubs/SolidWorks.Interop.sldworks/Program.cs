// Stand-in for the CAD host program: registers a SldWorksStandIn as the running object
// SldWorks.Application.34 (Windows only), starts ThemeEditor.exe with --pid <this process id> and
// the remaining arguments, and waits for it to exit.
// Usage: SolidWorks.Interop.sldworks.exe [--editor <ThemeEditor.exe>] [--datafolder <folder>] [editor arguments]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SolidWorks.Interop.sldworks
{
    static class Program
    {
        private const string ProgId = "SldWorks.Application.34";

        [DllImport("oleaut32.dll", PreserveSig = false)]
        private static extern void RegisterActiveObject([MarshalAs(UnmanagedType.IUnknown)] object punk, ref Guid rclsid, uint dwFlags, out uint pdwRegister);

        /// <summary>
        /// MTA, so the editor's calls are served while the main thread waits.
        /// </summary>
        [MTAThread]
        private static int Main(string[] args)
        {
            List<string> rest = new List<string>(args);
            string editor = TakeOption(rest, "--editor") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ThemeEditor.exe");
            SldWorksStandIn host = new SldWorksStandIn(TakeOption(rest, "--datafolder") ?? "");

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // The ProgID is mapped to this class in the user's registry only when no host
                // installed it; ISldWorks is a dispinterface, carried across processes by the
                // system's IDispatch proxy.
                Type installed = Type.GetTypeFromProgID(ProgId);
                Guid clsid = installed != null ? installed.GUID : typeof(SldWorksStandIn).GUID;
                if (installed == null)
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\" + ProgId + @"\CLSID", "", clsid.ToString("B"));
                }
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\Interface\" + typeof(ISldWorks).GUID.ToString("B") + @"\ProxyStubClsid32", "", "{00020420-0000-0000-C000-000000000046}");
                uint cookie;
                RegisterActiveObject(host, ref clsid, 0, out cookie);
            }

            rest.InsertRange(0, new[] { "--pid", host.GetProcessID().ToString() });
            Process process = Process.Start(editor, string.Join(" ", rest.Select(a => "\"" + a + "\"")));
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>
        /// Removes a switch and its value from args and returns the value, or null without the switch.
        /// </summary>
        private static string TakeOption(List<string> args, string name)
        {
            int index = args.IndexOf(name);
            if (index < 0 || index + 1 >= args.Count)
            {
                return null;
            }
            string value = args[index + 1];
            args.RemoveRange(index, 2);
            return value;
        }
    }
}
