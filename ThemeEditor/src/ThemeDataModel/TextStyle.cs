using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// Font, size, color, emphasis and alignment of a text.
    /// </summary>
    public class TextStyle : INotifyPropertyChanged
    {
        private string fontfamilyField;
        private string sizeField;
        private string colorField;
        private bool isBold;
        private bool isItalic;
        private bool isUnderline;
        private string alignSide;

        /// <summary>
        /// Creates an empty style.
        /// </summary>
        public TextStyle()
        {
        }

        /// <summary>
        /// Copies the given style.
        /// </summary>
        /// <param name="other">The style to copy.</param>
        public TextStyle(TextStyle other)
        {
            fontfamilyField = other.fontfamily;
            sizeField = other.size;
            colorField = other.color;
            isBold = other.IsBold;
            isItalic = other.IsItalic;
            isUnderline = other.IsUnderline;
            alignSide = other.AlignSide;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        [XmlAttribute]
        public string fontfamily { get { return fontfamilyField; } set { Set(ref fontfamilyField, value); } }

        /// <summary>
        /// Font size in points, written with the invariant culture.
        /// </summary>
        [XmlAttribute]
        public string size { get { return sizeField; } set { Set(ref sizeField, value); } }

        /// <summary>
        /// Color as read by ThemeEditor.ColorConverter, e.g. "#FF0000" or "Red".
        /// </summary>
        [XmlAttribute]
        public string color { get { return colorField; } set { Set(ref colorField, value); } }

        [XmlAttribute]
        public bool IsBold { get { return isBold; } set { Set(ref isBold, value); } }

        [XmlAttribute]
        public bool IsItalic { get { return isItalic; } set { Set(ref isItalic, value); } }

        [XmlAttribute]
        public bool IsUnderline { get { return isUnderline; } set { Set(ref isUnderline, value); } }

        [XmlAttribute]
        public string AlignSide { get { return alignSide; } set { Set(ref alignSide, value); } }
    }
}
