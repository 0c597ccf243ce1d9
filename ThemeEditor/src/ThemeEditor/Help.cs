using System.IO;

namespace ThemeEditor
{
    /// <summary>
    /// Chooses between the local help file and the web help.
    /// </summary>
    public class Help
    {
        /// <summary>
        /// True when the local help file is missing, so the host shows its web help.
        /// </summary>
        public bool _use_web_help;

        public Help(string helpFileName)
        {
            _use_web_help = !File.Exists(helpFileName);
        }
    }
}
