/*
 * Database variant of AppException that also carries the connection information involved. It
 * inherits the fatal-by-default flag and the user-friendly message marking. Only derived classes
 * can replace the connection info.
 */
using System;
using Lorsalix.App.Common.Exceptions;

namespace Lorsalix.App.Data.Common.Exceptions
{
    public class AppDatabaseException : AppException
    {
        public IDatabaseConnectionInfo ConnectionInfo { get; protected set; }

        public AppDatabaseException(string message, IDatabaseConnectionInfo connectionInfo, bool isFatal = true)
            : base(message, isFatal)
        {
            ConnectionInfo = connectionInfo;
        }

        public AppDatabaseException(string message, Exception ex, IDatabaseConnectionInfo connectionInfo, bool isFatal = true)
            : base(message, ex, isFatal)
        {
            ConnectionInfo = connectionInfo;
        }
    }
}
