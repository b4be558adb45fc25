/*
 * Tests the shared MVVM base: ModelBase validation with its ErrorsChanged and PropertyChanged
 * notices, data-annotation attributes checked through Validator, the read-only mirrored
 * collections made by ToReadOnlyReactiveCollectionExtended, and release of subscriptions by
 * ViewModelBase. ImmediateScheduler makes each mirror update inside the call that changes its
 * source, so the asserts can follow straight away.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using Xunit;
using Zensatro.Shared.MvvmBase;

namespace DS5000.Tests
{
    public class MvvmBaseTests
    {
        /// <summary>
        /// Level is validated before it is stored, so the errors and the value change together; the
        /// message format "{0} {1}-{2}" becomes "Level 0-10".
        /// </summary>
        private class Child : ModelBase
        {
            private double? _level;
            [RangeNullableValidation(0, 10, ErrorMessage = "{0} {1}-{2}")]
            public double? Level { get => _level; set { Validation(value); SetProperty(ref _level, value); } }
        }

        /// <summary>
        /// Name is checked only as a file name (IsPathValidate = false); NestedModelValidation lets
        /// the Child's errors show under "Child" when the parent is validated.
        /// </summary>
        private class Parent : ModelBase
        {
            private string _name = "ok";
            [InvalidFileNameCharValidation(IsPathValidate = false, ErrorMessage = "bad name")]
            public string Name { get => _name; set { Validation(value); SetProperty(ref _name, value); } }

            [NestedModelValidation]
            public Child Child { get; } = new Child { Level = 5 };
        }

        [Fact]
        public void ModelBaseRaisesAndClearsValidationErrors()
        {
            var model = new Parent();
            var errorsChanged = new List<string>();
            var propertyChanged = new List<string>();
            model.ErrorsChanged += (s, e) => errorsChanged.Add(e.PropertyName);
            model.PropertyChanged += (s, e) => propertyChanged.Add(e.PropertyName);

            // '*' is not allowed in file names, so one ErrorsChanged for Name is raised, and
            // HasErrors is notified before Name.
            model.Name = "a*b";
            Assert.True(model.HasErrors);
            Assert.Equal("bad name", model.GetErrorsMessage("Name"));
            Assert.Equal(new[] { "Name" }, errorsChanged);
            Assert.Equal(new[] { "HasErrors", "Name" }, propertyChanged);

            // A valid value clears everything: GetErrors gives null and the combined message is
            // empty.
            model.Name = "ab";
            Assert.False(model.HasErrors);
            Assert.Null(model.GetErrors("Name"));
            Assert.Equal(string.Empty, model.GetAllErrorsMessage());

            model.Child.Level = 11;
            Assert.True(model.Child.HasErrors);
            // Null also fails the 0-10 range and gives the same message as 11.
            model.Child.Level = null;
            Assert.Equal("Level 0-10", model.Child.GetErrorsMessage("Level"));
            // The parent does not see the child's error until ValidateAll runs the nested check.
            model.ValidateAll();
            Assert.Equal("Level 0-10", model.GetErrorsMessage("Child"));

            propertyChanged.Clear();
            // One notice is raised per public property; their order is not fixed, so both sides
            // are sorted.
            model.RaiseAllPropertyChanged();
            Assert.Equal(new[] { "HasErrors", "Name", "Child" }.OrderBy(x => x), propertyChanged.OrderBy(x => x));
        }

        /// <summary>
        /// A plain class checked only through Validator; its defaults all pass: "1.5" parses, a
        /// null Count is allowed, the path is valid and the temp folder exists.
        /// </summary>
        private class Entry
        {
            [DoubleValidation(ErrorMessage = "Number")] public string Number { get; set; } = "1.5";
            [RangeNullPermittedValidation(typeof(int), "1", "10", ErrorMessage = "{0}")] public int? Count { get; set; }
            [InvalidPathCharValidation(ErrorMessage = "Folder")] public string Folder { get; set; } = @"C:\data";
            [FolderPathExistsValidation(ErrorMessage = "Existing")] public string Existing { get; set; } = System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// validateAllProperties is true so every property attribute is checked; messages are
        /// sorted so the asserts do not depend on order.
        /// </summary>
        private static string[] Failing(object entry)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(entry, new ValidationContext(entry), results, true);
            return results.Select(r => r.ErrorMessage).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void ValidationAttributesJudgeValues()
        {
            Assert.Empty(Failing(new Entry()));
            // 10 is inside the range, so the upper bound is inclusive; an empty Number is also
            // accepted.
            Assert.Empty(Failing(new Entry { Count = 10, Number = "" }));
            // One failure each: "x" is not a number, 11 is above 10, '|' is not allowed in a path,
            // and the folder does not exist.
            Assert.Equal(new[] { "Count", "Existing", "Folder", "Number" },
                Failing(new Entry { Number = "x", Count = 11, Folder = "a|b", Existing = "/no/such/folder" }));
        }

        /// <summary>
        /// Records disposal, so the test can tell which mirrored items the collection released.
        /// </summary>
        private class Item : IDisposable
        {
            public int Value;
            public bool Disposed;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void MirroredCollectionFollowsAddsRemovesMovesAndResets()
        {
            var source = new ObservableCollectionExtended<int>(new[] { 1, 2 });
            var items = new List<Item>();
            // The factory wraps each value in a new Item and keeps it in items in creation order:
            // items[0] for 1, items[1] for 2, items[2] for 3, then 4.
            var mirror = source.ToReadOnlyReactiveCollectionExtended(x => { var i = new Item { Value = x }; items.Add(i); return i; }, ImmediateScheduler.Instance);
            var notices = new List<NotifyCollectionChangedAction>();
            ((INotifyCollectionChanged)mirror).CollectionChanged += (s, e) => notices.Add(e.Action);

            // Trace: [1,2] becomes [1,2,3], then [2,3] (item for 1 disposed), then [3,2] after the
            // move, then [4,2] once the replace disposes the item for 3.
            source.Add(3);
            source.RemoveAt(0);
            source.Move(0, 1);
            source[0] = 4;
            Assert.Equal(new[] { 4, 2 }, mirror.Select(i => i.Value));
            Assert.True(items[0].Disposed && items[2].Disposed);
            Assert.False(items[1].Disposed);

            notices.Clear();
            // The changes made between BeginUpdate and EndUpdate reach the mirror as a single
            // Reset, which rebuilds it as [7,8] and disposes the item for 2.
            source.BeginUpdate();
            source.Clear();
            source.Add(7);
            source.Add(8);
            source.EndUpdate();
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, notices);
            Assert.Equal(new[] { 7, 8 }, mirror.Select(i => i.Value));
            Assert.True(items[1].Disposed);

            // After Dispose the mirror stops following the source, stays at two items and has
            // disposed all of them.
            mirror.Dispose();
            source.Add(9);
            Assert.Equal(2, mirror.Count);
            Assert.True(mirror.All(i => i.Disposed));
        }

        [Fact]
        public void StreamCollectionAddsItemsAndRefillsOnReset()
        {
            // Values on the adds stream are appended; an array on the resets stream replaces the
            // contents, and null empties them.
            var adds = new Subject<int>();
            var resets = new Subject<int[]>();
            using (var mirror = adds.ToReadOnlyReactiveCollectionExtended(resets, ImmediateScheduler.Instance))
            {
                adds.OnNext(1);
                adds.OnNext(2);
                Assert.Equal(new[] { 1, 2 }, mirror);
                resets.OnNext(new[] { 5 });
                Assert.Equal(new[] { 5 }, mirror);
                resets.OnNext(null);
                Assert.Empty(mirror);
            }

            // Add at index 0 twice gives [b,a]; replacing index 1 gives [b,c]; Reset(null) empties
            // the mirror.
            var changes = new Subject<CollectionChangedExtended<string>>();
            using (var mirror = changes.ToReadOnlyReactiveCollectionExtended(ImmediateScheduler.Instance))
            {
                changes.OnNext(CollectionChangedExtended<string>.Add(0, "a"));
                changes.OnNext(CollectionChangedExtended<string>.Add(0, "b"));
                changes.OnNext(CollectionChangedExtended<string>.Replace(1, "c"));
                Assert.Equal(new[] { "b", "c" }, mirror);
                changes.OnNext(CollectionChangedExtended<string>.Reset(null));
                Assert.Empty(mirror);
            }
        }

        private class Screen : ViewModelBase
        {
            /// <summary>
            /// Subscriptions added to the base's Disposable are released when the view model is
            /// disposed.
            /// </summary>
            public Screen(IDisposable subscription) => Disposable.Add(subscription);
        }

        [Fact]
        public void ViewModelDisposeReleasesSubscriptions()
        {
            var released = false;
            new Screen(System.Reactive.Disposables.Disposable.Create(() => released = true)).Dispose();
            Assert.True(released);
        }
    }
}
