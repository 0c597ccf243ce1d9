namespace Utility.Wpf
{
    /// <summary>
    /// Source of a drag and drop whose Data is what is dropped.
    /// </summary>
    public interface IDragSource
    {
        object Data { get; set; }
    }
}
