using System.Diagnostics;
using System.IO;

namespace Utility.SolidWorks
{
    public class SolidWorksPath
    {
        /// <summary>
        /// The host's install folder, without a trailing separator: the parent of the folder the
        /// program runs from.
        /// </summary>
        public static string SolidWorksHome
        {
            get { return new DirectoryInfo(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)).Parent.FullName; }
        }
    }
}
