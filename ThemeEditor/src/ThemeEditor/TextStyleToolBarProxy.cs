using ThemeDataModel;
using Utility.ObjectModel;
using Utility.Undo;

namespace ThemeEditor
{
    /// <summary>
    /// What a text toolbar binds to: the style of an area's text, changed through the
    /// CommandStack. Each property bears the name of the TextStyle property it changes, and each
    /// change to the style, by undo or any other means, is told under that name.
    /// </summary>
    public abstract class TextStyleToolBarProxy<T> : ToolBarProxy<T>
    {
        private readonly TextStyle style;

        protected TextStyleToolBarProxy(T area, TextStyle style, CommandStack commandStack)
            : base(area, commandStack)
        {
            this.style = style;
            style.PropertyChanged += (sender, e) => Notify(e.PropertyName);
        }

        public string fontfamily
        {
            get { return style.fontfamily; }
            set { Change(style, "fontfamily", value); }
        }

        /// <summary>
        /// Font size in points, written with the invariant culture.
        /// </summary>
        public string size
        {
            get { return style.size; }
            set { Change(style, "size", value); }
        }

        public string color
        {
            get { return style.color; }
            set { Change(style, "color", value); }
        }

        public bool IsBold
        {
            get { return style.IsBold; }
            set { Change(style, "IsBold", value); }
        }

        public bool IsItalic
        {
            get { return style.IsItalic; }
            set { Change(style, "IsItalic", value); }
        }

        public bool IsUnderline
        {
            get { return style.IsUnderline; }
            set { Change(style, "IsUnderline", value); }
        }
    }
}
