/*
 * Checks that DatabaseQueryManagerFactory.Create gives a SqlServerQueryManager only for
 * SqlServerConnectionInfo, and null for connection info of another type or for null. It then
 * checks how SqlServerConnectionInfo builds its connection string with and without integrated
 * security.
 */
using Lorsalix.App.Data.Common;
using Lorsalix.App.Data.Helper;
using Lorsalix.App.Data.SqlServer;
using Xunit;

namespace Lorsalix.App.Tests.Data
{
    public class DatabaseQueryManagerFactoryTests
    {
        /// <summary>
        /// Connection info whose DatabaseType is not SQL Server, used to show that the factory
        /// returns null for it.
        /// </summary>
        private class OtherInfo : IDatabaseConnectionInfo
        {
            public string DatabaseType => "Oracle";
            public string UserName { get; set; }
            public string Password { get; set; }
            public IDatabaseQueryManager GetManager() => null;
        }

        [Fact]
        public void CreatesTheSqlServerManagerOnlyForSqlServerInfo()
        {
            var info = new SqlServerConnectionInfo { ServerName = "srv", DatabaseName = "db", UserName = "u", Password = "p" };
            Assert.IsType<SqlServerQueryManager>(DatabaseQueryManagerFactory.Create(info));
            Assert.Null(DatabaseQueryManagerFactory.Create(new OtherInfo()));
            Assert.Null(DatabaseQueryManagerFactory.Create(null));

            Assert.Equal("Server=srv;Integrated security=false;User ID=u;Password=p;database=db", info.GetConnectionString());
            info.IsIntegratedSecurity = true;
            Assert.Equal("Server=srv;Integrated security=SSPI;database=db", info.GetConnectionString());
        }
    }
}
