/*
 * Stand-in for one SQL Server session: the server side of one TDS connection, written from the
 * public [MS-TDS] specification. It answers PRELOGIN (no encryption), LOGIN7 (SQL authentication;
 * LOGINACK, ENVCHANGE, DONE), SQL batches, transaction manager requests (begin, commit, rollback)
 * and attentions. Of T-SQL it understands only, in a batch:
 *   CREATE DATABASE name ..., DROP DATABASE [IF EXISTS] name, USE name,
 *   RAISERROR('message', severity, state) (an error when severity > 10, else a message),
 *   THROW number, 'message', state.
 * It evaluates no conditions: each of those statements found outside literals and comments takes
 * effect, in order, and an error ends the batch. Any other batch is recorded, as received, in the
 * database current at its end (batches of only USE/SET statements, and CREATE/DROP DATABASE
 * batches, are not recorded); inside a transaction it is held until committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.SqlServer
{
    internal sealed class TdsSession
    {
        private const byte BatchPacket = 0x01, RpcPacket = 0x03, ReplyPacket = 0x04, AttentionPacket = 0x06;
        private const byte TransactionPacket = 0x0E, Login7Packet = 0x10, PreloginPacket = 0x12;
        private const uint Tds74 = 0x74000004;
        private const ushort DoneFinal = 0x00, DoneError = 0x02, DoneAttention = 0x20;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        private const string Name = @"(\[[^\]]*\]|""[^""]*""|[A-Za-z_@#][\w@#$]*)";
        private static readonly Regex Statements = new Regex(
            @"\b(?:(?<create>CREATE\s+DATABASE\s+" + Name + @")" +
            @"|(?<drop>DROP\s+DATABASE\s+(?<ifexists>IF\s+EXISTS\s+)?" + Name + @")" +
            @"|(?<use>USE\s+" + Name + @")" +
            @"|(?<raiserror>RAISERROR\s*\(\s*(N?'[^']*')\s*,\s*(-?\d{1,9})\s*,\s*(-?\d{1,9}))" +
            @"|(?<throw>THROW\s+(\d{1,9})\s*,\s*(N?'[^']*')\s*,\s*(\d{1,3})))",
            RegexOptions.IgnoreCase | RegexOptions.Compiled); // unnamed groups, numbered 1 to 9, come before the named ones
        private static readonly Regex OnlySessionStatements = new Regex(@"^(\s|;|\bSET\s+[^;\r\n]*)*$", RegexOptions.IgnoreCase);

        private readonly SqlServerStandIn _server;
        private readonly Socket _socket;
        private readonly NetworkStream _stream;
        private MemoryStream _reply = new MemoryStream();
        private int _packetSize = 4096, _loginPacketSize;
        private byte _packetId;
        private uint _tdsVersion = Tds74;
        private string _loginDatabase = "master", _database = "master";
        private long _transaction; // 0 when none
        private readonly List<KeyValuePair<string, string>> _pending = new List<KeyValuePair<string, string>>();

        public TdsSession(SqlServerStandIn server, Socket socket, int spid)
        {
            _server = server;
            _socket = socket;
            _stream = new NetworkStream(socket, true);
            Spid = spid;
        }

        public int Spid { get; private set; }

        public void Close()
        {
            try { _socket.Close(); } catch (ObjectDisposedException) { }
        }

        public void Run()
        {
            try
            {
                bool loggedIn = false;
                byte type, status;
                byte[] payload;
                while (ReadMessage(out type, out status, out payload))
                {
                    if ((status & 0x18) != 0)
                    {
                        Reset((status & 0x10) != 0); // 0x08 RESETCONNECTION, 0x10 RESETCONNECTIONSKIPTRAN
                    }
                    // Before login, only PRELOGIN and LOGIN7 are accepted. After it, RPC requests,
                    // which SQL Server executes (parameterized commands through sp_executesql,
                    // stored procedure calls), are refused here with error 2812 instead.
                    if (!loggedIn && type == PreloginPacket)
                        Prelogin();
                    else if (!loggedIn && type == Login7Packet)
                    {
                        loggedIn = Login(payload);
                        Send();
                        if (!loggedIn) return;
                        _packetSize = _loginPacketSize; // from the message after the login response on
                        continue;
                    }
                    else if (!loggedIn)
                        return; // nothing else before login
                    else if (type == BatchPacket)
                        Batch(Encoding.Unicode.GetString(payload, HeadersLength(payload), payload.Length - HeadersLength(payload)));
                    else if (type == TransactionPacket)
                        TransactionRequest(payload, HeadersLength(payload));
                    else if (type == AttentionPacket)
                        Done(DoneAttention);
                    else if (type == RpcPacket)
                        Fail(2812, 62, 16, "RPC requests (commands with parameters, stored procedure calls) are not supported by this SQL Server stand-in.");
                    else
                        return; // unknown packet type: disconnect, as the specification allows
                    Send();
                }
            }
            catch (Exception)
            {
                // A closed, broken or malformed connection ends the session (and must not end the test process)
            }
            finally
            {
                Close();
                _server.Forget(this);
            }
        }

        #region Requests

        private void Prelogin()
        {
            // Options: VERSION, ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT, THREADID (empty), MARS (off)
            var data = new byte[][] { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = data.Length * 5 + 1;
            var table = new MemoryStream();
            for (int i = 0; i < data.Length; i++)
            {
                table.WriteByte((byte)i);
                table.Write(new[] { (byte)(offset >> 8), (byte)offset, (byte)(data[i].Length >> 8), (byte)data[i].Length }, 0, 4);
                offset += data[i].Length;
            }
            table.WriteByte(0xFF);
            _reply.Write(table.ToArray().Concat(data.SelectMany(d => d)).ToArray(), 0, offset);
        }

        private bool Login(byte[] p)
        {
            _tdsVersion = Math.Min(BitConverter.ToUInt32(p, 4), Tds74);
            int packetSize = BitConverter.ToInt32(p, 8);
            bool integratedSecurity = (p[25] & 0x80) != 0, featureExtension = (p[27] & 0x10) != 0;
            // The password is never read, so any password logs in, whereas SQL Server rejects a
            // wrong one with error 18456.
            string user = LoginString(p, 40), database = LoginString(p, 68);
            // Integrated (Windows) authentication always fails here, while SQL Server accepts a
            // trusted Windows login.
            if (integratedSecurity)
            {
                return !Fail(18452, 1, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
            }
            var found = _server.FindDatabase(database.Length == 0 ? "master" : database);
            if (found == null)
            {
                Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                return !Fail(18456, 1, 14, "Login failed for user '" + user + "'.");
            }
            _loginDatabase = _database = found;
            EnvChange(1, BVarChar(found), BVarChar("master"));
            Info(5701, 2, "Changed database context to '" + found + "'.");
            EnvChange(7, BVarByte(Collation), BVarByte(new byte[0]));
            EnvChange(2, BVarChar("us_english"), BVarChar(""));
            Token(0xAD, w =>
            {
                w.Write((byte)1); // SQL_TSQL
                w.Write(new[] { (byte)(_tdsVersion >> 24), (byte)(_tdsVersion >> 16), (byte)(_tdsVersion >> 8), (byte)_tdsVersion });
                w.Write(BVarChar("Microsoft SQL Server"));
                w.Write(new byte[] { 15, 0, 0x07, 0xD0 }); // 15.0.2000
            });
            int newSize = packetSize == 0 ? 4096 : Math.Max(512, Math.Min(32767, packetSize));
            EnvChange(4, BVarChar(newSize.ToString()), BVarChar("4096"));
            if (featureExtension)
                _reply.Write(new byte[] { 0xAE, 0xFF }, 0, 2); // FEATUREEXTACK acknowledging no feature
            Done(DoneFinal);
            _loginPacketSize = newSize;
            return true;
        }

        private void TransactionRequest(byte[] p, int at)
        {
            int request = BitConverter.ToUInt16(p, at);
            at += 2;
            if (request == 5) // TM_BEGIN_XACT: isolation level, name
            {
                if (_transaction == 0) Begin();
                Done(DoneFinal);
                return;
            }
            // Save-transaction and distributed-transaction requests, which SQL Server carries out,
            // fail here with error 8509.
            if (request != 7 && request != 8)
            {
                Fail(8509, 1, 16, "This transaction manager request (" + request + ") is not supported by this SQL Server stand-in.");
                return;
            }
            // TM_COMMIT_XACT (7) / TM_ROLLBACK_XACT (8): name, flags (bit 0: begin a new transaction afterwards)
            string verb = request == 7 ? "COMMIT" : "ROLLBACK";
            int nameLength = p[at];
            bool beginAfter = p.Length > at + 1 + nameLength && (p[at + 1 + nameLength] & 1) != 0;
            if (_transaction == 0)
                Fail(request == 7 ? 3902 : 3903, 1, 16, "The " + verb + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            else if (nameLength != 0 && request == 8)
                Fail(8509, 1, 16, "Rolling back to a savepoint is not supported by this SQL Server stand-in.");
            else
            {
                if (request == 7) _server.Record(_pending);
                EnvChange((byte)(request == 7 ? 9 : 10), BVarByte(new byte[0]), BVarByte(BitConverter.GetBytes(_transaction)));
                _transaction = 0;
                _pending.Clear();
                if (beginAfter) Begin();
                Done(DoneFinal);
            }
        }

        private void Begin()
        {
            _transaction = _server.NewTransactionId();
            EnvChange(8, BVarByte(BitConverter.GetBytes(_transaction)), BVarByte(new byte[0]));
        }

        /// <summary>
        /// Only the transaction and the current database are reset. SQL Server's connection reset
        /// also restores SET options and drops the session's temporary tables.
        /// </summary>
        private void Reset(bool keepTransaction)
        {
            if (!keepTransaction)
            {
                _transaction = 0;
                _pending.Clear();
            }
            _database = _server.FindDatabase(_loginDatabase) ?? "master";
        }

        private void Batch(string text)
        {
            string masked = Mask(text);
            bool failed = false;
            foreach (Match m in Statements.Matches(masked))
            {
                if (m.Groups["create"].Success || m.Groups["drop"].Success)
                {
                    bool create = m.Groups["create"].Success;
                    string name = Identifier(text, m.Groups[create ? 1 : 2]);
                    // Dropping the database this session is using succeeds here, while SQL Server
                    // refuses it with error 3702. Later batches of this session then belong to a
                    // database that no longer exists, and they are not recorded.
                    string found = _server.FindDatabase(name);
                    if (_transaction != 0)
                        failed = Error(226, 6, 16, (create ? "CREATE" : "DROP") + " DATABASE statement not allowed within multi-statement transaction.");
                    else if (create)
                        failed = !_server.CreateDatabase(name) && Error(1801, 3, 16, "Database '" + name + "' already exists. Choose a different database name.");
                    else if (found == null && !m.Groups["ifexists"].Success)
                        failed = Error(3701, 1, 11, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
                    else if (string.Equals(found, "master", StringComparison.OrdinalIgnoreCase))
                        failed = Error(3708, 1, 16, "Cannot drop the database 'master' because it is a system database.");
                    else if (found != null)
                        _server.DropDatabase(found);
                }
                else if (m.Groups["use"].Success)
                {
                    string name = Identifier(text, m.Groups[3]);
                    string found = _server.FindDatabase(name);
                    if (found == null)
                        failed = Error(911, 1, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
                    else
                    {
                        EnvChange(1, BVarChar(found), BVarChar(_database));
                        Info(5701, 1, "Changed database context to '" + found + "'.");
                        _database = found;
                    }
                }
                else if (m.Groups["raiserror"].Success)
                {
                    string message = Literal(text, m.Groups[4]);
                    int severity = int.Parse(m.Groups[5].Value), state = Math.Min(255, Math.Max(1, int.Parse(m.Groups[6].Value)));
                    // Severity 20 and above, which ends the connection on SQL Server, only sends
                    // an error token here. Any % placeholders in the message are sent unformatted
                    // rather than filled from arguments.
                    if (severity > 10)
                        failed = Error(50000, (byte)state, (byte)Math.Min(severity, 25), message);
                    else
                        Info(50000, (byte)state, message);
                }
                else
                {
                    // THROW error numbers below 50000, which SQL Server rejects, are passed
                    // through here as given.
                    failed = Error(int.Parse(m.Groups[7].Value), (byte)int.Parse(m.Groups[9].Value), 16, Literal(text, m.Groups[8]));
                }
                if (failed)
                {
                    Done(DoneError);
                    return; // the batch ends at its first error and is not recorded
                }
            }
            if (!IsServerOrSessionOnly(masked))
            {
                var batch = new KeyValuePair<string, string>(_database, text);
                if (_transaction != 0)
                    _pending.Add(batch);
                else
                    _server.Record(new[] { batch });
            }
            Done(DoneFinal);
        }

        private static bool IsServerOrSessionOnly(string masked)
        {
            if (Regex.IsMatch(masked, @"^\s*(CREATE|DROP)\s+DATABASE\b", RegexOptions.IgnoreCase)) return true;
            var withoutUse = Regex.Replace(masked, @"\bUSE\s+" + Name, " ", RegexOptions.IgnoreCase);
            return OnlySessionStatements.IsMatch(withoutUse);
        }

        #endregion

        #region T-SQL text

        // Blanks the contents of literals, quoted identifiers and comments, keeping every position.
        private static string Mask(string text)
        {
            var c = text.ToCharArray();
            int i = 0;
            while (i < c.Length)
            {
                char close = c[i] == '\'' ? '\'' : c[i] == '[' ? ']' : c[i] == '"' ? '"' : '\0';
                if (close != '\0')
                {
                    int j = i + 1;
                    while (j < c.Length && !(c[j] == close && (j + 1 >= c.Length || c[j + 1] != close)))
                    {
                        j += c[j] == close ? 2 : 1;
                    }
                    for (int k = i + 1; k < j && k < c.Length; k++) c[k] = ' ';
                    i = j + 1;
                }
                else if (c[i] == '-' && i + 1 < c.Length && c[i + 1] == '-')
                {
                    while (i < c.Length && c[i] != '\n') c[i++] = ' ';
                }
                else if (c[i] == '/' && i + 1 < c.Length && c[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? c.Length : end + 2;
                    while (i < end) c[i++] = ' ';
                }
                else
                {
                    i++;
                }
            }
            return new string(c);
        }

        // A name as written in the original text, without its [] or "" delimiters.
        private static string Identifier(string text, Group g)
        {
            var s = text.Substring(g.Index, g.Length);
            if (s.StartsWith("[")) return s.Substring(1, s.Length - 2).Replace("]]", "]");
            if (s.StartsWith("\"")) return s.Substring(1, s.Length - 2).Replace("\"\"", "\"");
            return s;
        }

        // The value of a 'string' or N'string' literal of the original text.
        private static string Literal(string text, Group g)
        {
            var s = text.Substring(g.Index, g.Length);
            int start = s.IndexOf('\'');
            return s.Substring(start + 1, s.Length - start - 2).Replace("''", "'");
        }

        #endregion

        #region Tokens and packets

        private bool Error(int number, byte state, byte severity, string message)
        {
            Message(0xAA, number, state, severity, message);
            return true;
        }

        // An error ending the request.
        private bool Fail(int number, byte state, byte severity, string message)
        {
            Error(number, state, severity, message);
            Done(DoneError);
            return true;
        }

        private void Info(int number, byte state, string message)
        {
            Message(0xAB, number, state, 0, message);
        }

        private void Message(byte token, int number, byte state, byte severity, string message)
        {
            Token(token, w =>
            {
                w.Write(number);
                w.Write(state);
                w.Write(severity);
                w.Write((ushort)message.Length);
                w.Write(Encoding.Unicode.GetBytes(message));
                w.Write(BVarChar("SQLSTANDIN"));
                w.Write(BVarChar(""));
                w.Write(1); // line number
            });
        }

        private void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, w => { w.Write(type); w.Write(newValue); w.Write(oldValue); });
        }

        /// <summary>
        /// No row count is ever reported (zero, without the count flag), so statements that change
        /// rows on SQL Server report no affected rows here.
        /// </summary>
        private void Done(ushort status)
        {
            var w = new BinaryWriter(_reply);
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0); // current command
            w.Write(0L); // row count
        }

        // A token with a USHORT length before its data.
        private void Token(byte token, Action<BinaryWriter> write)
        {
            var data = new MemoryStream();
            write(new BinaryWriter(data));
            var w = new BinaryWriter(_reply);
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data.ToArray());
        }

        private static byte[] BVarChar(string s)
        {
            return new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
        }

        private static byte[] BVarByte(byte[] b)
        {
            return new[] { (byte)b.Length }.Concat(b).ToArray();
        }

        private static string LoginString(byte[] p, int at)
        {
            int offset = BitConverter.ToUInt16(p, at), length = BitConverter.ToUInt16(p, at + 2);
            return Encoding.Unicode.GetString(p, offset, length * 2);
        }

        // The length of the ALL_HEADERS (TDS 7.2 and later) at the start of a batch or transaction request.
        private int HeadersLength(byte[] p)
        {
            return _tdsVersion >= 0x72000000 && p.Length >= 4 ? Math.Min(BitConverter.ToInt32(p, 0), p.Length) : 0;
        }

        private bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            var data = new MemoryStream();
            type = status = 0;
            payload = null;
            for (bool first = true; ; first = false)
            {
                var header = new byte[8];
                if (!ReadExactly(header, first)) return false;
                var body = new byte[Math.Max(0, ((header[2] << 8) | header[3]) - 8)];
                ReadExactly(body, false);
                if (first)
                {
                    type = header[0];
                    status = header[1];
                }
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) // end of message
                {
                    payload = data.ToArray();
                    return true;
                }
            }
        }

        private bool ReadExactly(byte[] buffer, bool endAllowed)
        {
            for (int read = 0; read < buffer.Length;)
            {
                int n = _stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    if (read == 0 && endAllowed) return false;
                    throw new IOException("The client closed the connection within a packet.");
                }
                read += n;
            }
            return true;
        }

        // Sends the reply built so far as one message, split into packets of the negotiated size.
        private void Send()
        {
            var data = _reply.ToArray();
            int max = _packetSize - 8, at = 0;
            do
            {
                int n = Math.Min(max, data.Length - at);
                bool last = at + n == data.Length;
                var packet = new byte[n + 8];
                new byte[] { ReplyPacket, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(Spid >> 8), (byte)Spid, ++_packetId, 0 }.CopyTo(packet, 0);
                Array.Copy(data, at, packet, 8, n);
                _stream.Write(packet, 0, packet.Length);
                at += n;
            } while (at < data.Length);
            _reply = new MemoryStream();
        }

        #endregion
    }
}
