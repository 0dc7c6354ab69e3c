/*
 * Extends ObservableCollection so that its change events are raised on the UI synchronization
 * context it captures at construction, which lets worker threads change a WPF-bound list.
 * Collection changes from worker threads are dispatched synchronously under a private lock, and
 * property changes are posted asynchronously. With monitoring on, the collection subscribes to
 * the PropertyChanged event of each item that arrives through a change notification, re-raises
 * those events as its own, and unsubscribes from items on removal and clear. InsertRange adds a batch without per-item
 * events and then raises one Reset.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace Lorsalix.App.Common
{
  public class AsyncObservableCollection<T> : ObservableCollection<T> where T: INotifyPropertyChanged
  {
    #region Constructors

    public AsyncObservableCollection()
    {
      this._MonitorProperties = false;

      // Registers with WPF binding synchronization using a static lock object, which is shared by
      // all instances with the same T. The constructors that take a list skip this registration.
      AsyncObservableCollection<T>.EnableCollectionSynchronization(this, _NewSyncRoot);
    }

    public AsyncObservableCollection(bool monitorProperties)
    {
      this._MonitorProperties = monitorProperties;

      AsyncObservableCollection<T>.EnableCollectionSynchronization(this, _NewSyncRoot);
    }

    /// <summary>
    /// Items copied from the list raise no change notification, so they are never subscribed, even
    /// when monitoring is on.
    /// </summary>
    public AsyncObservableCollection(IEnumerable<T> list) : base(list)
    {
      this._MonitorProperties = false;
    }

    public AsyncObservableCollection(bool monitorProperties, IEnumerable<T> list) : base(list)
    {
      this._MonitorProperties = monitorProperties;
    }

    #endregion

    #region Overrides

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      bool lockTaken = false;
      try
      {
        // The lock serialises notifications coming from worker threads. Because Send blocks, the
        // lock is held until the UI thread has finished handling the change, so the UI thread
        // itself never takes it: it would wait for a worker that waits for it.
        if (this._SynchronizationContext == null || SynchronizationContext.Current != this._SynchronizationContext)
        {
          Monitor.Enter(this._SyncRoot, ref lockTaken);
        }

        if (SynchronizationContext.Current == this._SynchronizationContext)
        {
          RaiseCollectionChanged(e);
        }
        else
        {
          // Send is synchronous, so the mutating thread waits for UI subscribers before it
          // continues.
          this._SynchronizationContext.Send(new SendOrPostCallback(RaiseCollectionChanged), e);
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(this._SyncRoot);
        }
      }
    }

    private void RaiseCollectionChanged(object param)
    {
      var e = param as NotifyCollectionChangedEventArgs;

      if (e != null)
      {
        // Unsubscribing before subscribing means that an item appearing in both lists (Move, or
        // replacing an item with itself) ends up with exactly one handler. A Reset carries neither
        // list.
        Unsubscribe(e.OldItems);
        Subscribe(e.NewItems);

        base.OnCollectionChanged(e);
      }
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      if (SynchronizationContext.Current == this._SynchronizationContext)
      {
        RaisePropertyChanged(e);
      }
      else
      {
        // Post queues the event and returns at once. This path also carries the Count and indexer
        // notifications from the base class, as well as forwarded item events.
        this._SynchronizationContext.Post(new SendOrPostCallback(RaisePropertyChanged), e);
      }
    }

    private void RaisePropertyChanged(object param)
    {
      var e = param as PropertyChangedEventArgs;

      if (e != null)
      {
        base.OnPropertyChanged(e);
      }
    }

    protected override void ClearItems()
    {
      if (this._MonitorProperties)
      {
        // The Reset raised by base.ClearItems carries no OldItems, so the handlers have to be
        // removed here, while the items are still present.
        foreach (T element in this)
        {
          element.PropertyChanged -= ContainedElementChanged;
        }
      }

      base.ClearItems();
    }

    #endregion

    #region Subscription

    private void Subscribe(IList iList)
    {
      if ((this._MonitorProperties) &&
          (iList != null))
      {
        foreach (T element in iList)
        {
          element.PropertyChanged += ContainedElementChanged;
        }
      }
    }

    private void Unsubscribe(IList iList)
    {
      if ((this._MonitorProperties) &&
          (iList != null))
      {
        foreach (T element in iList)
        {
          element.PropertyChanged -= ContainedElementChanged;
        }
      }
    }

    private void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
    {
      // Re-raises the item's event args unchanged, so listeners get the item's property name but
      // see the collection as the sender.
      OnPropertyChanged(e);
    }

    #endregion

    #region Functions

    public void InsertRange(IEnumerable<T> items)
    {
      // Throws if a CollectionChanged handler is running and there is more than one subscriber,
      // which blocks changes made from inside another notification.
      CheckReentrancy();

      foreach (T t in items)
      {
        // Adding through Items skips InsertItem, so no per-item event is raised. The Reset that
        // follows has no NewItems, so these items are not subscribed even when monitoring is on.
        this.Items.Add(t);
      }

      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Enables WPF binding collection synchronization for the collection, when the running framework provides it (looked up via reflection).
    /// </summary>
    /// <param name="collection">The asynchronous observablecollection you want to safe bind.</param>
    /// <param name="lockObject">A private, internal static object used to lock from.</param>
    public static void EnableCollectionSynchronization(IEnumerable collection, object lockObject)
    {
      // The overload is looked up by reflection. When the running framework lacks it, method is
      // null and the call is skipped.
      var method = typeof(System.Windows.Data.BindingOperations).GetMethod("EnableCollectionSynchronization", new[] { typeof(IEnumerable), typeof(object) });
      if (method != null)
      {
        method.Invoke(null, new object[] { collection, lockObject });
      }
    }

    #endregion

    #region Data Members

    private readonly bool _MonitorProperties;
    private readonly object _SyncRoot = new object();

    /// <summary>
    /// Captured once per instance. Both dispatch paths compare the current context against it.
    /// </summary>
    private readonly SynchronizationContext _SynchronizationContext = ThreadContextHelper.UserInterfaceContext;

    private static object _NewSyncRoot = new object();

    #endregion
  }
}
