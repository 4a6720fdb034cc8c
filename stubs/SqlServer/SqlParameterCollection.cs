// Stand-in for SQL Server's System.Data.SqlClient (no SQL Server here): the parameters of a command; names are matched case-insensitively.
using System;
using System.Collections.Generic;

namespace System.Data.SqlClient
{
    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlParameter(parameterName, value));
        }

        /// <summary>
        /// This stub accepts null and parameters that already belong to a collection;
        /// System.Data.SqlClient throws for both.
        /// </summary>
        public SqlParameter Add(SqlParameter value)
        {
            Items.Add(value);
            return value;
        }

        public SqlParameter this[string parameterName]
        {
            get
            {
                SqlParameter p = Find(parameterName);
                if (p == null)
                    throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
                return p;
            }
        }

        public void Clear()
        {
            Items.Clear();
        }

        internal SqlParameter Find(string parameterName)
        {
            string name = parameterName.TrimStart('@');
            foreach (SqlParameter p in Items)
            {
                if (string.Equals(p.ParameterName.TrimStart('@'), name, StringComparison.OrdinalIgnoreCase))
                    return p;
            }
            return null;
        }
    }
}
