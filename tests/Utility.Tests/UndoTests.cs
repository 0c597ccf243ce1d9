/*
 * Checks the command stack and its commands: Do runs and records, Push records without running,
 * Pop drops without undoing, and Undo reverts the most recent entry and removes it. Further tests
 * cover grouping several commands as one undo step, inverting a command, and the two list-adding
 * commands, which differ in whether they copy their items up front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utility.Undo;
using Xunit;

namespace Utility.Tests
{
    public class UndoTests
    {
        public class Box
        {
            public int Value { get; set; }
        }

        class Failing : Command
        {
            public override void DoCommand() { throw new InvalidOperationException(); }
            public override void UndoCommand() { }
        }

        [Fact]
        public void DoRunsAndUndoReverts()
        {
            var box = new Box { Value = 1 };
            var stack = new CommandStack();
            // With only the new value given, the old value 1 is kept so Undo can restore it.
            stack.Do(new ChangePropertyCommand<Box, int>(box, "Value", 2));
            Assert.Equal(2, box.Value);
            Assert.Equal(1, stack.Count);
            stack.Undo();
            Assert.Equal(1, box.Value);
            Assert.Equal(0, stack.Count);
        }

        [Fact]
        public void PushRecordsWithoutRunningAndPopDropsWithoutUndoing()
        {
            var box = new Box { Value = 5 };
            var stack = new CommandStack();
            // The change is already applied; Push only records it.
            var command = new ChangePropertyCommand<Box, int>(box, "Value", 1, 5);
            stack.Push(command);
            Assert.Equal(5, box.Value);
            Assert.Same(command, stack.Pop());
            Assert.Equal(5, box.Value);
            // Undo on an empty stack throws rather than doing nothing.
            Assert.Throws<InvalidOperationException>(() => stack.Undo());
            // A command that throws in DoCommand is not recorded, so the count stays zero.
            Assert.Throws<InvalidOperationException>(() => stack.Do(new Failing()));
            Assert.Equal(0, stack.Count);
        }

        [Fact]
        public void DoMultipleUndoesAsOneInReverseOrder()
        {
            var box = new Box { Value = 1 };
            var stack = new CommandStack();
            var commands = new List<ICommand>
            {
                new ChangePropertyCommand<Box, int>(box, "Value", 1, 2),
                new ChangePropertyCommand<Box, int>(box, "Value", 2, 3),
            };
            stack.DoMultiple(commands);
            // Clearing the caller's list has no effect on the recorded step, so DoMultiple keeps
            // its own copy.
            commands.Clear();
            Assert.Equal(3, box.Value);
            Assert.Equal(1, stack.Count);
            stack.Undo();
            // Undo runs the pair in reverse, 3 back to 2 and then to 1.
            Assert.Equal(1, box.Value);
        }

        [Fact]
        public void InverseSwapsDoAndUndo()
        {
            var box = new Box { Value = 1 };
            var inverse = new ChangePropertyCommand<Box, int>(box, "Value", 1, 2).Inverse();
            inverse.DoCommand();
            Assert.Equal(1, box.Value);
            inverse.UndoCommand();
            Assert.Equal(2, box.Value);
        }

        [Fact]
        public void AddToUnorderedListCopiesItemsAndRemovesThemByValue()
        {
            IList list = new ArrayList { "a" };
            var items = new List<string> { "b", "a" };
            var command = new AddToUnorderedList(list, items);
            // The items were copied when the command was built, so clearing them first still adds
            // b and a.
            items.Clear();
            command.DoCommand();
            Assert.Equal(new[] { "a", "b", "a" }, list);
            command.UndoCommand();
            // Remove takes the first equal entry, the one that was there before.
            Assert.Equal(new[] { "a" }, list);
        }

        [Fact]
        public void GenericAddToUnorderedListEnumeratesItemsOnEachCall()
        {
            var list = new List<int> { 1 };
            var items = new List<int> { 2 };
            var command = new AddToUnorderedList<int>(list, items);
            command.DoCommand();
            // The generic command reads items again on undo, so it removes both 2 and the newly
            // listed 1, leaving the list empty.
            items.Add(1);
            command.UndoCommand();
            Assert.Empty(list);
        }
    }
}
