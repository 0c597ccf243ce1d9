using System.Windows;
using ThemeDataModel;

namespace ThemeEditor.View
{
    /// <summary>
    /// A page as its tab shows it: the areas of the page's theme, and new areas of each kind made
    /// at a point of the page. Points and rects are in WPF units with y measured down from the
    /// top; the areas get theme units with y measured up from the page bottom.
    /// </summary>
    public class ThemeView
    {
        /// <summary>
        /// Sizes of new areas in WPF units.
        /// </summary>
        private static readonly Size AreaSize = new Size(200, 120);
        private static readonly Size TextSize = new Size(200, 30);
        private const double LineThickness = 3;

        public ThemeView(Theme theme)
        {
            Areas = new ThemeAreaViewCollection(theme);
        }

        public ThemeAreaViewCollection Areas { get; private set; }

        /// <summary>
        /// Width of the page in theme units: that of its background composite, which the
        /// collection sizes to the paper.
        /// </summary>
        public double PageWidth
        {
            get { return Areas.Composite.right; }
        }

        /// <summary>
        /// Height of the page in theme units.
        /// </summary>
        public double PageHeight
        {
            get { return Areas.Composite.top; }
        }

        public Image NewImage(string path, Point position)
        {
            return Place(new Image { img = path }, new Rect(position, AreaSize));
        }

        public LabelArea NewLabel(string text, Point position)
        {
            return Place(new LabelArea { Value = text, text_style = NewTextStyle() }, new Rect(position, TextSize));
        }

        /// <summary>
        /// A label text with the default text, which the user edits in place.
        /// </summary>
        public TextArea NewTextArea(string name, Point position, Rect rect)
        {
            TextArea area = new TextArea { type = TextAreaType.LabelText, Value = Properties.Resources.DefaultLabelText, text_style = NewTextStyle() };
            return Place(area, Bounds(position, rect, TextSize));
        }

        public BOMTable NewBOMArea(string name, Point position, Rect rect)
        {
            return Place(new BOMTable(), Bounds(position, rect, AreaSize));
        }

        public BENDTable NewBendArea(string name, Point position, Rect rect)
        {
            return Place(new BENDTable(), Bounds(position, rect, AreaSize));
        }

        public HOLETable NewHoleArea(string name, Point position, Rect rect)
        {
            return Place(new HOLETable(), Bounds(position, rect, AreaSize));
        }

        /// <summary>
        /// A projected viewport is a ProjectedArea; an independent one is numbered in this page.
        /// </summary>
        public ModelArea NewModelArea(string name, Point position, viewPortType type, Rect rect)
        {
            ModelArea area = type == viewPortType.PROJECTED_VIEWPORT ? new ProjectedArea() : new ModelArea(type, Areas.Theme);
            return Place(area, Bounds(position, rect, AreaSize));
        }

        public RectangleShape NewRectangleShapeArea(string name, Point position, Rect rect)
        {
            return Place(new RectangleShape(), Bounds(position, rect, AreaSize));
        }

        public HorizontalLineShape NewHorizontalLineShapeArea(string name, Point position)
        {
            return Place(new HorizontalLineShape(), new Rect(position, new Size(AreaSize.Width, LineThickness)));
        }

        public VerticalLineShape NewVerticalLineShapeArea(string name, Point position)
        {
            return Place(new VerticalLineShape(), new Rect(position, new Size(LineThickness, AreaSize.Height)));
        }

        public ImportedNote NewNoteArea(string name, Point position, Rect rect)
        {
            return Place(new ImportedNote { text_style = NewTextStyle() }, Bounds(position, rect, AreaSize));
        }

        /// <summary>
        /// The rect when it has a size, else one of the given size at the point.
        /// </summary>
        private static Rect Bounds(Point position, Rect rect, Size size)
        {
            return rect.Width > 0 && rect.Height > 0 ? rect : new Rect(position, size);
        }

        private T Place<T>(T area, Rect rect) where T : Area
        {
            RectConverter.SetArea(area, rect, PageHeight);
            return area;
        }

        private static TextStyle NewTextStyle()
        {
            return new TextStyle { fontfamily = "Arial", size = "12", color = "#000000" };
        }
    }
}
