/*
 * Checks that WaitEvent.Wait blocks until another thread calls StopWaiting or the timeout passes,
 * and that IsWaiting is true while it blocks. Racing each wait against a 2 s delay with
 * Task.WhenAny keeps a stuck wait from hanging the test.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class WaitEventTests
    {
        [Fact]
        public async Task WaitReturnsWhenAnotherThreadStopsIt()
        {
            var waiter = new WaitEvent();
            var waiting = Task.Run(() => waiter.Wait());
            Assert.True(SpinWait.SpinUntil(() => waiter.IsWaiting, 2000));
            Assert.False(waiting.IsCompleted);

            waiter.StopWaiting();
            Assert.Same(waiting, await Task.WhenAny(waiting, Task.Delay(2000)));
            Assert.False(waiter.IsWaiting);
        }

        [Fact]
        public async Task TimeoutEndsTheWaitAndNegativeThrows()
        {
            var waiter = new WaitEvent();
            var waiting = Task.Run(() => waiter.Wait(50));
            Assert.Same(waiting, await Task.WhenAny(waiting, Task.Delay(2000)));
            Assert.False(waiter.IsWaiting);
            // A negative timeout throws instead of waiting.
            Assert.Throws<ArgumentOutOfRangeException>(() => waiter.Wait(-1));
        }
    }
}
