using ThemeDataModel;
using Utility.Undo;

namespace ThemeEditor
{
    /// <summary>
    /// What the toolbar of an imported note binds to.
    /// </summary>
    public class ImportedNoteToolBarProxy : TextStyleToolBarProxy<ImportedNote>
    {
        public ImportedNoteToolBarProxy(ImportedNote note, CommandStack commandStack)
            : base(note, note.text_style, commandStack)
        {
        }
    }
}
