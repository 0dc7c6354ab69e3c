using Lorsalix.App.Common.Loggers;
using Lorsalix.App.Data.Common;
using Lorsalix.App.Data.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Lorsalix.App.Data.SqlServer
{
    /// <summary>
    /// Provides the database query manager for Sql Server, over System.Data.SqlClient
    /// </summary>
    public class SqlServerQueryManager
        : IDatabaseQueryManager
    {
        #region Fields

        /// <summary>
        /// The Transact-SQL reserved keywords, as documented for SQL Server (compared case-insensitively)
        /// </summary>
        private static readonly HashSet<string> ReservedKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "AUTHORIZATION",
            "BACKUP", "BEGIN", "BETWEEN", "BREAK", "BROWSE", "BULK", "BY",
            "CASCADE", "CASE", "CHECK", "CHECKPOINT", "CLOSE", "CLUSTERED", "COALESCE", "COLLATE", "COLUMN", "COMMIT",
            "COMPUTE", "CONSTRAINT", "CONTAINS", "CONTAINSTABLE", "CONTINUE", "CONVERT", "CREATE", "CROSS", "CURRENT",
            "CURRENT_DATE", "CURRENT_TIME", "CURRENT_TIMESTAMP", "CURRENT_USER", "CURSOR",
            "DATABASE", "DBCC", "DEALLOCATE", "DECLARE", "DEFAULT", "DELETE", "DENY", "DESC", "DISK", "DISTINCT",
            "DISTRIBUTED", "DOUBLE", "DROP", "DUMP",
            "ELSE", "END", "ERRLVL", "ESCAPE", "EXCEPT", "EXEC", "EXECUTE", "EXISTS", "EXIT", "EXTERNAL",
            "FETCH", "FILE", "FILLFACTOR", "FOR", "FOREIGN", "FREETEXT", "FREETEXTTABLE", "FROM", "FULL", "FUNCTION",
            "GOTO", "GRANT", "GROUP",
            "HAVING", "HOLDLOCK",
            "IDENTITY", "IDENTITY_INSERT", "IDENTITYCOL", "IF", "IN", "INDEX", "INNER", "INSERT", "INTERSECT", "INTO", "IS",
            "JOIN",
            "KEY", "KILL",
            "LEFT", "LIKE", "LINENO", "LOAD",
            "MERGE",
            "NATIONAL", "NOCHECK", "NONCLUSTERED", "NOT", "NULL", "NULLIF",
            "OF", "OFF", "OFFSETS", "ON", "OPEN", "OPENDATASOURCE", "OPENQUERY", "OPENROWSET", "OPENXML", "OPTION", "OR",
            "ORDER", "OUTER", "OVER",
            "PERCENT", "PIVOT", "PLAN", "PRECISION", "PRIMARY", "PRINT", "PROC", "PROCEDURE", "PUBLIC",
            "RAISERROR", "READ", "READTEXT", "RECONFIGURE", "REFERENCES", "REPLICATION", "RESTORE", "RESTRICT", "RETURN",
            "REVERT", "REVOKE", "RIGHT", "ROLLBACK", "ROWCOUNT", "ROWGUIDCOL", "RULE",
            "SAVE", "SCHEMA", "SECURITYAUDIT", "SELECT", "SEMANTICKEYPHRASETABLE", "SEMANTICSIMILARITYDETAILSTABLE",
            "SEMANTICSIMILARITYTABLE", "SESSION_USER", "SET", "SETUSER", "SHUTDOWN", "SOME", "STATISTICS", "SYSTEM_USER",
            "TABLE", "TABLESAMPLE", "TEXTSIZE", "THEN", "TO", "TOP", "TRAN", "TRANSACTION", "TRIGGER", "TRUNCATE",
            "TRY_CONVERT", "TSEQUAL",
            "UNION", "UNIQUE", "UNPIVOT", "UPDATE", "UPDATETEXT", "USE", "USER",
            "VALUES", "VARYING", "VIEW",
            "WAITFOR", "WHEN", "WHERE", "WHILE", "WITH", "WITHIN GROUP", "WRITETEXT"
        };

        /// <summary>
        /// The opened connection, or null when no connection is open
        /// </summary>
        private SqlConnection _Connection;
        /// <summary>
        /// The transaction of the opened connection, or null when not transactional
        /// </summary>
        private SqlTransaction _Transaction;

        #endregion

        #region IDatabaseQueryManager

        /// <summary>
        /// Gets whether this query manager supports transactions
        /// </summary>
        public bool SupportTransaction
        {
            get { return true; }
        }

        /// <summary>
        /// Opens a connection with the given connection info, within a transaction when <paramref name="isTransactional"/> is set.
        /// Returns false (the error is logged) when the server cannot be reached or refuses the login
        /// </summary>
        public bool OpenConnection(IDatabaseConnectionInfo connectionInfo, bool isTransactional = false)
        {
            var sqlInfo = connectionInfo as SqlServerConnectionInfo;
            if (sqlInfo == null)
            {
                // Unsupported connection info
                throw new AppDatabaseException("An instance of SqlServerConnectionInfo is expected as the connection info object", connectionInfo, true);
            }

            // Only one connection at a time
            CloseConnection();

            try
            {
                this._Connection = new SqlConnection(sqlInfo.GetConnectionString());
                this._Connection.Open();
                if (isTransactional)
                {
                    this._Transaction = this._Connection.BeginTransaction();
                }
                return true;
            }
            catch (SqlException ex)
            {
                AppLoggerService.DefaultService.Error("Error opening a connection to the database server.", ex);
                CloseConnection();
                return false;
            }
        }

        /// <summary>
        /// Closes the connection; a transaction not committed is rolled back
        /// </summary>
        public void CloseConnection()
        {
            if (this._Transaction != null)
            {
                try
                {
                    this._Transaction.Dispose();
                }
                catch (Exception ex)
                {
                    AppLoggerService.DefaultService.Error("Error ending the transaction on close.", ex);
                }
                this._Transaction = null;
            }

            if (this._Connection != null)
            {
                this._Connection.Dispose();
                this._Connection = null;
            }
        }

        /// <summary>
        /// Executes one batch of Transact-SQL (no GO separators) on the opened connection, within its transaction if any.
        /// Returns false (the error is logged) when the server reports an error
        /// </summary>
        public bool Execute(string script)
        {
            if (this._Connection == null)
            {
                throw new InvalidOperationException("No connection is open. Call OpenConnection first.");
            }

            try
            {
                using (var command = new SqlCommand(script, this._Connection, this._Transaction))
                {
                    command.ExecuteNonQuery();
                }
                return true;
            }
            catch (SqlException ex)
            {
                AppLoggerService.DefaultService.Error("Error executing script.", ex);
                return false;
            }
        }

        /// <summary>
        /// Commits the transaction of the opened connection, if any
        /// </summary>
        public void Commit()
        {
            if (this._Transaction != null)
            {
                // Kept until committed, so that a failed commit can still be rolled back
                this._Transaction.Commit();
                this._Transaction = null;
            }
        }

        /// <summary>
        /// Rolls back the transaction of the opened connection, if any. Errors are logged, not thrown,
        /// as a rollback is what callers do when something has already gone wrong
        /// </summary>
        public void Rollback()
        {
            if (this._Transaction != null)
            {
                var transaction = this._Transaction;
                this._Transaction = null;
                try
                {
                    transaction.Rollback();
                }
                catch (Exception ex)
                {
                    AppLoggerService.DefaultService.Error("Error rolling back the transaction.", ex);
                }
            }
        }

        /// <summary>
        /// Returns true if the given word is a Transact-SQL reserved keyword (case-insensitive)
        /// </summary>
        public bool IsReservedKeyword(string word)
        {
            return !string.IsNullOrWhiteSpace(word) && ReservedKeywords.Contains(word.Trim());
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Closes the connection, rolling back a transaction not committed
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
        }

        #endregion
    }
}
