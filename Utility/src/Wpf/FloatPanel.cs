/*
 * Lays out each child near the element given by its Target attached property. Each child goes to
 * the nearest free spot that keeps it inside the panel and off both the elements in Avoid and the
 * children already placed. For each child the panel builds the region of allowed top-left corners,
 * subtracts the blocked areas, and projects the target's corner onto that region's outline. If any
 * child finds no free spot, layout runs again and avoids only the children it places.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;

namespace Utility.Wpf
{

	public class FloatPanel : Panel
	{
		public static readonly DependencyProperty TargetProperty
			= DependencyProperty.RegisterAttached("Target", typeof(UIElement), typeof(FloatPanel));

		public Collection<UIElement> Avoid
		{
			get;
			private set;
		}

		public FloatPanel()
		{
			Avoid = new Collection<UIElement>();
		}

		public static void SetTarget(DependencyObject element, UIElement value)
		{
			element.SetValue(TargetProperty, value);
		}

		public static UIElement GetTarget(DependencyObject element)
		{
			return (UIElement)element.GetValue(TargetProperty);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			// Children are measured unconstrained, so DesiredSize is their natural size. The panel
			// claims all the space it is offered; where that is unbounded, as in a scroll viewer,
			// it claims the largest child's extent instead.
			Size childSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			Size largest = new Size();
			foreach (UIElement element in InternalChildren)
			{
				element.Measure(childSize);
				largest.Width = System.Math.Max(largest.Width, element.DesiredSize.Width);
				largest.Height = System.Math.Max(largest.Height, element.DesiredSize.Height);
			}

			// For example, when offered 800 by infinity with a largest child of 120 by 60, the
			// panel asks for 800 by 60.
			return new Size(double.IsInfinity(availableSize.Width) ? largest.Width : availableSize.Width,
				double.IsInfinity(availableSize.Height) ? largest.Height : availableSize.Height);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (!ArrangeChildren(Avoid))
			{
				// i.e. if we can't arrange all children to match the ones to avoid...
				ArrangeChildren(new Collection<UIElement>());
				// ... then arrange all children ignoring the ones to avoid
			}
			return finalSize;
		}

		private bool ArrangeChildren(Collection<UIElement> avoid)
		{
			bool arrangedAll = true;
			// A fresh list is built on each pass and grows as children are placed, so children
			// earlier in order keep their spots and later ones fit around them.
			AvoidInternal = new List<UIElement>(avoid);
			foreach (UIElement element in InternalChildren)
			{
				// Every child needs a Target in the same visual tree. The target's top-left corner
				// in panel coordinates is the anchor that the child is pulled toward.
				Point anchor = GetTarget(element).TranslatePoint(new Point(0, 0), this);

				GeometryCollection clipGeometry = new GeometryCollection();
				foreach (UIElement avoidElement in AvoidInternal)
				{
					Point avoidStart = avoidElement.TranslatePoint(new Point(0, 0), this);
					// The avoided rectangle is grown up and left by the child's size, because any
					// top-left corner inside it makes the two overlap. An avoided element at (100,
					// 50) sized 40 by 20 and a child of 30 by 10 block corners from (70, 40) to
					// (140, 70).
					avoidStart.X = avoidStart.X - element.DesiredSize.Width;
					avoidStart.Y = avoidStart.Y - element.DesiredSize.Height;
					Point avoidEnd = avoidElement.TranslatePoint(new Point(avoidElement.DesiredSize.Width, avoidElement.DesiredSize.Height), this);
					clipGeometry.Add(new RectangleGeometry(new Rect(avoidStart, avoidEnd)));
				}


				GeometryGroup clipRegion = new GeometryGroup();
				clipRegion.Children = clipGeometry;
				clipRegion.FillRule = FillRule.Nonzero;




				// A child larger than the panel ends this pass here and leaves it and every later
				// child unarranged, while arrangedAll keeps its value.
				if (DesiredSize.Width < element.DesiredSize.Width) break;
				if (DesiredSize.Height < element.DesiredSize.Height) break;

				CombinedGeometry cg = new CombinedGeometry(GeometryCombineMode.Exclude,
					new RectangleGeometry(new Rect(new Point(0, 0), new Size(DesiredSize.Width - element.DesiredSize.Width, DesiredSize.Height - element.DesiredSize.Height))),
					clipRegion);

				outline = cg.GetOutlinedPathGeometry();

				PathFigureCollection pathFigure = outline.Figures;

				if (pathFigure.Count > 0)
				{
					Point best = new Point(double.PositiveInfinity, double.PositiveInfinity);
					foreach (PathFigure figure in pathFigure)
					{
						// Each outline figure is read as one closed polyline. Starting from its
						// last point closes the loop, so every edge is checked.
						PolyLineSegment line = (PolyLineSegment)figure.Segments[0];
						Point previous = line.Points[line.Points.Count - 1];
						foreach (Point point in line.Points)
						{
							Point projection = ProjectToLine(anchor, previous, point);
							// best starts at infinity, so the first projection always wins. After
							// that, the point on the outline nearest the anchor is kept.
							if ((projection - anchor).LengthSquared < (best - anchor).LengthSquared)
							{
								best = projection;
							}
							previous = point;
						}
					}
					var data = ((FrameworkElement)element).DataContext;
					if (data!=null)
					{
						// Children whose DataContext type name contains one of these three words
						// go to the panel origin instead of the nearest free corner, but they
						// still count as placed.
						if (data.GetType().Name.Contains("TextArea")
							|| data.GetType().Name.Contains("ImportedNote")
							|| data.GetType().Name.Contains("RectangleShape"))
						{
							element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
						}
						else
							element.Arrange(new Rect(best, element.DesiredSize));
					}
					else
						element.Arrange(new Rect(best, element.DesiredSize));
					AvoidInternal.Add(element); // Avoid all elements that have been placed (so we don't overlap)
				}
				else
				{
					// No allowed corner remains, so the child waits at the origin and the pass
					// reports failure.
					element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
					arrangedAll = false; // we failed to arrange all elements because of the avoid list
				}
			}
			return arrangedAll;
		}

		private static Point ProjectToLine(Point point, Point lineStart, Point lineEnd)
		{
			Vector v = ProjectToLine(new Vector(point.X, point.Y), new Vector(lineStart.X, lineStart.Y), new Vector(lineEnd.X, lineEnd.Y));
			return new Point(v.X, v.Y);
		}

		private static Vector ProjectToLine(Vector point, Vector anchor, Vector end)
		{
			Vector d = end - anchor;
			double length = d.Length;
			// A zero-length edge collapses to its start. Otherwise the point is projected onto the
			// edge and clamped to its ends: on the edge (0,0) to (10,0), the point (4,3) maps to
			// (4,0) and the point (15,1) maps to (10,0).
			if (length == 0) return anchor;
			d.Normalize();
			double frac = (point - anchor) * d;
			if (frac < 0) return anchor;
			if (frac > length) return end;
			return anchor + d * frac;
		}
		private PathGeometry outline;
		private List<UIElement> AvoidInternal { get; set; }
	}
}
