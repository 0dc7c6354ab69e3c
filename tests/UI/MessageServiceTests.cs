/*
 * Checks MessageService through a subclass that records each dialog instead of showing it. Entries
 * made while a RecordingContext is current are tagged "@ui". One test checks which error text is
 * shown and which exceptions are logged. The other checks that calls from a worker thread reach
 * the context the service was built on: questions are sent and notices posted. The static logger
 * is reset in finally.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.UI.Common;
using Lorsalix.App.UI.WPF.Service;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    [Collection("Static state")]
    public class MessageServiceTests
    {
        // Overrides the dialogs (WPF boxes) and records what was shown and on which context.
        class Service : MessageService
        {
            public readonly List<string> Shown = new List<string>();

            public Service(IPromptMessageService prompt) : base(prompt) { }

            /// <summary>
            /// Current is the RecordingContext only while its Run is on the stack, so the suffix
            /// shows the dialog was reached through that context.
            /// </summary>
            void Show(string what) => Shown.Add(what + (SynchronizationContext.Current is RecordingContext ? "@ui" : ""));

            protected override void _ShowError(object owner, string message) => Show("error:" + message);
            protected override void _ShowWarning(object owner, string message) => Show("warning:" + message);
            protected override void _ShowMessage(object owner, string message) => Show("message:" + message);
            protected override bool? _ShowQuestion(object owner, string message) { Show("question:" + message); return false; }
            protected override bool _ShowYesNoQuestion(object owner, string message) { Show("yesno:" + message); return true; }
        }

        class Prompter : IPromptMessageService
        {
            public object MainWindow { get; set; }
            public string Prompt(string message) => null;
            /// <summary>
            /// Joins owner and message, so the string question reveals which owner it used:
            /// MainWindow "main" and "name?" give "main:name?".
            /// </summary>
            public string Prompt(object owner, string message) => owner + ":" + message;
        }

        class Unfriendly : CustomException
        {
            /// <summary>
            /// With ContainsUserFriendlyMessage cleared, the service is expected to treat this
            /// custom exception like any other exception.
            /// </summary>
            public Unfriendly() : base("internal detail") => ContainsUserFriendlyMessage = false;
        }

        [Fact]
        public void ShowError_ShowsACustomExceptionsMessageAndLogsAnyOtherAsUnknownError()
        {
            var log = new ErrorLog();
            var service = new Service(null);
            var other = new InvalidOperationException("db down");
            var unfriendly = new Unfriendly();
            AppLoggerService.Initialise(log);
            try
            {
                service.ShowError(new AppException("Address in use"));
                service.ShowError(other);
                service.ShowError(unfriendly);
            }
            finally { AppLoggerService.Initialise(null); }

            // An AppException's message is shown as it is, while the plain and the unfriendly
            // exception both show "Unknown Error"; those two, in that order, are the only ones
            // logged.
            Assert.Equal(new[] { "error:Address in use", "error:Unknown Error", "error:Unknown Error" }, service.Shown);
            Assert.Equal(new Exception[] { other, unfriendly }, log.Exceptions);
        }

        [Fact]
        public async Task CallsFromAnotherThread_SendQuestionsAndPostNoticesToTheBuildContext()
        {
            var ui = new RecordingContext();
            Service service = null;
            // The service is built inside Run, and the test expects it to keep the context current
            // at construction for its later calls from other threads.
            ui.Run(() => service = new Service(new Prompter()) { MainWindow = "main" });
            // Called on the context itself, so the warning shows inline and records no Send or
            // Post.
            ui.Run(() => service.ShowWarning("inline"));

            await Task.Run(() =>
            {
                Assert.False(service.ShowQuestion("q"));
                Assert.True(service.ShowYesNoQuestion("yn"));
                Assert.Equal("main:name?", service.ShowStringQuestion("name?"));
                service.ShowMessage("m");
                service.ShowError(new Exception());
            });

            // The three questions need a reply and go through Send; the message and the error need
            // none and are posted.
            Assert.Equal(new[] { "Send", "Send", "Send", "Post", "Post" }, ui.Calls);
            Assert.Equal(new[] { "warning:inline@ui", "question:q@ui", "yesno:yn@ui", "message:m@ui", "error:Unknown Error@ui" }, service.Shown);
        }
    }
}
