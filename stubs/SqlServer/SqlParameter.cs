// Stand-in for SQL Server's System.Data.SqlClient (no SQL Server here): a command parameter.
using System;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter
    {
        internal readonly string ParameterName;

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
            Direction = ParameterDirection.Input;
        }

        /// <summary>
        /// This constructor is internal here, while SqlParameter(string, object) is public in
        /// SqlClient.
        /// </summary>
        internal SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
            Direction = ParameterDirection.Input;
        }

        public SqlDbType SqlDbType { get; set; }

        public ParameterDirection Direction { get; set; }

        public object Value { get; set; }
    }
}
