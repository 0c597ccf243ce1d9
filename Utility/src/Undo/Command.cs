/*
 * Abstract base for commands; Inverse wraps a command so that its Do and Undo swap.
 */
namespace Utility.Undo
{
	public abstract class Command : ICommand
	{
		public abstract void DoCommand();


		public abstract void UndoCommand();


		public virtual InverseCommand Inverse()
		{
			return new InverseCommand(this);
		}


	}

}
