/*
 * Turns collection-change notifications into CollectionChangedExtended<T> streams and builds
 * ReadOnlyReactiveCollectionExtended<T> instances from them. A source is either a raw
 * INotifyCollectionChanged collection or a plain item stream. For a collection, each Add, Remove,
 * Replace, Reset and Move event is re-emitted as one CollectionChangedExtended value. The
 * collection-typed overloads copy the current items, optionally through a converter, into a new
 * ObservableCollectionExtended and pair that seed with the converted change stream, so the
 * read-only result starts level with the source. Identity overloads pass x => x to the converting
 * overloads, so every path ends in the same constructor calls.
 */
using System.Collections.Specialized;
using Reactive.Bindings.Extensions;
using System.Reactive.Linq;
using Reactive.Bindings;
using Zensatro.Shared.BelmeRel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Disposables;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// ReadOnlyReactiveCollectionExtendedクラス拡張
    /// </summary>
    public static class ReadOnlyReactiveCollectionExtended
    {
        /// <summary>
        /// Wraps the change stream in a new backing collection that starts empty, so items only
        /// appear as change events arrive.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(
            this IObservable<CollectionChangedExtended<T>> self,
            bool disposeElement = true)
        {
            return new ReadOnlyReactiveCollectionExtended<T>(self, new ObservableCollectionExtended<T>(), disposeElement : disposeElement);
        }

        /// <summary>
        /// Uses the collection's default element disposal, since no disposeElement argument is
        /// passed here.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(
            this IObservable<CollectionChangedExtended<T>> self,
            IScheduler scheduler)
        {
            return new ReadOnlyReactiveCollectionExtended<T>(self, new ObservableCollectionExtended<T>(), scheduler);
        }

        /// <summary>
        /// Passes both scheduler and disposeElement to the constructor, whereas each of the two
        /// overloads above passes only one of them.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(this IObservable<CollectionChangedExtended<T>> self,
            IScheduler scheduler,
            bool disposeElement
        )
        {
            return new ReadOnlyReactiveCollectionExtended<T>(self, new ObservableCollectionExtended<T>(), scheduler, disposeElement);
        }
        /// <summary>
        /// Treats each emitted item as an addition, and onReset is a separate stream carrying the
        /// whole new contents.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(this IObservable<T> self,
            IObservable<T[]> onReset = null,
            IScheduler scheduler = null,
            bool disposeElement = true)
        {
            // onReset and scheduler default to null and go to the constructor unchanged. The
            // target is always a new, empty ObservableCollectionExtended.
            return new ReadOnlyReactiveCollectionExtended<T>(self, new ObservableCollectionExtended<T>(), onReset, scheduler, disposeElement);
        }
        /// <summary>
        /// Builds a cold observable: nothing is attached to the source until someone subscribes.
        /// Each of the five handlers keeps one NotifyCollectionChangedAction and maps it to the
        /// matching factory. Add, Remove, Replace and Move take only the first item of the event's
        /// item list, together with its starting index; for example, adding item x at index 2 emits
        /// Add(2, x).
        /// </summary>
        public static IObservable<CollectionChangedExtended<T>> ToCollectionChangedExtended<T>(
            this INotifyCollectionChanged self
            )
        {
            // Each subscriber gets its own set of handlers on the source, and disposing the
            // subscription detaches all five at once.
            return Observable.Create<CollectionChangedExtended<T>>(o =>
            {
                var d = new CompositeDisposable();

                self.CollectionChangedAsObservable()
                    .Where(e => e.Action == NotifyCollectionChangedAction.Add)
                    .Select(e => CollectionChangedExtended<T>.Add(e.NewStartingIndex, e.NewItems.Cast<T>().First()))
                    .Subscribe(c =>
                    {
                        o.OnNext(c);
                    })
                .AddTo(d);

                // A Remove event carries the removed item in OldItems, so both the index and the
                // value come from the old side.
                self.CollectionChangedAsObservable()
                    .Where(e => e.Action == NotifyCollectionChangedAction.Remove)
                    .Select(e => CollectionChangedExtended<T>.Remove(e.OldStartingIndex, e.OldItems.Cast<T>().First()))
                    .Subscribe(c =>
                    {
                        o.OnNext(c);
                    })
                .AddTo(d);

                self.CollectionChangedAsObservable()
                    .Where(e => e.Action == NotifyCollectionChangedAction.Replace)
                    .Select(e => CollectionChangedExtended<T>.Replace(e.NewStartingIndex, e.NewItems.Cast<T>().First()))
                    .Subscribe(c => 
                    {
                        o.OnNext(c);
                    })
                .AddTo(d);

                // Reset events carry no items of their own, so the source itself, cast to
                // IEnumerable<T>, is passed as the new contents (null when it does not implement
                // that interface). Its contents are read as they stand when the reset is observed.
                self.CollectionChangedAsObservable()
                    .Where(e => e.Action == NotifyCollectionChangedAction.Reset)
                    .Select(e => CollectionChangedExtended<T>.Reset(self as IEnumerable<T>))
                    .Subscribe(c =>
                    {
                        o.OnNext(c);
                    })
                .AddTo(d);

                // Move keeps both positions: the old index from OldStartingIndex and the new one
                // from NewStartingIndex, with the moved item read from NewItems.
                self.CollectionChangedAsObservable()
                    .Where(e => e.Action == NotifyCollectionChangedAction.Move)
                    .Select(e => CollectionChangedExtended<T>.Move(e.OldStartingIndex, e.NewStartingIndex, e.NewItems.Cast<T>().First()))
                    .Subscribe(c =>
                    {
                        o.OnNext(c);
                    })
                .AddTo(d);

                return d;
            });
        }
        public static IObservable<CollectionChangedExtended<T>> ToCollectionChangedExtended<T>(
            this ObservableCollectionExtended<T> self
        )
        {
            // The cast picks the INotifyCollectionChanged overload, so this method does not call
            // itself.
            return (self as INotifyCollectionChanged).ToCollectionChangedExtended<T>();
        }

        /// <summary>
        /// ReadOnlyObservableCollection&lt;T&gt; exposes CollectionChanged publicly through its
        /// INotifyCollectionChanged implementation, so the cast is how this method reaches the
        /// events.
        /// </summary>
        public static IObservable<CollectionChangedExtended<T>> ToCollectionChangedExtended<T>(
            this ReadOnlyObservableCollection<T> self
        )
        {
            return (self as INotifyCollectionChanged).ToCollectionChangedExtended<T>();
        }

        /// <summary>
        /// Gives the same result as ToCollectionChangedExtended for this source type.
        /// </summary>
        public static IObservable<CollectionChangedExtended<T>> ToCollectionChanged<T>(
            this ReadOnlyObservableCollection<T> self
        )
        {
            return (self as INotifyCollectionChanged).ToCollectionChangedExtended<T>();
        }

        /// <summary>
        /// Identity conversion: delegates to the converting overload with x =&gt; x, so the seed
        /// holds self's current items in a new collection.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(
            this IEnumerable<T> self,
            IObservable<CollectionChangedExtended<T>> collectionChanged,
            IScheduler scheduler = null,
            bool disposeElement = true
        )
        {
            return ToReadOnlyReactiveCollectionExtended(self, collectionChanged, x => x, scheduler, disposeElement);
        }

        /// <summary>
        /// Current items are converted once up front to seed the target, and later changes are
        /// converted as they arrive.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<TU> ToReadOnlyReactiveCollectionExtended<T, TU>(
            this IEnumerable<T> self,
            IObservable<CollectionChangedExtended<T>> collectionChanged,
            Func<T, TU> converter,
            IScheduler scheduler = null,
            bool disposeElement = true
        )
        {
            // The snapshot is taken eagerly, with the converter run once per current item. For
            // example, three source items put three converted items in es before any change
            // arrives.
            var es = new ObservableCollectionExtended<TU>(self.Select(converter));
            return new ReadOnlyReactiveCollectionExtended<TU>(collectionChanged.Select(x => { 
                // Value is converted only for Add and Replace with a non-null value; Remove and
                // Move get default(TU), so the target has to work from the index.
                return new CollectionChangedExtended<TU>() { Action = x.Action, Index = x.Index, OldIndex = x.OldIndex, Value = x.Value != null &&
                (x.Action == NotifyCollectionChangedAction.Add || x.Action == NotifyCollectionChangedAction.Replace) ?
                converter(x.Value) : default(TU), NewSource = x.NewSource == null ? default(IEnumerable<TU>) :
                x.Action == NotifyCollectionChangedAction.Reset ? x.NewSource.OfType<T>().Select(source => converter(source)) : default(IEnumerable<TU>)
                }; 
            }),
            es,
            scheduler,
            disposeElement
            );
        }

        /// <summary>
        /// The class constraint applies only to this identity overload; the converting overload
        /// below has none.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(
            this ObservableCollectionExtended<T> self,
            IScheduler scheduler = null,
            bool disposeElement = true
        ) where T : class
        {
            return ToReadOnlyReactiveCollectionExtended(self, x => x, scheduler, disposeElement);
        }

        /// <summary>
        /// Feeds the source's own change stream, from ToCollectionChangedExtended, into the seeded
        /// converting overload.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<TU> ToReadOnlyReactiveCollectionExtended<T, TU>(
            this ObservableCollectionExtended<T> self,
            Func<T, TU> converter,
            IScheduler scheduler = null,
            bool disposeElement = true
        )
        {
            // Snapshot and change stream both come from the same source, so items added between
            // the two calls are not seen.
            return ToReadOnlyReactiveCollectionExtended(self, self.ToCollectionChangedExtended(), converter, scheduler, disposeElement);
        }

        public static ReadOnlyReactiveCollectionExtended<T> ToReadOnlyReactiveCollectionExtended<T>(
            this ReadOnlyObservableCollection<T> self,
            IScheduler scheduler = null,
            bool disposeElement = true
        ) where T : class
        {
            return ToReadOnlyReactiveCollectionExtended(self, x => x, scheduler, disposeElement);
        }

        /// <summary>
        /// Uses ToCollectionChanged, which yields the same stream as ToCollectionChangedExtended
        /// for this source type.
        /// </summary>
        public static ReadOnlyReactiveCollectionExtended<TU> ToReadOnlyReactiveCollectionExtended<T, TU>(
            this ReadOnlyObservableCollection<T> self,
            Func<T, TU> converter,
            IScheduler scheduler = null,
            bool disposeElement = true
        )
        {
            return ToReadOnlyReactiveCollectionExtended(self, self.ToCollectionChanged(), converter, scheduler, disposeElement);
        }

        /// <summary>
        /// Emits once per Reset event and ignores every other action. NewItems becomes a T[], with
        /// an empty array used when NewItems is null.
        /// </summary>
        public static IObservable<T[]> ObserveResetChangedForReadOnlyReactiveCollectionExtended<T>(this INotifyCollectionChanged source)
        {
            return source
                .CollectionChangedAsObservable()
                .Where(e => e.Action == NotifyCollectionChangedAction.Reset)
                .Select(e => e.NewItems?.Cast<T>().ToArray() ?? new T[0]);
        }
    }
}
