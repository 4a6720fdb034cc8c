/*
 * Loads one work-mode record for a standard version and id from the version's database as a
 * read-only CSLA object. The first result set fills the scalar fields, the next two fill the base
 * and added condition lists, and unless IsOther is set a second stored procedure fills Standard
 * with rows for the record's table name. Loaded objects are kept in a static dictionary keyed by
 * version text followed by the id. GetWorkWay fills that cache on a miss, GetAllWorkWays swaps in
 * a whole dictionary, and InvalidateCache drops it so later lookups go back to the database.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;

namespace BudgetCompile.Library.Standard
{
    /// <summary>
    /// 工作模式
    /// </summary>
    [Serializable()]
    public class WorkWay : ReadOnlyBase<WorkWay>
    {
        /// <summary>
        /// 标准版本
        /// </summary>
        public string Version
        {
            get { return _version; }
        }

        private string _version = string.Empty;

        /// <summary>
        /// 基本条件集合
        /// </summary>
        public BaseConditionList Baseconditions
        {
            get { return _baseconditions; }
        }

        /// <summary>
        /// 附加条件集合
        /// </summary>
        public AddedConditionList Addedconditions
        {
            get { return _addedconditions; }
        }

        /// <summary>
        /// 依据标准
        /// </summary>
        public System.Data.DataSet Standard
        {
            get { return _standard; }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 报告名称
        /// </summary>
        public string ReportName
        {
            get { return _reportname; }
        }

        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            get { return _code; }
        }

        /// <summary>
        /// 计算方式
        /// </summary>
        public string Tablename
        {
            get { return _tablename; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Remark
        {
            get { return _remark; }
        }

        /// <summary>
        /// 仅计算项目配购
        /// </summary>
        public bool Onlybase
        {
            get { return _onlybase; }
        }

        /// <summary>
        /// 是否另类方式计算
        /// </summary>
        public bool IsOther
        {
            get { return _isother; }
        }

        /// <summary>
        /// 是否运用工单价基数（数据中心，显微镜）
        /// </summary>
        public bool GDJZ_Base
        {
            get { return _GDJZ_Base; }
        }

        /// <summary>
        /// Lb栏
        /// 用于 “制定预算”时的excel选择栏
        /// </summary>
        public string Lb
        {
            get { return _lb; }
        }

        /// <summary>
        /// 计量单位字符串
        /// </summary>
        public string Measurementunits
        {
            get { return _measurementunits; }
        }

        /// <summary>
        /// CSLA uses this value as the object's identity, so two instances with the same database
        /// id count as the same object.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        /// <summary>
        /// Returns the name, so the object shows as its name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        private BaseConditionList _baseconditions;

        private AddedConditionList _addedconditions;

        private System.Data.DataSet _standard;

        private int _id;

        private string _name = string.Empty;

        private string _reportname = string.Empty;

        private string _code = string.Empty;

        private string _tablename = string.Empty;

        private string _remark = string.Empty;

        /// <summary>
        /// Starts as true, so if the fetch reads no row this stays true while every other field
        /// keeps its empty or zero default.
        /// </summary>
        private bool _onlybase = true;

        private bool _isother;

        private bool _GDJZ_Base;

        private string _lb = string.Empty;

        private string _measurementunits = string.Empty;

        /// <summary>
        /// Shared by every caller in the process and created lazily; keys are version plus id text,
        /// e.g. version "A" with id 12 is stored under "A12".
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, WorkWay> _workways;

        /// <summary>
        /// The private constructor means instances come only from the data portal via GetWorkWay.
        /// </summary>
        private WorkWay() { }

        /// <summary>
        /// 获取工作模式 （workversion，    Id)
        /// </summary>
        public static WorkWay GetWorkWay(string version, int Id)
        {
            if (_workways == null)
            {
                _workways = new System.Collections.Generic.Dictionary<string, WorkWay>();
            }
            // On a miss the record is fetched once and stored, so a second call with the same
            // version and id returns the same instance without a database trip.
            if (!_workways.ContainsKey(version + Id.ToString()))
            {
                WorkWay work = DataPortal.Fetch<WorkWay>(new Criteria(Id, version));
                _workways.Add(version + Id.ToString(), work);
            }
            return _workways[version + Id.ToString()];
        }

        /// <summary>
        /// 获取所有工作模式（一次性获取）
        /// </summary>
        public static void GetAllWorkWays(System.Collections.Generic.Dictionary<string, WorkWay> allworkway)
        {
            // Stores the caller's dictionary itself as the cache, so its keys must use the same
            // version-plus-id form for GetWorkWay to find entries.
            _workways = allworkway;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void InvalidateCache()
        {
            // After this, the next GetWorkWay creates an empty dictionary and fetches again.
            _workways = null;
        }

        private void DataPortal_Fetch(Criteria criteria)
        {
            // Each standard version can point to its own database, so the connection string is
            // chosen from the criteria's version.
            using (SqlConnection cn = new SqlConnection(Database.BudgetStandardConnection(criteria.Version)))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.CommandText = "prApp_workway_byId_Select";
                    cm.Parameters.AddWithValue("@ID", criteria.Id);
                    // CSLA's SafeDataReader returns empty or default values for database nulls
                    // instead of throwing.
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        // Only the first row is read; with no row the fields keep their defaults
                        // and both condition lists stay null.
                        if (dr.Read())
                        {
                            _id = dr.GetInt32("ID");
                            _code = dr.GetString("Code");
                            _name = dr.GetString("Name");
                            _reportname = dr.GetString("ReportName");
                            _tablename = dr.GetString("TableName");
                            _measurementunits = dr.GetString("Unit");
                            _remark = dr.GetString("Remark");
                            _onlybase = dr.GetBoolean("OnlyBase");
                            _isother = dr.GetBoolean("IsOther");
                            _GDJZ_Base = dr.GetBoolean("GDJZ_Base");
                            _lb = dr.GetString("Lb");
                            _version = criteria.Version;
                            // The procedure returns three result sets in a fixed order, so the
                            // base conditions must be read from the second and the added
                            // conditions from the third.
                            dr.NextResult();
                            _baseconditions = BaseConditionList.GetBaseConditionList(dr);
                            dr.NextResult();
                            _addedconditions = AddedConditionList.GetAddedConditionList(dr);
                        }
                    }

                    // Runs after the reader is disposed, because the same connection and command
                    // are reused for a second query. With no row found, _isother is false, so this
                    // also runs with an empty table name.
                    if (!_isother)
                    {
                        //获取依据标准
                        System.Data.SqlClient.SqlDataAdapter sda = new System.Data.SqlClient.SqlDataAdapter(cm);
                        cm.CommandText = "prApp_Standard_Select";
                        // Clearing removes @ID so only @TableName reaches the second procedure.
                        cm.Parameters.Clear();
                        cm.Parameters.AddWithValue("@TableName", _tablename);
                        _standard = new System.Data.DataSet();
                        // Fill adds one DataTable to the set for each result set the procedure
                        // returns.
                        sda.Fill(_standard);
                    }
                }
            }
        }
        /// <summary>
        /// Carries the id and version through the data portal, so it must stay serializable.
        /// </summary>
        [System.Serializable()]
        private class Criteria
        {
            private int _id;

            /// <summary>
            /// 标准版本
            /// </summary>
            public string Version
            {
                get { return _version; }
            }

            private string _version = string.Empty;

            public int Id
            {
                get { return _id; }
            }

            public Criteria(int id, string version)
            {
                _id = id;
                _version = version;
            }
        }

    }

}
