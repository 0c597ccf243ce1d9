// Stand-in for the CAD host's interop interface: the host is not rebuilt, so this holds only the
// four members that ThemeEditor's App calls.
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [ComVisible(true)]
    [Guid("5C3F4B36-8E1F-4B0E-9C64-2F1C0A8F5D21")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISldWorks
    {
        /// <summary>The host's data folder.</summary>
        string GetDataFolder(bool create);

        int GetProcessID();

        /// <summary>Shows the help file (empty for web help) at a help id.</summary>
        void ShowHelp(string helpFile, int helpId);

        void ExitApp();
    }
}
