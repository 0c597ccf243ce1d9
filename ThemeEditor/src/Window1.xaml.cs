using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ThemeDataModel;
using ThemeDataSources;
using ThemeEditor.Commands;
using ThemeEditor.View;
using Utility.Undo;
using Utility.Wpf;
using WorkAreaControl;

namespace ThemeEditor
{
    /// <summary>
    /// The main window: one tab per page of the open theme, each showing the page's areas on its
    /// work area, and the tab that adds a page.
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Opens the theme given by --themedir, or else a new theme made from the installed empty
        /// theme.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
            Title = Properties.Resources.ProgramName;

            // The paper size dialog waits for the list of sizes, which is built once the
            // application is idle; this dialog is never shown, and closed so it does not keep the
            // application running.
            PaperSizeDialog sizes = new PaperSizeDialog();
            sizes.BuildPageSizes();
            sizes.Close();

            if (Properties.Settings.Default.RestoreWindowPosition && Properties.Settings.Default.MainWindowPosition != null)
            {
                Properties.Settings.Default.MainWindowPosition.Apply(this);
            }

            // The themes the theme browser lists and saves to.
            SolidWorksThemeFolder.CurrentThemePath = SolidWorksThemeFolder.InstalledThemesPath;
            if (App.ThemeDirArg == null || !OpenTheme(new FolderXmlFile(App.ThemeDirArg), false))
            {
                OpenTheme(EmptyTheme(), true);
            }
        }

        public CommandStack CommandStack { get; } = new CommandStack();

        /// <summary>
        /// The view of the selected page.
        /// </summary>
        public ThemeView ThemeView
        {
            get { return ActivePage?.ThemeView; }
        }

        /// <summary>
        /// The work area of the selected page.
        /// </summary>
        public WorkArea ActiveWorkArea
        {
            get { return ActivePage?.UserControlWorkArea; }
        }

        /// <summary>
        /// The insert tool waiting for its click on the page.
        /// </summary>
        public InsertControl ActiveInsertControl { get; set; }

        /// <summary>
        /// Whether the page can take another independent viewport: their ids are the page's
        /// TabIndex * 100 plus their index, so a page holds at most 100.
        /// </summary>
        public bool CanInsertIndpdntVP
        {
            get { return ThemeView.Areas.Theme.IndpendantViewCount < 100; }
        }

        /// <summary>
        /// Whether the page can take a projected viewport: it projects the page's primary
        /// viewport.
        /// </summary>
        public bool CanInsertProjVP
        {
            get { return ThemeView.Areas.Theme.model_area != null; }
        }

        /// <summary>
        /// While on, selecting a text area or imported note gives it the style in formatPainterStyle.
        /// </summary>
        public bool IsFormatPainterEnabled { get; set; }

        /// <summary>
        /// Set when formatPainterStyle is to be taken from the next area selected rather than given.
        /// </summary>
        public bool postSelectionFormatPainter { get; set; }

        /// <summary>
        /// Set once formatPainterStyle has been taken from the selection.
        /// </summary>
        public bool postSelectionDone { get; set; }

        /// <summary>
        /// The style the format painter gives.
        /// </summary>
        public TextStyle formatPainterStyle { get; set; }

        private TabContentUserControl ActivePage
        {
            get { return (tabDynamic.SelectedItem as TabItem)?.Content as TabContentUserControl; }
        }

        /// <summary>
        /// Keeps each area's IsSelected, and the window's commands, in step with the selection of
        /// its page.
        /// </summary>
        public void markSelectedItem(SelectionChangedEventArgs e)
        {
            foreach (Area area in e.RemovedItems.OfType<Area>())
            {
                area.IsSelected = false;
            }
            foreach (Area area in e.AddedItems.OfType<Area>())
            {
                area.IsSelected = true;
            }
            // WPF asks the commands again after input only, not after a command or undo selects.
            CommandManager.InvalidateRequerySuggested();
        }

        private static SolidWorksThemeFolder EmptyTheme()
        {
            return new SolidWorksThemeFolder(SolidWorksThemeFolder.InstalledThemesPath, Properties.Settings.Default.DefaultEmptyLandscape, false);
        }

        private TabItem NewTab(Theme page)
        {
            TabContentUserControl content = new TabContentUserControl { DataContext = new ThemeView(page) };
            content.UserControlWorkArea.OnContainerPrepared += WorkArea_OnContainerPrepared;
            ShowPaper(content);
            return new TabItem { Header = page.PageHeaderName, HeaderTemplate = (DataTemplate)FindResource("pageHeaderTemplate"), Content = content };
        }

        /// <summary>
        /// A new page: that of the installed empty theme, named after the number of pages.
        /// </summary>
        private Theme NewPage()
        {
            MasterTheme open = Theme.MasterTheme;
            Theme page = EmptyTheme().LoadMasterTheme().themes[0];
            // Loading the empty theme made it the open one.
            Theme.MasterTheme = open;
            page.TabIndex = open.themes.Count;
            App app = (App)Application.Current;
            for (int number = tabDynamic.Items.Count; ; number++)
            {
                page.PageHeaderName = string.Format(app.GetResourceString("NewPageName"), number);
                if (!tabDynamic.Items.Cast<TabItem>().Any(tab => page.PageHeaderName.Equals(tab.Header as string, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return page;
                }
            }
        }

        /// <summary>
        /// Sizes the work area to the page, and makes the page height the one area rects are
        /// converted with.
        /// </summary>
        private static void ShowPaper(TabContentUserControl content)
        {
            RectConverter.ConversionParameter = content.ThemeView.PageHeight;
            content.UserControlWorkArea.Width = RectConverter.ThemeWidthToDiu(content.ThemeView.PageWidth);
            content.UserControlWorkArea.Height = RectConverter.ThemeHeightToDiu(content.ThemeView.PageHeight);
        }

        private void tabDynamic_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection changes of the work areas bubble up to here too.
            if (e.OriginalSource != tabDynamic)
            {
                return;
            }
            if (tabDynamic.SelectedItem == Addition)
            {
                Theme page = NewPage();
                CommandStack.DoMultiple(new Command[] {
                    new AddTabItemCommand(tabDynamic, NewTab(page), tabDynamic.Items.Count - 1),
                    new AddToUnorderedList<Theme>(Theme.MasterTheme.themes, new[] { page }) });
                return;
            }
            if (ActivePage != null)
            {
                ShowPaper(ActivePage);
            }
        }

        /// <summary>
        /// Binds the container of each area to the area's edges, and keeps line containers
        /// resizing along their line only.
        /// </summary>
        private void WorkArea_OnContainerPrepared(object sender, OnContainerPreparedEventArgs e)
        {
            DependencyObject container = ((WorkArea)sender).ItemContainerGenerator.ContainerFromItem(e.item);
            if (container != null && e.item is Area)
            {
                BindingOperations.SetBinding(container, RectCanvas.RectProperty, (BindingBase)FindResource("areaRect"));
                container.SetValue(DragResizeControl.IsHorLineProperty, e.item is HorizontalLineShape);
                container.SetValue(DragResizeControl.IsVerLineProperty, e.item is VerticalLineShape);
            }
        }

        /// <summary>
        /// Lays out the cells of a generic table: columns and rows in proportion to their sizes,
        /// and a text box for each cell, a merged cell spanning up to the row and column where it
        /// ends. Runs again each time the page is shown.
        /// </summary>
        private void GridControl_Loaded(object sender, RoutedEventArgs e)
        {
            GridControl grid = (GridControl)sender;
            GenericTableArea table = (GenericTableArea)grid.DataContext;
            if (grid.ColumnDefinitions.Count > 0)
            {
                return;
            }
            foreach (double width in table.AllColWidth)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
            }
            foreach (double height in table.AllRowHeight)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Star) });
            }
            for (int row = 0; row < table.RowCount; row++)
            {
                for (int col = 0; col < table.ColCount; col++)
                {
                    GridNode node = table.getNodeByRowCol(row, col);
                    if (node == null)
                    {
                        continue;
                    }
                    TextBox cell = new TextBox { DataContext = node, IsReadOnly = true, TextWrapping = TextWrapping.Wrap, BorderThickness = new Thickness(0), Background = null };
                    cell.SetBinding(TextBox.TextProperty, "Text");
                    cell.SetBinding(Control.FontSizeProperty, "FontSize");
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, col);
                    if (node.IsCellMerged)
                    {
                        Grid.SetRowSpan(cell, Math.Max(1, node.RowSpan - row));
                        Grid.SetColumnSpan(cell, Math.Max(1, node.ColSpan - col));
                    }
                    grid.Children.Add(cell);
                }
            }
        }

        /// <summary>
        /// Asks the paper size and orientation of the selected page, and resizes the page to it.
        /// </summary>
        private void PaperSize_Click(object sender, RoutedEventArgs e)
        {
            TabContentUserControl content = ActivePage;
            ThemeAreaViewCollection areas = content.ThemeView.Areas;
            Theme page = areas.Theme;
            PaperSizeDialog dialog = new PaperSizeDialog(page.paperName, page.paperWidth / RectConverter.ThemeWidthUnitsPerInch, page.paperHeight / RectConverter.ThemeHeightUnitsPerInch, page.paperOrientation);
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            page.paperName = dialog.PaperName;
            page.paperWidth = dialog.PageWidth * RectConverter.ThemeWidthUnitsPerInch;
            page.paperHeight = dialog.PageHeight * RectConverter.ThemeHeightUnitsPerInch;
            page.paperOrientation = dialog.PaperOrientation;

            // The composite is made anew to the paper, keeping what it holds.
            ThemeDataModel.Image composite = areas.CreateComposite();
            composite.components.AddRange(areas.Composite.components);
            areas.Composite = composite;

            ShowPaper(content);
            // The areas keep their distance from the page bottom.
            foreach (object item in content.UserControlWorkArea.Items)
            {
                DependencyObject container = content.UserControlWorkArea.ItemContainerGenerator.ContainerFromItem(item);
                MultiBindingExpression rect = container == null ? null : BindingOperations.GetMultiBindingExpression(container, RectCanvas.RectProperty);
                if (rect != null)
                {
                    rect.UpdateTarget();
                }
            }
            if (content.FitWorkArea)
            {
                content.FitToWindow();
            }
        }

        private void UndoCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CommandStack.Undo();
        }

        private void UndoCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CommandStack.Count > 0;
        }

        private void HelpCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((App)Application.Current).ShowHelp();
        }

        /// <summary>
        /// Asks whether to save the changes first, and stays open on Cancel or a failed save. A
        /// window closed at a shutdown before it was shown keeps no position.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }
            if (!ConfirmDiscard())
            {
                e.Cancel = true;
                return;
            }
            if (Properties.Settings.Default.RestoreWindowPosition)
            {
                Properties.Settings.Default.MainWindowPosition = new WindowPosition(this);
                Properties.Settings.Default.Save();
            }
        }
    }
}
