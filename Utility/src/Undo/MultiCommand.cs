using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Utility.Undo
{
	/// <summary>
	/// Read-only view over the given list. DoMultiple passes it a copy.
	/// </summary>
	public class MultiCommand : ReadOnlyCollection<ICommand>, ICommand
	{
		internal MultiCommand(IList<ICommand> list)
			: base(list)
		{
		}

		public void DoCommand()
		{
			foreach (ICommand command in this)
			{
				command.DoCommand();
			}
		}

		public void UndoCommand()
		{
			// Undo runs the commands last to first, so each one sees the state its DoCommand left.
			for (int i = Count - 1; i >= 0; i--)
			{
				this[i].UndoCommand();
			}
		}

		public override string ToString()
		{
			return "{" + StringEx.Join(", ", this) + "}";
		}
	}
}
