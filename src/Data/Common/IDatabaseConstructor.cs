/*
 * Creates a database from an install manifest, either at the manifest's latest version or at a
 * named one, and upgrades an existing database with an upgrade manifest, either from a known
 * version to the latest or to a named target version. Each call returns a bool to report success.
 */
using Lorsalix.App.Common.Update;


namespace Lorsalix.App.Data.Common
{
    public interface IDatabaseConstructor
    {       
        bool CreateLatestDatabase(IDatabaseConnectionInfo connectionInfo, string databaseName, string databaseFilePath, IInstallManifest manifest);

        bool CreateDatabase(IDatabaseConnectionInfo connectionInfo, string databaseName, string databaseFilePath, string version, IInstallManifest manifest);

        bool UpgradeDatabaseToLatest(IDatabaseConnectionInfo connectionInfo, string fromVersion, IUpgradeManifest manifest);

        bool UpgradeDatabase(IDatabaseConnectionInfo connectionInfo, string fromVersion, string toVersion, IUpgradeManifest manifest);
    }
}
