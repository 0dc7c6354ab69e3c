/*
 * Creates and upgrades SQL Server databases by checking inputs, pulling T-SQL scripts from an
 * install or upgrade manifest, and running them through an IDatabaseQueryManager. Creation opens a
 * connection to the master database and issues CREATE DATABASE. It then runs the first script of
 * the version's first DataUpdateAction after substituting the database name. Upgrade asks the
 * manifest for the steps between two versions, runs every script of each DataUpdateAction over one
 * connection, and ends with Commit, or Rollback on failure. Both paths split scripts on GO
 * separator lines and close the connection in a finally block once they reach the try.
 */
using Lorsalix.App.Common;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.Common.Update;
using Lorsalix.App.Data.Common;
using Lorsalix.App.Data.Common.Exceptions;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lorsalix.App.Data.SqlServer
{
    /// <summary>
    /// Provides database constructor for Sql server configuration
    /// </summary>
    public class SqlDatabaseConstructor : IDatabaseConstructor
    {
        /// <summary>
        /// The database query manager
        /// </summary>
        private readonly IDatabaseQueryManager _QueryManager;
        /// <summary>
        /// The file system helper
        /// </summary>
        private readonly IFileSystemHelper _FileSystemHelper;

        /// <summary>
        /// Initialises a new instance of <see cref="SqlDatabaseConstructor"/>
        /// </summary>
        public SqlDatabaseConstructor(IDatabaseQueryManager queryManager)
        {
            this._QueryManager = queryManager;
            // Without an injected helper, the directory and file checks in CreateDatabase use a
            // new FileSystemHelper.
            this._FileSystemHelper = new FileSystemHelper();
        }

        /// <summary>
        /// Initialises a new instance of <see cref="SqlDatabaseConstructor"/>
        /// </summary>
        public SqlDatabaseConstructor(IDatabaseQueryManager queryManager, IFileSystemHelper fileSystemHelper)
        {
            this._QueryManager = queryManager;
            // The supplied helper answers the directory and .mdf existence checks in
            // CreateDatabase.
            this._FileSystemHelper = fileSystemHelper;
        }

        #region Database create

        /// <summary>
        /// Create a database with the latest version available in the given manifest
        /// </summary>
        public bool CreateLatestDatabase(IDatabaseConnectionInfo connectionInfo, string databaseName, string databaseFilePath, IInstallManifest manifest)
        {
            var latestVersion = manifest.GetLatestVersion();
            // An empty latest version from the manifest means there is nothing to install, so
            // false is returned without any validation or connection.
            return latestVersion != string.Empty ? CreateDatabase(connectionInfo, databaseName, databaseFilePath, latestVersion, manifest) : false;
        }

        /// <summary>
        /// Create a database of the specified version
        /// </summary>
        public bool CreateDatabase(IDatabaseConnectionInfo connectionInfo, string databaseName, string databaseFilePath, string version, IInstallManifest manifest)
        {
            var sqlInfo = connectionInfo as SqlServerConnectionInfo;
            // Only SqlServerConnectionInfo is accepted, because the creation step copies its
            // server and credential fields into a new master-database connection info.
            if (sqlInfo == null)
            {
                // Unsupported connection info
                throw new AppDatabaseException("ConnectionInfo have to be SqlServerConnectionInfo", connectionInfo, true);
            }

            // Check database name validity
            if (!Regex.IsMatch(databaseName, @"^[a-zA-Z0-9][-_a-zA-Z0-9]*$"))
            {
                // The pattern requires a letter or digit first, then only letters, digits, hyphens
                // or underscores: "Sales_2" and "2-db" pass, "_db" and "my db" fail. This keeps
                // quotes and brackets out of the name, which CreateDatabaseFile and
                // DeleteDatabaseFile insert unescaped into T-SQL.
                throw new AppException("Database name must start with an alphabet or numeric character and it can only contain alphabet, numeric, hyphen, or underscore characters. Please check again.", true);
            }

            // Check for reserved words
            if (this._QueryManager.IsReservedKeyword(databaseName))
            {
                // Recognition of reserved words is delegated to the query manager.
                throw new AppException(string.Format("Please use another name. The word '{0}' is a reseved keyword.", databaseName), true);
            }

            // Check if the database path exists
            if (!this._FileSystemHelper.IsDirectoryExists(databaseFilePath))
            {
                throw new AppException("The specified directory does not exist. Please check again.", true);
            }

            // Check if the database file path already contains a file with the same name
            var mdfFilePath = string.Format("{0}/{1}.mdf", databaseFilePath, databaseName);
            // The check looks for <path>/<name>.mdf; for example, C:\Data with Sales gives
            // C:\Data/Sales.mdf.
            if (this._FileSystemHelper.IsFileExists(mdfFilePath))
            {
                throw new AppException("Unable to create the database file. A file with the same name already exist. Please check again.", true);
            }

            // Validate install point
            var versionInstallPoint = manifest.GetPointRequired(version);
            // A version with no install point or no actions yields false rather than an exception.
            if (versionInstallPoint != null && versionInstallPoint.Actions != null)
            {
                var actions = versionInstallPoint.Actions.Where(act => act is DataUpdateAction).ToList();

                // Validate data script
                if (actions.Any())
                {                    
                    // Only the first DataUpdateAction is used; any further data actions at this
                    // install point are ignored.
                    var action = actions.First() as DataUpdateAction;
                    return DoCreateDatabase(databaseName, databaseFilePath, sqlInfo, action, manifest);
                }
            }
            // Reaching here means nothing was created and no connection was opened.
            return false;
        }

        /// <summary>
        /// Perform issuing create database command to the database query manager
        /// </summary>
        protected virtual bool DoCreateDatabase(string databaseName, string databaseFilePath, SqlServerConnectionInfo connectionInfo, DataUpdateAction action, IInstallManifest manifest)
        {
            // result is assigned only on the success path; every failure inside the try throws
            // instead.
            bool result;

            // Without at least one script there is nothing to run, so false is returned before any
            // connection is made.
            if (action != null && action.Scripts != null && action.Scripts.Length > 0)
            {
                // Only the first script runs at creation; later scripts in the action are ignored.
                var dataSource = action.Scripts.First();

                // A resource that is not a string becomes null through the as cast and is rejected
                // below.
                var initialisationScript = manifest.GetResource(dataSource.ScriptName) as string;
                // A copy for the master database, so the caller's connection info keeps its database
                connectionInfo = new SqlServerConnectionInfo { ServerName = connectionInfo.ServerName, DatabaseName = "master", UserName = connectionInfo.UserName, Password = connectionInfo.Password, IsIntegratedSecurity = connectionInfo.IsIntegratedSecurity };

                if (string.IsNullOrEmpty(initialisationScript))
                {
                    throw new AppException("Fail to read script from '" + dataSource.ScriptName + "'", true);
                }

                // The try also covers opening the connection, so CloseConnection in finally runs
                // on every outcome, including a failed open.
                try
                {
                    // Open a connection to the master database
                    if (!_QueryManager.OpenConnection(connectionInfo, false))
                    {
                        throw new AppDatabaseException("Fail to open connection to the database server", connectionInfo, true);
                    }

                    // Execute database file creation
                    if (!CreateDatabaseFile(databaseName, databaseFilePath))
                    {
                        throw new AppDatabaseException("Fail to create database", connectionInfo, true);
                    }

                    // Replace DATABASENAME in the script with the actual database name
                    initialisationScript = initialisationScript.Replace("[[DATABASENAME]]", "[" + databaseName + "]");

                    // Execute the initialisation script
                    if (!ExecuteMultipleScript(initialisationScript))
                    {
                        // Delete the database file
                        DeleteDatabaseFile(databaseName);
                        // The newly created database is dropped on the still-open master
                        // connection before throwing, so a failed initialisation does not leave it
                        // behind.
                        throw new AppDatabaseException("Fail to execute database initialisation script", connectionInfo, true);
                    }
                    result = true;
                }
                finally
                {
                    _QueryManager.CloseConnection();
                }
            }
            else
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Perform actual database creation using T-SQL
        /// </summary>
        protected virtual bool CreateDatabaseFile(string databaseName, string databaseFilePath)
        {
            // Create new database
            var cmd1 = string.Format(@"CREATE DATABASE [{0}] ON PRIMARY
                ( NAME = '{0}', FILENAME = '{1}\\{0}.mdf', SIZE = 15MB, MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB )
                LOG ON 
                ( NAME = '{0}_Log', FILENAME = '{1}\\{0}_Log.ldf', SIZE = 2MB, MAXSIZE = 5MB, FILEGROWTH = 10% )", databaseName, (databaseFilePath ?? string.Empty).Replace("'", "''"));
            
            // The name goes into brackets and quotes unescaped, relying on the CreateDatabase name
            // pattern; the path has single quotes doubled, so C:\O'Data becomes C:\O''Data inside
            // the literal. The data file starts at 15MB and grows by 1MB without limit; the log
            // starts at 2MB, grows by 10% and stops at 5MB.
            return _QueryManager.Execute(cmd1);
        }

        /// <summary>
        /// Delete the database with the given name
        /// </summary>
        protected virtual void DeleteDatabaseFile(string databaseName)
        {
            // Drop the database
            var cmd1 = string.Format(@"DROP DATABASE [{0}]", databaseName);
            // The result of Execute is ignored, so a failed drop does not replace the
            // initialisation error that the caller throws next.
            _QueryManager.Execute(cmd1);
        }

        #endregion
        #region Database upgrade

        /// <summary>
        /// Upgrade database using the spcified connection info to the latest version using the given upgrade manifest
        /// </summary>
        public bool UpgradeDatabaseToLatest(IDatabaseConnectionInfo connectionInfo, string fromVersion, IUpgradeManifest manifest)
        {
            var latestVersion = manifest.GetLatestVersion();
            // The manifest's latest version becomes toVersion for UpgradeDatabase.
            return UpgradeDatabase(connectionInfo, fromVersion, latestVersion, manifest);
        }

        /// <summary>
        /// Upgrade database to step
        /// </summary>
        public bool UpgradeDatabase(IDatabaseConnectionInfo connectionInfo, string fromVersion, string toVersion, IUpgradeManifest manifest)
        {
            var sqlInfo = connectionInfo as SqlServerConnectionInfo;
            if (sqlInfo == null)
            {
                // Unsupported connection info
                throw new AppDatabaseException("An instance of SqlServerConnectionInfo is expected as the connection info object", connectionInfo, true);
            }
            
            return DoUpgradeDatabase(sqlInfo, fromVersion, toVersion, manifest);            
        }

        /// <summary>
        /// Perform actual upgrade steps using the given parameters
        /// </summary>
        protected bool DoUpgradeDatabase(SqlServerConnectionInfo connectionInfo, string fromVersion, string toVersion, IUpgradeManifest manifest)
        {
            // Validate & start upgrade
            var updateSteps = manifest.GetStepsRequired(fromVersion, toVersion);

            // A null step list from the manifest, such as UpgradeManifest returns for a
            // fromVersion older than its first step, yields true without opening a connection.
            if (updateSteps != null)
            {
                try
                {
                    // Unlike creation, the connection here is opened with true, and the run ends
                    // in Commit or Rollback on the same query manager.
                    if (_QueryManager.OpenConnection(connectionInfo, true))
                    {
                        // Steps run in the order the manifest returns them; UpgradeManifest sorts
                        // them by ToVersion as a Version, so 1.2 comes before 1.10.
                        foreach (var step in updateSteps)
                        {
                            if (step.Actions != null)
                            {
                                foreach (var r in step.Actions)
                                {
                                    // Execute only DataUpdateAction
                                    var dataAction = r as DataUpdateAction;
                                    // Actions of any other type are skipped without logging.
                                    if (dataAction != null)
                                    {
                                        if (!ExecuteAllActions(dataAction, manifest))
                                        {
                                            // Rollback on failure
                                            _QueryManager.Rollback();
                                            // The early return still passes through finally, which
                                            // closes the connection after the rollback.
                                            return false;
                                        }
                                    }
                                }
                            }
                        }

                        // A single Commit after the last step covers the scripts of all steps.
                        _QueryManager.Commit();
                    }
                    else
                    {
                        throw new AppDatabaseException("Fail to open connection to the database server", connectionInfo, true);
                    }
                }
                catch (Exception)
                {
                    // Any exception, including the failed-open one below and script errors thrown
                    // by ExecuteAllActions, triggers Rollback and is rethrown unchanged.
                    _QueryManager.Rollback();
                    throw;
                }
                finally
                {
                    _QueryManager.CloseConnection();
                }
            }
            return true;
        }
        
        /// <summary>
        /// Runs each script of one action in order. A required script that is missing or fails
        /// throws AppException, while an optional one is logged and skipped. It returns true
        /// whenever it does not throw.
        /// </summary>
        protected bool ExecuteAllActions(DataUpdateAction action, IUpgradeManifest manifest)
        {
            foreach (var scriptModel in action.Scripts)
            {
                var script = manifest.GetResource(scriptModel.ScriptName) as string;
                // Only required scripts must resolve to a non-empty string; an optional script may
                // be absent.
                if (!scriptModel.IsOptional && string.IsNullOrEmpty(script))
                {
                    throw new AppException("Fail to read script from '" + scriptModel.ScriptName + "'", true);
                }

                // Execute script
                if (!string.IsNullOrEmpty(script))
                {
                    var isSuccessful = ExecuteMultipleScript(script);
                    if (!isSuccessful)
                    {
                        // The failure is logged for both kinds of script; only a required one then
                        // aborts the action.
                        AppLoggerService.DefaultService.Info(string.Format("Skipping {0}. Failed execution.", scriptModel.ScriptName));
                        if (!scriptModel.IsOptional)
                        {
                            throw new AppException("Fail to execute script '" + scriptModel.ScriptName + "'", true);
                        }
                    }
                }
                else
                {
                    // Only optional scripts reach here, because a required empty script has
                    // already thrown above.
                    AppLoggerService.DefaultService.Info(string.Format("Skipping {0}. Empty script detected.", scriptModel.ScriptName));
                }
            }

            return true;
        }
        
        /// <summary>
        /// Splits a script into batches and runs them one at a time, stopping at the first failed
        /// batch. Errors come back as false rather than being thrown.
        /// </summary>
        protected virtual bool ExecuteMultipleScript(string initialisationScript)
        {
            try
            {
                // With Multiline, ^ and $ match at line boundaries, so only a line holding GO
                // alone (any case, optional surrounding whitespace) separates batches: "CREATE
                // TABLE t (a int)\nGO\nINSERT ..." gives two commands, while GOTO or go_id inside
                // other text does not split.
                var commands = Regex.Split(initialisationScript, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                foreach (var cmd in commands)
                {
                    // Only empty pieces are skipped; a piece made only of whitespace is still sent
                    // to Execute.
                    if (!string.IsNullOrEmpty(cmd))
                    {
                        // Exception is logged but not really throw
                        if (!_QueryManager.Execute(cmd))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (AppException)
            {
                // An AppException becomes false here without further logging.
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception is logged before false is returned.
                AppLoggerService.DefaultService.Error("Error executing multiple scripts.", ex);
                return false;
            }
        }
        #endregion
    }
}
