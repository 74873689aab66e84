// Stand-in for Oracle's ODP.NET (Oracle.ManagedDataAccess): hands every call to Npgsql/PostgreSQL.
// The connection string is an Npgsql one; the connection is a PostgreSQL connection.
using System;
using Npgsql;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Npgsql;

        public OracleConnection(string connectionString)
        {
            Npgsql = new NpgsqlConnection(connectionString);
        }

        public void Open() => Npgsql.Open();

        public void Dispose() => Npgsql.Dispose();
    }
}
