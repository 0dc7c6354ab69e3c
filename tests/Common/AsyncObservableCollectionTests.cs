/*
 * Tests AsyncObservableCollection against a one-thread user interface context that each test
 * installs through ThreadContextHelper and Dispose replaces with the saved one. The tests check
 * that change events reach handlers on that thread, and that adds from a worker and from the UI
 * thread at once both finish. They also check that property changes of monitored items are passed
 * on only while the items are held, and that InsertRange raises a single Reset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Lorsalix.App.Common;
using Lorsalix.App.DALI.Common.ExtendedQuery;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    /// <summary>
    /// ThreadContextHelper holds the UI context statically, so these tests must not run alongside
    /// others that set it.
    /// </summary>
    [Collection("Static state")]
    public class AsyncObservableCollectionTests : IDisposable
    {
        // A user interface context of one thread that runs its queue in order.
        private sealed class UiContext : SynchronizationContext
        {
            /// <summary>
            /// Actions run one at a time in the order they were added, so a later action runs only
            /// after every earlier one has finished.
            /// </summary>
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
            /// <summary>
            /// Set once a Send has queued its work; the second test waits on it to know the worker
            /// is already blocked in Send.
            /// </summary>
            public readonly ManualResetEventSlim Sent = new ManualResetEventSlim();
            public readonly Thread Thread;

            public UiContext()
            {
                Thread = new Thread(() =>
                {
                    // Code running on this thread then sees this context as its current one.
                    SetSynchronizationContext(this);
                    foreach (var action in Queue.GetConsumingEnumerable()) action();
                }) { IsBackground = true };
                Thread.Start();
            }

            public override void Post(SendOrPostCallback d, object state) => Queue.Add(() => d(state));

            /// <summary>
            /// The caller blocks until the UI thread has run the action; called from the UI thread
            /// itself it would wait on its own queue forever.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                var done = new ManualResetEventSlim();
                Queue.Add(() => { try { d(state); } finally { done.Set(); } });
                Sent.Set();
                done.Wait();
            }
        }

        /// <summary>
        /// Field initialisers run before the constructor body, so the previous context is captured
        /// before it is replaced.
        /// </summary>
        private readonly SynchronizationContext _saved = ThreadContextHelper.UserInterfaceContext;
        private readonly UiContext _ui = new UiContext();

        public AsyncObservableCollectionTests() => ThreadContextHelper.Initialise(_ui);

        public void Dispose()
        {
            ThreadContextHelper.Initialise(_saved);
            // Ends the consuming loop, so the UI thread exits once its queue is drained.
            _ui.Queue.CompleteAdding();
        }

        /// <summary>
        /// Passing true makes the collection pass on property changes of its items, which the third
        /// test relies on.
        /// </summary>
        private static AsyncObservableCollection<ExtendedQueryResult> Collection(bool monitor) =>
            new AsyncObservableCollection<ExtendedQueryResult>(monitor, new List<ExtendedQueryResult>());

        [Fact]
        public void ChangeOnAnotherThreadIsRaisedOnTheUiContext()
        {
            var items = Collection(false);
            Thread raisedOn = null;
            items.CollectionChanged += (s, e) => raisedOn = Thread.CurrentThread;
            items.Add(new ExtendedQueryResult());
            // Add runs on the test thread and raisedOn is read straight after it, so the check
            // expects Add to wait until the event has been raised on the UI thread.
            Assert.Same(_ui.Thread, raisedOn);
        }

        [Fact]
        public void ChangesFromAWorkerAndTheUiThreadAtOnceBothFinish()
        {
            var items = Collection(false);
            var uiAdded = new ManualResetEventSlim();
            // The UI thread holds off until the worker's Add is blocked in Send on this busy
            // thread, then adds itself; both must finish, so neither add may wait on the other.
            _ui.Post(_ => { _ui.Sent.Wait(2000); items.Add(new ExtendedQueryResult()); uiAdded.Set(); }, null);
            var worker = Task.Run(() => items.Add(new ExtendedQueryResult()));
            Assert.True(uiAdded.Wait(2000));
            Assert.True(worker.Wait(2000));
            Assert.Equal(2, items.Count);
        }

        [Fact]
        public void MonitoredItemChangesAreRaisedUntilRemovedOrCleared()
        {
            var items = Collection(true);
            var changed = new List<string>();
            ((INotifyPropertyChanged)items).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            ExtendedQueryResult a = new ExtendedQueryResult(), b = new ExtendedQueryResult();
            items.Add(a);
            items.Add(b);
            a.Result = 1;
            // An empty Send returns only after every action queued before it has run, so any raise
            // the change posted has happened by the assertion.
            _ui.Send(_ => { }, null);
            Assert.Contains("Result", changed);

            items.Remove(a);
            items.Clear();
            changed.Clear();
            // a was removed and b went with Clear, so neither change should be passed on.
            a.Result = 2;
            b.Result = 2;
            _ui.Send(_ => { }, null);
            Assert.DoesNotContain("Result", changed);
        }

        [Fact]
        public void InsertRangeRaisesOneReset()
        {
            var items = Collection(false);
            var actions = new List<NotifyCollectionChangedAction>();
            items.CollectionChanged += (s, e) => actions.Add(e.Action);
            // Two items go in, yet the check expects one Reset event rather than one Add each.
            items.InsertRange(new[] { new ExtendedQueryResult(), new ExtendedQueryResult() });
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
            Assert.Equal(2, items.Count);
        }
    }
}
