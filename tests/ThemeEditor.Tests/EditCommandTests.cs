using ThemeDataModel;
using ThemeEditor.Commands;
using Utility.Undo;
using Xunit;

namespace ThemeEditor.Tests
{
    public class EditCommandTests
    {
        [Fact]
        public void ArrowMoveStopsAtThePaperEdgeForAllAreasAndUndoPutsEachBack()
        {
            var far = new RectangleShape { left = 50, right = 150, bottom = 100, top = 200 };
            var near = new RectangleShape { left = 3, right = 103, bottom = 300, top = 400 };
            var stack = new CommandStack();

            stack.Do(new ControlMovementCommand(new Area[] { far, near }, MoveDirType.LEFT, 612, 792));
            Assert.Equal(new[] { 47d, 147d, 0d, 100d }, new[] { far.left, far.right, near.left, near.right });

            stack.Undo();
            Assert.Equal(new[] { 50d, 150d, 3d, 103d }, new[] { far.left, far.right, near.left, near.right });
        }
    }
}
