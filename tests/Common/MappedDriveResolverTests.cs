/*
 * Checks MappedDriveResolver. Local and UNC paths come back unchanged, and a UNC path counts as
 * network. With null, ResolveToUNC throws while isNetworkDrive answers true.
 */
using System;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class MappedDriveResolverTests
    {
        [Fact]
        public void LocalPathStaysAndUncOrFailedCheckCountsAsNetwork()
        {
            Assert.Equal(@"C:\MyDir", MappedDriveResolver.ResolveToUNC(@"C:\MyDir"));

            Assert.Equal(@"\\server\share\a.png", MappedDriveResolver.ResolveToUNC(@"\\server\share\a.png"));
            Assert.True(MappedDriveResolver.isNetworkDrive(@"\\server\share\a.png"));

            Assert.Throws<ArgumentNullException>(() => MappedDriveResolver.ResolveToUNC(null));
            Assert.True(MappedDriveResolver.isNetworkDrive(null));
        }
    }
}
