// Stand-in for Oracle's ODP.NET (Oracle.ManagedDataAccess): hands every call to Npgsql/PostgreSQL.
// A stored-procedure command "PACKAGE.PRC_NAME" (the project runs no other kind) runs the PostgreSQL
// function of that name in the schema named after the package, its input parameters passed by name:
//   SELECT * FROM PACKAGE.PRC_NAME(X_A => @X_A, ...)
// and the result set is handed to the RefCursor output parameter as an OracleRefCursor.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;
using Oracle.ManagedDataAccess.Types;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleCommand : IDisposable
    {
        private readonly NpgsqlCommand command = new NpgsqlCommand();

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            CommandText = cmdText;
            command.Connection = conn.Npgsql;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        public int ExecuteNonQuery()
        {
            var inputs = Parameters.Where(p => p.Direction == ParameterDirection.Input).ToList();
            command.CommandText = "SELECT * FROM " + CommandText + "("
                + string.Join(", ", inputs.Select(p => p.ParameterName + " => @" + p.ParameterName)) + ")";
            command.Parameters.Clear();
            foreach (var p in inputs)
            {
                command.Parameters.Add(p.ToNpgsql());
            }
            var cursor = Parameters.FirstOrDefault(p => p.OracleDbType == OracleDbType.RefCursor && p.Direction == ParameterDirection.Output);
            if (cursor == null)
            {
                return command.ExecuteNonQuery();
            }
            cursor.Value = new OracleRefCursor(command.ExecuteReader());
            return -1;
        }

        public void Dispose() => command.Dispose();
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter this[string parameterName] => Find(p => p.ParameterName == parameterName);
    }
}
