namespace Utility
{
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

    /// <summary>
    /// Raises ValueChanged with the old and new value of a changed value.
    /// </summary>
    public interface INotifyValueChanged
    {
        event ValueChangedEventHandler ValueChanged;
    }
}
