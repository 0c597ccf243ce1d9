namespace ThemeEditor.Commands
{
    using System.Collections.Generic;
    using ThemeDataModel;
    using Utility.Undo;
    using WorkAreaControl;

    /// <summary>
    /// Defines the ManipulationCommand class
    /// </summary>
    public class ManipulationCommand : Command
    {
        /// <summary>
        /// Here defining variable of type Manipulationchange
        /// </summary>
        private List<ManipulationChange> changes;

        /// <summary>
        /// Variable work area of type WorkAREA
        /// </summary>
        private WorkArea workArea;

        /// <summary>
        /// Initializes a new instance of the ManipulationCommand class
        /// </summary>
        /// <param name="workArea">work area</param>
        /// <param name="changes">Changes collection</param>
        public ManipulationCommand(WorkArea workArea, IEnumerable<ManipulationChange> changes)
        {
            // The changes are copied so that later changes to the caller's sequence do not affect
            // do or undo.
            this.changes = new List<ManipulationChange>(changes);
            this.workArea = workArea;
        }

        /// <summary>
        /// Method DoCommand for ManipulationCommand.
        /// </summary>
        public override void DoCommand()
        {
            foreach (ManipulationChange change in changes)
            {
                // Each change stores both rectangles, so do and undo set absolute positions rather
                // than deltas.
                this.workArea.SetRect(change.Item, change.NewPosition);
            }
        }

        /// <summary>
        /// Method UndoCommand for ManipulationCommand.
        /// </summary>
        public override void UndoCommand()
        {
            foreach (var change in changes)
            {
                this.workArea.SetRect(change.Item, change.OldPosition);
            }
        }
    }
}
