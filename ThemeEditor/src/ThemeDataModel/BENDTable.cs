using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// Area holding a bend table.
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class BENDTable : Area
    {
        #region Private Fields

        private string table_type;

        #endregion Private Fields

        #region Public Properties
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
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Returns the table type followed by the area description.
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return "Tabletype: " + table_type + " " + base.ToString();
        }

        #endregion Public Methods

        #region Creator

        /// <summary>
        /// Copies the given bend table.
        /// </summary>
        /// <param name="bt">The table to copy.</param>
        public BENDTable(BENDTable bt)
            : base(bt)
        {
            type = null;
            if (bt.type != null)
            {
                type = string.Copy(bt.type);
            }
        }

        /// <summary>
        /// Creates an empty bend table.
        /// </summary>
        public BENDTable()
        { }

        #endregion Creator
    }
}
