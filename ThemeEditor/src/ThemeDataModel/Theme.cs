using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// A theme describing the layout of a page.
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("theme", Namespace = "", IsNullable = false)]
    public class Theme : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Name of the image used as bullet.
        /// </summary>
        public const string BulletImageName = "bullet";

        /// <summary>
        /// Default page width.
        /// </summary>
        [XmlIgnore]
        public const double WIDTH = 792d;

        /// <summary>
        /// Default page height.
        /// </summary>
        [XmlIgnore]
        public const double HEIGHT = 612d;

        #endregion Constants

        #region Private Fields

        private ModelArea model_areaField;
        private ThumbnailArea thumbnail_areaField;
        private Area color_study_areaField;

        private string nameField;
        private string paperNameField;
        private float paperWidthField;
        private float paperHeightField;
        private string paperOrientationField;
        private int tabIndex;
        private string pageHeaderName;
        #endregion Private Fields

        #region Public Fields

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("text_area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<TextArea> text_areas;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("BOM_table", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<BOMTable> BOM_tables;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("Bend_table", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<BENDTable> Bend_tables;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("Hole_table", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<HOLETable> Hole_tables;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("Generic_Table", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<GenericTableArea> GenericTables;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("Model_AREA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ModelArea> model_areas;


        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("RectangleShape_AREA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<RectangleShape> rectShape_areas;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("HorizontalLineShape_AREA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<HorizontalLineShape> horizontal_lines;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("VerticalLineShape_AREA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<VerticalLineShape> vertical_lines;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("Groups", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<Group> groupObjects;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("imported_note", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ImportedNote> imported_notes;

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem("image", IsNullable = false)]
        public ObservableCollection<Image> images;

        [XmlIgnore]
        public List<Area> orderedAreas;

        /// <summary>
        /// A flag true if the theme contain at least a definition for the ordered areas in its
        /// Z-order.
        /// </summary>
        [XmlAttribute]
        // ReSharper disable once InconsistentNaming
        public bool orderDefined;
        #endregion Public Fields

        #region Public Properties

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ModelArea model_area
        {
            get { return model_areaField; }
            set
            {
                model_areaField = value;
                NotifyPropertyChanged("model_area");
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ThumbnailArea thumbnail_area
        {
            get
            {
                return thumbnail_areaField;
            }

            set
            {
                thumbnail_areaField = value;
                thumbnail_areaField.theme = this;
                NotifyPropertyChanged("thumbnail_area");
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Area color_study_area
        {
            get { return color_study_areaField; }
            set
            {
                color_study_areaField = value;
                NotifyPropertyChanged("color_study_area");
            }
        }

        [XmlIgnore]
        public int TabIndex
        {
            get
            {
                return tabIndex;
            }
            set
            {
                tabIndex = value;
                NotifyPropertyChanged("TabIndex");
            }
        }

        [XmlIgnore]
        public Image BulletImage
        {
            get
            {
                return GetNamedImage(BulletImageName);
            }
            set
            {
                SetNamedImage(BulletImageName, value);
                NotifyPropertyChanged("BulletImage");
            }
        }

        [XmlAttribute]
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
                NotifyPropertyChanged("name");
            }
        }

        [XmlAttribute]
        public string paperName
        {
            get
            {
                return paperNameField;
            }
            set
            {
                paperNameField = value;
                NotifyPropertyChanged("paperName");
            }
        }

        [XmlAttribute]
        public float paperWidth
        {
            get
            {
                return paperWidthField;
            }
            set
            {
                paperWidthField = value;
                NotifyPropertyChanged("paperWidth");
            }
        }

        [XmlAttribute]
        public float paperHeight
        {
            get
            {
                return paperHeightField;
            }
            set
            {
                paperHeightField = value;
                NotifyPropertyChanged("paperHeight");
            }
        }

        [XmlAttribute]
        public string paperOrientation
        {
            get
            {
                return paperOrientationField;
            }
            set
            {
                paperOrientationField = value;
                NotifyPropertyChanged("paperOrientation");
            }
        }


        #endregion Public Properties

        #region INotifyPropertyChanged methods

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged methods

        #region Public Methods
        /// <summary>
        /// No master support yet so just a global static
        /// </summary>
        public static MasterTheme MasterTheme { get; set; }

        public Theme()
        {
            TabIndex = -1;
            PageHeaderName = "";

            orderDefined = false;
            orderedAreas = new List<Area>();
            IndpendantViewCount = 0;
        }

        public int IndpendantViewCount { get; set; }
        private List<ModelArea> linkedViewPorts = new List<ModelArea>();

        /// <summary>
        /// Numbers the independent viewports of the theme and collects the linked viewports.
        /// </summary>
        public void updateIndependantModelAreas()
        {
            // ReSharper disable once InconsistentNaming
            int linkedViewer = 0;
            linkedViewPorts.Clear();

            if (model_area != null)
                linkedViewPorts.Add(model_area);

            foreach (ModelArea ma in model_areas)
            {
                if (ma.TypeModelArea == viewPortType.INDEPENDENT_VIEWPORT)
                {
                    ma.IndependantViewIndex = linkedViewer;

                    if (TabIndex != -1)
                    {
                        // generates a unique & repeatable independant Id from the tab index of the theme
                        ma.IndependantViewId = TabIndex * 100 + linkedViewer;
                    }

                    linkedViewPorts.Add(ma);
                    linkedViewer++;
                }
            }

            IndpendantViewCount = linkedViewer;

            // Fall back to the model areas of all themes if this theme has no viewport
            if (linkedViewPorts.Count == 0)
            {
                foreach (Theme th in MasterTheme.themes)
                {
                    if (th.model_area != null)
                        linkedViewPorts.Add(th.model_area);
                }
            }
        }

        /// <summary>
        /// Returns the image with the given name, or null if there is none.
        /// </summary>
        /// <param name="name">The name of the image.</param>
        /// <returns>The image or null.</returns>
        public Image GetNamedImage(string name)
        {
            foreach (Image img in images)
            {
                if (img.name == name)
                {
                    return img;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the image with the given name by the given image.
        /// </summary>
        /// <param name="name">The name of the image.</param>
        /// <param name="image">The new image.</param>
        public void SetNamedImage(string name, Image image)
        {
            int index = images.IndexOf(GetNamedImage(name));
            if (index >= 0)
            {
                images.RemoveAt(index);
            }
            image.name = name;
            images.Add(image);
        }

        /// <summary>
        ///  Also check if theme has any independant viewport theme
        /// </summary>
        /// <param name="isPrimaryVP"></param>
        /// <returns></returns>
        public bool doesThemeHave3dContent(out bool isPrimaryVP)
        {
            bool doesThemeHaveAnyViewport = false;

            if (model_areas.Count != 0 || model_area != null)
                doesThemeHaveAnyViewport = true;   // returns false if theme has none

            isPrimaryVP = (model_area != null); // false if this is independant viewport

            return doesThemeHaveAnyViewport;
        }
        #endregion Public Methods

        [XmlAttribute]
        public string PageHeaderName
        {
            get
            {
                return pageHeaderName;
            }
            set
            {
                pageHeaderName = value;
                NotifyPropertyChanged("PageHeaderName");
            }
        }

        /// <summary>
        /// Get the linked Viewports which are set with a link
        /// </summary>
        [XmlIgnore]
        public List<ModelArea> CustomPropLinkViewports { get => linkedViewPorts; private set { } }
    }
}
