using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// A rectangular image with properties that enable image layering
    /// It can also contain composite images.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Image : Area, ICloneable, INotifyPropertyChanged
    {
        [XmlElement("image", typeof(Image))]
        [XmlElement("label", typeof(LabelArea))]
        public System.Collections.Generic.List<Area> components;

        private bool keep_aspectField;

        [XmlAttribute("keep-aspect")]
        public bool keep_aspect
        {
            get
            {
                return this.keep_aspectField;
            }
            set
            {
                this.keep_aspectField = value;
                NotifyPropertyChanged("keep_aspect");
            }
        }

        private string imgField;

        [Description("Filename of image")]
        [XmlAttributeAttribute()]
        public string img
        {
            get
            {
                return this.imgField;
            }
            set
            {
                this.imgField = value;
                NotifyPropertyChanged("img");
            }
        }

        private string nameField;

        [XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                NotifyPropertyChanged("name");
            }
        }


        object System.ICloneable.Clone()
        {
            var clone = (Image)this.MemberwiseClone();
            clone.components = new List<Area>();
            // An image without a component list, such as a child cloned through Area.Clone, gives
            // a clone with an empty one.
            if (components != null)
            {
                foreach (var c in components)
                {
                    clone.components.Add((Area)c.Clone());
                }
            }
            return clone;
        }


        public override string ToString()
        {
            return "Image  n:" + this.name + " " + base.ToString();
        }
    }
}
