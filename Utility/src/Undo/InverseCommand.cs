/*
 * Wraps a command and swaps its two directions, so doing the inverse undoes the original and
 * undoing the inverse redoes it.
 */
namespace Utility.Undo
{
    public class InverseCommand : Command
    {
        public ICommand OriginalCommand { get; private set; }


        public InverseCommand(ICommand originalCommand)
        {
            OriginalCommand = originalCommand;
        }

        public override void DoCommand()
        {
            OriginalCommand.UndoCommand();
        }

        public override void UndoCommand()
        {
            OriginalCommand.DoCommand();
        }

        public override string ToString()
        {
            // An original that prints X gives "Inverse of X".
            return "Inverse of " + OriginalCommand.ToString();
        }
    }
}
