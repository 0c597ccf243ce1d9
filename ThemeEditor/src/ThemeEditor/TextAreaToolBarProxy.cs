using ThemeDataModel;
using Utility.Undo;

namespace ThemeEditor
{
    /// <summary>
    /// What the toolbar of a text area and its in-place edit box bind to.
    /// </summary>
    public class TextAreaToolBarProxy : TextStyleToolBarProxy<TextArea>
    {
        public TextAreaToolBarProxy(TextArea area, CommandStack commandStack)
            : base(area, area.text_style, commandStack)
        {
            area.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Value")
                {
                    Notify("Text");
                }
            };
        }

        /// <summary>
        /// The text of the area, edited in place; a change to the area's Value is told as Text.
        /// </summary>
        public string Text
        {
            get { return Data.Value; }
            set { Change(Data, "Value", value); }
        }
    }
}
