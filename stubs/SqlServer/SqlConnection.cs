// Stand-in for SQL Server's System.Data.SqlClient (no SQL Server here): a connection to a SQLite database through Mono.Data.Sqlite.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        // connectionString is a SQLite one, e.g. "Data Source=BudgetCompile.db".
        // Enlist=N: every call opens its own connection; enlisted in the caller's TransactionScope
        // they would keep the database file locked against the next connection.
        public SqlConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString.TrimEnd(';', ' ') + ";Enlist=N");
        }

        public void Open()
        {
            Inner.Open();
        }

        public SqlCommand CreateCommand()
        {
            return new SqlCommand(this);
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }
}
