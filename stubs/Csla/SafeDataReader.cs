// Stand-in for CSLA .NET 2.x/3.0 (not served by any registry): Csla.Data.SafeDataReader (DBNull -> empty values).
using System;
using System.Data;
using System.Globalization;

namespace Csla.Data
{
    /// <summary>
    /// This stub implements only IDisposable and the getters shown. CSLA's SafeDataReader
    /// implements IDataReader and also offers date, SmartDate and other typed getters.
    /// </summary>
    public class SafeDataReader : IDisposable
    {
        private readonly IDataReader _dataReader;

        public SafeDataReader(IDataReader dataReader)
        {
            _dataReader = dataReader;
        }

        public bool Read()
        {
            return _dataReader.Read();
        }

        public bool NextResult()
        {
            return _dataReader.NextResult();
        }

        public void Dispose()
        {
            _dataReader.Dispose();
        }

        // Column names are matched case-insensitively ("ID" and "Id" both occur).
        private int Ordinal(string name)
        {
            for (int i = 0; i < _dataReader.FieldCount; i++)
                if (string.Equals(_dataReader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException("No column named " + name);
        }

        public string GetString(string name)
        {
            return GetString(Ordinal(name));
        }

        public string GetString(int i)
        {
            object value = _dataReader.GetValue(i);
            if (value is DBNull)
                return string.Empty;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // SQLite gives Int64, Double, Decimal or text: convert whatever comes.
        public decimal GetDecimal(string name)
        {
            object value = _dataReader.GetValue(Ordinal(name));
            if (value is DBNull)
                return 0m;
            if (value is string)
                return decimal.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture);
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        public int GetInt32(string name)
        {
            object value = _dataReader.GetValue(Ordinal(name));
            if (value is DBNull)
                return 0;
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public bool GetBoolean(string name)
        {
            object value = _dataReader.GetValue(Ordinal(name));
            if (value is DBNull)
                return false;
            if (value is bool)
                return (bool)value;
            string text = value as string;
            if (text != null)
            {
                bool result;
                if (bool.TryParse(text, out result))
                    return result;
                return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture) != 0m;
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0m;
        }

        // SQLite stores Guids as text.
        public Guid GetGuid(string name)
        {
            object value = _dataReader.GetValue(Ordinal(name));
            if (value is DBNull)
                return Guid.Empty;
            if (value is Guid)
                return (Guid)value;
            if (value is byte[])
                return new Guid((byte[])value);
            return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public long GetBytes(string name, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            int i = Ordinal(name);
            if (_dataReader.IsDBNull(i))
                return 0;
            return _dataReader.GetBytes(i, fieldOffset, buffer, bufferOffset, length);
        }
    }
}
