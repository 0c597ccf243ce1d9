namespace WorkAreaControl
{
    using System;
    using System.Windows;

    /// <summary>
    /// A container for explicit constraints on the height and width of a WorkArea.
    /// </summary>
    public class SizeConstraints
    {
        /// <summary>
        /// The minimum width, in pixels.
        /// </summary>
        private double? minWidth;

        /// <summary>
        /// The minimum height, in pixels.
        /// </summary>
        private double? minHeight;

        /// <summary>
        /// The maximum width, in pixels.
        /// </summary>
        private double? maxWidth;

        /// <summary>
        /// The maximum height, in pixels.
        /// </summary>
        private double? maxHeight;

        /// <summary>
        /// Initializes a new instance of the SizeConstraints class.
        /// </summary>
        public SizeConstraints()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SizeConstraints class.
        /// </summary>
        /// <param name="minWidth">The minimum width, or possibly null.</param>
        /// <param name="minHeight">The minimum height, or possibly null.</param>
        /// <param name="maxWidth">The maximum width, or possibly null.</param>
        /// <param name="maxHeight">The maximum height, or possibly null.</param>
        public SizeConstraints(double? minWidth, double? minHeight, double? maxWidth, double? maxHeight)
        {
            this.minWidth = minWidth;
            this.minHeight = minHeight;
            this.maxWidth = maxWidth;
            this.maxHeight = maxHeight;

            // Fields are stored before validation, but the throw stops the object being used, so
            // min is always no more than max.
            if (minWidth.HasValue && maxWidth.HasValue && (minWidth > maxWidth))
            {
                throw new ArgumentOutOfRangeException("minWidth", "minWidth must not be greater than maxWidth");
            }

            if (minHeight.HasValue && maxHeight.HasValue && (minHeight > maxHeight))
            {
                throw new ArgumentOutOfRangeException("minHeight", "minHeight must not be greater than maxHeight");
            }
        }

        /// <summary>
        /// Gets the mimimum width, or null if none is defined.
        /// </summary>
        public double? MinWidth
        {
            get { return this.minWidth; }
        }

        /// <summary>
        /// Gets the minimum height, or null if none is defined.
        /// </summary>
        public double? MinHeight
        {
            get { return this.minHeight; }
        }

        /// <summary>
        /// Gets the minimum constrained size, or null if one is not defined.
        /// </summary>
        public Size? MinSize
        {
            get
            {
                // Both sides are needed; a single-axis minimum gives null here, yet the axis
                // checks below still apply it.
                if (!this.MinWidth.HasValue || !this.MinHeight.HasValue)
                {
                    return null;
                }

                return new Size(this.MinWidth.Value, this.MinHeight.Value);
            }
        }

        /// <summary>
        /// Gets the maximum width, or null if none is defined.
        /// </summary>
        public double? MaxWidth
        {
            get { return this.maxWidth; }
        }

        /// <summary>
        /// Gets the maximum height, or null if none is defined.
        /// </summary>
        public double? MaxHeight
        {
            get { return this.maxHeight; }
        }

        /// <summary>
        /// Gets the maximum constrained size, or null if one is not defined.
        /// </summary>
        public Size? MaxSize
        {
            get
            {
                if (!this.MaxWidth.HasValue || !this.MaxHeight.HasValue)
                {
                    return null;
                }
                return new Size(this.MaxWidth.Value, this.MaxHeight.Value);
            }
        }

        public bool IsHeightTooLarge(double height)
        {
            // A null bound never counts as exceeded, so an absent limit means no limit.
            return (this.MaxHeight.HasValue && (height > this.MaxHeight)) ? true : false;
        }

        public bool IsHeightTooSmall(double height)
        {
            return (this.MinHeight.HasValue && (height < this.MinHeight)) ? true : false;
        }

        public bool IsWidthTooLarge(double width)
        {
            return (this.MaxWidth.HasValue && (width > this.MaxWidth)) ? true : false;
        }

        public bool IsWidthTooSmall(double width)
        {
            return (this.MinWidth.HasValue && (width < this.MinWidth)) ? true : false;
        }
    }
}
