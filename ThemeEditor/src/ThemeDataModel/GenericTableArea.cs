using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// Area holding a table of cells; column widths and row heights are in meters.
    /// </summary>
    public class GenericTableArea : Area
    {
        /// <summary>
        /// Device independent units (1/96 inch) per meter.
        /// </summary>
        private const double DuiPerMeter = 3779.5296;

        [XmlArrayItem("Width")]
        public List<double> AllColWidth = new List<double>();

        [XmlArrayItem("Height")]
        public List<double> AllRowHeight = new List<double>();

        [XmlArrayItem("Cell")]
        public List<GridNode> Nodes = new List<GridNode>();

        public int RowCount
        {
            get { return AllRowHeight.Count; }
        }

        public int ColCount
        {
            get { return AllColWidth.Count; }
        }

        /// <summary>
        /// Gets the cell at the given row and column, or null if there is none.
        /// </summary>
        public GridNode getNodeByRowCol(int row, int col)
        {
            return Nodes.Find(n => n.Row == row && n.Col == col);
        }

        /// <summary>
        /// Gets the diagonal of the whole table in device independent units.
        /// </summary>
        public double GetTableDiagonalLengthInDUI()
        {
            double width = AllColWidth.Sum() * DuiPerMeter;
            double height = AllRowHeight.Sum() * DuiPerMeter;
            return Math.Sqrt(width * width + height * height);
        }
    }

    /// <summary>
    /// A cell of a GenericTableArea. A merged cell gives in RowSpan and ColSpan the row and column
    /// where it ends.
    /// </summary>
    public class GridNode : INotifyPropertyChanged
    {
        private string fontSize;

        [XmlAttribute]
        public int Row { get; set; }

        [XmlAttribute]
        public int Col { get; set; }

        [XmlAttribute]
        public bool IsCellMerged { get; set; }

        [XmlAttribute]
        public int RowSpan { get; set; }

        [XmlAttribute]
        public int ColSpan { get; set; }

        /// <summary>
        /// Font size of the cell at the table's own size.
        /// </summary>
        [XmlAttribute]
        public double InitialFontSize { get; set; }

        /// <summary>
        /// Font size scaled to the size the table is shown at.
        /// </summary>
        [XmlIgnore]
        public string FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FontSize"));
            }
        }

        [XmlText]
        public string Text { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
