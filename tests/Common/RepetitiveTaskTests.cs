/*
 * Checks RepetitiveTask timing. Start runs the action at once, and runs repeat each interval
 * whether or not execution time is counted. An interval set after construction applies on Start,
 * and Stop ends the runs even when called right after Start.
 */
using System.Linq;
using System.Threading;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class RepetitiveTaskTests
    {
        [Fact]
        public void StartRunsTheActionAtOnce()
        {
            int runs = 0;
            // The 60 s interval keeps any second run outside the 2 s wait, so only the immediate
            // run is seen.
            var task = new RepetitiveTask(() => Interlocked.Increment(ref runs), 60000);
            task.Start();
            Assert.True(SpinWait.SpinUntil(() => runs == 1, 2000));
            task.Stop();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RepeatsEachIntervalUntilStopped(bool includeTaskExecutionTime)
        {
            int runs = 0;
            var task = new RepetitiveTask(() => Interlocked.Increment(ref runs), 30, includeTaskExecutionTime);
            task.Start();
            Assert.True(SpinWait.SpinUntil(() => runs >= 3, 3000));

            task.Stop();
            Assert.False(task.Running);
            // Lets a run already under way finish before the count is taken. The following 120 ms,
            // four intervals, must then add no runs.
            Thread.Sleep(60);
            var stopped = runs;
            Thread.Sleep(120);
            Assert.Equal(stopped, runs);
        }

        [Fact]
        public void StartUsesTheIntervalSetSinceConstruction()
        {
            int runs = 0;
            IRepetitiveTask task = new RepetitiveTask(() => Interlocked.Increment(ref runs), 1000);
            task.Interval = 50;
            task.Start();
            // At 50 ms, four runs fit in 900 ms, whereas the 1000 ms set at construction would
            // allow only the immediate one.
            Assert.True(SpinWait.SpinUntil(() => runs >= 4, 900));
            task.Stop();
        }

        [Fact]
        public void StopRightAfterStartEndsIt()
        {
            int runs = 0;
            var tasks = Enumerable.Range(0, 20).Select(_ => new RepetitiveTask(() => Interlocked.Increment(ref runs), 20)).ToList();
            tasks.ForEach(t => { t.Start(); t.Stop(); });
            Thread.Sleep(100);
            Assert.InRange(runs, 0, tasks.Count); // at most the immediate runs
            Assert.All(tasks, t => Assert.False(t.Running));
        }
    }
}
