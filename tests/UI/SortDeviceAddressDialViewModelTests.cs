/*
 * Checks the sort dial view model's question and answer handshake. A question asked on another
 * thread blocks until the matching command runs and returns that command's answer, and CancelSort
 * makes it return null. Each command can execute only while its screen's question waits. The sort
 * test uses a manager that records its arguments and a SortView that counts focus calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Lorsalix.App.Common;
using Lorsalix.App.DALI.Common;
using Lorsalix.App.DALI.Logic;
using Lorsalix.App.IO.Common;
using Lorsalix.App.UI.WPF.DALI.ViewModels;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    [Collection("Static state")]
    public class SortDeviceAddressDialViewModelTests
    {
        class SortManager : IDaliDeviceSortManager
        {
            public object[] Given;
            public void Sort(DaliLine line, IList<IDALIDevice> unsortedDevices, DaliSortTestResult testResult, byte startTargetAddress = 0)
                => Given = new object[] { line, unsortedDevices, testResult, startTargetAddress };
            public void StopSort() { }
        }

        readonly SortView _view = new SortView();
        readonly SortDeviceAddressDialViewModel _vm;

        public SortDeviceAddressDialViewModelTests() => _vm = new SortDeviceAddressDialViewModel(_view);

        // Asks on the sorter's thread, answers with the command once it can run, and gives the reply.
        static bool? Ask(Func<bool?> question, ICommand answer)
        {
            // The question blocks until answered, so it runs on a pool thread. This thread waits
            // up to 5 s for the command to become executable, which shows the question is waiting.
            var asked = Task.Run(question);
            Assert.True(SpinWait.SpinUntil(() => answer.CanExecute(null), 5000));
            answer.Execute(null);
            return Reply(asked);
        }

        static bool? Reply(Task<bool?> asked)
        {
            // Fails the test instead of hanging when the answer never releases the question.
            Assert.True(asked.Wait(5000));
            return asked.Result;
        }

        [Fact]
        public void Questions_WaitForTheAnswerAndReturnIt()
        {
            Assert.False(Ask(_vm.CheckIfTargetOn, _vm.AnswerNoCommand));
            Assert.True(Ask(_vm.CheckIfTargetCorrectlyAddressed, _vm.ConfirmCommand));
        }

        [Fact]
        public void EachCommandRunsOnlyWhileWaitingOnItsScreen_AndCancelSortGivesNull()
        {
            var commands = new[] { _vm.AnswerYesCommand, _vm.AnswerNoCommand, _vm.ConfirmCommand, _vm.RestartCommand };
            bool[] Enabled() => commands.Select(c => c.CanExecute(null)).ToArray();
            Assert.Equal(new[] { false, false, false, false }, Enabled());

            var asked = Task.Run(_vm.CheckIfTargetOn);
            SpinWait.SpinUntil(() => _vm.AnswerYesCommand.CanExecute(null), 5000);
            // While CheckIfTargetOn waits, only Yes and No are enabled; after the answer all four
            // go off again.
            Assert.Equal(new[] { true, true, false, false }, Enabled());
            _vm.AnswerYesCommand.Execute(null);
            Assert.True(Reply(asked));
            Assert.Equal(new[] { false, false, false, false }, Enabled());

            asked = Task.Run(_vm.CheckIfTargetCorrectlyAddressed);
            SpinWait.SpinUntil(() => _vm.RestartCommand.CanExecute(null), 5000);
            // CheckIfTargetCorrectlyAddressed enables Confirm and Restart instead; CancelSort ends
            // the wait with no answer, so the reply is null.
            Assert.Equal(new[] { false, false, true, true }, Enabled());
            _vm.CancelSort();
            Assert.Null(Reply(asked));
        }

        [Fact]
        public void Sort_HandsTheManagerTheDevicesLineResultAndStartAddress()
        {
            var manager = new SortManager();
            var devices = new List<IDALIDevice>();
            _vm.SortManager = manager;
            _vm.ChangeTargetLine(DaliLine.LineB);

            // A null device list throws before the manager is called or the view is focused, which
            // leaves Given null and Focused at 0.
            Assert.Throws<ArgumentNullException>(() => _vm.Sort(null, DaliLine.LineA));
            Assert.Null(manager.Given);
            Assert.Equal(0, _view.Focused);

            _vm.Sort(devices, DaliLine.LineB, 12);
            // The manager receives the given line, the same device list, the view model's current
            // test result and the start address 12; that result's TargetLine is LineB and the view
            // was focused once.
            Assert.Equal(new object[] { DaliLine.LineB, devices, _vm.CurrentTestResult, (byte)12 }, manager.Given);
            Assert.Equal(DaliLine.LineB, _vm.CurrentTestResult.TargetLine);
            Assert.Equal(1, _view.Focused);
        }
    }
}
