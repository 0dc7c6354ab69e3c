/*
 * An ObservableCollection that moves every mutation and its CollectionChanged event onto the
 * synchronization context captured at construction, so worker threads can change a collection
 * bound to WPF. Each insert, remove, set, move and clear is sent synchronously to that context,
 * and the base class raises the notification there. Where BindingOperations supports it, the
 * collection is also registered for cross-thread binding access, found by reflection because .NET
 * Framework 4.0 lacks that method.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Data;
using System.Threading;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Collection whose notifications raised on ui thread.
    /// </summary>
    /// <typeparam name="T">type</typeparam>
    public class SimpleAsyncObservableCollection<T> : ObservableCollection<T> where T : new()
    {
        /// <summary>
        /// Static, so every instance with the same T shares this lock object for binding
        /// synchronization.
        /// </summary>
        private static object _NewSyncRoot = new object();
        private readonly object _SyncRoot = new object();  
        /// <summary>
        /// Captured once per instance at construction; all marshalling targets this context.
        /// </summary>
        private readonly SynchronizationContext _SynchronizationContext = ThreadContextHelper.UserInterfaceContext;

        public SimpleAsyncObservableCollection()
        {
            EnableCollectionSynchronization(this, _NewSyncRoot);
        }

        /// <summary>
        /// Creates a collection, whose notifications raised on ui thread, based on specified enumerable.
        /// </summary>
        /// <param name="list">enumerable</param>
        public SimpleAsyncObservableCollection(System.Collections.Generic.IEnumerable<T> list)
            : base(list)
        {
            EnableCollectionSynchronization(this, _NewSyncRoot);
        }

        /// <summary>
        /// Runs the action inline when already on the captured context; otherwise Send blocks the
        /// calling thread until the UI thread has run it.
        /// </summary>
        private void ExecuteOnSyncContext(Action action)
        {
            //Support unit testing.
            if (SynchronizationContext.Current == _SynchronizationContext)
            {
                action();
            }
            else
            {
                _SynchronizationContext.Send(new SendOrPostCallback(_ => action()), null);
            }
        }

        /// <summary>
        /// Insert item
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            // Running the base mutation on the captured context means the list change and its
            // CollectionChanged event both happen on the UI thread.
            ExecuteOnSyncContext(() => base.InsertItem(index, item));
        }

        /// <summary>
        /// Remove item
        /// </summary>
        protected override void RemoveItem(int index)
        {
            ExecuteOnSyncContext(() => base.RemoveItem(index));
        }

        /// <summary>
        /// Set item
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            ExecuteOnSyncContext(() => base.SetItem(index, item));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            ExecuteOnSyncContext(() => base.MoveItem(oldIndex, newIndex));
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        protected override void ClearItems()
        {
            ExecuteOnSyncContext(() => base.ClearItems());
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            lock (_SyncRoot)
            {
                // Because mutations are already marshalled, this normally runs inline; the Send
                // path covers notifications raised from another thread.
                if (SynchronizationContext.Current == _SynchronizationContext)
                {
                    // Execute the CollectionChanged event on the current thread
                    RaiseCollectionChanged(e);
                }
                else
                {
                    // Raises the CollectionChanged event on the creator thread
                    _SynchronizationContext.Send(new SendOrPostCallback(RaiseCollectionChanged), e);
                }
            }
        }

        private void RaiseCollectionChanged(object param)
        {
            // We are in the creator thread, call the base implementation directly
            if (param is NotifyCollectionChangedEventArgs)
            {
                base.OnCollectionChanged((NotifyCollectionChangedEventArgs)param);
            }
        }

        /// <summary>
        /// Enables cross-thread access to the collection for bindings, where the framework supports it.
        /// </summary>
        /// <param name="collection">enumerable</param>
        /// <param name="lockObject">lock</param>
        public static void EnableCollectionSynchronization(IEnumerable collection, object lockObject)
        {
            // On .NET Framework 4.0 this lookup returns null and nothing is registered; where the
            // method exists it is called as a static method with the collection and lock.
            var methodInfo = typeof(BindingOperations).GetMethod("EnableCollectionSynchronization",
                new Type[] { typeof(IEnumerable), typeof(object) });
            //Not available on older frameworks. Return silently with no error.
            if (methodInfo != null)
            {
                methodInfo.Invoke(null, new object[] { collection, lockObject });
            }
        }
    }
}
