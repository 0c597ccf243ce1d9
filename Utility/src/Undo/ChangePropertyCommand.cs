/*
 * Commands that set a property through reflection and remember its old and new value: DoCommand
 * writes NewValue and UndoCommand writes OldValue. Constructors that take no old value read it
 * from the object when the command is built.
 */
using System;
using System.Reflection;

namespace Utility.Undo
{
	public abstract class ChangeSettableMemberCommand<TObject, TMember> : ChangeObjectCommand<TObject>
	{
		public TMember OldValue { get; private set; }
		public TMember NewValue { get; private set; }

		protected ChangeSettableMemberCommand(TObject obj, TMember oldValue, TMember newValue)
			: base(obj)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}


	}

	public class ChangePropertyCommand<TObject, TProperty> : ChangeSettableMemberCommand<TObject, TProperty>
	{
		public PropertyInfo Property { get; private set; }

		/// <summary>
		/// The name is looked up on TObject, the declared type, not on the runtime type of obj.
		/// </summary>
		public ChangePropertyCommand(TObject obj, string property, TProperty newValue)
			: this(obj, typeof(TObject).GetProperty(property), newValue)
		{
		}

		/// <summary>
		/// The old value is captured now, so the command must be built before the property changes,
		/// and the current value must cast to TProperty.
		/// </summary>
		public ChangePropertyCommand(TObject obj, PropertyInfo property, TProperty newValue)
			: this(obj, property, (TProperty)property.GetValue(obj, null), newValue)
		{
		}

		public ChangePropertyCommand(TObject obj, string property, TProperty oldValue, TProperty newValue)
			: this(obj, typeof(TObject).GetProperty(property), oldValue, newValue)
		{
		}

		public ChangePropertyCommand(TObject obj, PropertyInfo property, TProperty oldValue, TProperty newValue)
			: base(obj, oldValue, newValue)
		{
			Property = property;
		}

		public override void DoCommand()
		{
			Property.SetValue(Object, NewValue, null);
		}

		public override void UndoCommand()
		{
			Property.SetValue(Object, OldValue, null);
		}

	}
}
