/*
 * Wraps one database connection: open it from connection info, as transactional if asked, run
 * script strings, commit or roll back, then close it or dispose of it.
 */
using System;

namespace Lorsalix.App.Data.Common
{
    public interface IDatabaseQueryManager : IDisposable
    {
        bool SupportTransaction { get; }

        bool OpenConnection(IDatabaseConnectionInfo connectionInfo, bool isTransactional = false);

        void CloseConnection();

        bool Execute(string script);

        void Commit();

        void Rollback();

        bool IsReservedKeyword(string word);
    }
}
