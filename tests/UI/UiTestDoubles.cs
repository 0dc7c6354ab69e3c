/*
 * Supplies the views and synchronization context the UI tests run against. PromptView is exported
 * for MEF and answers prompts by calling User with the view model. SortView counts focus requests.
 * RecordingContext logs each Send or Post and runs the work at once on the calling thread with
 * itself as Current, so tests can tell which route a call took.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.UI.WPF.DALI.Views;
using Lorsalix.App.UI.WPF.ViewModels;
using Lorsalix.App.UI.WPF.Views;

namespace Lorsalix.App.Tests.UI
{
    /// <summary>The prompt view; ShowDialog plays the user through the view model.</summary>
    [Export(typeof(IUserPromptView))]
    public class PromptView : IUserPromptView
    {
        public object DataContext { get; set; }
        /// <summary>
        /// The default does nothing, so a prompt whose test sets no User ends with neither OK nor
        /// Cancel.
        /// </summary>
        public Action<UserPromptViewModel> User = vm => { };
        public string Shown;
        public object Owner;
        public int Hidden;

        public void ShowDialog(object owner)
        {
            var vm = (UserPromptViewModel)DataContext;
            Owner = owner;
            // Recorded before User runs, so it captures the message and answer as they were when
            // the dialog opened.
            Shown = vm.Message + "|" + vm.Answer;
            User(vm);
        }

        public void Hide() => Hidden++;
    }

    public class SortView : ISortDeviceAddressDialView
    {
        public object DataContext { get; set; }
        public int Focused;
        public void PutFocus() => Focused++;
    }

    /// <summary>A UI context that records Send and Post and runs the work as its own thread would.</summary>
    public class RecordingContext : SynchronizationContext
    {
        public readonly List<string> Calls = new List<string>();

        public override void Send(SendOrPostCallback d, object state) { Calls.Add("Send"); Run(() => d(state)); }

        public override void Post(SendOrPostCallback d, object state) { Calls.Add("Post"); Run(() => d(state)); }

        public void Run(Action action)
        {
            // Restores the previous context even when the action throws, so Current is this
            // context only during the action; Send and Post use this to run their work inline
            // instead of on another thread.
            var old = Current;
            SetSynchronizationContext(this);
            try { action(); } finally { SetSynchronizationContext(old); }
        }
    }
}
