using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Utility.Wpf;

namespace WorkAreaControl
{
    /// <summary>
    /// The page surface: a list box whose items sit in DragResizeControl containers on a
    /// RectCanvas. A press on a container moves the selection, a press on a resize handle resizes
    /// that container; both snap to the edges of the other containers and of the page.
    /// </summary>
    public class WorkArea : ListBox, IMinContainerSize
    {
        /// <summary>
        /// Raised when a move or resize ends, whether or not anything changed.
        /// </summary>
        public class ManipulationEndEventArgs : EventArgs
        {
            /// <summary>
            /// Gets a value indicating whether any container ended at another rectangle.
            /// </summary>
            public bool Different => Changes.Any();

            /// <summary>
            /// Gets a value indicating whether the manipulation moved items dragged in from outside.
            /// </summary>
            public bool FromDrag { get; }

            /// <summary>
            /// Gets the containers that ended at another rectangle.
            /// </summary>
            public IEnumerable<ManipulationChange> Changes { get; }

            public ManipulationEndEventArgs(bool fromDrag, IEnumerable<ManipulationChange> changes)
            {
                FromDrag = fromDrag;
                Changes = changes;
            }
        }

        static WorkArea()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkArea), new FrameworkPropertyMetadata(typeof(WorkArea)));
        }

        public event EventHandler<MouseDoubleClickItemEventArgs> MouseDoubleClickItem;
        public event EventHandler<MouseLeftClickItemEventArgs> MouseLeftClickItem;
        public event EventHandler<OnContainerPreparedEventArgs> OnContainerPrepared;
        public event RoutedEventHandler OnManipulationStart;
        public event EventHandler<ManipulationEndEventArgs> OnManipulationEnd;

        /// <summary>
        /// Set while an insert tool waits for its click on the page.
        /// </summary>
        public bool isAnyCommandActive;

        private readonly IKeyBindings keyBindings = new DefaultKeyBindings();
        private readonly SizeConstraints sizeConstraints = new SizeConstraints(5, 5, null, null);
        private Manipulation manipulation;
        private SnapCollection snapLines;
        private readonly List<Adorner> snapLineAdorners = new List<Adorner>();
        private double scale = 1;

        /// <summary>
        /// The container pressed with the toggle key while already selected; it leaves the
        /// selection if the press ends without a move.
        /// </summary>
        private DragResizeControl toggled;

        /// <summary>
        /// Gets or sets the zoom factor, applied as a layout transform; resize handles keep their
        /// screen size.
        /// </summary>
        public double Scale
        {
            get { return scale; }
            set
            {
                scale = value;
                LayoutTransform = new ScaleTransform(value, value);
                foreach (DragResizeControl c in Containers(Items))
                {
                    c.adorner.AdornedElementScale = value;
                    c.adorner.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// Sets the locked state of every selected container.
        /// </summary>
        public bool LockStatus
        {
            set
            {
                foreach (DragResizeControl c in Containers(SelectedItems))
                {
                    c.IsLocked = value;
                }
            }
        }

        double IMinContainerSize.MinContainerWidth => sizeConstraints.MinWidth.Value;

        double IMinContainerSize.MinContainerHeight => sizeConstraints.MinHeight.Value;

        public void SetRect(object item, Rect rect)
        {
            RectCanvas.SetRect(ItemContainerGenerator.ContainerFromItem(item), rect);
        }

        /// <summary>
        /// Gets the page element of the template, without zoom or selection handles.
        /// </summary>
        public UIElement GetDocumentUIElement()
        {
            return GetTemplateChild("PART_Document") as UIElement;
        }

        /// <summary>
        /// Starts moving items just added to the page by a drag from outside, grabbed at position.
        /// </summary>
        public void ItemDragEnter(IEnumerable items, Point position)
        {
            // The new items get their containers and rectangles before the move reads them.
            UpdateLayout();
            Begin(new TranslateManipulation(Containers(items), position, NewSnapLines()) { FromDrag = true });
        }

        public void ItemDragOver(Point position)
        {
            Update(position);
        }

        public void ItemDrop(Point position)
        {
            Update(position);
            End();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            DragResizeControl c = new DragResizeControl();
            c.adorner.AdornedElementScale = scale;
            ((ResizeHandlesAdorner)c.adorner).HandleMouseDown += Handle_MouseDown;
            return c;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            OnContainerPrepared?.Invoke(this, new OnContainerPreparedEventArgs(item));
        }

        /// <summary>
        /// Items taken away during a manipulation, as when a drag from outside leaves the page, end
        /// it unreported.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (e.Action == NotifyCollectionChangedAction.Remove && manipulation != null)
            {
                manipulation = null;
                ShowSnapLines();
            }
        }

        /// <summary>
        /// Handles every press on a container here, so the list box's own click selection never
        /// runs.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            DragResizeControl c = ContainerFromElement(e.OriginalSource as DependencyObject) as DragResizeControl;
            if (c == null)
            {
                return;
            }

            e.Handled = true;
            object item = ItemContainerGenerator.ItemFromContainer(c);
            if (e.ClickCount == 2)
            {
                MouseDoubleClickItem?.Invoke(this, new MouseDoubleClickItemEventArgs(item, e));
                return;
            }

            Focus();
            bool toggle = keyBindings.ToggleInSelection();
            toggled = toggle && c.IsSelected ? c : null;
            if (!c.IsSelected)
            {
                if (!toggle)
                {
                    UnselectAll();
                }

                c.IsSelected = true;
            }

            // The handler may add more items (a whole group) to the selection before it is moved.
            MouseLeftClickItem?.Invoke(this, new MouseLeftClickItemEventArgs(item));

            // The pressed container goes first, so it is the one snapped; the stick distance is in
            // screen pixels.
            IEnumerable<DragResizeControl> moving = Containers(SelectedItems).Where(x => !x.IsLocked).OrderBy(x => x != c);
            Begin(new StickyTranslateManipulation(moving, e.GetPosition(this), NewSnapLines(), 4 / Scale));
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The list box's own handling would scroll and select while the mouse is captured.
            if (manipulation == null)
            {
                base.OnMouseMove(e);
            }
            else if (IsMouseCaptured)
            {
                Update(e.GetPosition(this));
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
        }

        /// <summary>
        /// The list box starts its auto-scroll timer whenever it holds the capture, and each tick
        /// with the pointer outside moves the selection; a move or resize starts none.
        /// </summary>
        protected override void OnIsMouseCapturedChanged(DependencyPropertyChangedEventArgs e)
        {
            if (manipulation == null || !IsMouseCaptured)
            {
                base.OnIsMouseCapturedChanged(e);
            }
        }

        /// <summary>
        /// A release of the button and any other loss of capture both end the manipulation.
        /// </summary>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            End();
        }

        /// <summary>
        /// Only delete is handled; the list box's key navigation is left out, so arrow keys reach
        /// the editor's own bindings.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (keyBindings.FocusedDelete(e))
            {
                // Raised from the work area itself, so the command's handler deletes the selection.
                ApplicationCommands.Delete.Execute(null, this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// A press on a handle selects its container, as a press on the container does; only the
        /// left button starts a resize.
        /// </summary>
        private void Handle_MouseDown(object sender, HandleMouseDownEventArgs e)
        {
            DragResizeControl c = (DragResizeControl)e.AdornedElement;
            c.IsSelected = true;
            if (c.IsLocked || e.Mouse.ChangedButton != MouseButton.Left)
            {
                return;
            }

            ResizeHandlesAdorner.Position p = e.Position;
            ResizeManipulation.AllowedDirections directions = ResizeManipulation.AllowedDirections.Both;
            if (c.IsHorLine || p == ResizeHandlesAdorner.Position.Left || p == ResizeHandlesAdorner.Position.Right)
            {
                directions = ResizeManipulation.AllowedDirections.Horizontal;
            }
            else if (c.IsVerLine || p == ResizeHandlesAdorner.Position.Top || p == ResizeHandlesAdorner.Position.Bottom)
            {
                directions = ResizeManipulation.AllowedDirections.Vertical;
            }

            // The grab point is the handle itself, in work-area coordinates.
            Begin(new ResizeManipulation(c, RectCanvas.GetRect(c).Location + (Vector)e.GrabPoint, NewSnapLines(), directions, this));
            CaptureMouse();
        }

        private IEnumerable<DragResizeControl> Containers(IEnumerable items)
        {
            return items.Cast<object>().Select(i => ItemContainerGenerator.ContainerFromItem(i) as DragResizeControl).Where(c => c != null);
        }

        /// <summary>
        /// Snap distances are in screen pixels, so they shrink in page units as the zoom grows.
        /// </summary>
        private SnapCollection NewSnapLines()
        {
            return snapLines = new SnapCollection { SnapSettings = new SnapSettings { SnapEnabled = true, SnapDistance = 10 / Scale, ExtendLineDistance = 50 / Scale } };
        }

        /// <summary>
        /// Fills the snap lines with the containers the manipulation leaves in place and the page
        /// edges, then reports the start.
        /// </summary>
        private void Begin(Manipulation m)
        {
            manipulation = m;
            foreach (DragResizeControl c in Containers(Items).Where(x => !m.Controls.ContainsKey(x)))
            {
                snapLines.Add(RectCanvas.GetRect(c), c);
            }

            snapLines.Add(new Rect(0, 0, ActualWidth, ActualHeight), this);
            snapLines.Sort();
            OnManipulationStart?.Invoke(this, new RoutedEventArgs());
        }

        private void Update(Point position)
        {
            // With nothing to move, the manipulation has no primary control to snap.
            if (manipulation == null || manipulation.Controls.Count == 0)
            {
                return;
            }

            manipulation.Update(position, ActualHeight, ActualWidth);
            ShowSnapLines();
        }

        private void ShowSnapLines()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            snapLineAdorners.ForEach(layer.Remove);
            snapLineAdorners.Clear();
            if (manipulation != null && !manipulation.ActiveSnapVert.IsNone())
            {
                snapLineAdorners.Add(new SnapLineAdorner(this, manipulation.ActiveSnapVert, Orientation.Vertical));
            }

            if (manipulation != null && !manipulation.ActiveSnapHorz.IsNone())
            {
                snapLineAdorners.Add(new SnapLineAdorner(this, manipulation.ActiveSnapHorz, Orientation.Horizontal));
            }

            snapLineAdorners.ForEach(layer.Add);
        }

        /// <summary>
        /// Reports every container that moved or changed size, with its rectangles before and after.
        /// </summary>
        private void End()
        {
            Manipulation m = manipulation;
            if (m == null)
            {
                return;
            }

            manipulation = null;
            ShowSnapLines();
            if (toggled != null && ((StickyTranslateManipulation)m).Stuck)
            {
                toggled.IsSelected = false;
            }

            toggled = null;
            List<ManipulationChange> changes = m.Controls
                .Select(p => new ManipulationChange { Item = ItemContainerGenerator.ItemFromContainer(p.Key), OldPosition = p.Value, NewPosition = RectCanvas.GetRect(p.Key) })
                .Where(change => change.OldPosition != change.NewPosition).ToList();
            OnManipulationEnd?.Invoke(this, new ManipulationEndEventArgs(m.FromDrag, changes));
        }
    }
}
