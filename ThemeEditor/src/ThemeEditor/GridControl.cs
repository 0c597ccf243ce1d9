/*
 * A WPF Grid that draws its own cell borders from the merge data of the GenericTableArea in its
 * DataContext, and rescales each cell's font to the rendered size. OnRender hands the work to
 * DrawGridLines, which makes a horizontal pass, a vertical pass and an outer border, then sets
 * each node's FontSize from the ratio of rendered to table diagonal. OnMouseMove syncs the child
 * TextBoxes and GridSplitters with the Area's selected and locked flags. UpdateRowAndCol writes
 * the current column widths and row heights back into the area after resizing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ThemeDataModel;

namespace ThemeEditor
{
    /// <summary>
    /// This control extends the Grid elemenet so it renders grid lines to 
    /// represent rows and columns. We're doing this because we need to re-render 
    /// the rows and the grid lines, when we move a grid splitter, 
    /// to show the correct position.
    /// </summary>
    public class GridControl : Grid
    {
        /// <summary>
        /// Dependency properties for drawing the custom lines: off by default, black brush,
        /// thickness 1.0.
        /// </summary>
        public static readonly DependencyProperty ShowCustomGridLinesProperty;

        public static readonly DependencyProperty GridLineBrushProperty;
        public static readonly DependencyProperty GridLineThicknessProperty;

        /// <summary>
        /// Divisor that converts column widths and row heights into the values stored in
        /// AllColWidth and AllRowHeight.
        /// </summary>
        private const double TO_DUI_SCALE = 3779.5296;

        static GridControl()
        {
            ShowCustomGridLinesProperty = DependencyProperty.Register("ShowCustomGridLines",
                                                                      typeof(bool),
                                                                      typeof(GridControl),
                                                                      new UIPropertyMetadata(false));

            GridLineBrushProperty = DependencyProperty.Register("GridLineBrush",
                                                                typeof(Brush),
                                                                typeof(GridControl),
                                                                new UIPropertyMetadata(Brushes.Black));

            GridLineThicknessProperty = DependencyProperty.Register("GridLineThickness",
                                                                    typeof(double),
                                                                    typeof(GridControl),
                                                                    new UIPropertyMetadata(1.0));

            // Makes the control pick up a default style keyed on GridControl instead of Grid.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridControl), new FrameworkPropertyMetadata(typeof(GridControl)));
        }

        public bool ShowCustomGridLines
        {
            get { return (bool)GetValue(ShowCustomGridLinesProperty); }
            set { SetValue(ShowCustomGridLinesProperty, value); }
        }

        /// <summary>
        /// Runs on every mouse move over the grid. The DataContext must be an Area, otherwise the
        /// first TextBox or GridSplitter child causes a null reference.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Area area = DataContext as Area;
            bool gridSearched = false;
            bool editModeOn = false;

            foreach (UIElement child in Children)
            {
                // Exact type checks: subclasses of TextBox or GridSplitter are left untouched.
                if (child.GetType() == typeof(TextBox))
                {
                    TextBox textBox = (TextBox)child;

                    // "TextBox" as child controls
                    if (area.IsSelected)
                    {
                        // Lock/unlock content editing from the areas panel
                        textBox.IsReadOnly = area.IsLocked;
                        textBox.IsReadOnlyCaretVisible = !area.IsLocked;

                        // Editing start
                        if (!textBox.IsReadOnly && textBox.IsFocused)
                        {
                            editModeOn = true;
                        }
                    }
                    else
                    {
                        // Lock/unlock content editing from the canvas view
                        textBox.IsReadOnly = true;
                        textBox.IsReadOnlyCaretVisible = false;
                    }
                }
                else if (child.GetType() == typeof(GridSplitter))
                {
                    // "GridSplitter" as child controls
                    GridSplitter splitter = (GridSplitter)child;

                    if (area.IsSelected)
                    {
                        // Lock/unlock edge moving mode from the areas panel
                        splitter.IsEnabled = !area.IsLocked;

                        // Cell resizing either row or column edges by mouse cursor
                        if (splitter.HorizontalAlignment == HorizontalAlignment.Left)
                        {
                            splitter.Cursor = Cursors.SizeWE;
                        }
                        if (splitter.VerticalAlignment == VerticalAlignment.Top)
                        {
                            splitter.Cursor = Cursors.SizeNS;
                        }

                        // Border line movement to be ready when only one grid under a mouse
                        if (splitter.IsEnabled && !gridSearched && !editModeOn)
                        {
                            splitter.Focus();
                            gridSearched = true;
                        }
                    }
                    else
                    {
                        // Unable locked states of the border lines
                        splitter.IsEnabled = false;
                        splitter.Cursor = Cursors.Arrow;
                    }
                }
            }
            base.OnMouseMove(e);
        }

        public Brush GridLineBrush
        {
            get { return (Brush)GetValue(GridLineBrushProperty); }
            set { SetValue(GridLineBrushProperty, value); }
        }

        public double GridLineThickness
        {
            get { return (double)GetValue(GridLineThicknessProperty); }
            set { SetValue(GridLineThicknessProperty, value); }
        }

        /// <summary>
        /// Drawing is done in DrawGridLines, which also calls base.OnRender.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            DrawGridLines(dc);
        }

        /// <summary>
        /// Requires a GenericTableArea DataContext. Line positions come from the live RowDefinition
        /// and ColumnDefinition offsets, so they follow the splitters, while the node lookup
        /// supplies merge and span data per cell.
        /// </summary>
        public void DrawGridLines(DrawingContext dc)
        {
            // Draw border lines for each cells
            GenericTableArea currentArea = DataContext as GenericTableArea;
            double tableDiagonal = currentArea.GetTableDiagonalLengthInDUI();
            double renderedDiagonal = Math.Sqrt(ActualHeight * ActualHeight + ActualWidth * ActualWidth);
            double changeFontRatio = 0;
            // Font scale factor, e.g. a table diagonal of 100 rendered at 200 gives 2, so a node
            // with InitialFontSize 10 gets FontSize "20"; a zero table diagonal gives an infinite
            // or NaN ratio.
            changeFontRatio = (renderedDiagonal / tableDiagonal); 

            if (ShowCustomGridLines)
            {
                int col_cnt = currentArea.ColCount;
                int row_cnt = currentArea.RowCount;
                int i = 0;
                int j = 0;

                // 1.Colomn
                i = 0;
                // Horizontal pass: for each cell, draws its top edge at the row offset, from the
                // column's left offset to the next column's offset, or to ActualWidth for the last
                // column.
                foreach (RowDefinition row in RowDefinitions)
                {
                    j = 0;
                    double first_ele = 0;
                    double second_ele = 0;

                    foreach (ColumnDefinition col in ColumnDefinitions)
                    {
                        first_ele = col.Offset;
                        if (j < ColumnDefinitions.Count - 1)
                        {
                            second_ele = ColumnDefinitions[j + 1].Offset;
                        }
                        else
                        {
                            second_ele = ActualWidth;
                        }

                        //get node by itself position
                        GridNode node = currentArea.getNodeByRowCol(i, j);
                        // Cells without a node draw nothing, but j still advances so later columns
                        // keep their indices.
                        if (node == null)
                        {
                            j++;
                            continue;
                        }
                        bool merged_cell = node.IsCellMerged;
                        int row_span = node.RowSpan;
                        int col_span = node.ColSpan;

                        //not end cells
                        if (merged_cell == false || col_span == 0)
                        {
                            //global design
                            dc.DrawLine(new Pen(GridLineBrush, GridLineThickness), new Point(first_ele, row.Offset),
                            new Point(second_ele, row.Offset));
                        }
                        else
                        {
                            if (merged_cell == true && col_span != 0)
                            {
                                //is end cell
                                double second_max_ele = 0;
                                // For a merged cell, ColSpan is used as the index of the column
                                // where the line ends: with 5 columns and ColSpan 3 the line runs
                                // to column 3's offset, and a ColSpan of 5 or more runs it to
                                // ActualWidth.
                                if (col_span < ColumnDefinitions.Count)
                                {
                                    second_max_ele = ColumnDefinitions[col_span].Offset;
                                }
                                else
                                {
                                    second_max_ele = ActualWidth;
                                }

                                dc.DrawLine(new Pen(GridLineBrush, GridLineThickness), new Point(first_ele, row.Offset),
                                new Point(second_max_ele, row.Offset));
                            }
                        }
                        j++;
                    }

                    i++;
                }

                // 2.Row
                j = 0;
                // Vertical pass, mirroring the horizontal one: each cell's left edge runs from its
                // row's offset to the next row's offset or ActualHeight, and a merged cell uses
                // RowSpan as the end row index.
                foreach (ColumnDefinition col in ColumnDefinitions)
                {
                    i = 0;
                    double first_ele = 0;
                    double second_ele = 0;

                    foreach (RowDefinition row in RowDefinitions)
                    {
                        GridNode node = currentArea.getNodeByRowCol(i, j);

                        first_ele = row.Offset;

                        if (i < RowDefinitions.Count - 1)
                        {
                            second_ele = RowDefinitions[i + 1].Offset;
                        }
                        else
                        {
                            second_ele = ActualHeight;
                        }

                        if (node == null)
                        {
                            i++;
                            continue;
                        }

                        bool merged_cell = node.IsCellMerged;
                        int row_span = node.RowSpan;
                        int col_span = node.ColSpan;

                        //not end cells
                        if (merged_cell == false || row_span == 0)
                        {
                            //global design
                            dc.DrawLine(new Pen(GridLineBrush, GridLineThickness), new Point(col.Offset, first_ele),
                            new Point(col.Offset, second_ele));
                        }
                        else
                        {
                            if (merged_cell == true && row_span != 0)
                            {
                                //is end cell
                                double second_max_ele = 0;
                                if (row_span < RowDefinitions.Count)
                                {
                                    second_max_ele = RowDefinitions[row_span].Offset;
                                }
                                else
                                {
                                    second_max_ele = ActualHeight;
                                }

                                dc.DrawLine(new Pen(GridLineBrush, GridLineThickness), new Point(col.Offset, first_ele),
                                new Point(col.Offset, second_max_ele));
                            }
                        }
                        i++;
                    }

                    j++;
                }

                // 3. border
                dc.DrawRectangle(Brushes.Transparent, new Pen(GridLineBrush, GridLineThickness), new Rect(0, 0, ActualWidth, ActualHeight));
            }

            // Font rescaling runs whether or not custom grid lines are shown.
            int col_idx = 0;
            // The outer loop walks columns and the inner loop walks rows, and the call gets
            // (row, column).
            foreach (ColumnDefinition col in ColumnDefinitions)
            {
                int row_idx = 0;
                foreach (RowDefinition row in RowDefinitions)
                {
                    GridNode node = currentArea.getNodeByRowCol(row_idx, col_idx);

                    if (node != null)
                    {
                        // FontSize is stored as a string formatted with the current culture, so
                        // under a culture with a decimal comma 12.5 becomes "12,5".
                        double new_font = node.InitialFontSize * changeFontRatio;
                        node.FontSize = new_font.ToString();
                    }
                    row_idx++;
                }
                col_idx++;
            }

            base.OnRender(dc);
        }


        /// <summary>
        /// Copies each definition's GridLength.Value, divided by TO_DUI_SCALE, into the area's
        /// width and height arrays by position; the arrays must be at least as long as the column
        /// and row collections.
        /// </summary>
        public void UpdateRowAndCol()
        {
            GenericTableArea currentArea = DataContext as GenericTableArea;
            //Udate col_width and row_height
            int i = 0;
            foreach (ColumnDefinition col in ColumnDefinitions)
            {
                currentArea.AllColWidth[i] = col.Width.Value / TO_DUI_SCALE;
                ++i;
            }
            i = 0;
            foreach (RowDefinition row in RowDefinitions)
            {
                currentArea.AllRowHeight[i] = row.Height.Value / TO_DUI_SCALE;
                ++i;
            }
        }
    }
}
