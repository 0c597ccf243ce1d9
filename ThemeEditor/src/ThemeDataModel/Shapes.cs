namespace ThemeDataModel
{
    /// <summary>
    /// A rectangle drawn on the page.
    /// </summary>
    public class RectangleShape : Area
    {
    }

    /// <summary>
    /// A horizontal line drawn on the page.
    /// </summary>
    public class HorizontalLineShape : Area
    {
    }

    /// <summary>
    /// A vertical line drawn on the page.
    /// </summary>
    public class VerticalLineShape : Area
    {
    }
}
