using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// An area for a note brought in from the model.
    /// </summary>
    public class ImportedNote : Area
    {
        private TextStyle text_styleField;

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

        /// <summary>
        /// False while the note is being edited from its toolbar; its toolbars then stay open.
        /// </summary>
        [XmlIgnore]
        public bool IsONOK { get; set; } = true;
    }
}
