/*
 * Holds back the change events of an ObservableCollection while a caller makes many edits, then
 * lets listeners catch up in one go. A single bool, read by both overrides, gates every
 * notification, so each BeginUpdate must be followed by EndUpdate or the collection stays silent.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// Between BeginUpdate and EndUpdate no change is announced; EndUpdate then raises one Reset.
    /// </summary>
    public class ObservableCollectionExtended<T> : ObservableCollection<T>
    {
        /// <summary>
        /// This is a flag, not a counter, so after nested BeginUpdate calls the first EndUpdate
        /// ends the update.
        /// </summary>
        private bool _isUpdating;

        public ObservableCollectionExtended()
        {
        }

        public ObservableCollectionExtended(IEnumerable<T> collection) : base(collection)
        {
        }

        public void BeginUpdate()
        {
            _isUpdating = true;
        }

        public void EndUpdate()
        {
            // The flag is cleared before raising, or the overrides below would drop these three
            // events as well.
            _isUpdating = false;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_isUpdating) base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_isUpdating) base.OnPropertyChanged(e);
        }
    }
}
