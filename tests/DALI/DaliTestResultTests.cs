/*
 * Checks DaliTestResult's progress handling and reset. Also checks how DaliSortTestResult accepts
 * a target line and address and reports their changes.
 */
using System.Collections.Generic;
using Lorsalix.App.Common;
using Lorsalix.App.DALI.Common;
using Xunit;

namespace Lorsalix.App.Tests.DALI
{
    public class DaliTestResultTests
    {
        [Fact]
        public void StartCompleteAndReset()
        {
            var result = new DaliTestResult("Lamp test");
            result.StartProgressing("Testing", 40);
            // Fetched once and checked after Complete and Reset, so those calls are expected to
            // change this same object.
            var progress = result.CurrentProgressStatus;
            Assert.True(progress.IsProgressing);
            Assert.Equal("Testing", progress.Status);
            Assert.Equal(40, progress.PercentCompleted);

            result.Complete("Lamp failed", ActionStatus.Error);
            Assert.False(progress.IsProgressing);
            // Completing with a message leaves that message as the status text.
            Assert.Equal("Lamp failed", progress.Status);
            Assert.Equal(ActionStatus.Error, progress.Result);

            result.Icon = "error.png";
            Assert.True(result.IsIconAvailable);
            result.Reset();
            Assert.False(result.IsIconAvailable);
            Assert.Equal("", progress.Status);
        }

        [Fact]
        public void SortResultTargetsLineAOrB()
        {
            var result = new DaliSortTestResult();
            var changed = new List<string>();
            result.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            result.TargetLine = DaliLine.LineB;
            result.TargetAddress = 7;
            // Setting the same address again raises no second notification.
            result.TargetAddress = 7;
            Assert.Equal("B", result.TargetLineDesc);
            // Changing the line also notifies TargetLineDesc, which is derived from it.
            Assert.Equal(new[] { "TargetLine", "TargetLineDesc", "TargetAddress" }, changed);

            result.TargetLine = DaliLine.All;
            // DaliLine.All is not accepted as a target and leaves the line at LineB.
            Assert.Equal(DaliLine.LineB, result.TargetLine);
            result.TargetLine = DaliLine.LineA;
            Assert.Equal("A", result.TargetLineDesc);
        }
    }
}
