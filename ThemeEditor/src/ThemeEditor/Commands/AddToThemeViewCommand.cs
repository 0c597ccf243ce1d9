namespace ThemeEditor.Commands
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using ThemeDataModel;
    using Utility.Undo;
    using WorkAreaControl;

    /// <summary>
    /// Defines the AddToThemeViewCommand class which inherits from AddToUnorderedList class
    /// </summary>
    internal class AddToThemeViewCommand : AddToUnorderedList
    {
        /// <summary>
        /// Here m_lstGroup of Group is declared
        /// </summary>
        public List<Group> m_lstGroups;

        /// <summary>
        /// Gets the variable of WorkArea
        /// </summary>
        public WorkArea WorkArea { get; private set; }

        /// <summary>
        /// Initializes a new instance of the AddToThemeViewCommand class
        /// </summary>
        /// <param name="themeView">Theme View</param>
        /// <param name="items">items</param>
        /// <param name="workArea">work area </param>
        /// <param name="lstGroups">group collection</param>
        public AddToThemeViewCommand(ThemeEditor.View.ThemeAreaViewCollection themeView, System.Collections.IEnumerable items, WorkArea workArea, List<Group> lstGroups = null)
            : base(themeView, items)
        {
            WorkArea = workArea;

            m_lstGroups = lstGroups;
        }

        /// <summary>
        /// Method DoCommand class.
        /// </summary>
        public override void DoCommand()
        {
            // The selection is cleared before items are added, so afterwards only the pasted items
            // are selected.
            ListBox workArea = this.WorkArea;
            workArea.SelectedItems.Clear();

            base.DoCommand();

            foreach (var item in this.Items)
            {
                workArea.SelectedItems.Add(item);
            }

            if (m_lstGroups != null)
            {
                // Pasted groups are registered only when a list was passed in. Undo removes the
                // same group objects.
                ThemeEditor.View.ThemeAreaViewCollection aView = this.Object as ThemeEditor.View.ThemeAreaViewCollection;
                foreach (Group group in m_lstGroups)
                {
                    aView.Theme.groupObjects.Add(group);
                }
            }
        }

        /// <summary>
        /// Method UndoCommand for area view collection.
        /// </summary>
        public override void UndoCommand()
        {
           base.UndoCommand();

            if (m_lstGroups != null)
            {
                ThemeEditor.View.ThemeAreaViewCollection aView = this.Object as ThemeEditor.View.ThemeAreaViewCollection;

                foreach (Group gp in m_lstGroups)
                {
                    aView.Theme.groupObjects.Remove(gp);
                }
            }
        }
    }
}
