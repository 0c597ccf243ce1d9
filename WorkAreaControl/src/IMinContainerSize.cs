namespace WorkAreaControl
{
    /// <summary>
    /// The smallest size a ResizeManipulation may shrink a container to.
    /// </summary>
    public interface IMinContainerSize
    {
        double MinContainerWidth { get; }

        double MinContainerHeight { get; }
    }
}
