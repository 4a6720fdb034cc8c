/*
 * Budget_Land_NewWorkWay is a CSLA child business object for one new work-way entry: its name,
 * unit, budget standard, description and an 8-byte row timestamp. Each entry is saved through its
 * own insert, update and delete stored procedures, keyed to the owning ProjectBudget's Guid.
 * Budget_Land_NewWorkWays holds these entries and fills itself from a SafeDataReader. On save it
 * deletes removed entries first, clears DeletedList, then inserts new entries and updates existing
 * ones. Unlike the transport-cost list, this list has no InsertItem, so an entry's Id comes from
 * SetID, Fetch, or the insert procedure's @newId output.
 */
using System;
using System.Text;
using Csla;
using Csla.Data;
using System.Security;
using System.Data;
using System.Data.SqlClient;
using Csla.Validation;

namespace BudgetCompile.Library
{
    [Serializable]
    public class Budget_Land_NewWorkWay : BusinessBase<Budget_Land_NewWorkWay>
    {
        #region 属性
        private int _id;
        private string _workwayname = string.Empty;
        private string _measurementunits = string.Empty;
        private decimal _standard;
        private string _description = string.Empty;
        /// <summary>
        /// Fetch fills this buffer in place; the Timestamp setter and DoInsertUpdate replace it
        /// with another array.
        /// </summary>
        private byte[] _timestamp = new Byte[8];

        /// <summary>
        /// Negative Ids are rejected with ArgumentOutOfRangeException; otherwise the value is
        /// stored without any duplicate check against the list.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }

            this._id = id;
        }

        public byte[] Timestamp
        {
            get
            {
                CanReadProperty(true);
                return _timestamp;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    throw new System.ArgumentNullException("参数时间戳为空");
                }

                // Array Equals compares references, so assigning any different array instance
                // marks the object dirty even if its bytes are equal.
                if (!_timestamp.Equals(value))
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Key and identity for data binding; read-only here, with the value set only through
        /// SetID, Fetch or an insert.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _id; }
        }

        public string WorkWayName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _workwayname; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_workwayname.Equals(value))
                {
                    _workwayname = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal Standard
        {
            // Whole values come back through Math.Floor, which drops the decimal scale, so 12.00
            // reads as 12; a value such as 12.50 is returned unchanged.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return Math.Floor(_standard) == _standard ? Math.Floor(_standard) : _standard; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_standard.Equals(value))
                {
                    _standard = value;
                    PropertyHasChanged();
                }
            }
        }

        public string MeasurementUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _measurementunits; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_measurementunits.Equals(value))
                {
                    _measurementunits = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// A fixed value returned for every instance; it isn't loaded or saved.
        /// </summary>
        public string Code
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return "0324"; }
        }

        public string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _description; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_description.Equals(value))
                {
                    _description = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion

        #region 自定义方法
        protected override object GetIdValue()
        {
            return _id;
        }

        #endregion

        #region 自定义规则

        /// <summary>
        /// WorkWayName, Description and MeasurementUnits must be non-empty. Standard must be at
        /// least 0.0001, so zero or negative values fail with the same message as a missing value.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WorkWayName", "新增工作手段名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Description", "新增工作手段必要性说明 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("MeasurementUnits", "新增工作手段计量单位 不能为空！"));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("Standard", "新增工作手段预算标准 不能为空！", 0.0001m));
        }

        #endregion

        #region 验证规则

        protected override void AddAuthorizationRules()
        {
        }

        #endregion

        #region 权限设计
        public static bool CanAddObject()
        {
            return true;
        }

        public static bool CanGetObject()
        {
            return true;
        }

        public static bool CanDeleteObject()
        {
            return true;
        }

        public static bool CanEditObject()
        {
            return true;
        }
        #endregion

        #region 工厂方法

        public static Budget_Land_NewWorkWay NewBudget_Land_NewWorkWay()
        {
            return new Budget_Land_NewWorkWay();
        }

        #endregion

        #region 数据访问

        /// <summary>
        /// Rules run at construction, so a new entry starts invalid until its required fields are
        /// filled.
        /// </summary>
        private Budget_Land_NewWorkWay()
        {
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Reads the reader's current row; the list's Fetch calls Read before each call.
        /// </summary>
        internal static Budget_Land_NewWorkWay GetBudget_Land_NewWorkWay(SafeDataReader dr)
        {
            return new Budget_Land_NewWorkWay(dr);
        }

        private Budget_Land_NewWorkWay(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        private void Fetch(SafeDataReader dr)
        {
            _id = dr.GetInt32("Id");
            _workwayname = dr.GetString("WorkWayName");
            _measurementunits = dr.GetString("MeasurementUnits");
            _standard = dr.GetDecimal("Standard");
            _description = dr.GetString("Description");
            // Copies 8 bytes into the existing buffer, then MarkOld leaves the entry clean and not
            // new.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            MarkOld();
        }

        internal void Insert(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_Land_NewWorkWays_Insert";
                    SqlParameter param = new SqlParameter("@newId", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                MarkOld();
            }
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@WorkWayName", _workwayname);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@Standard", _standard);
            cm.Parameters.AddWithValue("@Description", _description);
            SqlParameter tParam = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            tParam.Direction = ParameterDirection.Output;
            cm.Parameters.Add(tParam);
            cm.ExecuteNonQuery();
            if (isInsert)
                _id = (int)cm.Parameters["@newId"].Value;
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        internal void Update(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_Land_NewWorkWays_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    // The timestamp held since the last load or save goes out as @lastChanged
                    // together with @Id.
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        /// <summary>
        /// Clean or new entries return at once; a new entry has no stored row to remove.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            if (IsNew)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_Land_NewWorkWays_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // After deletion the entry counts as new again, so a later save would insert it
                // rather than update it.
                MarkNew();
            }
        }
        #endregion
    }

    [Serializable]
    public class Budget_Land_NewWorkWays : BusinessListBase<Budget_Land_NewWorkWays, Budget_Land_NewWorkWay>
    {
        #region 属性
        /// <summary>
        /// Only live entries are checked; removed ones in DeletedList and an empty list don't make
        /// it invalid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_Land_NewWorkWay item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Returns the first entry whose Id matches, or null if none does.
        /// </summary>
        public Budget_Land_NewWorkWay GetItem(int Id)
        {
            foreach (Budget_Land_NewWorkWay item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }
            return null;
        }

        public void Assign(Budget_Land_NewWorkWay workway)
        {
            if (!Contains(workway))
            {
                this.Add(workway);
            }
            else
            {
                throw new InvalidOperationException("已经存在该土地工作手段！");
            }
        }

        public bool Contains(Budget_Land_NewWorkWay workway)
        {
            return false;
        }

        /// <summary>
        /// Removed entries match by WorkWayName alone.
        /// </summary>
        public bool ContainsDeleted(Budget_Land_NewWorkWay workway)
        {
            foreach (Budget_Land_NewWorkWay item in this.DeletedList)
            {
                if (item.WorkWayName == workway.WorkWayName)
                {
                    return true;
                }
            }
            return false;
        }

        #region 工厂方法

        /// <summary>
        /// Internal, so only code in this library can create an empty list; it is marked as a child
        /// in the constructor.
        /// </summary>
        internal static Budget_Land_NewWorkWays NewBudget_Land_NewWorkWays()
        {
            return new Budget_Land_NewWorkWays();
        }


        #endregion

        #region 数据访问

        private Budget_Land_NewWorkWays()
        {
            MarkAsChild();
        }

        #endregion

        #region Factory Methods

        internal static Budget_Land_NewWorkWays GetBudget_Land_NewWorkWays(SafeDataReader dr)
        {
            return new Budget_Land_NewWorkWays(dr);
        }

        private Budget_Land_NewWorkWays(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        /// <summary>
        /// List-changed events are suppressed while loading and restored afterwards; the loop runs
        /// until the reader has no more rows.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_Land_NewWorkWay.GetBudget_Land_NewWorkWay(dr));
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Order matters: deletes first, then DeletedList is cleared so they aren't repeated, then
        /// each live entry is inserted or updated according to IsNew.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;
            foreach (Budget_Land_NewWorkWay item in this.DeletedList)
            {
                item.DeleteSelf(pbudget);
            }

            // If an earlier delete throws, this line is never reached, so removed entries stay
            // queued and events stay off.
            this.DeletedList.Clear();

            foreach (Budget_Land_NewWorkWay item in this)
            {
                if (item.IsNew)
                {
                    item.Insert(pbudget);
                }
                else
                {
                    item.Update(pbudget);
                }
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
