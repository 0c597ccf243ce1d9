using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ThemeCompile;
using ThemeDataModel;
using ThemeDataSources;
using ThemeEditor.Commands;
using Utility.Dialog;

namespace ThemeEditor
{
    /// <summary>
    /// The theme files: New, Open, Save and Save As.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Where the open theme was read from and its images are found; for a new theme, the
        /// installed empty theme, which Save leaves alone.
        /// </summary>
        private DataSource dataSource;

        private bool isNewTheme;

        /// <summary>
        /// The number of undo steps when the theme was last opened or saved.
        /// </summary>
        private int savedCount;

        /// <summary>
        /// Shows the theme of source in place of the open one, one tab per page, with no undo
        /// history. A theme that cannot be read is reported and the open one kept.
        /// </summary>
        /// <returns>false if the theme could not be read</returns>
        private bool OpenTheme(DataSource source, bool isNew)
        {
            MasterTheme open = Theme.MasterTheme;
            MasterTheme theme;
            try
            {
                theme = source.LoadMasterTheme();
            }
            catch (ThemeDataSourceException e)
            {
                // Reading may have made the half-read theme the open one.
                Theme.MasterTheme = open;
                ShowError(e.Message);
                return false;
            }
            CommandStack.Clear();
            UseDataSource(source, isNew);
            TabItem[] oldTabs = tabDynamic.Items.Cast<TabItem>().Where(tab => tab != Addition).ToArray();
            for (int i = 0; i < theme.themes.Count; i++)
            {
                new AddTabItemCommand(tabDynamic, NewTab(theme.themes[i]), i, true).DoCommand();
            }
            tabDynamic.SelectedIndex = 0;
            // None of these is selected, so removing them selects no other tab ("+" would add a page).
            foreach (TabItem tab in oldTabs)
            {
                tabDynamic.Items.Remove(tab);
            }
            return true;
        }

        private void UseDataSource(DataSource source, bool isNew)
        {
            dataSource?.Close();
            dataSource = source;
            isNewTheme = isNew;
            ((ImageConverter)FindResource("imageConverter")).DataSource = source;
            Title = isNew ? Properties.Resources.ProgramName : string.Format(Properties.Resources.TitleDisplayFormat, source.Name, Properties.Resources.ProgramName);
            savedCount = CommandStack.Count;
        }

        /// <returns>false if nothing was saved</returns>
        private bool Save()
        {
            return isNewTheme ? SaveAs() : SaveTo(null);
        }

        private bool SaveAs()
        {
            ThemeBrowserWindow browser = new ThemeBrowserWindow(ThemeBrowserWindowMode.Save) { Owner = this };
            return browser.ShowDialog() == true && SaveTo(browser.ThemeName);
        }

        /// <summary>
        /// Writes the previews and composites of the pages, then the theme, to the installed theme
        /// folder name (made, and given the items of the open theme), or back where the theme was
        /// read from when name is null.
        /// </summary>
        private bool SaveTo(string name)
        {
            try
            {
                DataSource target = dataSource;
                if (name != null)
                {
                    target = new SolidWorksThemeFolder(name, true);
                    foreach (string item in dataSource.ListItems())
                    {
                        using (Stream stream = dataSource.GetItem(item, false))
                        {
                            target.AddItem(item, stream);
                        }
                    }
                }
                // Compiling first, as --compile does, so the theme saved names the images where
                // the compiler put them; the pages show them from there at once.
                ((ImageConverter)FindResource("imageConverter")).DataSource = target;
                foreach (TabContentUserControl page in tabDynamic.Items.Cast<TabItem>().Select(tab => tab.Content).OfType<TabContentUserControl>())
                {
                    // Without it, the page reopened shows only the areas added after.
                    page.ThemeView.Areas.Theme.orderDefined = page.ThemeView.Areas.Theme.orderedAreas.Count > 0;
                    new ThemeCompiler(page.ThemeView.Areas.Theme, target, new WorkAreaPreviewGenerator(page.UserControlWorkArea))
                        .Compile(Properties.Settings.Default.CompileDPI, Properties.Settings.Default.CompileQuality);
                }
                target.SaveTheme(Theme.MasterTheme);
                UseDataSource(target, false);
                return true;
            }
            catch (ThemeDataSourceException e)
            {
                ((ImageConverter)FindResource("imageConverter")).DataSource = dataSource;
                ShowError(string.Format(Properties.Resources.ErrorCreatingTheme, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Asks whether to save the changes to the open theme before they are dropped.
        /// </summary>
        /// <returns>false if the user cancels or the save fails</returns>
        private bool ConfirmDiscard()
        {
            if (CommandStack.Count == savedCount)
            {
                return true;
            }
            string answer = DialogWindow.Show(this, Properties.Resources.ConfirmDiscardChanges, Title,
                new[] { Properties.Resources.Save, Properties.Resources.Discard, Properties.Resources.Cancel }, MessageBoxImage.Question,
                Properties.Resources.Save, Properties.Resources.Cancel);
            return answer == Properties.Resources.Discard || answer == Properties.Resources.Save && Save();
        }

        private void ShowError(string message)
        {
            // Before the window is shown (at start) it cannot own the dialog.
            DialogWindow.Show(IsLoaded ? this : null, message, Properties.Resources.ProgramName,
                new[] { Properties.Resources.Close }, MessageBoxImage.Error, Properties.Resources.Close, Properties.Resources.Close);
        }

        private void NewCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (ConfirmDiscard())
            {
                OpenTheme(EmptyTheme(), true);
            }
        }

        private void OpenCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!ConfirmDiscard())
            {
                return;
            }
            ThemeBrowserWindow browser = new ThemeBrowserWindow(ThemeBrowserWindowMode.Open) { Owner = this };
            if (browser.ShowDialog() == true)
            {
                OpenTheme(browser.SelectedTheme, false);
            }
        }

        private void SaveCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Save();
        }

        private void SaveAsCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveAs();
        }
    }
}
