// Stand-in for SQL Server's System.Data.SqlClient (no SQL Server here): a command; a stored procedure is
// the SQLite batch kept under its name in table Procedures(Name, Body) of the same database.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : IDisposable
    {
        private static readonly Regex ParameterInBody = new Regex(@"@[A-Za-z_][A-Za-z0-9_]*");

        private readonly SqlConnection _connection;
        private readonly SqlParameterCollection _parameters = new SqlParameterCollection();

        internal SqlCommand(SqlConnection connection)
        {
            _connection = connection;
            CommandType = CommandType.Text;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public SqlParameterCollection Parameters
        {
            get { return _parameters; }
        }

        // Runs the whole batch; output parameters take the columns of the same name in the last row returned.
        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                string[] names = null;
                object[] lastRow = null;
                do
                {
                    if (reader.FieldCount == 0)
                        continue;
                    while (reader.Read())
                    {
                        names = new string[reader.FieldCount];
                        lastRow = new object[reader.FieldCount];
                        for (int i = 0; i < names.Length; i++)
                        {
                            names[i] = reader.GetName(i);
                            lastRow[i] = reader.GetValue(i);
                        }
                    }
                } while (reader.NextResult());
                int affected = reader.RecordsAffected;
                SetOutputParameters(names, lastRow);
                return affected;
            }
        }

        public SqlDataReader ExecuteReader()
        {
            SqliteCommand command = Prepare();
            return new SqlDataReader(command, command.ExecuteReader());
        }

        // First column of the first row, typed as SQL Server would give it: Int32 for an integer that fits, Decimal for a real; null when no row.
        public object ExecuteScalar()
        {
            using (SqliteCommand command = Prepare())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                object result = null;
                if (reader.FieldCount > 0 && reader.Read())
                    result = reader.GetValue(0);
                while (reader.NextResult())
                {
                }
                if (result is long && (long)result >= int.MinValue && (long)result <= int.MaxValue)
                    return (int)(long)result;
                if (result is double)
                    return (decimal)(double)result;
                return result;
            }
        }

        public void Dispose()
        {
        }

        // A SQLite command holding the batch, with every @name the batch uses bound from Parameters.
        internal SqliteCommand Prepare()
        {
            // A missing procedure or parameter gives an InvalidOperationException here, where SQL
            // Server reports a SqlException. Every @name found in the text must be in Parameters,
            // even one inside a string literal, and supplied parameters the text never names are
            // not passed on.
            string batch = CommandType == CommandType.StoredProcedure ? ProcedureBody(CommandText) : CommandText;
            SqliteCommand command = _connection.Inner.CreateCommand();
            command.CommandText = batch;
            List<string> bound = new List<string>();
            foreach (Match m in ParameterInBody.Matches(batch))
            {
                if (bound.Contains(m.Value))
                    continue;
                bound.Add(m.Value);
                SqlParameter p = _parameters.Find(m.Value);
                if (p == null)
                {
                    command.Dispose();
                    throw new InvalidOperationException("Procedure or batch '" + CommandText + "' expects parameter '" + m.Value + "', which was not supplied.");
                }
                command.Parameters.Add(new SqliteParameter(m.Value, ToSqlite(p.Value)));
            }
            return command;
        }

        private string ProcedureBody(string name)
        {
            using (SqliteCommand command = _connection.Inner.CreateCommand())
            {
                command.CommandText = "SELECT Body FROM Procedures WHERE Name = @name COLLATE NOCASE";
                command.Parameters.Add(new SqliteParameter("@name", name));
                object body = command.ExecuteScalar();
                if (body == null || body is DBNull)
                    throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
                return (string)body;
            }
        }

        // Guid as its "D" string (TEXT columns), bool as 0/1, decimal as a REAL (NUMERIC columns keep a number).
        private static object ToSqlite(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Guid)
                return ((Guid)value).ToString("D");
            if (value is bool)
                return (bool)value ? 1L : 0L;
            if (value is decimal)
                return (double)(decimal)value;
            if (value is Enum)
                return Convert.ToInt64(value);
            return value;
        }

        /// <summary>
        /// ReturnValue parameters are treated like output parameters and take a same-named column;
        /// SQL Server gives them the procedure's return code instead.
        /// </summary>
        private void SetOutputParameters(string[] names, object[] lastRow)
        {
            foreach (SqlParameter p in _parameters.Items)
            {
                if (p.Direction == ParameterDirection.Input)
                    continue;
                p.Value = DBNull.Value;
                if (names == null)
                    continue;
                string column = p.ParameterName.TrimStart('@');
                for (int i = 0; i < names.Length; i++)
                {
                    if (!string.Equals(names[i], column, StringComparison.OrdinalIgnoreCase) || lastRow[i] is DBNull)
                        continue;
                    if (p.SqlDbType == SqlDbType.Int)
                        p.Value = Convert.ToInt32(lastRow[i]);
                    else if (p.SqlDbType == SqlDbType.Timestamp)
                        p.Value = (byte[])lastRow[i];
                    else
                        p.Value = lastRow[i];
                }
            }
        }
    }
}
