/*
 * Hosts one tab's editing surface: a zoomable work area of theme areas (labels, text, tables,
 * viewports, shapes, notes), with floating mini toolbars over the selected items. Selection
 * changes in workArea drive OpenMiniToolBars, which fills floatPanel with one templated toolbar
 * per item and records each item's container in floatPanel.Avoid. Every time that list is reset,
 * mainToolbar is put back first. Edits (insert, delete, drop, move, style toggles, format painter)
 * go through the host Window1's CommandStack so they can be undone. Drag-and-drop keeps
 * provisional areas in dragItems from DragEnter until Drop commits them or DragLeave/MouseDown
 * removes them. The FitWorkArea flag decides whether viewport resizes refit the zoom: manual zoom
 * turns it off and the fit command turns it back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using ThemeDataModel;
using ThemeEditor.Commands;
using ThemeEditor.View;
using Utility;
using Utility.Dialog;
using Utility.ObjectModel;
using Utility.Undo;
using Utility.Wpf;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using Rectangle = System.Windows.Shapes.Rectangle;
using UserControl = System.Windows.Controls.UserControl;

namespace ThemeEditor
{
    public partial class TabContentUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// When true, every scrollViewer size change recomputes the zoom through FitToWindow. The
        /// zoom-in, zoom-out and actual-size commands set it false, the fit command sets it true,
        /// and the constructor starts it as true.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FitWorkAreaProperty =
            System.Windows.DependencyProperty.Register("FitWorkArea", typeof(bool), typeof(TabContentUserControl));

        public static readonly System.Windows.DependencyProperty workAreaProperty = System.Windows.DependencyProperty.Register(
        "UserControlWorkArea", typeof(WorkAreaControl.WorkArea), typeof(TabContentUserControl)
        );


        /// <summary>
        /// Exposes the workArea element named in XAML; both accessors read and write that field
        /// directly.
        /// </summary>
        public WorkAreaControl.WorkArea UserControlWorkArea
        {
            get
            {
                return workArea;
            }
            set
            {
                this.workArea = value;
            }
        }

        /// <summary>
        /// Holds the last ThemeView returned by the getter or passed to the setter.
        /// </summary>
        private ThemeView themeView;

        public bool FitWorkArea
        {
            get { return (bool)GetValue(FitWorkAreaProperty); }
            set { SetValue(FitWorkAreaProperty, value); }
        }
        /// <summary>
        /// The getter always returns DataContext as a ThemeView (null when DataContext is something
        /// else) and overwrites the cached field. A value passed to the setter therefore lasts only
        /// until the next get; the setter's lasting effect is the PropertyChanged notification.
        /// </summary>
        public ThemeView ThemeView
        {
            get
            {
                themeView = DataContext as ThemeView;
                return themeView;
            }
            set
            {
                themeView = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ThemeView"));
            }
        }

        /// <summary>
        /// Adorner shown over a label while its text is edited in place. Its Tag holds the
        /// container that was hidden, so labelEditTextBox_LostFocus can find it and show it again.
        /// </summary>
        private TemplatableAdorner labelEditBox;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// InitImageExtentions reads localized strings through App, and InitFontSizes fills the
        /// fontSizesList resource, so both must run after InitializeComponent has loaded the
        /// resources.
        /// </summary>
        public TabContentUserControl()
        {
            InitializeComponent();
            this.InitImageExtentions();
            this.InitFontSizes();

            // floatPanel.Avoid lists the elements the floating toolbars must not cover;
            // mainToolbar is its permanent first entry.
            floatPanel.Avoid.Add(this.mainToolbar);

            // Subscribing to the work area's layout pass keeps the toolbars attached to their
            // targets while items move or resize and while the zoom changes.
            workArea.LayoutUpdated += workArea_LayoutUpdated;

            FitWorkArea = true;
        }

        /// <summary>
        /// Runs on every workArea layout pass. It invalidates and immediately re-arranges
        /// floatPanel, so each toolbar is placed against its target's new position in the same
        /// pass.
        /// </summary>
        void workArea_LayoutUpdated(object sender, EventArgs e)
        {
            floatPanel.InvalidateArrange();
            floatPanel.UpdateLayout();
        }

        /// <summary>
        /// Ends the in-place label edit started in workArea_MouseDoubleClickItem by removing the
        /// adorner and showing the hidden container again. It relies on labelEditBox and its Tag
        /// having been set by that handler.
        /// </summary>
        void labelEditTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            AdornerLayer.GetAdornerLayer(this.workArea).Remove(this.labelEditBox);
            ((UIElement)this.labelEditBox.Tag).Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Moves the dragged thumb on its Canvas by the drag delta, and only while the thumb
        /// reports that it is dragging.
        /// </summary>
        void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var thumb = (e.Source as Thumb);

            if (thumb.IsDragging)
            {
                Canvas.SetLeft(thumb, Canvas.GetLeft(thumb) + e.HorizontalChange);
                Canvas.SetTop(thumb, Canvas.GetTop(thumb) + e.VerticalChange);
            }
        }

        /// <summary>
        /// Copy of the selection taken when the color picker starts and restored when it ends.
        /// </summary>
        IList saveSelectedItems;
        private void ColorPicker_OnPickStart(object sender, RoutedEventArgs e)
        {
            // A new ArrayList copies the items. A reference to SelectedItems itself would be
            // emptied by the Clear on the next line, leaving nothing to restore.
            saveSelectedItems = new ArrayList(this.workArea.SelectedItems);
            // Clearing the selection fires workArea_SelectionChanged with removed items, which
            // clears every mini toolbar before the panel is hidden.
            this.workArea.SelectedItems.Clear();
            ToolTipService.SetIsEnabled(UserControlTabContent, false);

            this.floatPanel.Visibility = Visibility.Hidden;

            this.InvalidateVisual();
        }

        /// <summary>
        /// Relies on ColorPicker_OnPickStart having run first, since saveSelectedItems is null
        /// until then. Re-adding the saved items restores the selection that existed before the
        /// pick, and the selection handler rebuilds the toolbars.
        /// </summary>
        private void ColorPicker_OnPickEnd(object sender, RoutedEventArgs e)
        {
            ToolTipService.SetIsEnabled(UserControlTabContent, true);

            this.floatPanel.Visibility = Visibility.Visible;


            foreach (var item in saveSelectedItems)
            {
                this.workArea.SelectedItems.Add(item);
            }
        }

        private void workArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the host is not a Window1, win is null: marking and the format painter are
            // skipped, and only the toolbar logic below runs.
            Window1 win = System.Windows.Window.GetWindow(this) as Window1;
            if (win != null)
            {
                win.markSelectedItem(e);
                // With the format painter on and a single item selected, the first pick under
                // postSelectionFormatPainter stores that item's style in win.formatPainterStyle. Each later pick
                // applies the stored style through the undo stack. Locked items are left
                // unchanged. A deselection that leaves one item picks nothing.
                if (workArea.SelectedItems.Count == 1 && win.IsFormatPainterEnabled && e.AddedItems.Count > 0)
                {
                    // Only the first newly added item is tested for the format painter.
                    Object selectedObj = e.AddedItems[0];
                    if (selectedObj is TextArea)
                    {
                        if ((win.postSelectionFormatPainter) && !(win.postSelectionDone))
                        {
                            win.formatPainterStyle = ((TextArea)selectedObj).text_style;
                            win.postSelectionDone = true;
                        }
                        else
                        {
                            TextArea text_Source = selectedObj as TextArea;
                            if (!(text_Source.IsLocked))
                            {
                                // The paint goes through Do, so each painted item is a separate
                                // undoable step.
                                Utility.Undo.Command c = new ThemeEditor.Commands.FormatPainterCmd(win.formatPainterStyle, text_Source.text_style);
                                win.CommandStack.Do(c);
                            }
                        }
                        // Returning here skips the toolbar logic, so picking a text area with the
                        // format painter on opens no mini toolbar.
                        return;
                    }
                    else if (selectedObj is ImportedNote)
                    {
                        if ((win.postSelectionFormatPainter) && !(win.postSelectionDone))
                        {
                            win.formatPainterStyle = ((ImportedNote)selectedObj).text_style;
                            win.postSelectionDone = true;
                        }
                        else
                        {
                            ImportedNote text_Source = selectedObj as ImportedNote;
                            if (!(text_Source.IsLocked))
                            {
                                Utility.Undo.Command c = new ThemeEditor.Commands.FormatPainterCmd(win.formatPainterStyle, text_Source.text_style);
                                win.CommandStack.Do(c);
                            }
                        }
                        return;
                    }
                }
            }

            // Fast path: the selection only grew and is still within the limit, so toolbars are
            // added for the new items and the existing ones stay. For example, with
            // MaxOpenToolbars at 3, Ctrl-clicking a second item adds one toolbar.
            if (workArea.SelectedItems.Count <= Properties.Settings.Default.MaxOpenToolbars
                && e.RemovedItems.Count == 0)
            {
                OpenMiniToolBars(e.AddedItems);
            }
            else
            {
                // Any removal, or a selection above the limit, rebuilds from scratch: clear the
                // toolbars, reset Avoid to mainToolbar, and reopen toolbars for the whole
                // selection only if its count is within the limit. Selecting a fourth item with a
                // limit of 3 leaves no toolbars; deselecting back to three rebuilds all three.
                floatPanel.Children.Clear();
                floatPanel.Avoid.Clear();
                floatPanel.Avoid.Add(mainToolbar);
                if (workArea.SelectedItems.Count <= Properties.Settings.Default.MaxOpenToolbars)
                {
                    OpenMiniToolBars(workArea.SelectedItems);
                }
            }
        }

        /// <summary>
        /// For each item, looks up the ControlTemplate keyed by the item's runtime type and builds
        /// a toolbar control from it, anchored to the item's container. The toolbar's DataContext
        /// is a proxy holding the window's CommandStack for text areas and notes, and the item
        /// itself otherwise. An item type with no template gets no toolbar, but its container still
        /// goes into Avoid, so other toolbars stay off it.
        /// </summary>
        void OpenMiniToolBars(System.Collections.IEnumerable items)
        {
            foreach (object container in items)
            {
                // Null items are skipped entirely: no toolbar and no Avoid entry.
                if (container != null)
                {

                    UIElement target = this.workArea.ItemContainerGenerator.ContainerFromItem(container) as UIElement;//converted to uielement so we dont have to import all container controls

                    // TryFindResource returns null rather than throwing when no template is keyed
                    // by this type; the null check below handles that.
                    ControlTemplate template = (ControlTemplate)this.UserControlTabContent.TryFindResource(container.GetType());

                    if (template != null)
                    {
                        Control toolbar = new Control();
                        //triggering properties for each toolbar independently it set as dependecny we can 
                        //call toolbar.Setvalue() and  write condition for each trigger at property
                        FloatFadingPanel.SetDecayRate(toolbar, 0.01);
                        FloatFadingPanel.SetMinOpacity(toolbar, 1);
                        FloatFadingPanel.SetMaxOpacity(toolbar, 1);

                        toolbar.Template = template;
                        // The target is what floatPanel positions this toolbar against; each
                        // toolbar has exactly one target.
                        FloatPanel.SetTarget(toolbar, target);//setin target propery floatpanel takes target we can not add multiple target here but
                                                              //if we specify coordinates to floatpanel child will be shifted according to linear distance between uicontainer & float child
                        if (container is TextArea)
                        {

                            // Here and in the other handlers, the host window is cast straight to
                            // Window1, so these paths require the control to sit inside a Window1.
                            toolbar.DataContext = new TextAreaToolBarProxy(container as TextArea, ((Window1)Window.GetWindow(this)).CommandStack);
                        }
                        else if (container is ImportedNote)
                        {
                            toolbar.DataContext = new ImportedNoteToolBarProxy(container as ImportedNote, ((Window1)Window.GetWindow(this)).CommandStack);
                        }
                        else
                        {
                            toolbar.DataContext = container;
                        }


                        floatPanel.Children.Add(toolbar);
                    }
                    floatPanel.Avoid.Add(target);
                }
            }

            // Forces WPF to re-evaluate CanExecute, so the command buttons in the newly created
            // toolbars show their correct enabled state at once.
            CommandManager.InvalidateRequerySuggested();
        }


        /// <summary>
        /// Walks up VisualTreeHelper parents from initial until an element whose runtime type is
        /// exactly T, returning null when the root is reached or initial is null. Because the test
        /// is GetType() == typeof(T), a subclass of T is passed over. For example, from a TextBlock
        /// inside a TextBox's template, the walk climbs to that TextBox.
        /// </summary>
        public static T FindUpVisualTree<T>(DependencyObject initial) where T : DependencyObject
        {
            DependencyObject current = initial;

            while (current != null && current.GetType() != typeof(T))
            {
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);

            }
            return current as T;
        }
        /// <summary>
        /// Runs when the work area prepares a container for an item. It copies the area's IsLocked
        /// onto the DragResizeControl so a locked area starts out locked on screen; containers of
        /// other types are left alone.
        /// </summary>
        private void Oncontainer_Prepared(object sender, WorkAreaControl.OnContainerPreparedEventArgs e)
        {

            Area item = e.item as Area;
            var container = this.workArea.ItemContainerGenerator.ContainerFromItem(e.item) as WorkAreaControl.DragResizeControl;

            if (container != null)
            {

                container.IsLocked = item.IsLocked;
            }

        }

        /// <summary>
        /// Double-click behaviour depends on the item type. An unlocked label-type TextArea gets an
        /// in-place editor adorner. An unlocked GenericTableArea gets the TextBox under the pointer
        /// focused with its text selected. Any other item is ignored.
        /// </summary>
        private void workArea_MouseDoubleClickItem(object sender, WorkAreaControl.MouseDoubleClickItemEventArgs e)
        {
            if (e.item is TextArea)
            {
                TextArea textArea = e.item as TextArea;
                if (textArea.type == TextAreaType.LabelText && !textArea.IsLocked)
                {
                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.workArea);
                    UIElement target = this.workArea.ItemContainerGenerator.ContainerFromItem(e.item) as UIElement; // changed framework element to UIelement

                    // FindResource throws when labelEditTextBoxTemplate is not defined, unlike the
                    // TryFindResource lookup in OpenMiniToolBars.
                    this.labelEditBox = new TemplatableAdorner(target, (ControlTemplate)this.UserControlTabContent.FindResource("labelEditTextBoxTemplate"));
                    this.labelEditBox.Tag = target;

                    ((FrameworkElement)this.labelEditBox.Content).DataContext = new TextAreaToolBarProxy((TextArea)e.item, ((Window1)Window.GetWindow(this)).CommandStack);
                    // Hidden rather than Collapsed keeps the container's layout slot, so the
                    // item's position and size stay unchanged while the editor covers it.
                    target.Visibility = Visibility.Hidden;

                    // The adorner goes on the work area's adorner layer, which is the same layer
                    // labelEditTextBox_LostFocus removes it from.
                    adornerLayer.Add(this.labelEditBox);

                    ((UIElement)this.labelEditBox.Content).Focus();
                }
            }
            else if (e.item is GenericTableArea)
            {
                GenericTableArea genericTableArea = e.item as GenericTableArea;
                TextBox textBox = FindUpVisualTree<TextBox>(e.mouse.OriginalSource as DependencyObject);

                if (textBox != null && !genericTableArea.IsLocked)
                {
                    textBox.Focus();
                    textBox.SelectAll();
                }
            }
        }

        void workArea_OnManipulationStart(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Restores the toolbars after a move or resize and records one undo entry only if
        /// something actually changed and the change did not come from a drag. The items have
        /// already moved, so the command is pushed onto the stack rather than run through Do.
        /// </summary>
        void workArea_OnManipulationEnd(object sender, WorkAreaControl.WorkArea.ManipulationEndEventArgs e)
        {
            floatPanel.Visibility = Visibility.Visible;

            if (e.Different)
            {
                if (!e.FromDrag)
                {
                    ManipulationCommand cmd = new ManipulationCommand(workArea, e.Changes);
                    ((Window1)Window.GetWindow(this)).CommandStack.Push(cmd);
                }
            }

        }

        private void scrollViewer_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// A click on the empty viewer area clears the selection. Holding either Ctrl key keeps it,
        /// so Ctrl-click can add to a selection.
        /// </summary>
        private void scrollViewer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && this.workArea.SelectedItems.Count > 0)
                this.workArea.UnselectAll();
        }
        /// <summary>
        /// Any positive wheel delta zooms in one step; zero or negative zooms out. Passing e as the
        /// command parameter lets the zoom handlers keep the point under the cursor fixed. Setting
        /// Handled stops the viewer from scrolling as well.
        /// </summary>
        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                NavigationCommands.IncreaseZoom.Execute(e, this.workArea);
            }
            else
            {
                NavigationCommands.DecreaseZoom.Execute(e, this.workArea);
            }
            e.Handled = true;
        }
        private void scrollViewer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.workArea.SelectedItems.Count == 0)
                this.workArea.UnselectAll();
        }
        /// <summary>
        /// In fit mode, UpdateLayout first brings ViewportWidth and ViewportHeight up to the new
        /// size, so FitToWindow reads current values.
        /// </summary>
        private void scrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (FitWorkArea)
            {
                this.UpdateLayout();
                FitToWindow();
            }
        }
        /// <summary>
        /// Picks the smaller of the width and height ratios so the whole work area fits in the
        /// viewport. For example, a viewport of 800x600 with a work area of 1000x500 gives ratios
        /// 0.8 and 1.2, so the scale becomes 0.8.
        /// </summary>
        public void FitToWindow()
        {


            // A zero viewport, such as before the first layout, would give a scale of zero; the
            // method returns without changing the scale.
            if (scrollViewer.ViewportWidth == 0 || scrollViewer.ViewportHeight == 0)
            {
                return;
            }
            if (scrollViewer.ViewportWidth / workArea.Width < scrollViewer.ViewportHeight / workArea.Height)
            {

                workArea.Scale = (scrollViewer.ViewportWidth / workArea.Width);

            }
            else
            {

                workArea.Scale = (scrollViewer.ViewportHeight / workArea.Height);
            }
        }
        /// <summary>
        /// Turns fit mode off, then raises the scale by ZoomStep, capped at MaxZoom. Without a
        /// parameter (menu or key), only the scale changes. With a mouse parameter, the point under
        /// the cursor is kept in place; the parameter must be a MouseEventArgs or the cast throws.
        /// </summary>
        private void IncreaseZoomCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FitWorkArea = false;
            if (e.Parameter != null)
            {
                MouseEventArgs be = (MouseEventArgs)e.Parameter;
                Point old = be.GetPosition(workArea);
                workArea.Scale = Math.Min(workArea.Scale + Properties.Settings.Default.ZoomStep, Properties.Settings.Default.MaxZoom);
                // UpdateLayout applies the new scale before the second GetPosition; without it,
                // both reads would give the same point and no scroll would happen.
                workArea.UpdateLayout();
                Point current = be.GetPosition(workArea);

                // Worked example with ZoomStep 0.25: the scale goes from 1 to 1.25 with the cursor
                // over work-area point (400,300). The same screen pixel now reads (320,240), so
                // move is (80,60). Multiplied by 1.25 that is (100,75) screen pixels, which is
                // added to the scroll offsets, putting point (400,300) back under the cursor.
                Vector move = old - current;
                Vector vOff = new Vector(this.scrollViewer.HorizontalOffset, this.scrollViewer.VerticalOffset);
                move *= workArea.Scale;
                move += vOff;
                this.scrollViewer.ScrollToHorizontalOffset(move.X);
                this.scrollViewer.ScrollToVerticalOffset(move.Y);
            }
            else
            {
                workArea.Scale = Math.Min(workArea.Scale + Properties.Settings.Default.ZoomStep, Properties.Settings.Default.MaxZoom);
            }
        }

        /// <summary>
        /// Turns fit mode off, like the zoom-in handler.
        /// </summary>
        private void DecreaseZoomCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FitWorkArea = false;
            if (e.Parameter != null)
            {
                MouseEventArgs be = (MouseEventArgs)e.Parameter;
                Point old = be.GetPosition(workArea);
                // The scale is clamped to MinZoom. The cursor-anchoring steps below mirror those
                // in IncreaseZoomCmdExecuted.
                workArea.Scale = Math.Max(workArea.Scale - Properties.Settings.Default.ZoomStep, Properties.Settings.Default.MinZoom);
                workArea.UpdateLayout();
                Point current = be.GetPosition(workArea);

                Vector move = old - current;
                Vector vOff = new Vector(this.scrollViewer.HorizontalOffset, this.scrollViewer.VerticalOffset);
                move *= workArea.Scale;
                move += vOff;
                this.scrollViewer.ScrollToHorizontalOffset(move.X);
                this.scrollViewer.ScrollToVerticalOffset(move.Y);
            }
            else
            {

                // Example: at scale 0.3 with ZoomStep 0.25 and MinZoom 0.25, Max(0.05, 0.25) gives
                // 0.25.
                workArea.Scale = Math.Max(workArea.Scale - Properties.Settings.Default.ZoomStep, Properties.Settings.Default.MinZoom);
            }
        }

        /// <summary>
        /// Fits immediately; later viewport resizes keep refitting until a manual zoom turns fit
        /// mode off.
        /// </summary>
        private void EnableFitToWorkspaceCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FitWorkArea = true;
            FitToWindow();
        }
        /// <summary>
        /// Shows the work area at scale 1 and turns fit mode off, so resizing the viewport no
        /// longer changes the zoom.
        /// </summary>
        private void ZoomToActualSizeCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FitWorkArea = false;
            workArea.Scale = 1.0d;
        }


        /// <summary>
        /// Toolbar opacity is refreshed on every preview mouse move anywhere in the control.
        /// </summary>
        private void Window_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            floatPanel.UpdateOpacity();
        }

        /// <summary>
        /// Closes all mini toolbars and resets Avoid to mainToolbar. The toolbars stay open if any
        /// target is an ImportedNote whose IsONOK is false. No targets, or a null list, closes
        /// them.
        /// </summary>
        private void DismissPM_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            bool IsEditingMode = false;
            List<Area> targets = GetCommandTargetItem(e);
            if (targets != null && targets.Count > 0)
            {
                foreach (Area target in targets)
                {
                    if (target is ImportedNote && !(target as ImportedNote).IsONOK)
                    { IsEditingMode = true; }

                }

            }
            if (!IsEditingMode)
            {
                floatPanel.Children.Clear();
                floatPanel.Avoid.Clear();
                floatPanel.Avoid.Add(mainToolbar);
            }

        }
        /// <summary>
        /// Gets the current active application object.
        /// </summary>
        static App App
        {
            get { return Application.Current as App; }
        }

        /// <summary>
        /// Splits the targets into those ThemeView.Areas can remove and those it refuses. If none
        /// can be removed and WarnOnDeleteFail is set, a warning is shown and nothing changes. If
        /// none can be removed and the setting is off, nothing happens at all. When some can be
        /// removed, the refused ones are skipped without a message.
        /// </summary>
        private void DeleteCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            List<Area> targets = GetCommandTargetItem(e);
            if (targets != null && targets.Count > 0)
            {
                List<Area> cantDeleteAreas = new List<Area>();
                List<Area> deletableAreas = new List<Area>(); ;

                foreach (Area target in targets)
                {
                    if (!this.ThemeView.Areas.CanRemove(target))
                    {
                        cantDeleteAreas.Add(target);
                        continue;
                    }

                    // IsDeleted is set only on areas that passed CanRemove, and it is set before
                    // the removal command runs.
                    target.IsDeleted = true;
                    deletableAreas.Add(target);
                }

                if (deletableAreas.Count == 0 &&
                    Properties.Settings.Default.WarnOnDeleteFail)
                {
                    DialogWindow.Show<string>(App.MainWindow,
                        App.GetResourceString("ItemCannotBeDeleted"),
                        App.GetResourceString("CanNotDelete"),
                        new string[] { "OK" },
                        MessageBoxImage.Exclamation,
                        "OK",
                        "OK");

                    return;
                }

                if (deletableAreas.Count > 0)
                {
                    // The areas go to the command in ascending order, whatever order they were
                    // selected in.
                    deletableAreas.Sort(new Comparison<Area>(Area.compareOrderAscending));
                    List<Group> groupingObjects = new List<Group>();
                    foreach (Area area in deletableAreas)
                    {
                        Group parentGroup = area.GetTopLevelOwnerGroup();
                        if (parentGroup != null)
                        {
                            // The Contains check lists each top-level group once, even when
                            // several of its areas are deleted.
                            if (!groupingObjects.Contains(parentGroup))
                                groupingObjects.Add(parentGroup);
                        }
                    }
                    // The inverse of an add is a removal. Running it through Do puts the removal
                    // on the stack, so undoing it runs the add again.
                    Command Undo = new AddToThemeViewCommand(this.ThemeView.Areas, deletableAreas, this.workArea, groupingObjects).Inverse(); ;// Blow away grouping for selected objects if group deleted     

                    ((Window1)Window.GetWindow(this)).CommandStack.Do(Undo);
                    // ReorderAll runs after the removal, so the remaining areas are reordered
                    // without the deleted ones.
                    ThemeView.Areas.ReorderAll();

                }
            }

        }

        /// <summary>
        /// Always enabled; an empty or unresolvable target set is handled inside DeleteCmdExecuted.
        /// </summary>
        private void DeleteCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Both overloads reduce the event to its original source and parameter.
        /// </summary>
        private List<Area> GetCommandTargetItem(ExecutedRoutedEventArgs e) { return GetCommandTargetItem(e.OriginalSource, e.Parameter); }
        private List<Area> GetCommandTargetItem(CanExecuteRoutedEventArgs e) { return GetCommandTargetItem(e.OriginalSource, e.Parameter); }

        /// <summary>
        /// Resolution order: first unwrap a toolbar proxy parameter to its data item, and an Area
        /// parameter then wins as the single target. Otherwise, a WorkArea source means the whole
        /// selection. Otherwise, a FrameworkElement source is judged by its DataContext: an Area is
        /// that one item, a WorkArea is the whole selection, and a note toolbar proxy is the
        /// selected notes. Anything else gives null, which every caller checks. The selection loops
        /// cast each selected item to Area, so every selected item must be an Area.
        /// </summary>
        private List<Area> GetCommandTargetItem(object source, object parameter)
        {
            if (parameter is ToolBarProxy<LabelArea>)
            {
                parameter = (parameter as ToolBarProxy<LabelArea>).Data;
            }
            if (parameter is ToolBarProxy<TextArea>)
            {
                parameter = (parameter as ToolBarProxy<TextArea>).Data;
            }
            if (parameter is ToolBarProxy<ImportedNote>)
            {
                parameter = (parameter as ToolBarProxy<ImportedNote>).Data;
            }
            if (parameter is Area)
            {
                return new List<Area>() { (Area)parameter };
            }

            if (source is WorkAreaControl.WorkArea)
            {
                List<Area> targets = new List<Area>();
                foreach (object item in this.workArea.SelectedItems)
                {
                    targets.Add((Area)item);
                }
                return targets;
            }
            if (source is FrameworkElement)
            {
                object dataContext = ((FrameworkElement)source).DataContext;

                if (dataContext is Area)
                    return new List<Area>(new Area[] { (Area)dataContext });

                if (dataContext is WorkAreaControl.WorkArea)
                {
                    List<Area> targets = new List<Area>();
                    foreach (object item in this.workArea.SelectedItems)
                    {
                        targets.Add((Area)item);
                    }
                    return targets;
                }
                if (dataContext is ImportedNoteToolBarProxy)
                {
                    // A note toolbar's command goes to the selected notes only.
                    List<Area> targets = new List<Area>();
                    foreach (object item in this.workArea.SelectedItems)
                    {
                        if (item is ImportedNote) targets.Add((ImportedNote)item);
                    }
                    return targets;
                }
            }

            return null;
        }

        /// <summary>
        /// The extensions are kept uppercase because dropTarget_DragEnter uppercases a file's
        /// extension before looking it up.
        /// </summary>
        string[] supportedImageExtentions = null;
        string imageFileFilter = null;
        private void InitImageExtentions()
        {
            this.supportedImageExtentions = new string[] { ".JPG", ".JPEG", ".PNG", ".TIFF", ".GIF", ".BMP" };
            var list = new List<string>();
            foreach (var ext in this.supportedImageExtentions)
            {
                list.Add("*" + ext);
            }
            var filterStr = String.Join(";", list.ToArray());
            // Builds a file-dialog filter of label|pattern pairs, for example "<ImageFiles>
            // (*.JPG;*.JPEG;...)|*.JPG;*.JPEG;...|<AllFiles> (*.*)|*.*", where the labels come
            // from the app's resource strings.
            this.imageFileFilter = App.GetResourceString("ImageFiles") + " (" + filterStr + ")|" + filterStr + "|" + App.GetResourceString("AllFiles") + " (*.*)|*.*";
        }

        /// <summary>
        /// dropTarget is normally invisible to hit tests. A drag entering the viewer switches it on
        /// so it receives the remaining drag events; DragLeave, Drop and MouseDown switch it off
        /// again.
        /// </summary>
        private void scrollViewer_DragEnter(object sender, DragEventArgs e)
        {
            this.dropTarget.IsHitTestVisible = true;
        }

        /// <summary>
        /// Provisional areas created when a drag enters. They are already in ThemeView.Areas so
        /// they show under the pointer, but they have no undo entry until Drop.
        /// </summary>
        List<object> dragItems = new List<object>();

        /// <summary>
        /// Checks the data formats in a fixed order, and only the first matching format creates
        /// items. A file drop creates one image area per file with a supported extension and
        /// ignores other files. Plain text becomes a label. Each custom toolbox format creates its
        /// own area type. If nothing was created, the effect is None, so the drop is refused.
        /// </summary>
        private void dropTarget_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                // Dragging from File Explorer
                string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
                foreach (var path in paths)
                {
                    string extention = System.IO.Path.GetExtension(path);
                    // Path.GetExtension keeps the dot, so "photo.jpg" gives ".jpg", which becomes
                    // ".JPG" and is found. A file with no extension gives an empty string, which
                    // is not found.
                    if (Array.IndexOf(this.supportedImageExtentions, extention.ToUpperInvariant()) != -1)
                    {
                        var newImage = ThemeView.NewImage(path, e.GetPosition(this.workArea));
                        dragItems.Add(newImage);
                        ThemeView.Areas.Add(newImage);
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                // Dragging from Toolbox ("LabelArea")
                string text = e.Data.GetData(DataFormats.Text) as string;
                var label = ThemeView.NewLabel(text, e.GetPosition(this.workArea));
                dragItems.Add(label);
                ThemeView.Areas.Add(label);
            }
            else if (e.Data.GetDataPresent("TableArea"))
            {
                string toolboxtext = e.Data.GetData("TableArea") as string;
                var item = ThemeView.NewBOMArea(toolboxtext, e.GetPosition(this.workArea), new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("BendTableArea"))
            {
                string toolboxtext = e.Data.GetData("BendTableArea") as string;
                var item = ThemeView.NewBendArea(toolboxtext, e.GetPosition(this.workArea), new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("HoleTableArea"))
            {
                string toolboxtext = e.Data.GetData("HoleTableArea") as string;
                var item = ThemeView.NewHoleArea(toolboxtext, e.GetPosition(this.workArea), new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("TextArea"))
            {
                // Dragging from Toolbox ("TextArea")
                string toolboxtext = e.Data.GetData("TextArea") as string;
                var item = ThemeView.NewTextArea(toolboxtext, e.GetPosition(this.workArea), new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("IndependentVPArea"))
            {
                string toolboxtext = e.Data.GetData("IndependentVPArea") as string;
                // The two viewport formats differ only in the viewPortType they pass.
                var item = ThemeView.NewModelArea("ModelArea", e.GetPosition(this.workArea), viewPortType.INDEPENDENT_VIEWPORT, new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("ProjectedVPArea"))
            {
                string toolboxtext = e.Data.GetData("ProjectedVPArea") as string;
                var item = ThemeView.NewModelArea("ModelArea", e.GetPosition(this.workArea), viewPortType.PROJECTED_VIEWPORT, new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("RectangleShapeArea"))
            {
                string toolboxtext = e.Data.GetData("RectangleShapeArea") as string;
                var item = ThemeView.NewRectangleShapeArea("TableArea", e.GetPosition(this.workArea), new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }
            else if (e.Data.GetDataPresent("ImportedNote"))
            {
                string toolboxtext = e.Data.GetData("ImportedNote") as string;
                var item = ThemeView.NewNoteArea(toolboxtext, e.GetPosition(this.workArea), new Rect());
                dragItems.Add(item);
                ThemeView.Areas.Add(item);
            }

            if (dragItems.Count > 0)
            {
                // Hands the new items to the work area at the pointer position; DragOver keeps
                // moving them until Drop or DragLeave.
                this.workArea.ItemDragEnter(dragItems, e.GetPosition(this.workArea));
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;

        }

        /// <summary>
        /// Leaving without dropping removes every provisional area from the theme and adds no undo
        /// entry.
        /// </summary>
        private void dropTarget_DragLeave(object sender, DragEventArgs e)
        {
            foreach (var item in dragItems)
            {
                ThemeView.Areas.Remove(item as Area);
            }
            dragItems.Clear();

            this.dropTarget.IsHitTestVisible = false;
        }

        private void dropTarget_DragOver(object sender, DragEventArgs e)
        {
            if (dragItems.Count > 0)
            {
                this.workArea.ItemDragOver(e.GetPosition(this.workArea));
            }
        }

        /// <summary>
        /// The items are already in Areas, so a single add command covering all of them is pushed,
        /// not run through Do. Clearing dragItems afterwards keeps a later DragLeave or MouseDown
        /// from removing the dropped items.
        /// </summary>
        private void dropTarget_Drop(object sender, DragEventArgs e)
        {
            if (dragItems.Count > 0)
            {
                this.workArea.ItemDrop(e.GetPosition(this.workArea));
                AddToThemeViewCommand cmd = new AddToThemeViewCommand(ThemeView.Areas, dragItems, this.workArea, null);
                ((Window1)Window.GetWindow(this)).CommandStack.Push(cmd);
                dragItems.Clear();
            }

            this.dropTarget.IsHitTestVisible = false;
        }

        /// <summary>
        /// A click on the drop overlay discards any provisional items, as DragLeave does, and turns
        /// hit testing off so clicks reach the work area again.
        /// </summary>
        private void dropTarget_MouseDown(object sender, MouseButtonEventArgs e)
        {
            foreach (var item in dragItems)
            {
                ThemeView.Areas.Remove(item as Area);
            }
            dragItems.Clear();

            this.dropTarget.IsHitTestVisible = false;
        }
        /// <summary>
        /// The sizes are appended to the ArrayList resource rather than replacing its contents; the
        /// constructor calls this once.
        /// </summary>
        private void InitFontSizes()
        {
            ArrayList fontSizesList = (ArrayList)UserControlTabContent.FindResource("fontSizesList");
            fontSizesList.AddRange(new double[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 });
        }

        /// <summary>
        /// Inserts the area for the window's active insert tool at the click point through Do, so
        /// each insert is undoable. The tool is then reset to NONE and isAnyCommandActive is
        /// cleared, so each tool activation inserts exactly one item. For the viewport tools, a
        /// refused insert shows a message but still resets the tool. A tool value with no case
        /// here, such as NONE, changes nothing and leaves isAnyCommandActive set.
        /// </summary>
        private void createControlOnMouseDown(Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            switch (((Window1)Window.GetWindow(this)).ActiveInsertControl)
            {
                case InsertControl.RECTANGLE:  // Create Rectangle
                    Area rectangleArea = ThemeView.NewRectangleShapeArea("TableArea", e.GetPosition(this.workArea), new Rect());
                    Command addRectangle = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { rectangleArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addRectangle);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;
                    break;
                case InsertControl.HORIZONTAL_LINE:  // Create Horizontal Line
                    Area horizontalLineArea = ThemeView.NewHorizontalLineShapeArea("TableArea", e.GetPosition(this.workArea));
                    Command addHorizontalLine = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { horizontalLineArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addHorizontalLine);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;
                    break;
                case InsertControl.VERTICAL_LINE:  // Create Vertical Line
                    Area verticalLineArea = ThemeView.NewVerticalLineShapeArea("TableArea", e.GetPosition(this.workArea));
                    Command addVerticalLine = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { verticalLineArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addVerticalLine);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;
                    break;
                case InsertControl.BOMTABLE:  // Create BOM Table
                    Area bomTableArea = ThemeView.NewBOMArea("TableArea", e.GetPosition(this.workArea), new Rect());
                    Command addBomTable = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { bomTableArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addBomTable);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;
                    break;
                case InsertControl.TEXT:  // Create Text Area
                    Area textArea = ThemeView.NewTextArea("TextArea", e.GetPosition(this.workArea), new Rect());
                    Command addTextArea = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { textArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addTextArea);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;

                    break;
                case InsertControl.INDEPENDENT_VP:  // Create Independent Model Area
                    if (((Window1)Window.GetWindow(this)).CanInsertIndpdntVP)
                    {
                        Area model = ThemeView.NewModelArea("ModelArea", e.GetPosition(this.workArea), viewPortType.INDEPENDENT_VIEWPORT, new Rect());
                        Command Cmodel = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { model }, this.workArea, null);
                        ((Window1)Window.GetWindow(this)).CommandStack.Do(Cmodel);
                        // Only the independent viewport insert asks the theme to update its
                        // independent model areas after the add.
                        ThemeView.Areas.Theme.updateIndependantModelAreas();

                    }
                    else
                    {
                        MessageBox.Show(App.GetResourceString("CantInsertIndependentViewport"));
                    }
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;
                    break;
                case InsertControl.PROJECTED_VP:  // Create Projected Model Area
                    if (((Window1)Window.GetWindow(this)).CanInsertProjVP)
                    {
                        Area model = ThemeView.NewModelArea("ModelArea", e.GetPosition(this.workArea), viewPortType.PROJECTED_VIEWPORT, new Rect());
                        Command Cmodel = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { model }, this.workArea, null);
                        ((Window1)Window.GetWindow(this)).CommandStack.Do(Cmodel);
                    }
                    else
                    {
                        MessageBox.Show(App.GetResourceString("CantInsertProjectedViewport"));
                    }
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;

                    break;

                case InsertControl.IMPORTED_NOTE:  // Create Imported Note
                    Area noteArea = ThemeView.NewNoteArea("ImportedNote", e.GetPosition(this.workArea), new Rect());
                    Command addNote = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { noteArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addNote);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;

                    break;

                case InsertControl.BENDTABLE:  // Create Bend Table
                    Area bendTableArea = ThemeView.NewBendArea("BendTableArea", e.GetPosition(this.workArea), new Rect());
                    Command addBendTable = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { bendTableArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addBendTable);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;

                    break;

                case InsertControl.HOLETABLE:  // Create Hole Table
                    Area holeTableArea = ThemeView.NewHoleArea("HoleTableArea", e.GetPosition(this.workArea), new Rect());
                    Command addHoleTable = new AddToThemeViewCommand(ThemeView.Areas, new Area[] { holeTableArea }, this.workArea, null);
                    ((Window1)Window.GetWindow(this)).CommandStack.Do(addHoleTable);
                    ((Window1)Window.GetWindow(this)).ActiveInsertControl = InsertControl.NONE;//disable generator until used again
                    ((Window1)Window.GetWindow(this)).ActiveWorkArea.isAnyCommandActive = false;

                    break;
            }
        }

        private void OnKeyBoardShortCutsCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Window1 win = Window.GetWindow(this) as Window1;
            if (win == null)
                return;
            // { B = BOLD; I = ITALIC; U = UNDERLINE }

            KeyBinding switchKey = e.Parameter as KeyBinding;
            List<Area> targets = GetCommandTargetItem(e);

            if ((targets != null) && (targets.Count > 0) && ((switchKey.Modifiers) == (ModifierKeys.Control)))
            {

                if (((switchKey.Key) == (Key.B)) || ((switchKey.Key) == (Key.I)) || ((switchKey.Key) == (Key.U)))
                {

                    List<TextArea> selectedTextAreas = new List<TextArea>();
                    foreach (var item in targets)
                    {
                        if (item is TextArea)
                        {
                            TextArea targetItem = item as TextArea;
                            if (!targetItem.IsLocked)
                                selectedTextAreas.Add(targetItem);
                        }
                    }

                    if ((selectedTextAreas != null) && (selectedTextAreas.Count > 0))
                    {
                        foreach (var textArea in selectedTextAreas)
                        {
                            bool IsStyleSet = false;
                            ChangePropertyCommand<TextStyle, bool> cmd = null;

                            if ((switchKey.Key) == (Key.B))
                            {
                                IsStyleSet = !textArea.text_style.IsBold;
                                cmd = new ChangePropertyCommand<TextStyle, bool>(
                                            textArea.text_style, "IsBold", IsStyleSet);
                            }
                            else if ((switchKey.Key) == (Key.I))
                            {
                                IsStyleSet = !textArea.text_style.IsItalic;
                                cmd = new ChangePropertyCommand<TextStyle, bool>(
                                            textArea.text_style, "IsItalic", IsStyleSet);
                            }
                            else if ((switchKey.Key) == (Key.U))
                            {
                                IsStyleSet = !textArea.text_style.IsUnderline;
                                cmd = new ChangePropertyCommand<TextStyle, bool>(
                                            textArea.text_style, "IsUnderline", IsStyleSet);
                            }

                            // The guard skips a command whose old and new values match, so no
                            // empty undo step is recorded.
                            if ((cmd != null) && (cmd.OldValue != cmd.NewValue))
                            {
                                win.CommandStack.Do(cmd);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PreviewMouseDown tunnels, so this runs before the work area handles the click. While an
        /// insert tool is active, the click creates the item and Handled stops the work area from
        /// also treating it as a selection or drag.
        /// </summary>
        private void workAreaGrid_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.workArea.isAnyCommandActive)
            {    // draw table area

                createControlOnMouseDown(sender, e);
                e.Handled = true;

            }
        }


        /// <summary>
        /// A left click on an area in a group selects every area of its top-level group, including
        /// subgroups, so the group is picked as a whole.
        /// </summary>
        private void workArea_MouseLeftClickItem(object sender, WorkAreaControl.MouseLeftClickItemEventArgs e)
        {
            Area area = e.item as Area;
            if (area.GroupObject != null)
            {
                List<Area> areas = area.GetTopLevelOwnerGroup().getAllAreasOfGroupIncludingSubGroups();
                SelectAllAreas(areas);
            }
        }

        /// <summary>
        /// Adds each area to the current selection without clearing it first.
        /// </summary>
        private void SelectAllAreas(List<Area> inList)//Used by mouseleftclickitem
        {
            foreach (Area area in inList)
            {
                this.workArea.SelectedItems.Add(area);
            }
        }
    }
}
