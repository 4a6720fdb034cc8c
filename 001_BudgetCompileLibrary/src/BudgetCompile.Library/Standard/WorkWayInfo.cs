/*
 * Holds the id, code, name and unit of one work-mode row as a read-only CSLA object. Instances are
 * built only by the internal constructor from the reader's current row; WorkWayList calls it once
 * per row and keeps the results as its items.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;

namespace BudgetCompile.Library.Standard
{
    /// <summary>
    /// 工作模式
    /// </summary>
    [Serializable()]
    public class WorkWayInfo : ReadOnlyBase<WorkWayInfo>
    {
        private int _id;

        public int Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Code
        {
            get { return _code; }
        }

        public string Measurementunits
        {
            get { return _measurementunits; }
        }

        /// <summary>
        /// CSLA uses the id as this object's identity.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        /// <summary>
        /// Returns the name, so list controls bound to these items show names.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        private string _name = string.Empty;

        private string _code = string.Empty;

        private string _measurementunits = string.Empty;

        private WorkWayInfo() { }

        /// <summary>
        /// Reads the ID, Code, Name and Unit columns of the current row; the caller must already
        /// have advanced the reader with Read.
        /// </summary>
        internal WorkWayInfo(SafeDataReader dr)
        {
            _id = dr.GetInt32("ID");
            _code = dr.GetString("Code");
            _name = dr.GetString("Name");
            _measurementunits = dr.GetString("Unit");
        }
    }
}
