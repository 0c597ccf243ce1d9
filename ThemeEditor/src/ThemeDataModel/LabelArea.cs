using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// A label that is to be displayed in the theme.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class LabelArea : Area, INotifyPropertyChanged
    {
        /// <summary>
        /// Field for 'Value' property
        /// </summary>
        private string valueField = "default item";

        /// <summary>
        /// Field for 'text_style' property
        /// </summary>
        private TextStyle text_styleField;

        /// <summary>
        /// Constructor
        /// </summary>
        public LabelArea()
        {

        }

        /// <summary>
        /// Quintuple the text parameters of the label.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextStyle text_style
        {
            get
            {
                return this.text_styleField;
            }
            set
            {
                NotifyValueChanged("text_style", text_style, value);
                this.text_styleField = value;
                NotifyPropertyChanged("text_style");
            }
        }

        /// <summary>
        /// The value of the label, the text that it displays.
        /// </summary>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                NotifyValueChanged("Value", Value, value);
                this.valueField = value;
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Returns a string representation of this label.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "label v:" + this.Value + " " + base.ToString();
        }
    }
}
