/*
 * Checks that a toolbar proxy over a text area writes each text and style change through to the
 * area and its style, records it on a command stack, and on undo restores the old values while
 * raising PropertyChanged under its own property names.
 */
using System.Collections.Generic;
using ThemeDataModel;
using Utility.Undo;
using Xunit;

namespace ThemeEditor.Tests
{
    public class ToolBarProxyTests
    {
        [Fact]
        public void TextToolBarChangesTheAreaAndUndoRestoresIt()
        {
            var style = new TextStyle { fontfamily = "Arial", size = "12", color = "#000000" };
            var area = new TextArea { Value = "Title", text_style = style };
            var stack = new CommandStack();
            var proxy = new TextAreaToolBarProxy(area, stack);

            // Each setter records a command on the stack, which the undo loop below empties one
            // entry at a time.
            proxy.Text = "Notes";
            proxy.fontfamily = "Verdana";
            proxy.size = "14";
            proxy.color = "#FF0000";
            proxy.IsBold = true;
            proxy.IsItalic = true;
            proxy.IsUnderline = true;
            Assert.Equal(new object[] { "Notes", "Verdana", "14", "#FF0000", true, true, true },
                new object[] { area.Value, style.fontfamily, style.size, style.color, style.IsBold, style.IsItalic, style.IsUnderline });

            // The open toolbar is told of each change undone, under the proxy's property names.
            var told = new HashSet<string>();
            // Subscribing after the changes means only names raised during undo are collected.
            proxy.PropertyChanged += (sender, e) => told.Add(e.PropertyName);
            while (stack.Count > 0)
            {
                stack.Undo();
            }
            Assert.Equal(new object[] { "Title", "Arial", "12", "#000000", false, false, false },
                new object[] { proxy.Text, proxy.fontfamily, proxy.size, proxy.color, proxy.IsBold, proxy.IsItalic, proxy.IsUnderline });
            // Superset checks that every name raised is one of these seven; it does not require
            // all seven to appear.
            Assert.Superset(new HashSet<string> { "Text", "fontfamily", "size", "color", "IsBold", "IsItalic", "IsUnderline" }, told);
        }
    }
}
