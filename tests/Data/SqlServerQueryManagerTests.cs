/*
 * Checks that SqlServerQueryManager matches reserved keywords whatever their case. It also checks
 * that Execute on a failing batch returns false, logs the server's message through
 * AppLoggerService and leaves only the earlier batch recorded.
 */
using System;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.Data.SqlServer;
using Stubs.SqlServer;
using Xunit;

namespace Lorsalix.App.Tests.Data
{
    /// <summary>
    /// Tests in the 'Static state' collection change the global logger or other process state, so
    /// xUnit runs them one at a time.
    /// </summary>
    [Collection("Static state")]
    public class SqlServerQueryManagerTests
    {
        [Fact]
        public void IsReservedKeywordIgnoresCase()
        {
            var manager = new SqlServerQueryManager();
            Assert.True(manager.IsReservedKeyword("select"));
            Assert.False(manager.IsReservedKeyword("Plant"));
        }

        [Fact]
        public void ExecuteReturnsFalseAndLogsOnAFailingBatch()
        {
            var log = new ErrorLog();
            using (var server = SqlServerStandIn.StartNew())
            using (var manager = new SqlServerQueryManager())
            {
                AppLoggerService.Initialise(log);
                try
                {
                    Assert.True(manager.OpenConnection(new SqlServerConnectionInfo { ServerName = server.ServerName, DatabaseName = "master", UserName = "sa", Password = "x" }));
                    Assert.True(manager.Execute("CREATE TABLE T (Id int)"));
                    Assert.False(manager.Execute("RAISERROR('bad batch', 16, 1)"));
                    Assert.Contains(log.Errors, e => e.Contains("bad batch"));
                    Assert.Equal(new[] { "CREATE TABLE T (Id int)" }, server.Batches("master"));
                }
                finally
                {
                    // Runs even when an assertion fails, so later tests do not log into this
                    // ErrorLog.
                    AppLoggerService.Initialise(null);
                }
            }
        }
    }
}
