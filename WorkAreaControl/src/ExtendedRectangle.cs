/*
 * Wraps a WPF Rect so its edges, corners and centre can be set while keeping optional size limits
 * and a fixed aspect ratio. Most members pass straight through to the wrapped Rect. Only the Width
 * and Height setters apply SizeConstraints and, when MaintainAspectRatio is All, derive the other
 * dimension. The edge and corner setters go through Width and Height, so they follow the same
 * rules, and Left and Top then recompute the origin so the opposite edge stays fixed. Equality,
 * hashing, cloning and the static helpers use geometry alone, so the rectangles they return carry
 * default settings.
 */
using System;
using System.Windows;

namespace WorkAreaControl
{
    public class ExtendedRectangle : ICloneable
    {
        /// <summary>
        /// Chooses how resizing keeps AspectRatio; the Width and Height setters act only on All.
        /// </summary>
        public enum ResizeTypes
        {
            All,
            None,
            Corners
        }
        /// <summary>
        /// The wrapped geometry; every getter reads it and every setter ends by writing it.
        /// </summary>
        private Rect rectangle;
        private SizeConstraints sizeConstraints;
        #region Fields

        public ResizeTypes MaintainAspectRatio = ResizeTypes.None;
        /// <summary>
        /// Width-to-height proportion used when MaintainAspectRatio is All; only the quotient
        /// matters, so (4,3) and (8,6) behave alike.
        /// </summary>
        public Size AspectRatio = new Size(1,1);
        #endregion

        #region rectangle stuff

        public Rect Rectangle
        {
            get => rectangle;
            set => rectangle = value;
        }

        public ExtendedRectangle()
        {
            rectangle = new Rect();
        }

        public ExtendedRectangle(Size size)
        {
            rectangle = new Rect(size);
        }

        public ExtendedRectangle(Point point1, Point point2)
        {
            rectangle = new Rect(point1, point2);
        }

        public ExtendedRectangle(Point location, Size size)
        {
            rectangle = new Rect(location, size);
        }

        public ExtendedRectangle(Point point, Vector vector)
        {
            rectangle = new Rect(point, vector);
        }

        public ExtendedRectangle(double x, double y, double width, double height)
        {
            rectangle = new Rect(x, y, width, height);
        }

        /// <summary>
        /// Copies only the geometry; SizeConstraints, MaintainAspectRatio and AspectRatio keep
        /// their defaults. The Rect is taken whole, so an empty one stays empty.
        /// </summary>
        public ExtendedRectangle(Rect rect)
        {
            rectangle = rect;
        }

        /// <summary>
        /// Copies only the geometry of rect, so its settings are not carried over; reading rect's
        /// field throws NullReferenceException when rect is null.
        /// </summary>
        public ExtendedRectangle(ExtendedRectangle rect) : this(rect.rectangle) { }

        #region operators

        /// <summary>
        /// Compares geometry only; SizeConstraints and the aspect settings are ignored, in line
        /// with Equals and GetHashCode.
        /// </summary>
        public static bool operator !=(ExtendedRectangle rect1, ExtendedRectangle rect2)
        {
            return rect1.rectangle != rect2.rectangle;
        }

        public static bool operator ==(ExtendedRectangle rect1, ExtendedRectangle rect2)
        {
            return rect1.rectangle == rect2.rectangle;
        }

        #endregion

        #region properties

        public double Bottom
        {
            get => rectangle.Bottom;
            // Keeps Top fixed and moves the bottom edge by changing Height, so constraints and
            // aspect ratio apply; a value above Top gives height zero, since Rect rejects a
            // negative height.
            set => Height = Math.Max(value - rectangle.Top, 0);
        }

        public Point BottomLeft
        {
            get => rectangle.BottomLeft;
            // Left is set before Bottom, and both go through the constrained setters, so the
            // corner can land short of value when limits apply.
            set
            {
                Left = value.X;
                Bottom = value.Y;
            }
        }

        public Point BottomRight
        {
            get => rectangle.BottomRight;
            set
            {
                Right = value.X;
                Bottom = value.Y;
            }
        }

        public double Height
        {
            get => rectangle.Height;
            set
            {
                // Rect throws on a negative height, so callers must pass a non-negative value; the
                // edge setters clamp with Math.Max first.
                rectangle.Height = value;
                // Constrain
                if (SizeConstraints != null)
                {
                    if (SizeConstraints.IsHeightTooLarge(rectangle.Height))
                    {
                        rectangle.Height = SizeConstraints.MaxHeight.Value;
                    }
                    // The minimum is checked after the maximum. The SizeConstraints constructor
                    // forbids a minimum above the maximum, so the two checks cannot conflict.
                    if (SizeConstraints.IsHeightTooSmall(rectangle.Height))
                    {
                        rectangle.Height = SizeConstraints.MinHeight.Value;
                    }
                }

                if (MaintainAspectRatio == ResizeTypes.All)
                {
                    // Width follows the already constrained height. For example, AspectRatio (4,3)
                    // and height 30 give a width of 30 / 3 * 4 = 40. The width is written to the
                    // Rect directly, so width limits are not applied to it.
                    rectangle.Width = Height / AspectRatio.Height * AspectRatio.Width;
                }
            }
        }

        public bool IsEmpty
        {
            get => rectangle.IsEmpty;
            set => rectangle = Rect.Empty;
        }

        public double Left
        {
            get => rectangle.Left;
            set
            {
                // The right edge stays put. For example, with X 10 and Width 30 (Right 40),
                // setting Left to 20 gives Width 20 and X 40 - 20 = 20. If MinWidth is 25, Width
                // becomes 25 and X becomes 15, left of the requested value.
                var old = rectangle.Right;
                Width = Math.Max(rectangle.Right - value, 0);
                rectangle.X = old - rectangle.Width;
            }
        }

        public Point Location

        {
            get => rectangle.Location;
            // Moves the rectangle without resizing it, so no constraints apply.
            set => rectangle.Location = value;
        }

        public double Right
        {
            get => rectangle.Right;
            set => Width = Math.Max(value - rectangle.Left, 0);
        }

        public Size Size
        {
            get => rectangle.Size;
            // Writes the Rect size directly, bypassing SizeConstraints and the aspect ratio,
            // unlike Width and Height.
            set => rectangle.Size = value;
        }

        public double Top
        {
            get => rectangle.Top;
            set
            {
                // This is Left's logic turned vertical: the bottom edge stays where it was, and Y
                // is derived from the possibly constrained Height.
                var old = rectangle.Bottom;
                Height = Math.Max(rectangle.Bottom - value, 0);
                rectangle.Y = old - rectangle.Height;
            }
        }

        public Point TopLeft
        {
            get => rectangle.TopLeft;
            set
            {
                Left = value.X;
                Top = value.Y;
            }
        }

        public Point TopRight
        {
            get => rectangle.TopRight;
            set
            {
                // Right is set first and Top second; each can be adjusted by the constraints.
                Right = value.X;
                Top = value.Y;
            }
        }

        public double Width
        {
            get => rectangle.Width;

            set
            {
                // Rect throws on a negative width; Right and Left clamp with Math.Max before they
                // get here.
                rectangle.Width = value;
                // Constrain
                if (SizeConstraints != null)
                {
                    if (SizeConstraints.IsWidthTooLarge(rectangle.Width))
                    {
                        rectangle.Width = SizeConstraints.MaxWidth.Value;
                    }
                    if (SizeConstraints.IsWidthTooSmall(rectangle.Width))
                    {
                        rectangle.Width = SizeConstraints.MinWidth.Value;
                    }
                }

                if (MaintainAspectRatio == ResizeTypes.All)
                {
                    // Height follows the constrained width. For example, AspectRatio (4,3) and
                    // width 40 give a height of 40 / 4 * 3 = 30. Height limits are not applied to
                    // the derived value.
                    rectangle.Height = Width / AspectRatio.Width * AspectRatio.Height;
                }
            }
        }

        public double X
        {
            get => rectangle.X;
            set => rectangle.X = value;
        }

        public double Y
        {
            get => rectangle.Y;
            set => rectangle.Y = value;
        }

        #endregion

        #region methods

        public bool Contains(Point point)
        {
            return rectangle.Contains(point);
        }

        public bool Contains(Rect rect)
        {
            return rectangle.Contains(rect);
        }

        public bool Contains(double x, double y)
        {
            return rectangle.Contains(x, y);
        }

        public override bool Equals(object o)
        {
            // Any object that is not an ExtendedRectangle, null included, is unequal.
            if (!(o is ExtendedRectangle))
            {
                return false;
            }

            return Equals((ExtendedRectangle)o);
        }

        public bool Equals(ExtendedRectangle value)
        {
            return rectangle.Equals(value.rectangle);
        }

        public static bool Equals(ExtendedRectangle rect1, ExtendedRectangle rect2)
        {
            return Rect.Equals(rect1.rectangle, rect2.rectangle);
        }

        /// <summary>
        /// The hash code comes from the geometry, so it agrees with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return rectangle.GetHashCode();
        }

        /// <summary>
        /// This and the following instance transforms act on the Rect directly, bypassing
        /// SizeConstraints and the aspect ratio.
        /// </summary>
        public void Inflate(Size size)
        {
            rectangle.Inflate(size);
        }

        public void Inflate(double width, double height)
        {
            rectangle.Inflate(width, height);
        }

        public void Intersect(ExtendedRectangle rect)
        {
            rectangle.Intersect(rect.rectangle);
        }

        /// <summary>
        /// The object initializer sets the private field, so the result has default settings.
        /// </summary>
        public static ExtendedRectangle Intersect(ExtendedRectangle rect1, ExtendedRectangle rect2)
        {
            return new ExtendedRectangle
            {
                rectangle = Rect.Intersect(rect1.rectangle, rect2.rectangle)
            };
        }

        public bool IntersectsWith(ExtendedRectangle rect)
        {
            return rectangle.IntersectsWith(rect.rectangle);
        }

        public void Offset(Vector offsetVector)
        {
            rectangle.Offset(offsetVector);
        }

        public void Offset(double offsetX, double offsetY)
        {
            rectangle.Offset(offsetX, offsetY);
        }

        /// <summary>
        /// Works on a geometry-only copy: rect is left unchanged, and the result drops its
        /// constraints and aspect settings.
        /// </summary>
        public static ExtendedRectangle Offset(ExtendedRectangle rect, Vector offsetVector)
        {
            var result = new ExtendedRectangle(rect);
            result.Offset(offsetVector);
            return result;
        }

        public static ExtendedRectangle Offset(ExtendedRectangle rect, double offsetX, double offsetY)
        {
            var result = new ExtendedRectangle(rect);
            result.Offset(offsetX, offsetY);
            return result;
        }

        public static ExtendedRectangle Parse(string source)
        {
            return new ExtendedRectangle(Rect.Parse(source));
        }

        public void Scale(double scaleX, double scaleY)
        {
            rectangle.Scale(scaleX, scaleY);
        }

        public override string ToString()
        {
            return rectangle.ToString();
        }

        public string ToString(IFormatProvider provider)
        {
            return rectangle.ToString(provider);
        }

        public void Transform(System.Windows.Media.Matrix matrix)
        {
            rectangle.Transform(matrix);
        }

        public static ExtendedRectangle Transform(ExtendedRectangle rect, System.Windows.Media.Matrix matrix)
        {
            var result = new ExtendedRectangle(rect);
            result.Transform(matrix);
            return result;
        }

        public void Union(Point point)
        {
            rectangle.Union(point);
        }

        public void Union(ExtendedRectangle rect)
        {
            rectangle.Union(rect.rectangle);
        }

        public static ExtendedRectangle Union(ExtendedRectangle rect, Point point)
        {
            var result = new ExtendedRectangle(rect);
            result.Union(point);
            return result;
        }

        public static ExtendedRectangle Union(ExtendedRectangle rect1, ExtendedRectangle rect2)
        {
            var result = new ExtendedRectangle(rect1);
            result.Union(rect2);
            return result;
        }

        /// <summary>
        /// Copies geometry only, like the copy constructor.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ExtendedRectangle(this.rectangle);
        }

        #endregion
        #endregion

        #region My Functions
        public Point Center
        {
            get
            {
                return new Point(X + Width / 2, Y + Height / 2);
            }
            set
            {
                // Shifts the rectangle without resizing it. For example, with X 0 and Width 10 the
                // centre X is 5; setting it to 8 offsets by 3, so X becomes 3.
                var oldCenter = Center;
                Offset(value.X - oldCenter.X, value.Y - oldCenter.Y);
            }
        }

        /// <summary>
        /// These edge midpoints combine one edge getter with Center.
        /// </summary>
        public Point CenterLeft => new Point(Left, Center.Y);

        public Point CenterRight => new Point(Right, Center.Y);

        public Point CenterTop => new Point(Center.X, Top);

        public Point CenterBottom => new Point(Center.X, Bottom);

        /// <summary>
        /// Null means unconstrained; Width and Height test it on every set.
        /// </summary>
        public SizeConstraints SizeConstraints { get => sizeConstraints; set => sizeConstraints = value; }

        /// <summary>
        /// Rect is a struct, so changing the returned value leaves this object untouched.
        /// </summary>
        public Rect ToRect()
        {
            return rectangle;
        }

        public double MinDistance(Point p)
        {
            // Each axis gap is zero while the point lies within that span. For example, the
            // rectangle (0,0,10,10) and the point (13,14) give gaps of 3 and 4, so the distance is
            // 5.
            Vector v = new Vector(this.MinXDistance(p.X), this.MinYDistance(p.Y));
            return v.Length;
        }

        /// <summary>
        /// Returns 0 when x lies between Left and Right inclusive, and otherwise the gap to the
        /// nearer edge.
        /// </summary>
        private double MinXDistance(double x)
        {
            if (x < this.Left)
            {
                return this.Left - x;
            }
            if (x > this.Right)
            {
                return x - this.Right;
            }
            return 0;
        }

        private double MinYDistance(double y)
        {
            if (y < this.Top)
            {
                return this.Top - y;
            }
            if (y > this.Bottom)
            {
                return y - this.Bottom;
            }
            return 0;
        }
        #endregion
    }
}
