/*
 * Holds one CSLA child expense line of a project budget: two counts (days, persons), two
 * per-person-day rates, flat amounts, text fields, a sequence number and a row timestamp. The two
 * rate amounts are rate × days × persons ÷ 10000, and Budget adds them to the flat amounts and
 * rounds to two decimals. AddBusinessRules requires the text fields, counts of at least 1, a
 * positive Budget, and a Budget per person-day of at most 450 in rate units. Objects come only
 * from the factory methods, either blank or loaded from a SafeDataReader row. The parent list then
 * calls Insert, Update or DeleteSelf, which run stored procedures and keep the id and timestamp
 * they return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Security.Principal;
using System.Security;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 会议费
    /// </summary>
    [Serializable]
    public class Budget_HYF : BusinessBase<Budget_HYF>
    {
        /// <summary>
        /// These static fields hold the code and display name for this fee type and are shared by
        /// every instance; being public and non-readonly, any caller can reassign them.
        /// </summary>
        public static string FYCode = "F40";
        public static string FYName = "会议费";

        private int _id;
        private string _HYMC = String.Empty;
        private int _days;
        private int _personnum;
        private decimal _ZSFZCBZ;
        private decimal _HSFZCBZ;
        private decimal _JTF;
        private decimal _CDZJ;
        private decimal _ZLF;
        private decimal _other;
        private string _remark = String.Empty;
        /// <summary>
        /// This is the ordering key; Budget_HYFs.InsertItem sets it to 10 for the first item and to
        /// the last sorted value plus 10.1 after that.
        /// </summary>
        private decimal _sequence;
        // 2013-10-24 update
        private string _HYBYXSM = String.Empty;
        private string _HYZYNR = String.Empty;
        private string _classify = String.Empty;
        // 2013-10-24-end

        public void SetID(int id)
        {
            // Zero is accepted and only negatives throw; the id is set without PropertyHasChanged,
            // so calling SetID alone does not mark the object dirty.
            if (id < 0) 
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }
            _id = id;
        }

        private byte[] _timestamp = new byte[8];
        public Byte[] Timestamp
        {
            get
            {
                CanReadProperty(true);
                return _timestamp;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) throw new ArgumentNullException("参数时间戳为空");
                // This compares array references, not bytes, so assigning a different array with
                // the same contents still counts as a change.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// IsClassify skips the permission checks and PropertyHasChanged, so setting it never marks
        /// the object dirty, and Fetch and DoInsertUpdate neither load nor save it.
        /// </summary>
        private bool _isClassify = false;
        public bool IsClassify
        {
            get
            {
               return _isClassify;
            }
            set
            {
                _isClassify = value;
            }
        }

        /// <summary>
        /// This re-runs every registered rule at once; the list's InsertItem calls it before adding
        /// an item.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// InterfaceClassify is kept in memory only and is neither fetched nor passed to the stored
        /// procedures.
        /// </summary>
        private string _interfaceclassify = String.Empty;
        public string InterfaceClassify
        {
            get
            {
                CanReadProperty(true);
                return _interfaceclassify;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// This attribute marks Id as the primary key and an identity column for data-binding
        /// tools; Id has no setter, so it changes only through SetID, Fetch or an insert.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }

        public string HYMC
        {
            get
            {
                CanReadProperty(true);
                return _HYMC;
            }
            set
            {
                CanWriteProperty(true);
                // Null is turned into an empty string, so the StringRequired rule sees "" and
                // fails instead of getting a null value.
                if (value == null) value = string.Empty;
                if (_HYMC != value)
                {
                    _HYMC = value;
                    PropertyHasChanged();
                }
            }
        }

        // 2013-10-24 update
        public string HYBYXSM
        {
            get
            {
                CanReadProperty(true);
                return _HYBYXSM;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_HYBYXSM != value)
                {
                    _HYBYXSM = value;
                    PropertyHasChanged();
                }
            }
        }

        public string HYZYNR
        {
            get
            {
                CanReadProperty(true);
                return _HYZYNR;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_HYZYNR != value)
                {
                    _HYZYNR = value;
                    PropertyHasChanged();
                }
            }
        }
        // 2013-10-24-end

        public int Days
        {
            get
            {
                CanReadProperty(true);
                return _days;
            }
            set
            {
                CanWriteProperty(true);
                // As in the other setters, PropertyHasChanged runs only when the value really
                // differs; it marks the object dirty and checks the rules for this property name.
                if (_days != value)
                {
                    _days = value;
                    PropertyHasChanged();
                }
            }
        }

        public int PersonNum
        {
            get
            {
                CanReadProperty(true);
                return _personnum;
            }
            set
            {
                CanWriteProperty(true);
                if (_personnum != value)
                {
                    _personnum = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal ZSFZCBZ
        {
            get
            {
                CanReadProperty(true);
                return _ZSFZCBZ;
            }
            set
            {
                CanWriteProperty(true);
                if (_ZSFZCBZ != value)
                {
                    _ZSFZCBZ = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// This reads the fields directly after an explicit read check on each of its three inputs,
        /// and throws SecurityException if any read is denied. Example: rate 300, 2 days, 50
        /// persons gives 300 × 2 × 50 ÷ 10000 = 3.
        /// </summary>
        public decimal ZSFJE
        {
            get 
            {
                if (CanReadProperty("ZSFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                    return _ZSFZCBZ * _days * _personnum / 10000;
                else
                    throw new SecurityException("读取ZSFJE属性被禁止!");
            }
        }

        public decimal HSFZCBZ
        {
            get
            {
                CanReadProperty(true);
                return _HSFZCBZ;
            }
            set
            {
                CanWriteProperty(true);
                if (_HSFZCBZ != value)
                {
                    _HSFZCBZ = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// This works the same way as ZSFJE but uses HSFZCBZ; for example, rate 150, 2 days, 50
        /// persons gives 1.5.
        /// </summary>
        public decimal HSFJE
        {
            get
            {
                if (CanReadProperty("HSFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                    return _HSFZCBZ * _days * _personnum / 10000;
                else
                    throw new SecurityException("读取HSFJE属性被禁止!");
            }
        }

        public decimal JTF
        {
            get
            {
                CanReadProperty(true);
                return _JTF;
            }
            set
            {
                CanWriteProperty(true);
                if (_JTF != value)
                {
                    _JTF = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal CDZJ
        {
            get
            {
                CanReadProperty(true);
                return _CDZJ;
            }
            set
            {
                CanWriteProperty(true);
                if (_CDZJ != value)
                {
                    _CDZJ = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal ZLF
        {
            get
            {
                CanReadProperty(true);
                return _ZLF;
            }
            set
            {
                CanWriteProperty(true);
                if (_ZLF != value)
                {
                    _ZLF = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal Other
        {
            get
            {
                CanReadProperty(true);
                return _other;
            }
            set
            {
                CanWriteProperty(true);
                if (_other != value)
                {
                    _other = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// The total is formatted with "F2" and parsed back, which rounds it to two decimals.
        /// Example: 3 + 1.5 + 0.256 = 4.756, formatted as "4.76" and returned as 4.76. Any
        /// SecurityException from ZSFJE or HSFJE passes through to the caller.
        /// </summary>
        public decimal Budget
        {
            get
            {
                return decimal.Parse((ZSFJE + HSFJE + _JTF + _CDZJ + _ZLF + _other).ToString("F2"));
            }
        }

        public string Remark
        {
            get
            {
                CanReadProperty(true);
                return _remark;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal Sequence
        {
            get
            {
                CanReadProperty(true);
                return _sequence;
            }
            set
            {
                CanWriteProperty(true);
                if (_sequence != value)
                {
                    _sequence = value;
                    PropertyHasChanged();
                }
            }
        }

        // 2013-10-25 update
        public string Classify
        {
            get
            {
                CanReadProperty(true);
                return _classify;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // Equals is called on the field, which stays non-null here because every
                // assignment either normalises null or comes from SafeDataReader.GetString.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// EcoClassId returns a fixed code whatever the object's state, and it is neither loaded
        /// nor saved.
        /// </summary>
        public string EcoClassId
        {
            get
            {
                CanReadProperty(true);
                return "30215";
            }
        }
        // 2013-10-25 update-end


        protected override Object GetIdValue()
        {
            // CSLA uses this value for object identity, so two items with the same _id are treated
            // as equal.
            return _id;
        }

        protected override void AddBusinessRules()
        {
            // The rules for the text fields and the counts are attached to their own property
            // names, while the two budget rules use the names "Budget" and "BudgetStand".
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("HYMC", "会议名称 不能为空！"));
            // 2013-10-24 update
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("HYBYXSM", "会议必要性说明 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("HYZYNR", "会议主要内容和预期成果 不能为空！"));
            // 2013-10-24 updata-end
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("Days", "会议天数不能小于1！", 1));
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("PersonNum", "会议人数不能小于1！", 1));

            // 预算=0规则
            ValidationRules.AddRule<Budget_HYF>(BudgetCheck, "Budget");
            // 标准差不能大于规定值规则
            ValidationRules.AddRule<Budget_HYF>(BudgetStandCheck, "BudgetStand");
        }

        /// <summary>
        /// The rule fails for zero or negative totals, so a line with all amounts at 0 is invalid.
        /// The error text comes from CGSBgtError with the failing value.
        /// </summary>
        private static bool BudgetCheck<T>(T target, RuleArgs e) where T : Budget_HYF
        {
            decimal budget = target.Budget;
            if (budget <= 0)
            {
                e.Description = CGSBgtError.FYHJBudgetError(budget);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The rule fails straight away when days × persons is 0, which also avoids dividing by
        /// zero.
        /// </summary>
        private static bool BudgetStandCheck<T>(T target, RuleArgs e) where T : Budget_HYF
        {
            if (target.Days * target.PersonNum == 0)
            {
                return false;
            }

            // This turns Budget back into an amount per person per day in rate units. Example:
            // Budget 4.75, 2 days, 50 persons gives 4.75 × 10000 ÷ 100 = 475, which is over 450
            // and fails; Budget 3 gives 300, which passes.
            decimal budgetStand = target.Budget * 10000 / (target.Days * target.PersonNum);
            if (budgetStand > 450)
            {
                e.Description = CGSBgtError.HYF_BudgetStandardError(budgetStand);
                return false;
            }
            else
            {
                return true;
            }
        }

        protected override void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// All four permission checks return true unconditionally.
        /// </summary>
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

        #region Factory Methods

        /// <summary>
        /// NewBudget_HYF is public and creates a blank item, while GetBudget_HYF is internal and is
        /// used by the list's Fetch for each row.
        /// </summary>
        public static Budget_HYF NewBudget_HYF()
        {
            return new Budget_HYF();
        }

        internal static Budget_HYF GetBudget_HYF(SafeDataReader dr)
        {
            return new Budget_HYF(dr);
        }

        /// <summary>
        /// MarkAsChild means the item is saved only through its parent list. Running the rules at
        /// once makes a blank item invalid from the start, because the required strings are empty
        /// and the counts are 0.
        /// </summary>
        private Budget_HYF()
        { /* require use of factory method */
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Fetch has to run before CheckRules so that the rules judge the loaded values and not the
        /// defaults.
        /// </summary>
        private Budget_HYF(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Columns are read by name. MarkOld clears IsNew and IsDirty, so the list later calls
        /// Update rather than Insert for this item, and only if it is edited.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            // Parameters
            _id = dr.GetInt32("Id");
            _HYMC = dr.GetString("HYMC");
            // 2013-10-24 update
            _HYBYXSM = dr.GetString("HYBYXSM");
            _HYZYNR = dr.GetString("HYZYNR");
            // 2013-10-24 update-end
            _days = dr.GetInt32("Days");
            _personnum = dr.GetInt32("PersonNum");
            _ZSFZCBZ = dr.GetDecimal("ZSFZCBZ");
            _HSFZCBZ = dr.GetDecimal("HSFZCBZ");
            _JTF = dr.GetDecimal("JTF");
            _CDZJ = dr.GetDecimal("CDZJ");
            _ZLF = dr.GetDecimal("ZLF");
            _other = dr.GetDecimal("Other");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            // 2013-10-24 update
            _classify = dr.GetString("Classify");
            // 2013-10-24 update-end
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            MarkOld();
        }

        /// <summary>
        /// A clean item is skipped. Each call opens its own connection.
        /// </summary>
        internal void Insert(ProjectBudget pbudget)
        {
            if (!this.IsDirty)
            {
                return;
            }
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_HYFs_Insert";
                    // The @newId output parameter must be added before DoInsertUpdate runs,
                    // because that method reads it back when isInsert is true.
                    SqlParameter nid = new SqlParameter("@newId", SqlDbType.Int);
                    nid.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(nid);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                MarkOld();
            }
        }

        /// <summary>
        /// The insert and update procedures share this parameter set; pbid is the parent
        /// ProjectBudget's Guid id. The output values can be read only after ExecuteNonQuery.
        /// </summary>
        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@HYMC", _HYMC);
            // 2013-10-24 update
            cm.Parameters.AddWithValue("@HYBYXSM", _HYBYXSM);
            cm.Parameters.AddWithValue("@HYZYNR", _HYZYNR);
            // 2013-10-24 update-end
            cm.Parameters.AddWithValue("@Days", _days);
            cm.Parameters.AddWithValue("@PersonNum", _personnum);
            cm.Parameters.AddWithValue("@ZSFZCBZ", _ZSFZCBZ);
            cm.Parameters.AddWithValue("@HSFZCBZ", _HSFZCBZ);
            cm.Parameters.AddWithValue("@JTF", _JTF);
            cm.Parameters.AddWithValue("@CDZJ", _CDZJ);
            cm.Parameters.AddWithValue("@ZLF", _ZLF);
            cm.Parameters.AddWithValue("@Other", _other);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            // 2013-10-24 update
            cm.Parameters.AddWithValue("@Classify", _classify);
            // 2013-10-24 update-end
            SqlParameter ntimestamp = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            ntimestamp.Direction = ParameterDirection.Output;
            cm.Parameters.Add(ntimestamp);
            cm.ExecuteNonQuery();
            if (isInsert)
            {
                _id = (int)cm.Parameters["@newId"].Value;
            }
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        internal void Update(ProjectBudget pbudget)
        {
            if (!this.IsDirty)
            {
                return;
            }
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_HYFs_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        /// <summary>
        /// The method returns early for a clean item, and also for a new one, which has no row to
        /// delete.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            if (!this.IsDirty)
            {
                return;
            }
            if (this.IsNew)
            {
                return;
            }
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_HYFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // MarkNew flags the object as new again after its row has been deleted.
                MarkNew();
            }
        }
        #endregion
    }
}
