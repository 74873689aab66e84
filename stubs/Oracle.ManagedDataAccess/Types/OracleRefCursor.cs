// Stand-in for Oracle's ODP.NET (Oracle.ManagedDataAccess): hands every call to Npgsql/PostgreSQL.
// The value of a RefCursor output parameter: the result set of the routine the command ran.
using Npgsql;
using Oracle.ManagedDataAccess.Client;

namespace Oracle.ManagedDataAccess.Types
{
    public sealed class OracleRefCursor
    {
        private readonly NpgsqlDataReader reader;

        internal OracleRefCursor(NpgsqlDataReader reader)
        {
            this.reader = reader;
        }

        public OracleDataReader GetDataReader() => new OracleDataReader(reader);
    }
}
