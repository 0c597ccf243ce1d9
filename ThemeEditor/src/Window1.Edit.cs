using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ThemeDataModel;
using ThemeEditor.Commands;
using Utility.Wpf;

namespace ThemeEditor
{
    /// <summary>
    /// The editing side of the main window: the insert tools, the toolbox and the commands on the
    /// selection of the active page, each change done through the CommandStack.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Arms the insert tool given as parameter (an InsertControl) for the next click on the page.
        /// </summary>
        public static readonly RoutedCommand InsertTool = new RoutedCommand();

        /// <summary>
        /// Aligns the selected areas; the parameter is the AlignType.
        /// </summary>
        public static readonly RoutedCommand AlignAreas = new RoutedCommand();

        /// <summary>
        /// Restacks the selected areas; the parameter is the name of the OrderingMode.
        /// </summary>
        public static readonly RoutedCommand OrderAreas = new RoutedCommand();

        public static readonly RoutedCommand GroupAreas = new RoutedCommand();

        public static readonly RoutedCommand UngroupAreas = new RoutedCommand();

        public static readonly RoutedCommand LockAreas = new RoutedCommand();

        public static readonly RoutedCommand UnlockAreas = new RoutedCommand();

        private static readonly Dictionary<Key, MoveDirType> ArrowDirections = new Dictionary<Key, MoveDirType>
        {
            { Key.Left, MoveDirType.LEFT }, { Key.Right, MoveDirType.RIGHT }, { Key.Up, MoveDirType.TOP }, { Key.Down, MoveDirType.BOTTOM }
        };

        private Area[] SelectedAreas
        {
            get { return ActiveWorkArea.SelectedItems.Cast<Area>().ToArray(); }
        }

        private void InsertToolCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ActiveInsertControl = (InsertControl)e.Parameter;
            ActiveWorkArea.isAnyCommandActive = true;
        }

        private void AlignAreasCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CommandStack.Do(new AlignCommand(SelectedAreas, (AlignType)e.Parameter, ActiveWorkArea));
        }

        private void OrderAreasCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OrderingMode mode = (OrderingMode)Enum.Parse(typeof(OrderingMode), (string)e.Parameter);
            CommandStack.Do(new OrderingCommand(mode, ThemeView.Areas, SelectedAreas.ToList()));
        }

        private void GroupAreasCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GroupUngroupCommand.GroupCommandType type = e.Command == GroupAreas ? GroupUngroupCommand.GroupCommandType.GROUP : GroupUngroupCommand.GroupCommandType.UNGROUP;
            CommandStack.Do(new GroupUngroupCommand(SelectedAreas, type, ActiveWorkArea, ThemeView.Areas.Theme));
        }

        private void LockAreasCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CommandStack.Do(new LockUnlockCommand(SelectedAreas, e.Command == LockAreas, ActiveWorkArea));
        }

        private void SelectionCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ActiveWorkArea != null && ActiveWorkArea.SelectedItems.Count > 0;
        }

        /// <summary>
        /// The commands the page handles reach the window when given from outside the page (a
        /// button while the page has not the focus, a key binding of the window); they are given
        /// again from the page's work area, so its selection is their target.
        /// </summary>
        private void PageCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((RoutedCommand)e.Command).Execute(e.Parameter, ActiveWorkArea);
        }

        private void PageCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ActiveWorkArea != null;
        }

        /// <summary>
        /// On, the format painter takes its style from the one text area or imported note
        /// selected, or else from the next one selected, and gives it to each one selected after.
        /// </summary>
        private void FormatPainter_Click(object sender, RoutedEventArgs e)
        {
            IsFormatPainterEnabled = ((ToggleButton)sender).IsChecked == true;
            formatPainterStyle = null;
            if (IsFormatPainterEnabled && ActiveWorkArea != null && ActiveWorkArea.SelectedItems.Count == 1)
            {
                object item = ActiveWorkArea.SelectedItems[0];
                formatPainterStyle = item is TextArea ? ((TextArea)item).text_style : item is ImportedNote ? ((ImportedNote)item).text_style : null;
            }
            postSelectionFormatPainter = formatPainterStyle == null;
            postSelectionDone = false;
        }

        /// <summary>
        /// The arrow keys move the selected areas of the focused work area within the paper. The
        /// page's scroll viewer would take them for scrolling, so they are caught on their way
        /// down; with nothing selected they still scroll.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MoveDirType direction;
            if (e.OriginalSource == ActiveWorkArea && ActiveWorkArea.SelectedItems.Count > 0 && ArrowDirections.TryGetValue(e.Key, out direction))
            {
                CommandStack.Do(new ControlMovementCommand(SelectedAreas, direction, ThemeView.PageHeight, ThemeView.PageWidth));
                e.Handled = true;
            }
        }

        /// <summary>
        /// A toolbox item carries its Tag as the data format the page reads on a drop, and as the
        /// name of the new area.
        /// </summary>
        private void ToolboxItem_Loaded(object sender, RoutedEventArgs e)
        {
            DragSource item = (DragSource)sender;
            item.Data = new DataObject((string)item.Tag, item.Tag);
        }
    }
}
