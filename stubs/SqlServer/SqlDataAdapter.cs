// Stand-in for SQL Server's System.Data.SqlClient (no SQL Server here): fills a DataSet with every result set of the command, as it stands at Fill time.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlDataAdapter
    {
        private readonly SqlCommand _command;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            _command = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            int rows = 0;
            using (SqliteCommand command = _command.Prepare())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0)
                        continue;
                    // This always adds new tables, named from the set's table count;
                    // SqlDataAdapter would put rows into an existing table named Table instead.
                    DataTable table = new DataTable(dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count);
                    for (int i = 0; i < reader.FieldCount; i++)
                        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        table.Rows.Add(values);
                        rows++;
                    }
                    dataSet.Tables.Add(table);
                } while (reader.NextResult());
            }
            return rows;
        }
    }
}
