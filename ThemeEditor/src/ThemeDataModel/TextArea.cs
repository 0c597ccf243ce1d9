using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// The kinds of text area.
    /// </summary>
    public enum TextAreaType
    {
        /// <summary>
        /// A label whose text is edited in place on the page.
        /// </summary>
        LabelText
    }

    /// <summary>
    /// An area holding a text in its own style.
    /// </summary>
    public class TextArea : Area
    {
        private TextStyle text_styleField;
        private TextAreaType typeField;
        private string valueField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextStyle text_style
        {
            get { return text_styleField; }
            set
            {
                NotifyValueChanged("text_style", text_styleField, value);
                text_styleField = value;
                NotifyPropertyChanged("text_style");
            }
        }

        [XmlAttribute]
        public TextAreaType type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        /// <summary>
        /// The text of the area.
        /// </summary>
        [XmlText]
        public string Value
        {
            get { return valueField; }
            set
            {
                NotifyValueChanged("Value", valueField, value);
                valueField = value;
                NotifyPropertyChanged("Value");
            }
        }
    }
}
