/*
 * Base for commands that act on one target object, fixed once at construction.
 */
using System;

namespace Utility.Undo
{
	public abstract class ChangeObjectCommand<TObject> : Command
	{
		public TObject Object { get; private set; }

		protected ChangeObjectCommand(TObject obj)
		{
			this.Object = obj;
		}
	}
}
