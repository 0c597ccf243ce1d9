namespace Utility.Undo
{
	/// <summary>
	/// A change that can be done and undone; the element type of CommandStack.
	/// </summary>
	public interface ICommand
	{
		void DoCommand();

		void UndoCommand();
	}
}
