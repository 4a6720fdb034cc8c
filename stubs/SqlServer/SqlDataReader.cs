// Stand-in for SQL Server's System.Data.SqlClient (no SQL Server here): the reader over a SQLite batch;
// typed getters convert SQLite's storage (Int64, Double, TEXT Guids) to the asked type.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlDataReader : IDataReader
    {
        private readonly SqliteCommand _command;
        private readonly SqliteDataReader _reader;

        internal SqlDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            _command = command;
            _reader = reader;
        }

        public bool Read() { return _reader.FieldCount > 0 && _reader.Read(); }
        public bool NextResult() { return _reader.NextResult(); }
        public void Close() { _reader.Close(); }
        /// <summary>
        /// Disposing the reader also disposes the SQLite command made for it, which SqlDataReader
        /// does not do to its SqlCommand.
        /// </summary>
        public void Dispose() { _reader.Dispose(); _command.Dispose(); }
        public bool IsClosed { get { return _reader.IsClosed; } }
        public int Depth { get { return 0; } }
        public int RecordsAffected { get { return _reader.RecordsAffected; } }
        public DataTable GetSchemaTable() { return _reader.GetSchemaTable(); }

        public int FieldCount { get { return _reader.FieldCount; } }
        public string GetName(int i) { return _reader.GetName(i); }
        public string GetDataTypeName(int i) { return _reader.GetDataTypeName(i); }
        public Type GetFieldType(int i) { return _reader.GetFieldType(i); }
        public object GetValue(int i) { return _reader.GetValue(i); }
        public bool IsDBNull(int i) { return _reader.IsDBNull(i); }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < _reader.FieldCount; i++)
            {
                if (string.Equals(_reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            throw new IndexOutOfRangeException(name);
        }

        public int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        /// <summary>
        /// These getters convert with Convert.To*, so an Int64 read as Int32 or a string read as
        /// DateTime succeeds; SqlDataReader throws InvalidCastException when the stored type is not
        /// the one asked for.
        /// </summary>
        public bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }

        public Guid GetGuid(int i)
        {
            object value = GetValue(i);
            if (value is Guid)
                return (Guid)value;
            if (value is byte[])
                return new Guid((byte[])value);
            return new Guid((string)value);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            byte[] data = (byte[])GetValue(i);
            if (buffer == null)
                return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - fieldOffset));
            Array.Copy(data, fieldOffset, buffer, bufferoffset, count);
            return count;
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            string data = GetString(i);
            if (buffer == null)
                return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - fieldoffset));
            data.CopyTo((int)fieldoffset, buffer, bufferoffset, count);
            return count;
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }
    }
}
