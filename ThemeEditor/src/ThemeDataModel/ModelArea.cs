/*
 * Describes a viewport area of a theme as one of three kinds: primary, independent or projected.
 * It keeps the area's display name in step with that kind. SetViewPortName builds the name from
 * the application's resource strings, and it runs again whenever the independent index is set to
 * anything other than -1. Each constructor also calls it once at the end, because an index of -1
 * skips the rename. Position, lock and grouping come from Area, and the setters here raise a
 * value-change notification before storing and a property-change notification after.
 */
namespace ThemeDataModel {
    using System.Xml.Serialization;
    using ThemeEditor;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [XmlInclude(typeof(ProjectedArea))]
    [System.ComponentModel.DesignerCategory("code")]
    public class ModelArea : Area
    {
        /// <summary>
        /// A value of -1 in indep_id and indep_index marks an area that is not an independent
        /// viewport.
        /// </summary>
        private string viewPortName;
        private int indep_id;
        private int indep_index;
        private viewPortType typeModelArea;
        /// <summary>
        /// Creates a deep copy of this object
        /// </summary>
        /// <returns>Deep Copy ModelArea Object</returns>
        public ModelArea Copy()
        {
            // MemberwiseClone copies each field, including event subscriptions and the group
            // reference, so reference-typed values are shared with the original rather than
            // duplicated.
            return this.MemberwiseClone() as ModelArea;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Name")]
        public string ViewPortName
        {
            get
            {
                return this.viewPortName;
            }
            set
            {
                NotifyValueChanged("ViewPortName", viewPortName, value);
                this.viewPortName = value;
                NotifyPropertyChanged("ViewPortName");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Type")]
        public viewPortType TypeModelArea
        {
            get
            {
                return this.typeModelArea;
            }
            set
            {
                this.typeModelArea = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int IndependantViewId
        {
            get
            {
                return this.indep_id;
            }
            set
            {
                NotifyValueChanged("IndependantViewId", indep_id, value);
                this.indep_id = value;
                NotifyPropertyChanged("IndependantViewId");
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public int IndependantViewIndex
        {
            get
            {
                return this.indep_index;
            }
            set
            {
                NotifyValueChanged("IndependantViewIndex", indep_index, value);
                this.indep_index = value;
                if (this.indep_index != -1)
                {
                    // Renames using the current type, so TypeModelArea must already be set; the
                    // constructors assign it first for this reason.
                    SetViewPortName(this.TypeModelArea);
                }
                NotifyPropertyChanged("IndependantViewIndex");
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ModelArea()
        {
            this.TypeModelArea = viewPortType.PRIMARY_VIEWPORT;
            this.IndependantViewId = -1;
            this.IndependantViewIndex = -1;
            // Setting the index to -1 above does not rename, so the name is set explicitly here.
            this.SetViewPortName(this.TypeModelArea);
        }


        /// <summary>
        /// Constructor with Enum Type for ModelArea
        /// </summary>
        /// <param name="type">Model Area Type</param>
        public ModelArea(viewPortType type, Theme themeIn=null)
        {
            this.TypeModelArea = type; 
            // themeIn must be non-null for an independent viewport. Example: a TabIndex of 2 and
            // an independent view count of 3 give index 3, id 203, and a name ending in 4, since
            // the displayed number is the index plus one.
            if(type == viewPortType.INDEPENDENT_VIEWPORT)
            {
                this.IndependantViewIndex = themeIn.IndpendantViewCount;
                this.IndependantViewId = themeIn.TabIndex * 100 + themeIn.IndpendantViewCount;
            }
            else
            {
                this.IndependantViewId = -1;
                this.IndependantViewIndex = -1;
            }
            this.SetViewPortName(this.TypeModelArea);
        }

        /// <summary>
        /// Suffix appended to the projected-viewport name; the base class supplies none, and
        /// concatenating null adds nothing.
        /// </summary>
        public virtual string getProjectionSidename()
        {
            return null;
        }

        public void SetViewPortName(viewPortType type)
        {
            App app = App.Current as App;
            switch(type)
            {
                case viewPortType.PRIMARY_VIEWPORT:
                    this.ViewPortName = app.GetResourceString("PrimaryViewport");
                    break;
                case viewPortType.INDEPENDENT_VIEWPORT:
                    this.ViewPortName = app.GetResourceString("IndependantViewport") + " " + (this.IndependantViewIndex + 1).ToString();
                    break;
                case viewPortType.PROJECTED_VIEWPORT:
                    this.ViewPortName = app.GetResourceString("ProjectedViewport") + this.getProjectionSidename();
                    break;
                default:
                    this.ViewPortName = app.GetResourceString("PrimaryViewport");
                    break;

            }
        }
    }
    
}
