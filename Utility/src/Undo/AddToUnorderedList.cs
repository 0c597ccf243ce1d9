/*
 * Commands that append a set of items to a list and take them out again on undo. DoCommand adds
 * each item at the end, and UndoCommand calls Remove, which drops the first equal entry. Positions
 * are therefore not restored: with list [a, b] and items [a], Do gives [a, b, a] and Undo gives
 * [b, a].
 */
using System;
using System.Collections;

namespace Utility.Undo
{
    public class AddToUnorderedList : ChangeObjectCommand<IList>
    {
        public IEnumerable Items { get { return items; } }
        private ArrayList items;

        public AddToUnorderedList(IList list, IEnumerable items)
            : base(list)
        {
            // The items are copied here, so later changes to the caller's sequence do not alter
            // what Do and Undo touch.
            this.items = new ArrayList();
            foreach (object item in items)
            {
                this.items.Add(item);
            }
        }

        public override void DoCommand()
        {
            foreach (object item in Items)
            {
                Object.Add(item);
            }
        }

        public override void UndoCommand()
        {
            foreach (object item in Items)
            {
                Object.Remove(item);
            }
        }

    }

    public class AddToUnorderedList<T> : ChangeObjectCommand<System.Collections.Generic.IList<T>>
    {
        public System.Collections.Generic.IEnumerable<T> Items { get; private set; }

        public AddToUnorderedList(System.Collections.Generic.IList<T> list, System.Collections.Generic.IEnumerable<T> items)
            : base(list)
        {
            // Unlike the non-generic form, the sequence is kept as given and enumerated again on
            // every Do and Undo.
            this.Items = items;
        }

        public override void DoCommand()
        {
            foreach (T item in Items)
            {
                Object.Add(item);
            }
        }

        public override void UndoCommand()
        {
            foreach (T item in Items)
            {
                Object.Remove(item);
            }
        }
    }
}
