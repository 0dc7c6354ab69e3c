/*
 * Runs SqlDatabaseConstructor against a SQL Server started for each test, then compares the
 * batches each database received with what the manifests should have run. Manifests take their
 * script names from embedded resources, where a trailing '?' marks a script optional. The tests
 * cover creating a database at the latest or a given version, the errors for bad names,
 * directories, scripts and existing databases, and upgrades that commit their steps in order or
 * roll all of them back when a required script fails.
 */
using System;
using System.IO;
using System.Linq;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Update;
using Lorsalix.App.Data.SqlServer;
using Stubs.SqlServer;
using Xunit;

namespace Lorsalix.App.Tests.Data
{
    public class SqlDatabaseConstructorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test has its own server and
        /// temporary directory, which Dispose removes.
        /// </summary>
        private readonly SqlServerStandIn _server = SqlServerStandIn.StartNew();
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly SqlDatabaseConstructor _constructor = new SqlDatabaseConstructor(new SqlServerQueryManager());

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        private SqlServerConnectionInfo Info(string database = "master") =>
            new SqlServerConnectionInfo { ServerName = _server.ServerName, DatabaseName = database, UserName = "sa", Password = "x" };

        private string[] Batches(string database) => _server.Batches(database).Select(b => b.Trim()).ToArray();

        private static readonly IManifestResourceProvider Resources =
            new EmbeddedManifestResourceProvider("Lorsalix.App.Tests.Data.Scripts", typeof(SqlDatabaseConstructorTests).Assembly);

        /// <summary>
        /// Wraps the scripts in one action: 'DbUpOptional.sql?' becomes ScriptName
        /// 'DbUpOptional.sql' with IsOptional true.
        /// </summary>
        private static DataUpdateAction[] Scripts(params string[] names) =>
            new[] { new DataUpdateAction { Scripts = names.Select(n => new DataScript { ScriptName = n.TrimEnd('?'), IsOptional = n.EndsWith("?") }).ToArray() } };

        private static InstallManifest Install(string latestScript = "DbInstall2.sql") => new InstallManifest
        {
            ResourceProvider = Resources,
            Points = new[]
            {
                new InstallPoint { ToVersion = "1.0", Actions = Scripts("DbInstall1.sql") },
                new InstallPoint { ToVersion = "2.0", Actions = Scripts(latestScript) }
            }
        };

        /// <summary>
        /// Take(steps) cuts the chain: Upgrade(2) ends at 1.2, and Upgrade(3) adds the step to 1.3
        /// that runs DbUpFail.sql.
        /// </summary>
        private static UpgradeManifest Upgrade(int steps) => new UpgradeManifest
        {
            ResourceProvider = Resources,
            Steps = new[]
            {
                new UpgradeStep { FromVersion = "1.0", ToVersion = "1.1", Actions = Scripts("DbUp11.sql") },
                new UpgradeStep { FromVersion = "1.1", ToVersion = "1.2", Actions = Scripts("DbUp12.sql", "DbUpOptional.sql?") },
                new UpgradeStep { FromVersion = "1.2", ToVersion = "1.3", Actions = Scripts("DbUpFail.sql") }
            }.Take(steps).ToArray()
        };

        [Fact]
        public void CreateLatestDatabaseRunsTheLatestScriptInTheNewDatabase()
        {
            Assert.True(_constructor.CreateLatestDatabase(Info(), "Plant", _dir, Install()));
            // The new database has its recovery model set and gets the 2.0 script's table; nothing
            // from the 1.0 script runs.
            Assert.Equal(new[] { "ALTER DATABASE [Plant] SET RECOVERY SIMPLE", "CREATE TABLE Zone (Id int)" }, Batches("Plant"));
        }

        [Fact]
        public void CreateDatabaseRunsTheScriptOfTheGivenVersion()
        {
            Assert.True(_constructor.CreateDatabase(Info(), "Plant", _dir, "1.0", Install()));
            Assert.Equal(new[] { "CREATE TABLE Old (Id int)" }, Batches("Plant"));
        }

        [Fact]
        public void CreateDatabaseRejectsBadNamesPathsScriptsAndExistingDatabases()
        {
            string Error(string name, string dir, string script = "DbInstall2.sql") =>
                Assert.ThrowsAny<AppException>(() => _constructor.CreateLatestDatabase(Info(), name, dir, Install(script))).Message;

            Assert.Contains("Database name must start", Error("-Plant", _dir));
            Assert.Contains("reseved keyword", Error("Table", _dir));
            Assert.Contains("directory does not exist", Error("Plant", Path.Combine(_dir, "none")));
            // An empty .mdf file of the same name in the target directory is enough for the name
            // to count as taken.
            File.WriteAllText(Path.Combine(_dir, "Plant.mdf"), "");
            Assert.Contains("same name already exist", Error("Plant", _dir));
            Assert.Contains("Fail to read script from 'DbNone.sql'", Error("Plant2", _dir, "DbNone.sql"));
            _server.CreateDatabase("Plant3");
            // Plant3 already exists on the server, so creation fails and, as the next line shows,
            // no batch runs in it.
            Assert.Contains("Fail to create database", Error("Plant3", _dir));
            Assert.Empty(_server.Batches("Plant3"));
            // The last assertion shows that none of the failed calls leaves a database behind,
            // including the one whose initialisation script failed.
            Assert.Contains("initialisation script", Error("Plant4", _dir, "DbUpFail.sql"));
            Assert.Equal(new[] { "master", "Plant3" }, _server.Databases.OrderBy(d => d));
        }

        [Fact]
        public void UpgradeDatabaseToLatestCommitsTheStepsInOrderSkippingAFailingOptionalScript()
        {
            _server.CreateDatabase("Plant");
            // From 1.0 through 1.2 the failing optional script is skipped and every other batch
            // stays.
            Assert.True(_constructor.UpgradeDatabaseToLatest(Info("Plant"), "1.0", Upgrade(2)));
            Assert.Equal(new[] { "CREATE TABLE A (Id int)", "INSERT INTO A VALUES (1)", "CREATE TABLE B (Id int)" }, Batches("Plant"));
        }

        [Fact]
        public void UpgradeDatabaseRunsTheStepsBetweenTheVersionsAndRollsAllBackOnAFailingScript()
        {
            _server.CreateDatabase("Plant");
            var done = new[] { "CREATE TABLE B (Id int)" };
            Assert.True(_constructor.UpgradeDatabase(Info("Plant"), "1.1", "1.2", Upgrade(3)));
            Assert.Equal(done, Batches("Plant"));

            // Going from 1.0 to 1.3 reaches DbUpFail.sql: the error names it, and the batches of
            // the earlier steps are rolled back, leaving only B from before.
            var error = Assert.Throws<AppException>(() => _constructor.UpgradeDatabase(Info("Plant"), "1.0", "1.3", Upgrade(3)));
            Assert.Contains("DbUpFail.sql", error.Message);
            Assert.Equal(done, Batches("Plant"));

            // No step starts at 0.9, so the call returns true and runs nothing.
            Assert.True(_constructor.UpgradeDatabase(Info("Plant"), "0.9", "1.3", Upgrade(3)));
            Assert.Equal(done, Batches("Plant"));
        }
    }
}
