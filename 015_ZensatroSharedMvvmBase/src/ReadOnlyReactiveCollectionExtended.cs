/*
 * Exposes a read-only view over a writable collection and applies changes from an observable to
 * that collection on a chosen scheduler. One constructor sends typed change records through a
 * subject to one handler per action. The other only appends values, and can replace all contents
 * from a reset stream. Items that implement IDisposable are disposed when they are removed,
 * replaced or cleared, or when the view is disposed, unless element disposal is turned off.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Zensatro.Shared.BelmeRel;
using Reactive.Bindings.Extensions;
using System.Collections.Specialized;
using System.Reactive.Concurrency;

namespace Zensatro.Shared.MvvmBase
{
    public class ReadOnlyReactiveCollectionExtended<T> : ReadOnlyObservableCollection<T>, IDisposable
    {
        private ObservableCollectionExtended<T> Source { get; set; }

        private CompositeDisposable Token { get; }
        private bool DisposeElement { get; }

        /// <summary>
        /// The subject passes each incoming change to five filtered subscriptions, one per action.
        /// Because ox is observed on the scheduler before it reaches the subject, every handler
        /// runs there. Indices must be valid for the underlying collection at that moment, or the
        /// indexer or RemoveAt throws.
        /// </summary>
        public ReadOnlyReactiveCollectionExtended(IObservable<CollectionChangedExtended<T>> ox, ObservableCollectionExtended<T> source, IScheduler scheduler = null, bool disposeElement = true) : base(source)
        {
            Token = new CompositeDisposable();
            Source = source;
            scheduler ??= Reactive.Bindings.ReactivePropertyScheduler.Default;
            DisposeElement = disposeElement;
            
            var subject = new Subject<CollectionChangedExtended<T>>();
            subject
                .Where(v => v.Action == NotifyCollectionChangedAction.Add)
                .Subscribe(
                    change => Source.Insert(change.Index, change.Value))
                .AddTo(Token);
            subject
                .Where(v => v.Action == NotifyCollectionChangedAction.Remove)
                .Subscribe(
                    change =>
                    {
                        // The old item is read and disposed before it leaves the collection,
                        // because after RemoveAt it can no longer be reached by that index.
                        if (Source[change.Index] is IDisposable disposable) InvokeDispose(disposable);

                        Source.RemoveAt(change.Index);
                    })
                .AddTo(Token);
            subject
                .Where(v => v.Action == NotifyCollectionChangedAction.Replace)
                .Subscribe(
                    change =>
                    {
                        if (Source[change.Index] is IDisposable disposable) InvokeDispose(disposable);

                        Source[change.Index] = change.Value;
                    })
                .AddTo(Token);
            subject
                .Where(v => v.Action == NotifyCollectionChangedAction.Reset)
                .Subscribe(
                    change =>
                    {
                        Source.BeginUpdate();
                        // Both branches clear the collection and dispose the old items. The
                        // non-empty branch then refills from NewSource, so a null or empty
                        // NewSource just empties the collection.
                        if (change.NewSource != null && change.NewSource.Count() > 0)
                        {
                            SourceClear();
                            change.NewSource.ForEachExt(item => Source.Add(item));
                        }
                        else
                        {
                            SourceClear();
                        }
                        Source.EndUpdate();
                    })
                .AddTo(Token);
            // Move disposes nothing and ignores the Value carried by the change. Only the two
            // indices are used.
            subject
                .Where(v => v.Action == NotifyCollectionChangedAction.Move)
                .Subscribe(x => Source.Move(x.OldIndex, x.Index))
                .AddTo(Token);

            ox.ObserveOn(scheduler)
                .Subscribe(subject)
                .AddTo(Token);
        }

        public ReadOnlyReactiveCollectionExtended(IObservable<T> ox, 
            ObservableCollectionExtended<T> source,
            IObservable<T[]> onReset = null,
            IScheduler scheduler = null,
            bool disposeElement = true) : base(source)
        {
            Token = new CompositeDisposable();
            Source = source;
            DisposeElement = disposeElement;

            scheduler ??= Reactive.Bindings.ReactivePropertyScheduler.Default;
            ox.ObserveOn(scheduler)
                .Subscribe(
                    value => Source.Add(value)
                    )
                .AddTo(Token);

            // Without onReset this collection can only grow. Each reset first clears and disposes
            // the current items, then adds the new array. A null or empty array leaves the
            // collection empty.
            if (onReset != null)
            {
                onReset.ObserveOn(scheduler)
                    .Subscribe(
                        values =>
                        {
                            SourceClear();

                            if (values != null && values.Length != 0)
                            {
                                Source.BeginUpdate();
                                values.ForEachExt(
                                    x => Source.Add(x)
                                    );
                                Source.EndUpdate();
                            }
                        }
                        )
                    .AddTo(Token);
            }
        }

        private void SourceClear()
        {
            foreach(var item in Source)
            {
                if (item is IDisposable disposable) InvokeDispose(disposable);
            }
            Source.Clear();
        }

        public virtual void Dispose()
        {
            // A second call returns here, so this method does not dispose the elements twice.
            if (Token.IsDisposed) return;

            Token.Dispose();

            // The disposable items are copied with ToArray and then disposed, but they are not
            // removed, so the view still lists them afterwards.
            foreach(var item in this.OfType<IDisposable>().ToArray())
            {
                InvokeDispose(item);
            }
        }

        private void InvokeDispose(object item)
        {
            // Every disposal path goes through here, so setting disposeElement to false turns off
            // all element disposal while the collection edits still happen.
            if (DisposeElement == false) return;

            (item as IDisposable)?.Dispose();
        }
    }
}
