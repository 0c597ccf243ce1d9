namespace ThemeEditor.Commands
{
    using System;
    using System.Windows.Controls;
    using Utility.Undo;

    /// <summary>
    /// Defines the AddTabItemCommand class
    /// </summary>
    public class AddTabItemCommand : ChangeObjectCommand<System.Collections.IList>
    {
        /// <summary>
        /// Here is the variable m_reposition declared
        /// </summary>
        private bool m_reposition;

        /// <summary>
        /// Here is the variable iDestinationIndex declare
        /// </summary>
        private int iDestinationIndex;

        /// <summary>
        /// Here is the variable iSourceIndex declared
        /// </summary>
        private int iSourceIndex;

        /// <summary>
        /// Here is the TabControl declared
        /// </summary>
        private TabControl tabDynamic;

        /// <summary>
        /// Here is the TabItem declared
        /// </summary>
        private TabItem tab;

        /// <summary>
        /// Here is the bool variable declared
        /// </summary>
        private bool bfileOpenMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddTabItemCommand"/> class
        /// </summary>
        /// <param name="tabDynamic">addition dynamic tab</param>
        /// <param name="tabItem">addition tab</param>
        /// <param name="index">tem index</param>
        /// <param name="fileOpenMode">here is the fileOpenMode declared</param>
        public AddTabItemCommand(TabControl tabDynamic, TabItem tabItem, int index, bool fileOpenMode = false)
            : base(tabDynamic.Items)
        {
            // Index at which the tab is inserted; position 0 is treated elsewhere in this class as
            // the global tab.
            this.IDestinationIndex = index;
            this.Tab = tabItem;
            this.TabDynamic = tabDynamic;
            this.bfileOpenMode = fileOpenMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddTabItemCommand"/> class
        /// </summary>
        /// <param name="tabDynamic">addition dynamic tab</param>
        /// <param name="tabItem">addition tab item</param>
        /// <param name="iToIndex">to index</param>
        /// <param name="iFromIndex">from index</param>
        public AddTabItemCommand(TabControl tabDynamic, TabItem tabItem, int iToIndex, int iFromIndex)
            : base(tabDynamic.Items)
        {
            // Reposition mode moves an existing tab from ISourceIndex to IDestinationIndex instead
            // of adding a new one.
            this.m_reposition = true;
            this.TabDynamic = tabDynamic;
            this.Tab = tabItem;
            this.IDestinationIndex = iToIndex;
            this.ISourceIndex = iFromIndex;
        }

        /// <summary>
        /// Gets or sets the Accesser of DestinationIndex
        /// </summary>
        public int IDestinationIndex
        {
            get { return this.iDestinationIndex; }
            set { this.iDestinationIndex = value; }
        }

        /// <summary>
        /// Gets or sets the Accesser of SourceIndex
        /// </summary>
        public int ISourceIndex
        {
            get { return this.iSourceIndex; }
            set { this.iSourceIndex = value; }
        }

        /// <summary>
        /// Gets or sets the Accesser of TabDynamic 
        /// </summary>
        public TabControl TabDynamic
        {
            get { return this.tabDynamic; }
            set { this.tabDynamic = value; }
        }

        /// <summary>
        /// Gets or sets the Accesser of Tab
        /// </summary>
        public TabItem Tab
        {
            get { return this.tab; }
            set { this.tab = value; }
        }

        /// <summary>
        /// Do the Command
        /// </summary>
        public override void DoCommand()
        {
            if (this.m_reposition)
            {
                // The first tab is selected before the move so the tab being moved is not the
                // selected item while it is taken out of the collection.
                this.TabDynamic.SelectedItem = this.TabDynamic.Items.GetItemAt(0) as TabItem;
                // The tab currently at the destination is captured before removal, because
                // removing the moved tab shifts later indexes by one.
                TabItem tabToRepl = this.TabDynamic.Items.GetItemAt(this.IDestinationIndex) as TabItem;

                this.Object.Remove(this.Tab);
                // The target tab is looked up again by item after removal, and the tab goes in
                // front of it when moving left and after it when moving right. For example,
                // moving from 1 to 3 leaves the target tab at index 2, so the tab goes in at 3.
                // The destination index itself is kept, so a redo moves the tab to the same place.
                int targetIndex = this.TabDynamic.Items.IndexOf(tabToRepl);
                this.Object.Insert(this.IDestinationIndex > this.ISourceIndex ? targetIndex + 1 : targetIndex, this.Tab);
                // Layout is forced before selecting so the reinserted tab has a generated
                // container when it becomes the selected item.
                this.TabDynamic.UpdateLayout();
                this.TabDynamic.SelectedItem = this.Tab;
            }
            else
            {
                // In add mode the index is used as given, so it must lie between 0 and the item
                // count.
                this.Object.Insert(this.IDestinationIndex, this.Tab);

                //** Global tabItem should be selected, when new screen tabItem added if file type is open
                //** However, if file type is new, selection should be of new tabitem
                if (this.bfileOpenMode != true)
                {
                    this.TabDynamic.SelectedItem = this.Tab;
                }
            }
        }

        /// <summary>
        /// UndoCommand for the AddTabItemCommand
        /// </summary>
        public override void UndoCommand()
        {
            // The first tab is selected before removal so the selection never points at a tab that
            // has left the collection.
            this.TabDynamic.SelectedItem = this.TabDynamic.Items.GetItemAt(0) as TabItem;
            this.Object.Remove(this.Tab);
            if (this.m_reposition)
            {
                // In reposition mode undo puts the tab back at its source index. In add mode
                // removing it is enough.
                this.Object.Insert(this.ISourceIndex, this.Tab);
                this.TabDynamic.SelectedItem = this.Tab;
            }
        }
    }
}
