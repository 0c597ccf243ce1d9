using System.Collections.ObjectModel;

namespace ixviNix
{
    /// <summary>
    /// DataContext of WindowCustomProp and PlaceholderGrid: the rows their grids show.
    /// </summary>
    public class myViewModel
    {
        private ObservableCollection<GridData> entries = new ObservableCollection<GridData>();

        /// <summary>
        /// The caller fills this before showing the window and reads it after the window closes.
        /// </summary>
        public ObservableCollection<GridData> Entries
        {
            get { return entries; }
        }
    }
}
