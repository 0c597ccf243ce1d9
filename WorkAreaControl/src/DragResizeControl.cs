/*
 * A list-box item that keeps a resize-handles adorner over itself and tracks whether it is
 * hovered. The adorner is created in the constructor, and its template follows AdornerTemplate
 * through a change callback. It is added to the item's adorner layer during initialization, or on
 * the first Loaded if no layer is found yet. IsHover is true only while the pointer is over an
 * unselected item, and it is recomputed when IsMouseOver or the selection changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Utility.Wpf;

namespace WorkAreaControl
{
    public class DragResizeControl : ListBoxItem
    {
        public static readonly DependencyProperty AdornerTemplateProperty;
        private static readonly DependencyProperty IsLockedProperty;
        public static readonly DependencyProperty IsHorLineProperty;
        public static readonly DependencyProperty IsVerLineProperty;
        public static readonly DependencyProperty LockAspectRatioProperty;
        public static readonly DependencyProperty IsHoverProperty;

        static DragResizeControl()
        {
            AdornerTemplateProperty = DependencyProperty.Register("AdornerTemplate", typeof(ControlTemplate), typeof(DragResizeControl), new PropertyMetadata(OnAdornerTemplateChanged));
            // IsHover has only a getter on the wrapper, so code in this class writes it through
            // SetValue in UpdateIsHover.
            IsHoverProperty = DependencyProperty.Register("IsHover", typeof(bool), typeof(DragResizeControl));
            IsLockedProperty = DependencyProperty.Register("IsLocked", typeof(bool), typeof(DragResizeControl));

            IsHorLineProperty = DependencyProperty.Register("IsHorLine", typeof(bool), typeof(DragResizeControl));
            IsVerLineProperty = DependencyProperty.Register("IsVerLine", typeof(bool), typeof(DragResizeControl));
            // The other bool properties fall back to the type default, which is also false, so all
            // of these flags start off.
            LockAspectRatioProperty = DependencyProperty.Register("LockAspectRatio", typeof(bool), typeof(DragResizeControl), new FrameworkPropertyMetadata(false));
            // Points the default style key at this type, so the theme style keyed by
            // DragResizeControl is used instead of the ListBoxItem style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragResizeControl), new FrameworkPropertyMetadata(typeof(DragResizeControl)));
        }

        /// <summary>
        /// This adorner exists once per instance. Its Template can be set by
        /// OnAdornerTemplateChanged before the adorner has been placed in any layer.
        /// </summary>
        internal TemplatableAdorner adorner;

        public DragResizeControl()
        {
            this.adorner = new ResizeHandlesAdorner(this);
            // IsMouseOver has no override hook, so a value-changed listener on its descriptor is
            // used to catch every hover change. The descriptor holds its listeners strongly, so
            // the listener is there only while the control is loaded.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(DragResizeControl));
            // FromProperty can return null. In that case no listener is attached, and hover is
            // recomputed only on selection changes.
            if (dpd != null)
            {
                Loaded += (sender, e) => dpd.AddValueChanged(this, UpdateIsHover);
                Unloaded += (sender, e) => dpd.RemoveValueChanged(this, UpdateIsHover);
            }
        }

        private void UpdateIsHover(object obj, EventArgs args)
        {
            UpdateIsHover();
        }

        private void UpdateIsHover()
        {
            // For example, with the pointer over a selected item this gives false, and with the
            // pointer over an unselected item it gives true.
            this.SetValue(IsHoverProperty, IsMouseOver && !IsSelected);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // A control initialized before it sits under an adorner layer, as when declared in
            // markup, gets its adorner once it is loaded.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null) layer.Add(this.adorner);
            else Loaded += AddAdornerWhenLoaded;
        }

        private void AddAdornerWhenLoaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself first, so a later unload and load cycle does not add the
            // same adorner a second time.
            Loaded -= AddAdornerWhenLoaded;
            // If there is still no adorner layer, the null-conditional call skips the add, and the
            // item shows no handles.
            AdornerLayer.GetAdornerLayer(this)?.Add(this.adorner);
        }

        [Description("AdornerTemplate"), Category("AdornerTemplate Category"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ControlTemplate AdornerTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(AdornerTemplateProperty);
            }
            set { SetValue(AdornerTemplateProperty, value); }
        }

        private static void OnAdornerTemplateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DragResizeControl dc = (DragResizeControl)obj;
            // The cast holds because the property is registered with this type as its owner.
            dc.adorner.Template = (ControlTemplate)args.NewValue;
        }

        public bool IsHover
        {
            get
            {
                return (bool)this.GetValue(IsHoverProperty);
            }
        }

        public bool IsLocked
        {
            get
            {
                return (bool)this.GetValue(IsLockedProperty);
            }
            set { this.SetValue(IsLockedProperty, value); }
        }

        /// <summary>
        /// IsHorLine and IsVerLine have only getters, so they are set through their public property
        /// fields, for example by styles or bindings.
        /// </summary>
        public bool IsHorLine { get { return (bool)this.GetValue(IsHorLineProperty); } }

        public bool IsVerLine { get { return (bool)this.GetValue(IsVerLineProperty); } }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            // Selecting an item does not change IsMouseOver, so the descriptor listener would not
            // fire. Hover is recomputed here instead.
            UpdateIsHover();
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            UpdateIsHover();
        }

        public override string ToString()
        {
            // If Content is null, the concatenation yields just the prefix with a trailing space.
            return "DragResizeControl " + this.Content;
        }

        [Description("LockAspectRatio"), Category("LockAspectRatio Category"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool LockAspectRatio
        {
            get
            {
                return (bool)GetValue(LockAspectRatioProperty);
            }
            set { SetValue(LockAspectRatioProperty, value); }
        }
    }
}
