/*
 * Maps a connection info's DatabaseType to a query manager: "SQLServer" yields a new
 * SqlServerQueryManager, while a null info or any other type yields null.
 */
using Lorsalix.App.Data.Common;
using Lorsalix.App.Data.SqlServer;

namespace Lorsalix.App.Data.Helper
{
    public static class DatabaseQueryManagerFactory
    {
        public static IDatabaseQueryManager Create(IDatabaseConnectionInfo info)
        {
            if (info != null)
            {
                switch (info.DatabaseType)
                {
                    case "SQLServer":
                        return new SqlServerQueryManager();
                }
            }
            return null;
        }
    }
}
