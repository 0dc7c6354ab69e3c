/*
 * Stand-in for a Microsoft SQL Server instance: a small TDS 7.4 server (written from the public
 * [MS-TDS] specification) that System.Data.SqlClient connects to on 127.0.0.1 with SQL
 * authentication and no encryption. It keeps real state: the databases that CREATE DATABASE and
 * DROP DATABASE make and remove, and for each database the batches it received (a batch run in a
 * transaction counts once committed). It runs no T-SQL beyond what TdsSession.cs describes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.SqlServer
{
    /// <summary>
    /// A SQL Server stand-in listening on the loopback address. Start it, connect with
    /// <c>Server=127.0.0.1,PORT</c> (see <see cref="ServerName"/>), then read its state.
    /// </summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        private readonly object _lock = new object();
        // Database name (as created) -> committed batches; names compare case-insensitively as on the server.
        private readonly Dictionary<string, List<string>> _databases = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<TdsSession> _sessions = new List<TdsSession>();
        private volatile TcpListener _listener;
        private Thread _acceptThread;
        private int _nextSpid = 51;
        private long _nextTransaction;

        /// <summary>Creates a stopped stand-in holding only the <c>master</c> database.</summary>
        public SqlServerStandIn()
        {
            _databases.Add("master", new List<string>());
        }

        /// <summary>Creates a stand-in and starts it on the given port (0 picks a free one).</summary>
        public static SqlServerStandIn StartNew(int port = 0)
        {
            var server = new SqlServerStandIn();
            server.Start(port);
            return server;
        }

        /// <summary>The port it listens on, once started.</summary>
        public int Port { get; private set; }

        /// <summary>The server name to give SqlClient: <c>127.0.0.1,PORT</c>.</summary>
        public string ServerName
        {
            get { return "127.0.0.1," + Port; }
        }

        /// <summary>A connection string with SQL authentication (any user and password are accepted).</summary>
        public string ConnectionString(string database = "master")
        {
            return "Server=" + ServerName + ";Integrated security=false;User ID=sa;Password=x;database=" + database;
        }

        /// <summary>Starts listening on 127.0.0.1 at the given port, or at a free port when 0.</summary>
        public void Start(int port = 0)
        {
            if (_listener != null)
            {
                throw new InvalidOperationException("The stand-in is already started.");
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            _listener = listener;
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _acceptThread = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "SqlServerStandIn:" + Port };
            _acceptThread.Start();
        }

        /// <summary>Stops listening and closes every connection. The state stays readable.</summary>
        public void Stop()
        {
            var listener = _listener;
            if (listener == null)
            {
                return;
            }
            _listener = null;
            listener.Stop();
            TdsSession[] sessions;
            lock (_lock)
            {
                sessions = _sessions.ToArray();
            }
            foreach (var session in sessions)
            {
                session.Close();
            }
            _acceptThread.Join(5000);
        }

        /// <summary>Stops the stand-in.</summary>
        public void Dispose()
        {
            Stop();
        }

        #region State for tests

        /// <summary>The names of the databases, <c>master</c> included.</summary>
        public IReadOnlyCollection<string> Databases
        {
            get { lock (_lock) { return _databases.Keys.ToList(); } }
        }

        /// <summary>Whether a database of that name exists (case-insensitive).</summary>
        public bool HasDatabase(string name)
        {
            lock (_lock) { return name != null && _databases.ContainsKey(name); }
        }

        /// <summary>The committed batches of a database, in the order received; empty when there is no such database.</summary>
        public IReadOnlyList<string> Batches(string database)
        {
            lock (_lock)
            {
                List<string> batches;
                return database != null && _databases.TryGetValue(database, out batches) ? batches.ToList() : new List<string>();
            }
        }

        /// <summary>Creates a database directly, as a test's starting point. Returns false if it exists.</summary>
        public bool CreateDatabase(string name)
        {
            lock (_lock)
            {
                if (_databases.ContainsKey(name))
                {
                    return false;
                }
                _databases.Add(name, new List<string>());
                return true;
            }
        }

        #endregion

        #region Used by the sessions

        // The database's name as created, or null when there is no such database.
        internal string FindDatabase(string name)
        {
            lock (_lock) { return _databases.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)); }
        }

        internal bool DropDatabase(string name)
        {
            lock (_lock) { return _databases.Remove(name); }
        }

        // Appends committed batches (database, text); those of a database dropped meanwhile are lost, as on the server.
        internal void Record(IEnumerable<KeyValuePair<string, string>> batches)
        {
            lock (_lock)
            {
                foreach (var batch in batches)
                {
                    List<string> list;
                    if (_databases.TryGetValue(batch.Key, out list))
                    {
                        list.Add(batch.Value);
                    }
                }
            }
        }

        internal long NewTransactionId()
        {
            return Interlocked.Increment(ref _nextTransaction);
        }

        internal void Forget(TdsSession session)
        {
            lock (_lock) { _sessions.Remove(session); }
        }

        #endregion

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                TdsSession session;
                lock (_lock)
                {
                    if (_listener != listener)
                    {
                        socket.Close(); // stopped meanwhile
                        return;
                    }
                    session = new TdsSession(this, socket, _nextSpid++);
                    _sessions.Add(session);
                }
                new Thread(session.Run) { IsBackground = true, Name = "SqlServerStandIn session " + session.Spid }.Start();
            }
        }
    }
}
