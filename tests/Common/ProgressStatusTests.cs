/*
 * Walks ProgressStatus through its life: starting with or without a step count, advancing, clamped
 * updates, interruption, and completion with a result and a message. It also pins the exact order
 * of PropertyChanged names and registered callbacks. The automatic mode is checked to advance the
 * percentage by itself until Complete.
 */
using System.Collections.Generic;
using System.Threading;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class ProgressStatusTests
    {
        [Fact]
        public void StepsAdvanceThenCompleteSucceeds()
        {
            var progress = new ProgressStatus("Task");
            // Starts at 0 percent with 4 steps, so each advance adds 100 / 4 = 25, and two
            // advances give 50.
            progress.StartProgressing("start", 0, 4);
            progress.UpdateAndAdvance("one");
            progress.UpdateAndAdvance("two");
            Assert.Equal(50, progress.PercentCompleted);
            Assert.Equal("two", progress.Status);

            // Complete without arguments marks Success and resets the percentage, the status and
            // the running flag.
            progress.Complete();
            Assert.Equal(ActionStatus.Success, progress.Result);
            Assert.False(progress.IsProgressing);
            Assert.Equal(0, progress.PercentCompleted);
            Assert.Equal("", progress.Status);
        }

        [Fact]
        public void UpdateClampsAndAdvanceWithoutStepsKeepsPercent()
        {
            var progress = new ProgressStatus();
            progress.StartProgressing("start", 10);
            // No step count was given, so advancing changes the status but not the percentage.
            progress.UpdateAndAdvance("next");
            Assert.Equal(10, progress.PercentCompleted);
            // Update clamps into 0 to 100: 130 becomes 100 and -5 becomes 0.
            progress.Update("over", 130);
            Assert.Equal(100, progress.PercentCompleted);
            progress.Update("under", -5);
            Assert.Equal(0, progress.PercentCompleted);
        }

        [Fact]
        public void InterruptHoldsStatusUntilComplete()
        {
            var progress = new ProgressStatus();
            progress.StartProgressing("run", 0);
            progress.Interrupt();
            // Once the status is interrupted, updates are ignored and the status stays at the
            // stopping text.
            progress.Update("ignored", 30);
            Assert.True(progress.IsInterrupted);
            Assert.Equal("Stopping..", progress.Status);

            // Completing with a result clears the interrupt and the status.
            progress.Complete(ActionStatus.Warning);
            Assert.False(progress.IsInterrupted);
            Assert.Equal("", progress.Status);
            Assert.Equal(ActionStatus.Warning, progress.Result);
        }

        [Fact]
        public void CompleteWithMessage()
        {
            var progress = new ProgressStatus();
            progress.Complete("done");
            Assert.Equal(ActionStatus.Success, progress.Result);
            Assert.Equal("done", progress.Message);
            progress.Complete("warn", ActionStatus.Warning);
            Assert.Equal(ActionStatus.Warning, progress.Result);
            // An empty message completes with ActionStatus.None instead of Success.
            progress.Complete("");
            Assert.Equal(ActionStatus.None, progress.Result);
            progress.StartProgressing("again", 0);
            // Starting again clears the message left by the previous Complete.
            Assert.Equal("", progress.Message);
        }

        [Fact]
        public void ChangesNotifyListenersAndCallbacks()
        {
            var progress = new ProgressStatus();
            var seen = new List<string>();
            progress.PropertyChanged += (s, e) => seen.Add(e.PropertyName);
            progress.OnStatusChanged(v => seen.Add("status " + v));
            progress.OnPercentCompletedChanged(v => seen.Add("percent " + v));
            progress.OnRunningChanged(v => seen.Add("running " + v));

            progress.StartProgressing("go", 10);
            progress.Complete();
            // Each change raises PropertyChanged before its callback. Start reports status,
            // percent, then running. Complete reports status, running, then percent, and finally
            // Result, which has no callback here.
            Assert.Equal(new[] {
                "Status", "status go", "PercentCompleted", "percent 10", "IsProgressing", "running True",
                "Status", "status ", "IsProgressing", "running False", "PercentCompleted", "percent 0", "Result" }, seen);
        }

        [Fact]
        public void AutoProgressAdvancesByItselfUntilComplete()
        {
            var progress = new ProgressStatus();
            progress.StartProgressingAuto("auto");
            // Nothing calls Update here; the test waits up to 2 s for the automatic mode to reach
            // 20.
            Assert.True(SpinWait.SpinUntil(() => progress.PercentCompleted == 20, 2000));
            progress.Complete();
            Assert.Equal(0, progress.PercentCompleted);
            Assert.False(progress.IsProgressing);
        }
    }
}
