/*
 * Exercises the theme data model: a two-page master theme is serialized to XML, read back and
 * passed through HandleDataHelper.updateOnload. The test then expects page indices, area order,
 * text styles, table geometry, group ownership and the thumbnail background to be rebuilt, and the
 * XML to come out unchanged when saved again. Two smaller tests check that cloning an image copies
 * its child images, and that the format painter command copies a text style and can be undone
 * through a command stack.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ThemeDataModel;
using ThemeEditor.Commands;
using Xunit;

namespace ThemeEditor.Tests
{
    public class ThemeDataModelTests
    {
        /// <summary>
        /// Builds a page with every area list present but empty, whose single background image
        /// holds the given areas as components; areas passed here are not added to the page's typed
        /// lists.
        /// </summary>
        private static Theme Page(params Area[] components)
        {
            var background = new Image { name = "background", components = new List<Area>(components) };
            return new Theme
            {
                text_areas = new List<TextArea>(), BOM_tables = new List<BOMTable>(), Bend_tables = new List<BENDTable>(),
                Hole_tables = new List<HOLETable>(), GenericTables = new List<GenericTableArea>(), model_areas = new List<ModelArea>(),
                rectShape_areas = new List<RectangleShape>(), horizontal_lines = new List<HorizontalLineShape>(),
                vertical_lines = new List<VerticalLineShape>(), groupObjects = new List<Group>(), imported_notes = new List<ImportedNote>(),
                images = new ObservableCollection<Image> { background }
            };
        }

        /// <summary>
        /// Serializes the whole master theme with XmlSerializer into a string, so two saves can be
        /// compared text for text.
        /// </summary>
        private static string Save(MasterTheme master)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(MasterTheme)).Serialize(writer, master);
            return writer.ToString();
        }

        [Fact]
        public void SavedThemeLoadsBackWithAreasStylesOrderAndGroups()
        {
            var style = new TextStyle { fontfamily = "Arial", size = "12.5", color = "#FF0000", IsBold = true, AlignSide = "Left" };
            var label = new LabelArea { Value = "Title", text_style = style, Order = 0 };
            var text = new TextArea { Value = "Notes", text_style = new TextStyle(style) { IsItalic = true }, Order = 3, top = 500 };
            var bom = new BOMTable { type = "BOM", Order = 1 };
            var table = new GenericTableArea { Order = 2 };
            table.AllColWidth.AddRange(new[] { 0.01, 0.02 });
            table.AllRowHeight.Add(0.04);
            table.Nodes.Add(new GridNode { Row = 0, Col = 1, InitialFontSize = 10, Text = "Qty" });
            // The label sits only among the background image's components, yet the test expects it
            // in the page's ordered areas.
            var page1 = Page(new Image { name = "paper" }, label);
            page1.text_areas.Add(text);
            page1.BOM_tables.Add(bom);
            page1.GenericTables.Add(table);
            page1.orderDefined = true;
            var inner = new Group();
            // The inner group holds the BOM table and the label, and the outer group holds the
            // text area plus the inner group, giving the outer group three areas in all.
            inner.AddGroupAreas(new List<Area> { bom, label });
            var outer = new Group();
            outer.AddGroupAreas(new List<Area> { text });
            outer.AddSubGroups(new List<Group> { inner });
            page1.groupObjects.Add(outer);
            var page2 = Page();
            page2.Hole_tables.Add(new HOLETable { type = "Hole", Order = 0 });
            page2.imported_notes.Add(new ImportedNote { text_style = new TextStyle(), Order = 1 });
            page2.images.Add(new Image { name = ThumbnailArea.BackgroundImageName, img = "logo.png" });
            page2.thumbnail_area = new ThumbnailArea();
            string xml = Save(new MasterTheme { themes = new List<Theme> { page1, page2 } });

            var master = (MasterTheme)new XmlSerializer(typeof(MasterTheme)).Deserialize(new StringReader(xml));
            // The identity checks below expect updateOnload to link each deserialized area to the
            // group objects deserialized on the same page.
            new HandleDataHelper(master).updateOnload();

            Theme p1 = master.themes[0], p2 = master.themes[1];
            Assert.Equal(new[] { 0, 1 }, master.themes.Select(p => p.TabIndex));
            // Areas are expected in their Order values 0 to 3 across the label, BOM table, generic
            // table and text area, each shown by a value that tells them apart.
            Assert.Equal(new[] { "Title", "BOM", "Qty", "Notes" }, p1.orderedAreas.Select(a =>
                (a as LabelArea)?.Value ?? (a as BOMTable)?.type ?? (a as TextArea)?.Value ?? ((GenericTableArea)a).getNodeByRowCol(0, 1).Text));
            TextArea t = p1.text_areas[0];
            Assert.True(t.text_style.IsBold && t.text_style.IsItalic);
            Assert.Equal(new[] { "Arial", "12.5", "#FF0000", "Left" }, new[] { t.text_style.fontfamily, t.text_style.size, t.text_style.color, t.text_style.AlignSide });
            Assert.Equal(500, t.top);
            // Column widths 0.01 and 0.02 sum to 0.03 and the one row is 0.04 high, so the
            // diagonal is 0.05 before the scale factor.
            Assert.Equal(0.05, p1.GenericTables[0].GetTableDiagonalLengthInDUI() / 3779.5296, 6);
            Group g = p1.groupObjects.Single();
            Assert.Same(g, t.GetFirstLevelOwnerGroup());
            Assert.Same(g, p1.BOM_tables[0].GetTopLevelOwnerGroup());
            // The BOM table's nearest group is the inner one, while its top-level owner is the
            // outer group.
            Assert.Same(g.SubGroups[0], p1.BOM_tables[0].GetFirstLevelOwnerGroup());
            Assert.Equal(3, g.getAllAreasOfGroupIncludingSubGroups().Count);
            // The second page keeps its two areas in Order, with the hole table first.
            Assert.Equal(new Area[] { p2.Hole_tables[0], p2.imported_notes[0] }, p2.orderedAreas);
            Assert.Equal("logo.png", p2.thumbnail_area.BackgroundImage.img);
            // Saving again after updateOnload must give the same XML, so loading adds nothing that
            // serializes.
            Assert.Equal(xml, Save(master));
        }

        [Fact]
        public void ImageCloneCopiesItsComponentsAndTakesAChildWithoutAny()
        {
            var composite = new Image { components = new List<Area> { new Image { name = "paper", components = new List<Area> { new LabelArea() } } } };
            var copy = (Image)((System.ICloneable)composite).Clone();
            var paper = (Image)copy.components.Single();
            Assert.Equal("paper", paper.name);
            // The child image is a new object, not the one in the source.
            Assert.NotSame(composite.components[0], paper);
            // Children are cloned through Area.Clone, which leaves them no component list.
            Assert.Empty(((Image)((System.ICloneable)paper).Clone()).components);
        }

        [Fact]
        public void FormatPainterCopiesTheStyleAndUndoRestoresEveryField()
        {
            var from = new TextStyle { fontfamily = "Arial", size = "20", color = "Blue", IsBold = true, IsItalic = true, IsUnderline = true, AlignSide = "Right" };
            var to = new TextStyle { fontfamily = "Courier", size = "8", color = "Red", AlignSide = "Left" };
            var stack = new Utility.Undo.CommandStack();
            // Do runs the command at once, so the style is copied before the assertion.
            stack.Do(new FormatPainterCmd(from, to));
            Assert.Equal(new object[] { "Arial", "20", "Blue", true, true, true, "Right" }, Fields(to));
            stack.Undo();
            // Undo restores all seven fields, including the flags the source set and the target
            // had left false.
            Assert.Equal(new object[] { "Courier", "8", "Red", false, false, false, "Left" }, Fields(to));
        }

        /// <summary>
        /// Fields are listed in the same order as the expected arrays above.
        /// </summary>
        private static object[] Fields(TextStyle s)
        {
            return new object[] { s.fontfamily, s.size, s.color, s.IsBold, s.IsItalic, s.IsUnderline, s.AlignSide };
        }
    }
}
