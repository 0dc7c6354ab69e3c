/*
 * Checks that CommandHelper runs commands inline until Initialise gives it a context, and then
 * routes them through that context. Each test resets the static context to null in finally. The
 * Static state collection keeps them from running beside other tests that change the same statics.
 */
using Lorsalix.App.UI.WPF.Common;
using Lorsalix.App.UI.WPF.Helper;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    [Collection("Static state")]
    public class CommandHelperTests
    {
        [Fact]
        public void Execute_RunsInlineBeforeInitialiseAndOnTheContextAfter()
        {
            var ui = new RecordingContext();
            var ran = "";
            var command = new AppDelegateCommand(p => ran += p);
            try
            {
                CommandHelper.Execute(command, "a");
                Assert.Equal("a", ran);

                CommandHelper.Initialise(ui);
                CommandHelper.Execute(command, "b");
                CommandHelper.Execute(() => ran += "c");
                ui.Run(() => CommandHelper.Execute(command, "d"));
            }
            finally { CommandHelper.Initialise(null); }

            Assert.Equal("abcd", ran);
            // Trace: b is posted, the Action c is sent, and d already runs on the context, so it
            // runs inline and records no call.
            Assert.Equal(new[] { "Post", "Send" }, ui.Calls);
        }

        [Fact]
        public void RaiseCanExecuteChanged_RaisesTheDelegateCommandsEventOnTheContext()
        {
            var ui = new RecordingContext();
            var command = new AppDelegateCommand(() => { });
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;
            try
            {
                CommandHelper.Initialise(ui);
                ui.Run(() => CommandHelper.RaiseCanExecuteChanged(command));
                CommandHelper.RaiseCanExecuteChanged(command);
            }
            finally { CommandHelper.Initialise(null); }

            Assert.Equal(2, raised);
            // The call inside ui.Run is already on the context and runs inline; only the one from
            // the test thread is posted, yet both raise the event.
            Assert.Equal(new[] { "Post" }, ui.Calls);
        }
    }
}
