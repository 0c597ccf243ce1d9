/*
 * An adorner that shows one Control, Content, styled by its Template, and lines that content up so
 * the template's AdornedElementPlaceholder sits over the adorned element. Both setting Template
 * and initialization apply the template and look up the placeholder, which measure and arrange
 * then use. AdornedElementScale draws the content smaller by that factor while keeping the
 * placeholder at the adorned element's size. Constrain keeps the content within the adorner layer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Utility.Wpf
{
	public class TemplatableAdorner : Adorner
	{
		public class TemplatableAdornerControl : Control
		{
			private UIElement adornedElement;
			public UIElement AdornedElement
			{
				get { return adornedElement; }
				set { adornedElement = value; }
			}

			protected override void OnGotFocus(RoutedEventArgs e)
			{
				// Focus passes on to the root of the applied template, so the control needs a
				// template with at least one visual child.
				base.OnGotFocus(e);
				((UIElement)VisualTreeHelper.GetChild(this, 0)).Focus();
			}
		}

		public TemplatableAdornerControl Content { get; protected set; }
		AdornedElementPlaceholder placeholder;
		protected VisualCollection visualChildren;

		#region Template + TemplateProperty

		public static readonly DependencyProperty TemplateProperty =
			 DependencyProperty.Register("Template", typeof(ControlTemplate), typeof(TemplatableAdorner),
				 new PropertyMetadata(new PropertyChangedCallback(OnTemplateChanged)));

		[Description("Template"), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ControlTemplate Template
		{
			get { return (ControlTemplate)GetValue(TemplateProperty); }
			set { SetValue(TemplateProperty, value); }
		}

		#region PropertyChangedCallback

		protected static void OnTemplateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			TemplatableAdorner adorner = (TemplatableAdorner)obj;
			// Content already exists here, because the constructor that takes a template sets
			// Template only after the constructor that creates Content has run.
			adorner.Content.Template = (ControlTemplate)args.NewValue;
			adorner.OnApplyTemplate(); // apply style to visual child 
		}
		#endregion
		#endregion


		#region AdornedElementScale

		public static readonly DependencyProperty AdornedElementScaleProperty =
			DependencyProperty.Register("AdornedElementScale", typeof(double), typeof(TemplatableAdorner),
				new PropertyMetadata(1.0));

		[Description("AdornedElementScale"), Category("AdornedElementScale Category"), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]     
		public double AdornedElementScale
		{
			get { return (double)GetValue(AdornedElementScaleProperty); }
			set { SetValue(AdornedElementScaleProperty, value); }
		}
		#endregion

		public bool Constrain { get; set; }

		#region Constructors

		public TemplatableAdorner(UIElement adornedElement, ControlTemplate template)
			: this(adornedElement)
		{
			Template = template;
		}

		public TemplatableAdorner(UIElement adornedElement)
			: base(adornedElement)
		{
			visualChildren = new VisualCollection(this);
			// A derived class's override runs before that class's own constructor body, so it must
			// not rely on fields set there.
			Content = GetControlForAdorner();
			visualChildren.Add(Content);
			// Below, the adorned element's DataContext is copied once, not bound, so later changes
			// to it do not reach the content.
			Content.AdornedElement = adornedElement;

			// inherit data from adorned element
			if (AdornedElement is FrameworkElement)
				Content.DataContext = ((FrameworkElement)AdornedElement).DataContext;
		}

		protected virtual TemplatableAdornerControl GetControlForAdorner()
		{
			return new TemplatableAdornerControl();
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			OnApplyTemplate();
		}

		#endregion


		public override void OnApplyTemplate()
		{
			Content.ApplyTemplate();
			base.OnApplyTemplate();
			// The placeholder exists only in the applied template's visual tree, so it is looked
			// up after applying; it is null if the template has none.
			placeholder = FindPlaceholder(Content);
		}

		protected override Size MeasureOverride(Size constraint)
		{
			constraint = new Size(double.PositiveInfinity, double.PositiveInfinity);

			if (placeholder != null)
			{
				// With scale 2 and an adorned element of 50 by 30, the placeholder becomes 100 by
				// 60. The layout transform halves it back to 50 by 30 on screen, while the rest of
				// the template shows at half size.
				placeholder.Width = AdornedElement.RenderSize.Width * AdornedElementScale;
				placeholder.Height = AdornedElement.RenderSize.Height * AdornedElementScale;
			}

			Content.LayoutTransform = new ScaleTransform(1 / AdornedElementScale, 1 / AdornedElementScale);
			Content.Measure(constraint);

			if (Constrain)
			{
				// Constrain requires the visual parent to be an AdornerLayer; the layer adds the
				// adorner only visually, so it is no logical parent. The content is re-measured,
				// capped to the layer's size.
				AdornerLayer layer = (AdornerLayer)VisualParent;
				// For example, content that wants 1000 in width on an 800-wide layer is measured
				// again with width 800. A dimension that fits stays unbounded.
				if (Content.DesiredSize.Width > layer.ActualWidth)
					constraint.Width = layer.ActualWidth;
				if (Content.DesiredSize.Height > layer.ActualHeight)
					constraint.Height = layer.ActualHeight;
				Content.Measure(constraint);
			}

			return Content.DesiredSize;
		}


		protected Rect GetBounds()
		{
			AdornerLayer layer = (AdornerLayer)VisualParent;
			Point topleft = layer.TranslatePoint(new Point(0, 0), AdornedElement);
			return new Rect(topleft, new Size(layer.ActualWidth, layer.ActualHeight));

		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			Rect finalRect = new Rect(new Point(0, 0), finalSize);
			Content.Arrange(finalRect);

			if (placeholder != null)
			{
				// p is the content's origin seen from the placeholder, in the content's unscaled
				// units, and dividing by the scale turns it into adorner units. Arranging there
				// puts the placeholder's corner on the adorned element's corner: a placeholder 40
				// by 20 into the content at scale 2 gives (-20, -10).
				Point p = Content.TranslatePoint(new Point(0, 0), placeholder);
				p.X /= AdornedElementScale;
				p.Y /= AdornedElementScale;
				finalRect = new Rect(p, finalSize);
				Content.Arrange(finalRect);
			}

			if (Constrain)
			{
				// If the content reaches outside the layer, it is moved to the layer's top-left
				// corner, and its size is unchanged.
				Rect bounds = GetBounds();
				if (!bounds.Contains(finalRect))
				{
					finalRect.X = bounds.X;
					finalRect.Y = bounds.Y;
					Content.Arrange(finalRect);
				}
			}

			return finalSize;
		}

		#region Visual Children

		protected static AdornedElementPlaceholder FindPlaceholder(Visual root)
		{
			// A depth-first search that checks the root itself first and returns the first
			// placeholder it finds.
			if (root is AdornedElementPlaceholder)
				return (AdornedElementPlaceholder)root;

			int count = VisualTreeHelper.GetChildrenCount(root);
			for (int i = 0; i < count; i++)
			{
				Visual child = VisualTreeHelper.GetChild(root, i) as Visual;
				if (child != null)
				{
					AdornedElementPlaceholder adorned = FindPlaceholder(child);
					if (adorned != null)
						return adorned;
				}
			}
			return null;
		}

		/// <summary>
		/// The constructor adds only Content to visualChildren. These overrides let WPF render and
		/// hit-test what the collection holds.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get { return visualChildren.Count; }
		}

		protected override Visual GetVisualChild(int index)
		{
			return visualChildren[index];
		}
		#endregion
	}
}
