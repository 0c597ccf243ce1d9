/*
 * Starts the theme editor: it picks the UI language and help file from the current culture,
 * connects to a running SOLIDWORKS instance, then works through the command-line switches.
 * Application_Startup calls InitLang first, so a missing language dictionary stops the app before
 * any arguments are read. Each recognised switch is taken out of the argument list together with
 * the value that follows it, so later switches are looked up in what is left. The static iSwApp
 * connection is shared by DataFolder, ShowHelp and Application_Exit, and each of them does nothing
 * useful while it is null.
 */
using SolidWorks.Interop.sldworks;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using ThemeCompile;
using ThemeDataModel;
using ThemeDataSources;
using ThemeEditor.Properties;

namespace ThemeEditor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Command-line switches; --pid, --compile and --themedir each expect their value as the
        /// very next argument, while --setperms takes none.
        /// </summary>
        public const string SetPermissionsSwitch = "--setperms";
        public const string CompileSwitch = "--compile";
        public const string ThemeDirSwitch = "--themedir";
        public const string SldworksProcessId = "--pid";

        /// <summary>
        /// COM connection to SOLIDWORKS, set during startup when --pid is given; if it is still
        /// null afterwards, startup shuts the application down.
        /// </summary>
        public static ISldWorks iSwApp = null;
        public const int HID_BASE_RESOURCE = 0x00020000;
        public const int IDD_3D_PDF_THEME_EDITOR = 59890;
        
        public static string OpenFileArg { get; set; }
        public static string ThemeDirArg { get; private set; }

        public static string SldWorksPID { get; private set; }

        private string _current_lang = null;
        private string _help_filename = null;
        private string _current_lang_str = null;

        public string CurrentLang
        {
            get { return _current_lang; }
        }

        public string HelpFileName
        {
            get { return _help_filename; }
        }

        public string CultureString
        {
            get { return _current_lang_str; }
        }

        public static DirectoryInfo Directory { get; private set; }

        /// <summary>
        /// SOLIDWORKS data folder path, or an empty string while no SOLIDWORKS connection exists.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                if (iSwApp != null)
                {
                    return iSwApp.GetDataFolder(false);
                }

                return "";
            }
        }

        /// <summary>
        /// Steps run in a fixed order (language, --pid, --setperms, --compile, --themedir, then the
        /// open-file check), and any failed step calls Shutdown and returns so later steps never
        /// run.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (!InitLang())
            {
                System.Windows.MessageBox.Show("Failed to load language for '" + _current_lang + "'");
                Shutdown();
                return;
            }
            
            FileInfo appInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            Directory = appInfo.Directory;
            
            List<string> paraList = new List<string>(e.Args);

            // Removing the switch shifts its value into the switch's old index, so the same index
            // is then read and removed; for example, ["--pid","1234","--compile","t"] gives
            // pidIndex 0, SldWorksPID "1234", and leaves ["--compile","t"]. A switch given as the
            // last argument has no value, and the indexing throws.
            if (paraList.Contains(SldworksProcessId))
            {
                var pidIndex = paraList.IndexOf(SldworksProcessId);
                paraList.Remove(SldworksProcessId);

                // Get process Id
                SldWorksPID = paraList[pidIndex];
                SldWorksPID = SldWorksPID.Trim();
                paraList.RemoveAt(pidIndex);

                // Check process Id with connected SolidWorks
                try
                {
                    // Looks up the running instance for this major version; the exception thrown
                    // when none is registered is swallowed, leaving iSwApp null for the check
                    // below.
                    iSwApp = (ISldWorks)Marshal.GetActiveObject("SldWorks.Application." + SwVersion.SolidWorksMajorVersionNumber.ToString());
                }
                catch (Exception)
                {
                }

                if (iSwApp == null)
                {
                    Shutdown(0);
                    return;
                }

                // The PIDs are compared as strings, so the trimmed argument must be the exact
                // decimal text of the process ID; anything else shuts the app down with code 0.
                var connectedSldWorksPID = iSwApp.GetProcessID();
                if (connectedSldWorksPID.ToString() != SldWorksPID)
                {
                    Shutdown(0);
                    return;
                }
            }
            else
            {
                // Without --pid the app continues only if iSwApp was already set; otherwise it
                // exits with code 0.
                if (iSwApp == null)
                {
                    Shutdown(0);
                    return;
                }
            }

            // Permission mode only sets permissions and exits; if the setter throws, Shutdown(1)
            // is requested before Shutdown(0).
            if (paraList.Contains(SetPermissionsSwitch))
            {
                try
                {
                    SolidWorksThemePermissionsSetter.SetPermissions();
                }
                catch
                {
                    Shutdown(1);
                }
                Shutdown(0);
                return;
            }

            if (paraList.Contains(CompileSwitch))
            {
                var compileIndex = paraList.IndexOf(CompileSwitch);
                paraList.Remove(CompileSwitch);

                // The argument after --compile names the theme XML; the theme is loaded, compiled
                // with the DPI and quality from the user settings, and saved back through the same
                // file object. The value is removed from the list only after compiling, so an
                // exception here leaves it in place.
                FolderXmlFile xmlFile = new FolderXmlFile(paraList[compileIndex]);
                Theme theme = xmlFile.LoadTheme();
                ThemeCompiler compiler = new ThemeCompiler(theme, xmlFile, null);
                compiler.Compile(Settings.Default.CompileDPI, Settings.Default.CompileQuality);
                xmlFile.SaveTheme(theme);

                paraList.RemoveAt(compileIndex);
            }

            if(paraList.Contains(ThemeDirSwitch))
            {
                var dirIndex = paraList.IndexOf(ThemeDirSwitch);
                paraList.Remove(ThemeDirSwitch);

                // This value becomes OpenFileArg, the theme XML to open; surrounding spaces are
                // trimmed.
                OpenFileArg = paraList[dirIndex];
                OpenFileArg = OpenFileArg.Trim();

                paraList.RemoveAt(dirIndex);
            }

            // Check if we're trying to open an xml theme file
            // If one is provided, we'll also need to extract the
            // real theme directory name from the filepath
            if (OpenFileArg != null)
            {
                // The theme directory is the folder that contains the given file: for a file
                // ending in Themes\Blue\theme.xml, Parent.FullName ends in Themes\Blue. An empty
                // argument is reset to null so that no file is opened.
                if (OpenFileArg.Length > 0)
                {
                    DirectoryInfo themeDirectory = new DirectoryInfo(OpenFileArg);
                    ThemeDirArg = themeDirectory.Parent.FullName;
                }
                else
                {
                    OpenFileArg = null;
                }
            }
        }

        /// <summary>
        /// Maps the three-letter ISO language of the current culture to a language folder name and
        /// a culture string, defaulting to "english"/"en-US"; it returns false only when the XAML
        /// dictionary for that folder fails to load.
        /// </summary>
        private bool InitLang()
        {
            _current_lang_str = "en-US";
            _current_lang = "english";

            string currentLanguage = CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
            switch (currentLanguage)
            {
                case "jpn":
                    _current_lang = "japanese";
                    _current_lang_str = "ja-JP";
                    break;

                case "fra":
                    _current_lang = "french";
                    _current_lang_str = "fr-FR";
                    break;

                case "pol":
                    _current_lang = "polish";
                    _current_lang_str = "pl-PL";
                    break;

                case "ces":
                    _current_lang = "czech";
                    _current_lang_str = "cs-CZ";
                    break;

                case "deu":
                    _current_lang = "german";
                    _current_lang_str = "de-DE";
                    break;

                case "spa":
                    _current_lang = "spanish";
                    _current_lang_str = "es-ES";
                    break;

                case "ita":
                    _current_lang = "italian";
                    _current_lang_str = "it-IT";
                    break;

                case "rus":
                    _current_lang = "russian";
                    _current_lang_str = "ru-RU";
                    break;

                case "zho":
                    // Chinese is split by the Windows language code; any code other than CHS or
                    // CHT keeps the English defaults.
                    string currentWindowsLanguage = CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;
                    switch (currentWindowsLanguage)
                    {
                        case "CHS":
                            _current_lang = "chinese-simplified";
                            _current_lang_str = "zh-CN";
                            break;
                        case "CHT":
                            _current_lang = "chinese";
                            _current_lang_str = "zh-TW";
                            break;
                    }
                    break;

                case "kor":
                    _current_lang = "korean";
                    _current_lang_str = "ko-KR";
                    break;

                case "por":
                    _current_lang = "portuguese-brazilian";
                    _current_lang_str = "pt-BR";
                    break;

                case "tur":
                    _current_lang = "turkish";
                    _current_lang_str = "tr-TR";
                    break;
            }


            // The help file is searched one folder above the running executable, under
            // lang\<language>\sldworks.chm.
            DirectoryInfo execInfo = new DirectoryInfo(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName));
            var solidworksInstallDir = execInfo.Parent;
            
            _help_filename = solidworksInstallDir.FullName + "\\lang\\" + _current_lang + "\\sldworks.chm";

            // Both culture and UI culture of the startup thread are switched to the chosen
            // culture, so later number and text formatting on this thread follows it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(_current_lang_str);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                var dict = new ResourceDictionary();
                // Pack URI of the language-specific dictionary compiled into the application; an
                // error while loading it is caught, and false is returned.
                dict.Source = new Uri("pack://application:,,,/lang/" + _current_lang + "/ThemeEditorDictionary.xaml");
                Resources.MergedDictionaries.Add(dict);
            }
            catch (Exception)
            {
                return false;
            }

            // Localise commands
            ApplicationCommands.New.Text = GetResourceString("New");
            // A key missing from the merged dictionary leaves that command's text empty, because
            // GetResourceString returns an empty string in that case.
            ApplicationCommands.Open.Text = GetResourceString("Open");
            ApplicationCommands.Save.Text = GetResourceString("Save");
            ApplicationCommands.SaveAs.Text = GetResourceString("SaveAs");
            ApplicationCommands.Undo.Text = GetResourceString("Undo");

            return true;
        }

        /// <summary>
        /// Opens SOLIDWORKS help at the theme-editor topic; when the Help object reports web help,
        /// an empty file name is passed instead of the .chm path. Nothing happens without a
        /// SOLIDWORKS connection.
        /// </summary>
        public void ShowHelp()
        {
            Help helpPage = new Help(_help_filename);

            string helpFileName = _help_filename;
            if (helpPage._use_web_help)
            {
                helpFileName = "";
            }

            // Topic ID is the base plus the dialog ID: 0x00020000 (131072) + 59890 = 190962.
            int hId = HID_BASE_RESOURCE + IDD_3D_PDF_THEME_EDITOR;

            if (iSwApp != null)
            {
                iSwApp.ShowHelp(helpFileName, hId);
            }
        }

        /// <summary>
        /// Looks the key up in the application resources, including the merged language dictionary;
        /// a key that is not found yields an empty string instead of an exception.
        /// </summary>
        public string GetResourceString(string eString)
        {
            string retVal = "";

            try
            {
                retVal = FindResource(eString).ToString();
            }
            catch (ResourceReferenceKeyNotFoundException)
            {

            }

            return retVal;
        }

        /// <summary>
        /// SOLIDWORKS is told to exit only when the editor was not started with --pid; an instance
        /// the editor attached to by process ID is left running.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            if(iSwApp != null)
            {
                if (App.SldWorksPID == null)
                {
                    iSwApp.ExitApp();
                }
            }
        }
    }
}
