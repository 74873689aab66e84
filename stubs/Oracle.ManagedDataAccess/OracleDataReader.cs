// Stand-in for Oracle's ODP.NET (Oracle.ManagedDataAccess): hands every call to Npgsql/PostgreSQL.
// Reads the rows of a routine's result set through the Npgsql reader it wraps; column names are
// matched without regard to case, as Oracle's upper-case names meet PostgreSQL's lower-case ones.
using System;
using Npgsql;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleDataReader : IDisposable
    {
        private readonly NpgsqlDataReader reader;

        internal OracleDataReader(NpgsqlDataReader reader)
        {
            this.reader = reader;
        }

        public object this[string name] => reader[GetOrdinal(name)];

        public int GetOrdinal(string name) => reader.GetOrdinal(name);

        public bool IsDBNull(int i) => reader.IsDBNull(i);

        public bool Read() => reader.Read();

        public void Dispose() => reader.Dispose();
    }
}
