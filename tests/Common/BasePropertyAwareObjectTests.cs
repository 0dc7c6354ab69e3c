/*
 * Checks the property-change base through two users: WaitEvent, which raises notifications from
 * its own setters, and a proxy that calls the raise methods from outside. Both forms, by name and
 * by lambda, are checked for the name they report and for the IsDirty flag they set.
 * LINQHelper.GetPropertyName is checked for the lambdas it accepts and rejects.
 */
using System;
using System.Collections.Generic;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class BasePropertyAwareObjectTests
    {
        [Fact]
        public void SubclassNotifiesByLambdaAndTurnsDirty()
        {
            var waiter = new WaitEvent();
            var seen = new List<string>();
            waiter.PropertyChanged += (s, e) => seen.Add(e.PropertyName);
            Assert.False(waiter.IsDirty);
            waiter.IsWaiting = true;
            Assert.Equal(new[] { "IsWaiting" }, seen);
            Assert.True(waiter.IsDirty);
        }

        [Fact]
        public void ProxyNotifiesByNameAndLambda()
        {
            var proxy = new BasePropertyAwareProxy();
            var seen = new List<string>();
            // Raised before any handler is attached: it must not throw, and it still marks the
            // object dirty.
            proxy.DelegatePropertyChanged("ByName");
            Assert.True(proxy.IsDirty);
            proxy.PropertyChanged += (s, e) => seen.Add(e.PropertyName);
            proxy.DelegatePropertyChanged("ByName");
            proxy.DelegatePropertyChanged(() => proxy.IsDirty);
            Assert.Equal(new[] { "ByName", "IsDirty" }, seen);
            // A lambda whose body is a method call rather than a member access is rejected.
            Assert.Throws<ArgumentException>(() => proxy.DelegatePropertyChanged(() => proxy.ToString()));
        }

        [Fact]
        public void GetPropertyNameNeedsAMember()
        {
            var proxy = new BasePropertyAwareProxy();
            Assert.Equal("IsDirty", LINQHelper.GetPropertyName(() => proxy.IsDirty));
            Assert.Throws<ArgumentException>(() => LINQHelper.GetPropertyName(() => 1));
            Assert.Throws<ArgumentNullException>(() => LINQHelper.GetPropertyName<int>(null));
        }
    }
}
