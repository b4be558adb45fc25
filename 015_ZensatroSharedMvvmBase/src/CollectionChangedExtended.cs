/*
 * Describes one list change as a single value holding the action, the affected item and its
 * position, so a stream of these can drive edits to another collection. Each static factory fills
 * only the fields its action uses and leaves the rest at their defaults.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Zensatro.Shared.MvvmBase
{
    public class CollectionChangedExtended<T>
    {
        public T Value { get; set; }
        public int Index { get; set; }
        public int OldIndex { get; set; }
        public IEnumerable<T> NewSource { get; set; }
        public NotifyCollectionChangedAction Action { get; set; }

        /// <summary>
        /// Reset carries only the replacement items and leaves Index and Value at their defaults,
        /// so consumers must read NewSource instead.
        /// </summary>
        public static CollectionChangedExtended<T> Reset(IEnumerable<T> newSource) =>
            new CollectionChangedExtended<T>()
            {
                Action = NotifyCollectionChangedAction.Reset,
                NewSource = newSource
            };

        public static CollectionChangedExtended<T> Remove(int index, T value) =>
            new CollectionChangedExtended<T>()
            {
                Index = index,
                Action = NotifyCollectionChangedAction.Remove,
                Value = value
            };

        public static CollectionChangedExtended<T> Add(int index, T value) =>
            new CollectionChangedExtended<T>()
            {
                Index = index,
                Value = value,
                Action = NotifyCollectionChangedAction.Add
            };

        public static CollectionChangedExtended<T> Replace(int index, T value) =>
            new CollectionChangedExtended<T>()
            {
                Index = index,
                Value = value,
                Action = NotifyCollectionChangedAction.Replace
            };

        /// <summary>
        /// Move is the only factory that sets OldIndex. For example, Move(2, 0, x) means the item
        /// at position 2 now sits at position 0.
        /// </summary>
        public static CollectionChangedExtended<T> Move(int oldIndex, int newIndex, T value) =>
            new CollectionChangedExtended<T>()
            {
                OldIndex = oldIndex,
                Index = newIndex,
                Value = value,
                Action = NotifyCollectionChangedAction.Move
            };
    }
}
