using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace ThemeEditor
{
    public class TabNameValidator : ValidationRule
    {
        /// <summary>
        /// Checks the selected tab's name. On failure the header reverts to the stored
        /// PageHeaderName; on success the header is written into the theme.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            Window1 mainWindow = (Window1)Application.Current.MainWindow;
            TabItem tabItem = mainWindow.tabDynamic.SelectedItem as TabItem;
            App appInstance = Application.Current as App;
            bool found = false;

            // The rule runs once the header is updated (ValidationStep UpdatedValue), when value is
            // the binding expression: the new name is the header.
            string newName = tabItem.Header as string;

            //Remove the current selected tab item from the duplicate check
            foreach (TabItem tab in mainWindow.tabDynamic.Items)
            {
                // The selected tab and the Addition tab never count as duplicates.
                if (tab != tabItem && tab != mainWindow.Addition)
                {
                    // Names that differ only in case count as the same page.
                    if (tab.Header.ToString().Equals(tabItem.Header.ToString(), System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
            }

            //Error for same pages
            if (found)
            {
                // The duplicate check runs before the empty-name check, so its error wins.
                tabItem.Header = mainWindow.ThemeView.Areas.Theme.PageHeaderName;
                return new ValidationResult(false, appInstance.GetResourceString("SamePageNameError"));

            }

            //Error for Empty name
            if (string.IsNullOrWhiteSpace(newName))
            {
                tabItem.Header = mainWindow.ThemeView.Areas.Theme.PageHeaderName;
                return new ValidationResult(false, appInstance.GetResourceString("EmptyPageNameError"));
            }

            mainWindow.ThemeView.Areas.Theme.PageHeaderName = tabItem.Header as string;

            return ValidationResult.ValidResult;
        }
    }
}
