using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Utility;

namespace ThemeDataModel
{
    /// <summary>
    /// Base for every positioned element. Each edge is a coordinate that the compiler turns into a
    /// rect against a page height when rendering.
    /// </summary>
    public class Area : ICloneable, INotifyPropertyChanged, INotifyValueChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// This member disables the serialization of this property
        /// </summary>
        [XmlIgnore()]
        /// <summary>
        /// Xml at init of project/theme is marked with IsDeleted set to true.
        /// This is to ensure that these objects (area, models, images) don't get instanciated
        /// Done during xml deserialization to avoid state management in themecurator(time constraint .. for now)
        /// </summary>
        public bool IsDeleted;

        /// <summary>
        /// The constant that represents a missing, default double value.
        /// </summary>
        public const double MissingValue = -1;

        /// <summary>
        /// Edges default to MissingValue (-1), so an attribute absent from the XML reads back as -1
        /// rather than 0.
        /// </summary>
        private double leftField = MissingValue;

        private double rightField = MissingValue;

        private double bottomField = MissingValue;

        private double topField = MissingValue;

        [Category("Position")]
        [XmlAttributeAttribute()]
        public double left
        {
            get
            {
                return leftField;
            }
            set
            {
                // ValueChanged fires before the field changes and PropertyChanged fires after, so
                // the first handler sees the old value in the field and the second sees the new
                // one. Equal values skip ValueChanged but still raise PropertyChanged.
                NotifyValueChanged("left", leftField, value);
                leftField = value;
                NotifyPropertyChanged("left");
            }
        }

        [Category("Position")]
        [XmlAttributeAttribute()]
        public double right
        {
            get
            {
                return rightField;
            }
            set
            {
                NotifyValueChanged("right", rightField, value);
                rightField = value;
                NotifyPropertyChanged("right");
            }
        }

        [XmlAttributeAttribute()]
        public double bottom
        {
            get
            {
                return bottomField;
            }
            set
            {
                NotifyValueChanged("bottom", bottomField, value);
                bottomField = value;
                NotifyPropertyChanged("bottom");
            }
        }

        [Category("Position")]
        [XmlAttributeAttribute()]
        public double top
        {
            get
            {
                return topField;
            }
            set
            {
                NotifyValueChanged("top", topField, value);
                topField = value;
                NotifyPropertyChanged("top");
            }
        }

        public object Clone()
        {
            // MemberwiseClone shares the PropertyChanged and ValueChanged subscribers and the
            // owner group with the original. An Image cloned through this method gets null
            // components; Image's ICloneable.Clone copies them, but it clones each child through
            // this method, so nested images' own components come out null.
            Area clone = (Area)this.MemberwiseClone();
            Image imageClone = clone as Image;
            if (imageClone != null)
                imageClone.components = null;
            return clone;
        }

        /// <summary>
        /// Create a copy of the given area.
        /// </summary>
        /// <param name="fromArea">The area to get initial values from.</param>
        public Area(Area fromArea)
        {
            // This runs through the setters, but a new object has no subscribers yet, so no events
            // fire. IsSelected, IsDeleted and the event subscribers are not copied.
            this.left = fromArea.left;
            this.right = fromArea.right;
            this.bottom = fromArea.bottom;
            this.top = fromArea.top;
            this.GroupObject = fromArea.GroupObject;
            this.Order = fromArea.Order;
            this.IsLocked = fromArea.IsLocked;
        }

        /// <summary>
        /// Creates an empty area.
        /// </summary>
        public Area()
        {
        }

        public override string ToString()
        {
            return "t: " + this.top + " r:" + this.right + " b:" + this.bottom + " l:" + this.left;
        }

        /// <summary>
        /// This is to monitor the area being swapped out
        /// </summary>
        public event Utility.ValueChangedEventHandler ValueChanged;
        /// <summary>
        /// Property Update of an area
        /// </summary>
        /// <param name="name">Name of the property that changed</param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected void NotifyValueChanged(string name, object oldValue, object newValue)
        {
            // With no subscribers there is nothing to report, so the equality test is skipped as
            // well.
            if (ValueChanged != null)
            {
                // && binds tighter than ||, so the event is suppressed when the old value is
                // non-null and Equals the new one, or when both are null. Values arrive boxed, so
                // two equal doubles count as unchanged.
                if (oldValue != null && oldValue.Equals(newValue) || oldValue == null && newValue == null)
                {
                    return;
                }
                ValueChanged(this, new ValueChangedEventArgs(name, oldValue, newValue));
            }
        }

        /// <summary>
        /// Field for the GroupObject property, the owner group for this area.
        /// </summary>
        private Group groupObject = null;

        /// <summary>
        /// Gets or sets the owner group of the area.
        /// </summary>
        /// <value>If owned by a group, the group that owns this area. If not owned by a group, null.</value>
        internal Group GroupObject
        {
            get
            {
                return groupObject;
            }
            set
            {
                groupObject = value;
            }
        }

        /// <summary>
        /// Get first level group that owned by a theme.
        /// </summary>
        /// <returns>Returns instance of type Group</returns>
        public Group GetFirstLevelOwnerGroup()
        {
            // Returns the immediate owner only; GetTopLevelOwnerGroup walks further up.
            return this.GroupObject;
        }

        private bool isSelected = false;
        /// <summary>
        /// Does this area have the selection
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            // This raises only PropertyChanged; selection changes never reach ValueChanged.
            set
            {
                isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets the top-most group containing this area.
        /// </summary>
        /// <returns>The top level group containing this area, or null if this area is not in a group.</returns>
        public Group GetTopLevelOwnerGroup()
        {
            if (this.GroupObject == null)
            {
                return null;
            }
            else
            {
                Group parent = this.GroupObject;
                // Climbs until it reaches a group with no GroupOwner; a group with no owner
                // returns itself.
                while (parent.GroupOwner != null)
                {
                    parent = parent.GroupOwner;
                }
                return parent;
            }
        }

        /// <summary>
        /// Order defaults to -1, and its setter raises no events.
        /// </summary>
        private int order = -1;
        /// <summary>
        /// Order used for assigning image z-order
        /// </summary>
        [XmlAttribute()]
        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Comparator function for Area Order property in Ascending order
        /// </summary>
        /// <param name="a1"></param>
        /// <param name="a2"></param>
        /// <returns></returns>
        public static Int32 compareOrderAscending(Area a1, Area a2)
        {
            // Suited to List.Sort. Equal Order values compare as 0, and List.Sort does not keep
            // their original relative order.
            return a1.Order.CompareTo(a2.Order);
        }

        /// <summary>
        /// Comparator function for Area Order property in Descending order
        /// </summary>
        /// <param name="a1"></param>
        /// <param name="a2"></param>
        /// <returns></returns>
        public static Int32 compareOrderDescending(Area a1, Area a2)
        {
            return a2.Order.CompareTo(a1.Order);
        }

        private bool isLocked = false;
        /// <summary>
        /// Returns true if the area is locked
        /// </summary>
        [XmlAttribute()]
        public bool IsLocked
        {
            get { return isLocked; }
            set
            {
                NotifyValueChanged("IsLocked", isLocked, value);
                isLocked = value;
                NotifyPropertyChanged("IsLocked");
            }
        }
    }
}
