/*
 * Base for view models that collect their subscriptions and other disposables in Disposable and
 * release them all together on Dispose.
 */
using System;
using System.Reactive.Disposables;

namespace Zensatro.Shared.MvvmBase
{
    public abstract class ViewModelBase : IDisposable
    {
        protected CompositeDisposable Disposable { get; } = new CompositeDisposable();
        public virtual void Dispose()
        {
            Disposable.Dispose();
        }
    }
}
