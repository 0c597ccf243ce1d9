/*
 * A model area that is always a projected viewport and records which side it projects from. Its
 * name is the projected-viewport resource string followed by a side-specific resource string, and
 * it is rebuilt whenever the side changes.
 */
namespace ThemeDataModel
{
    using System.Xml.Serialization;
    using ThemeEditor;

    /// <remarks/>
    public class ProjectedArea : ModelArea
    {
        private projectionSide sideOfProjection;

        /// <summary>
        /// Constructor with SideOfProjection Enum type
        /// </summary>
        /// <param name="orientation">projectionSide type</param>
        public ProjectedArea(projectionSide orientation):base(viewPortType.PROJECTED_VIEWPORT)
        {
            // The base constructor has already named the viewport using the side field's default
            // value, so the name is rebuilt once the real side is stored.
            this.SideOfProjection = orientation;
            this.SetViewPortName(viewPortType.PROJECTED_VIEWPORT);
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ProjectedArea():base(viewPortType.PROJECTED_VIEWPORT)
        {
            // The setter returns early when the side is unchanged, so if the field already holds
            // RIGHT no rename happens; the explicit call below covers that case.
            this.SideOfProjection = projectionSide.RIGHT;
            this.SetViewPortName(viewPortType.PROJECTED_VIEWPORT);
        }


        public ProjectedArea Copy()
        {
            // Shallow copy that hides ModelArea.Copy and returns the derived type.
            return this.MemberwiseClone() as ProjectedArea;
        }

        /// <summary>
        /// Property for Projection side attribute
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Projection")]
        public projectionSide SideOfProjection
        {
            get
            {
                return this.sideOfProjection;
            }
            set
            {
                // An unchanged value skips both notifications and the rename.
                if(this.SideOfProjection != value)
                {
                    NotifyValueChanged("SideOfProjection", sideOfProjection, value);
                    this.sideOfProjection = value;
                    this.SetViewPortName(viewPortType.PROJECTED_VIEWPORT);
                    NotifyPropertyChanged("SideOfProjection");
                    NotifyPropertyChanged("ViewPortName");
                }
            }
        }

        /// <summary>
        /// Returns null for a side not listed in the switch, which leaves the projected-viewport
        /// name without a suffix.
        /// </summary>
        public override string getProjectionSidename()
        {
            string projectionSideName = null;
            App app = App.Current as App;
            switch(this.SideOfProjection)
            {
                case projectionSide.BACK:
                    projectionSideName = app.GetResourceString("BACKPROJECTION");
                    break;
                case projectionSide.TOP:
                    projectionSideName = app.GetResourceString("TOPPROJECTION");
                    break;
                case projectionSide.BOTTOM:
                    projectionSideName = app.GetResourceString("BOTTOMPROJECTION");
                    break;
                case projectionSide.RIGHT:
                    projectionSideName = app.GetResourceString("RIGHTPROJECTION");
                    break;
                case projectionSide.LEFT:
                    projectionSideName = app.GetResourceString("LEFTPROJECTION");
                    break;
                case projectionSide.ISOMETRIC:
                    projectionSideName = app.GetResourceString("ISOMETRICPROJECTION");
                    break;
            }
            return projectionSideName;
        }
    }
}
