using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// Area holding a bill of materials table.
    /// </summary>
    public class BOMTable : Area
    {
        private string table_type;

        /// <summary>
        /// The type of the table.
        /// </summary>
        [XmlAttribute("Table_Type")]
        public string type
        {
            get { return table_type; }
            set
            {
                table_type = value;
                NotifyPropertyChanged("type");
            }
        }
    }
}
