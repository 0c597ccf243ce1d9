/*
 * Keeps executed commands for undo: Do runs a command and then pushes it, and Undo pops the latest
 * one and reverses it. Push and Pop move commands without running them. Each change to the stack
 * raises PropertyChanged for Count. Default is one shared instance.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Utility.Undo
{
	public class CommandStack : INotifyPropertyChanged
	{
		#region stats
		public static CommandStack Default
		{
			get { return _default; }
		}
		#endregion


		public virtual void Do(ICommand command)
		{
			// The command runs first, so a command whose DoCommand throws is never pushed.
			command.DoCommand();
			stack.Push(command);
			Notify("Count");
		}

		// does the commands as one single command that can be undone.
		public virtual void DoMultiple(IList<ICommand> commands)
		{
			// the list is copied so later changes by the caller do not affect undo
			Do(new MultiCommand(new List<ICommand>(commands)));
		}

		public virtual ICommand Undo()
		{
			// Pop on an empty stack throws InvalidOperationException from Stack<T>, before any
			// undo runs.
			ICommand c = Pop();
			c.UndoCommand();
			return c;
		}

		public virtual ICommand Pop()
		{
			ICommand c = stack.Pop();
			Notify("Count");
			return c;
		}

		public virtual void Push(ICommand command)
		{
			stack.Push(command);
			Notify("Count");
		}

		public virtual ICommand Peek()
		{
			return stack.Peek();
		}

		public virtual int Count
		{
			get { return stack.Count; }
		}

		public virtual void Clear()
		{
			stack.Clear();
			Notify("Count");
		}

		private void Notify(string p)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(p));
		}
		public event PropertyChangedEventHandler PropertyChanged;

		private Stack<ICommand> stack = new Stack<ICommand>();
		private static CommandStack _default = new CommandStack();
	}
}
