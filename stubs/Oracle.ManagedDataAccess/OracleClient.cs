// STAND-IN for Oracle.ManagedDataAccess.Client (Oracle's managed ADO.NET provider, ODP.NET).
// Why: no net48 package of it is served here and there is no Oracle server; the installer's Oracle
// checks run against a local PostgreSQL instead, through package Npgsql.
// How: OracleConnection hands every call on to an NpgsqlConnection. The Oracle "Data Source" in
// EZConnect form  [//]host[:port]/service  means PostgreSQL host, port (default 5432) and database
// "service"; "User Id" and "Password" are passed on unchanged. Without "/service" no database is
// named (PostgreSQL then uses the database named after the user). Commands are Npgsql commands, so
// SQL runs in PostgreSQL's dialect (e.g. "SELECT COUNT(*) FROM APP" works). Only the members the
// installer calls are provided.

using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>Keys "User Id", "Password" and "Data Source".</summary>
    public sealed class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        private const string UserIdKey = "User Id";
        private const string PasswordKey = "Password";
        private const string DataSourceKey = "Data Source";

        public OracleConnectionStringBuilder()
        {
        }

        public OracleConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string UserID
        {
            get => Get(UserIdKey);
            set => this[UserIdKey] = value;
        }

        public string Password
        {
            get => Get(PasswordKey);
            set => this[PasswordKey] = value;
        }

        public string DataSource
        {
            get => Get(DataSourceKey);
            set => this[DataSourceKey] = value;
        }

        private string Get(string key) =>
            TryGetValue(key, out object value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>An Oracle connection that is really a PostgreSQL connection (see the top of the file).</summary>
    public sealed class OracleConnection : IDbConnection
    {
        private string _connectionString;
        private NpgsqlConnection _inner;

        public OracleConnection(string connectionString)
        {
            _connectionString = connectionString ?? string.Empty;
        }

        public string ConnectionString
        {
            get => _connectionString;
            set
            {
                if (State != ConnectionState.Closed)
                {
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                }
                _connectionString = value ?? string.Empty;
                _inner?.Dispose();
                _inner = null;
            }
        }

        public int ConnectionTimeout => Inner.ConnectionTimeout;

        public string Database => Inner.Database;

        public ConnectionState State => _inner?.State ?? ConnectionState.Closed;

        public void Open() => Inner.Open();

        public void Close() => _inner?.Close();

        public IDbCommand CreateCommand() => Inner.CreateCommand();

        public IDbTransaction BeginTransaction() => Inner.BeginTransaction();

        public IDbTransaction BeginTransaction(IsolationLevel il) => Inner.BeginTransaction(il);

        public void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);

        public void Dispose()
        {
            _inner?.Dispose();
            _inner = null;
        }

        private NpgsqlConnection Inner => _inner ??= new NpgsqlConnection(ToNpgsql(_connectionString));

        /// <summary>"User Id=u;Password=p;Data Source=host:port/service" to an Npgsql connection string.</summary>
        private static string ToNpgsql(string oracleConnectionString)
        {
            var oracle = new OracleConnectionStringBuilder(oracleConnectionString);
            string dataSource = oracle.DataSource.Trim();
            if (dataSource.StartsWith("//", StringComparison.Ordinal))
            {
                dataSource = dataSource.Substring(2);
            }

            string hostAndPort = dataSource;
            string service = string.Empty;
            int slash = dataSource.IndexOf('/');
            if (slash >= 0)
            {
                hostAndPort = dataSource.Substring(0, slash);
                service = dataSource.Substring(slash + 1).Split('/', ':')[0];
            }

            string host = hostAndPort;
            int port = 5432;
            int colon = hostAndPort.LastIndexOf(':');
            if (colon >= 0 && colon > hostAndPort.LastIndexOf(']'))
            {
                host = hostAndPort.Substring(0, colon);
                string portText = hostAndPort.Substring(colon + 1);
                if (!int.TryParse(portText, NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
                {
                    throw new ArgumentException($"Invalid port '{portText}' in Data Source '{oracle.DataSource}'.");
                }
            }
            host = host.Trim('[', ']');
            if (host.Length == 0)
            {
                throw new ArgumentException($"Data Source '{oracle.DataSource}' names no host (expected host[:port]/service).");
            }

            var npgsql = new NpgsqlConnectionStringBuilder
            {
                Host = host,
                Port = port,
                Username = oracle.UserID,
                Password = oracle.Password,
            };
            if (service.Length > 0)
            {
                npgsql.Database = service;
            }
            return npgsql.ConnectionString;
        }
    }
}
