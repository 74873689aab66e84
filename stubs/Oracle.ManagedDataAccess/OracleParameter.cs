// Stand-in for Oracle's ODP.NET (Oracle.ManagedDataAccess): hands every call to Npgsql/PostgreSQL.
// A parameter becomes an Npgsql parameter of the matching PostgreSQL type; as in ODP.NET, a value
// bound as Varchar2 is sent as its text and one bound as Int32 as an integer.
using System;
using System.Data;
using Npgsql;
using NpgsqlTypes;

namespace Oracle.ManagedDataAccess.Client
{
    public enum OracleDbType
    {
        Int32,
        RefCursor,
        Varchar2
    }

    public sealed class OracleParameter
    {
        public OracleParameter(string parameterName, OracleDbType type)
        {
            ParameterName = parameterName;
            OracleDbType = type;
        }

        public OracleParameter(string parameterName, OracleDbType type, object obj, ParameterDirection direction)
            : this(parameterName, type)
        {
            Value = obj;
            Direction = direction;
        }

        public string ParameterName { get; set; }

        public OracleDbType OracleDbType { get; set; }

        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public object Value { get; set; }

        internal NpgsqlParameter ToNpgsql()
        {
            bool isNull = Value == null || Value == DBNull.Value;
            return OracleDbType == OracleDbType.Int32
                ? new NpgsqlParameter(ParameterName, NpgsqlDbType.Integer) { Value = isNull ? DBNull.Value : Convert.ToInt32(Value) }
                : new NpgsqlParameter(ParameterName, NpgsqlDbType.Text) { Value = isNull ? DBNull.Value : Convert.ToString(Value) };
        }
    }
}
