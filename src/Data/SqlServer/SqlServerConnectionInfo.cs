using Lorsalix.App.Data.Common;

namespace Lorsalix.App.Data.SqlServer
{
    /// <summary>
    /// Provides connection info for Sql Server configuration
    /// </summary>
    public class SqlServerConnectionInfo
        : IDatabaseConnectionInfo
    {
        #region IDatabaseConnectionInfo

        /// <summary>
        /// Gets the database connection type
        /// </summary>
        public string DatabaseType
        {
            get { return "SQLServer"; }
        }

        /// <summary>
        /// Gets or sets the server name
        /// </summary>
        public string ServerName { get; set; }
        /// <summary>
        /// Gets or sets the database name
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// Gets or sets the user name for sql authentication
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Gets or sets the user password for sql authentication
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Gets or sets whether to use integrated security
        /// </summary>
        public bool IsIntegratedSecurity { get; set; }

        /// <summary>
        /// Returns an instance of <see cref="IDatabaseQueryManager"/>
        /// </summary>
        public IDatabaseQueryManager GetManager()
        {
            return new SqlServerQueryManager();
        }

        #endregion

        #region SqlServer Connection parameters

        /// <summary>
        /// Gets the connection string based on the connection settings
        /// </summary>
        public string GetConnectionString()
        {
            if (!IsIntegratedSecurity)
            {
                return @"Server=" + ServerName + ";Integrated security=false;User ID=" + UserName + ";Password=" + Password + ";database=" + DatabaseName;
            }
            else
            {
                return @"Server=" + ServerName + ";Integrated security=SSPI;database=" + DatabaseName;
            }
        }
        #endregion
    }
}
