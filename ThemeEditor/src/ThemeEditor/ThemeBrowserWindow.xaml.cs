using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ThemeDataSources;
using Utility.Dialog;
using Utility.Wpf;

namespace ThemeEditor
{
    /// <summary>
    /// Lists the installed themes with their previews, to choose the theme to open or the theme
    /// folder to save to.
    /// </summary>
    public partial class ThemeBrowserWindow : Window
    {
        private readonly ThemeBrowserWindowMode mode;

        // Loading a preview makes its theme the open one; Window_Closing puts this back.
        private readonly ThemeDataModel.MasterTheme openTheme = ThemeDataModel.Theme.MasterTheme;

        public ThemeBrowserWindow(ThemeBrowserWindowMode mode)
        {
            InitializeComponent();
            this.mode = mode;
            if (Properties.Settings.Default.RestoreWindowPosition && Properties.Settings.Default.ThemeBrowserWindowPosition != null)
            {
                Properties.Settings.Default.ThemeBrowserWindowPosition.Apply(this);
            }
            // A missing themes folder gives null.
            themeList.ItemsSource = (SolidWorksThemeFolder.CurrentInstalledThemes ?? Enumerable.Empty<SolidWorksThemeFolder>()).OrderBy(theme => theme.ComparableName);
            bool open = mode == ThemeBrowserWindowMode.Open;
            Title = open ? Properties.Resources.Open : Properties.Resources.SaveAs;
            okButton.Content = open ? Properties.Resources.Open : Properties.Resources.Save;
            nameBox.Visibility = open ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The theme chosen to open.
        /// </summary>
        public SolidWorksThemeFolder SelectedTheme
        {
            get { return themeList.SelectedItem as SolidWorksThemeFolder; }
        }

        /// <summary>
        /// The name of the theme folder to save to.
        /// </summary>
        public string ThemeName { get; set; }

        /// <summary>
        /// Takes the name of the theme chosen to be replaced.
        /// </summary>
        private void ThemeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedTheme != null)
            {
                nameBox.Text = SelectedTheme.Name;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (mode == ThemeBrowserWindowMode.Open ? SelectedTheme == null : Validation.GetHasError(nameBox) || !ConfirmReplace())
            {
                return;
            }
            DialogResult = true;
        }

        /// <summary>
        /// Asks before saving over an installed theme of the same name.
        /// </summary>
        private bool ConfirmReplace()
        {
            SolidWorksThemeName name = new SolidWorksThemeName(ThemeName);
            if (!themeList.Items.Cast<SolidWorksThemeFolder>().Any(theme => theme.ComparableName.Equals(name)))
            {
                return true;
            }
            return DialogWindow.Show(this, string.Format(Properties.Resources.ConfrimSaveAs, ThemeName), Title,
                new[] { Properties.Resources.Replace, Properties.Resources.Cancel }, MessageBoxImage.Warning,
                Properties.Resources.Replace, Properties.Resources.Cancel) == Properties.Resources.Replace;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            ThemeDataModel.Theme.MasterTheme = openTheme;
            if (Properties.Settings.Default.RestoreWindowPosition)
            {
                Properties.Settings.Default.ThemeBrowserWindowPosition = new WindowPosition(this);
                Properties.Settings.Default.Save();
            }
        }
    }
}
