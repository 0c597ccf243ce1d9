namespace ThemeDataModel
{
    /// <summary>
    /// The kinds of model viewport.
    /// </summary>
    public enum viewPortType
    {
        PRIMARY_VIEWPORT,
        INDEPENDENT_VIEWPORT,
        PROJECTED_VIEWPORT
    }

    /// <summary>
    /// The side a projected viewport shows the model from.
    /// </summary>
    public enum projectionSide
    {
        RIGHT,
        LEFT,
        TOP,
        BOTTOM,
        BACK,
        ISOMETRIC
    }
}
