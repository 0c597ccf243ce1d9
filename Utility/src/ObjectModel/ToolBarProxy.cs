using System.ComponentModel;
using Utility.Undo;

namespace Utility.ObjectModel
{
    /// <summary>
    /// What a mini toolbar binds to: its Data is the object being edited, and every change made
    /// through the proxy goes through the CommandStack so it can be undone.
    /// </summary>
    public class ToolBarProxy<T> : INotifyPropertyChanged
    {
        public T Data { get; private set; }

        public CommandStack CommandStack { get; private set; }

        public ToolBarProxy(T data, CommandStack commandStack)
        {
            Data = data;
            CommandStack = commandStack;
        }

        /// <summary>
        /// Sets a property of obj (Data or a part of it) through the CommandStack. The proxy
        /// tells of it, under its own property's name, when obj does, as for any change to obj.
        /// </summary>
        protected void Change<TObject, TProperty>(TObject obj, string property, TProperty value)
        {
            CommandStack.Do(new ChangePropertyCommand<TObject, TProperty>(obj, property, value));
        }

        protected void Notify(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
