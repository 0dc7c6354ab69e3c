/*
 * Holds a database type and credentials, and supplies a query manager whose OpenConnection takes
 * this same connection info.
 */
namespace Lorsalix.App.Data.Common
{
    public interface IDatabaseConnectionInfo
    {
        string DatabaseType { get; }

        string UserName { get; set; }

        string Password { get; set; }

        IDatabaseQueryManager GetManager();
    }
}
