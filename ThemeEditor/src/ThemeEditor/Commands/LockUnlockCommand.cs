namespace ThemeEditor.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using ThemeDataModel;
    using Utility.Undo;
    using WorkAreaControl;

    /// <summary>
    /// Defines the Lock/Unlock command
    /// </summary>
    internal class LockUnlockCommand : Command
    {
        /// <summary>
        /// Declaring MapAreaOld Lock status(Dictionary) which contain Area and bool
        /// </summary>
        private Dictionary<Area, bool> mapAreaOldLockStatus;

        /// <summary>
        /// Here is the ActiveWork area
        /// </summary>
        private WorkArea ActiveworkArea;

        /// <summary>
        /// bool variable currentlockstate 
        /// </summary>
        private bool bCurrentLockState;

        /// <summary>
        /// Initializes a new instance of the LockUnlockCommand class
        /// </summary>
        /// <param name="areas">Area collection</param>
        /// <param name="bLockStatus">bool status</param>
        /// <param name="activeworkArea">Active work area</param>
        public LockUnlockCommand(Area[] areas, bool bLockStatus, WorkArea activeworkArea)
        {
            this.mapAreaOldLockStatus = new Dictionary<Area, bool>();
            // Each area is added to a dictionary, so a selection holding the same area twice
            // throws.
            if (Enumerable.Count(areas) != 0)
            {
                foreach (Area area in areas)
                {
                    this.mapAreaOldLockStatus.Add(area, area.IsLocked);
                }
            }

            this.ActiveworkArea = activeworkArea;
            this.bCurrentLockState = bLockStatus;
        }

        /// <summary>
        /// DoCommand Method for Lock/Unlock command
        /// </summary>
        public override void DoCommand()
        {
            foreach (Area area in this.mapAreaOldLockStatus.Keys)
            {
                 // ** Setting the areas lock status
                area.IsLocked = this.bCurrentLockState;

                // ** Setting the workarea lock status
                this.ActiveworkArea.LockStatus = area.IsLocked;
            }
        }

        /// <summary>
        /// UndoCommand method for lock/unlock command
        /// </summary>
        public override void UndoCommand()
        {
            bool val = false;
 
            foreach (Area area in this.mapAreaOldLockStatus.Keys)
            {
                // Each area is restored to the lock state it had before the command was built.
                this.mapAreaOldLockStatus.TryGetValue(area, out val);
                area.IsLocked = val;

                // Items without a generated container, for example ones scrolled out of view, keep
                // their control state.
                DragResizeControl control = (DragResizeControl)this.ActiveworkArea.ItemContainerGenerator.ContainerFromItem(area);
                if (null != control)
                {
                    control.IsLocked = area.IsLocked;
                }
            }

            // After undo the affected areas are selected again.
            ListBox workArea = this.ActiveworkArea;
            workArea.SelectedItems.Clear();
            foreach (Area area in this.mapAreaOldLockStatus.Keys)
            {
                workArea.SelectedItems.Add(area);
            }
        }
    }
}
