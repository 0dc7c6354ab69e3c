/*
 * Checks that CacheServiceFactory hands out a NoCacheService until Initialise gives it a service,
 * and that Initialise(null) drops the given one again. The Static state collection keeps the other
 * tests in that collection from running alongside this one while the default is changed.
 */
using Lorsalix.App.Common.Cache;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    [Collection("Static state")]
    public class CacheServiceFactoryTests
    {
        [Fact]
        public void NoCacheUntilInitialised()
        {
            Assert.IsType<NoCacheService>(CacheServiceFactory.DefaultService);
            var given = new NoCacheService();
            try
            {
                CacheServiceFactory.Initialise(given);
                Assert.Same(given, CacheServiceFactory.DefaultService);
            }
            finally
            {
                CacheServiceFactory.Initialise(null);
            }
            Assert.NotSame(given, CacheServiceFactory.DefaultService);
        }
    }
}
