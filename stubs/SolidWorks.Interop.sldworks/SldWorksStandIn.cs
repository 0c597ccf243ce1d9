// Stand-in for the CAD host: the running session ThemeEditor attaches to, answering the four
// ISldWorks members it calls.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [ComVisible(true)]
    [Guid("F7B83AD9-CC0F-4D98-BC78-A4C35225FC8D")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SldWorksStandIn : ISldWorks
    {
        private readonly string dataFolder;

        public SldWorksStandIn(string dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        /// <summary>The folder given with --datafolder, empty without one.</summary>
        public string GetDataFolder(bool create)
        {
            return dataFolder;
        }

        public int GetProcessID()
        {
            return Process.GetCurrentProcess().Id;
        }

        /// <summary>Opens the help file; an empty name (web help) opens nothing.</summary>
        public void ShowHelp(string helpFile, int helpId)
        {
            if (!string.IsNullOrEmpty(helpFile))
            {
                Process.Start(helpFile);
            }
        }

        public void ExitApp()
        {
            Environment.Exit(0);
        }
    }
}
