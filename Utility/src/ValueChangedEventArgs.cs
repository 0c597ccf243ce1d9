/*
 * Carries the name of a changed value along with its values before and after the change; all three
 * properties are set only in the constructor.
 */
using System;

namespace Utility
{
    public class ValueChangedEventArgs : EventArgs
    {
        public string Name { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public ValueChangedEventArgs(string name, object oldValue, object newValue)
        {
            Name = name;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
