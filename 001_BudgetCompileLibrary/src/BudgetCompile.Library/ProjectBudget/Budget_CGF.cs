/*
 * Holds one overseas-travel cost line of a project budget as a CSLA child object, with its text
 * fields, trip days, head count and per-person-day rates. The accommodation, meal and
 * miscellaneous amounts and the rounded Budget total are computed from these fields each time they
 * are read. The constructors and CheckRules run every rule registered in AddBusinessRules. Each
 * setter that calls PropertyHasChanged marks the object dirty and rechecks its own property. The
 * owning list builds items through GetBudget_CGF and saves them with Insert, Update or DeleteSelf;
 * the first two share DoInsertUpdate and read back the row timestamp, and Insert also reads back
 * the new id.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using System.Linq;
using System.Text;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_CGF : BusinessBase<Budget_CGF> 
    {
        #region 静态数据成分
        /// <summary>
        /// Public, mutable static fields shared by every instance; nothing in this class reads
        /// them.
        /// </summary>
        public static string FYCode = @"F70100500";
        public static string FYName = @"出国费";

        /// <summary>
        /// Each of the four permission checks returns true unconditionally.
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
        #endregion

        #region 基础数据成分
        private int _id = 0 ;

        /// <summary>
        /// Accepts zero and positive values; a negative id throws ArgumentOutOfRangeException and
        /// leaves _id unchanged.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
                throw new ArgumentOutOfRangeException("参数ID小于0");

            _id = id;
        }
        #endregion

        #region 特征数据成分
        private string _CCLC = string.Empty;//出国旅程
        private string _CCBYXSM = string.Empty;//出国必要性说明
        private string _CCZYNR = string.Empty;//出国主要内容和预期成果

        private int _days = 0;//出国天数
        private int _personnum = 0;//出国人数

        private decimal _CSJJTF = 0;//城市间交通费用
        /// <summary>
        /// These defaults (150 and 50 per person-day, 0 for miscellaneous) apply only to new
        /// objects, because Fetch overwrites every field from the row.
        /// </summary>
        private decimal _ZSFZCBZ = 150;//住宿费支出标准（元/人天）
        private decimal _HSFZCBZ = 50;//伙食费支出标准（元/人天）
        private decimal _GZFZCBZ = 0;//公杂费支出标准（元/人天）
        #endregion

        #region 扩展数据成分
        private decimal _other = 0;//其他
        private string _remark = string.Empty;
        private decimal _sequence = 0;//排列顺序
        private string _classify = string.Empty;//类型
        #endregion

        #region 管理数据成分
        private byte[] _timestamp = new byte[8];//时间戳
        /// <summary>
        /// Kept only in memory: neither Fetch nor DoInsertUpdate reads or writes this flag or
        /// _interfaceclassify.
        /// </summary>
        private bool _isClassify = false;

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
                    throw new ArgumentNullException("参数时间戳为空");

                // Compares contents, not references, so assigning an equal copy does not mark the
                // object dirty.
                if (!_timestamp.SequenceEqual(value))
                {
                    _timestamp = value;
                    // The parameterless call marks the object dirty and rechecks the rules
                    // registered for Timestamp.
                    PropertyHasChanged();
                }
            }
        }
        #endregion

        #region 接口数据成分
        private string _interfaceclassify = string.Empty;
        /// <summary>
        /// Plain field access with no permission check and no change tracking, so setting this
        /// never marks the object dirty.
        /// </summary>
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
        /// Reruns every registered rule, including the Budget rule, which no setter triggers; the
        /// list calls this before adding an item.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }
        public string InterfaceClassify
        {
            // NoInlining keeps each accessor in its own stack frame, because the parameterless
            // CanReadProperty, CanWriteProperty and PropertyHasChanged calls take the property
            // name from the calling method.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _interfaceclassify;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null is stored as empty, so the Equals call below never receives a null
                // argument.
                if (value == null) value = string.Empty;
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;

                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion

        #region 重写方法
        /// <summary>
        /// Supplies _id to the CSLA base class as the object's identity value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        protected override void AddBusinessRules()
        {
            // Rules are keyed by property name; each one runs when that property's setter calls
            // PropertyHasChanged, or during a full CheckRules.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CCLC", "出国旅程 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CCBYXSM", "出国必要性说明 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CCZYNR", "出国主要内容和预期成果 不能为空！"));

            // Days and PersonNum must each be at least 1, so a newly constructed object, which has
            // both at 0, is invalid from the start.
            ValidationRules.AddRule(
                CommonRules.IntegerMinValue,
                new CommonRules.IntegerMinValueRuleArgs("Days", "出国天数不能小于1！", 1)
                );

            ValidationRules.AddRule(
                CommonRules.IntegerMinValue,
                new CommonRules.IntegerMinValueRuleArgs("PersonNum", "出国人数不能小于1！", 1)
                );

            // The four decimal rules reject only negative values; 0 passes.
            ValidationRules.AddRule(
                CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("CSJJTF", "交通费 不能为空！", 0)
                );

            ValidationRules.AddRule(
                CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("ZSFZCBZ", "住宿费支出标准 不能为空！", 0)
                );

            ValidationRules.AddRule(
                CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("HSFZCBZ", "伙食费支出标准 不能为空！", 0)
                );
            ValidationRules.AddRule(
                CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("GZFZCBZ", "公杂费支出标准 不能为空！", 0)
                );

            // The Budget rule depends on several properties but is attached only to Budget, which
            // has no setter, so it is evaluated only when CheckRules runs all rules.
            ValidationRules.AddRule<Budget_CGF>(
                BudgetCheck,"Budget"
                );
        }

        /// <summary>
        /// Fails when the rounded total is zero or negative. For example, all amounts at 0 give a
        /// total of 0 and a broken rule whose text comes from CGSBgtError.FYHJBudgetError(total).
        /// </summary>
        private static bool BudgetCheck<T>(T target, RuleArgs e) where T : Budget_CGF
        {
            decimal total = target.Budget;
            if (total <= 0)
            {
                e.Description = CGSBgtError.FYHJBudgetError(total);
                return false;
            }

            return true;
        }

        protected override void AddAuthorizationRules()
        {
        }

        #region 汇总属性
        /// <summary>
        /// Marks Id as key and identity for data-binding designers; with no setter, only SetID,
        /// Fetch and Insert change it.
        /// </summary>
        [DataObjectField(true, true)]
        public int Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }
        public string CCLC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _CCLC;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null is stored as empty, so the StringRequired rule treats it the same as a
                // blank entry.
                if (value == null) value = string.Empty;
                if (_CCLC != value)
                {
                    _CCLC = value;
                    PropertyHasChanged();
                }
            }
        }//出国旅程
        public string CCBYXSM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _CCBYXSM;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_CCBYXSM != value)
                {
                    _CCBYXSM = value;
                    PropertyHasChanged();
                }
            }
        }//出国必要性说明
        public string CCZYNR
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _CCZYNR;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_CCZYNR != value)
                {
                    _CCZYNR = value;
                    PropertyHasChanged();
                }
            }
        }//出国主要内容和预期成果
        public int Days
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _days;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // No range check here; values below 1 are accepted and only break the Days rule.
                if (_days != value)
                {
                    _days = value;
                    PropertyHasChanged();
                }
            }
        }//出国天数
        public int PersonNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _personnum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_personnum != value)
                {
                    _personnum = value;
                    PropertyHasChanged();
                }
            }
        }//出国人数
        public decimal CSJJTF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _CSJJTF;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_CSJJTF.Equals(value))
                {
                    _CSJJTF = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal ZSFZCBZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ZSFZCBZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_ZSFZCBZ.Equals(value))
                {
                    _ZSFZCBZ = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal ZSFJE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read permission is checked by name for each operand, since this derived value
                // has no field of its own. Amount = rate × days × persons / 10000; for example,
                // 150 × 5 × 2 = 1500, which gives 0.15.
                if (CanReadProperty("ZSFZCBZ")
                    && CanReadProperty("Days")
                    && CanReadProperty("PersonNum"))
                    return _ZSFZCBZ * _days * _personnum / (decimal)10000;
                else
                    throw new System.Security.SecurityException("读取ZSFJE属性被禁止!");
            }
        }

        public decimal HSFZCBZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _HSFZCBZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_HSFZCBZ.Equals(value))
                {
                    _HSFZCBZ = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal HSFJE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same formula with the meal rate: 50 × 5 × 2 / 10000 = 0.05.
                if (CanReadProperty("HSFZCBZ")
                    && CanReadProperty("Days")
                    && CanReadProperty("PersonNum"))
                    return _HSFZCBZ * _days * _personnum / (decimal)10000;
                else
                    throw new System.Security.SecurityException("读取HSFJE属性被禁止!");
            }
        }
        public decimal GZFZCBZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _GZFZCBZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_GZFZCBZ.Equals(value))
                {
                    _GZFZCBZ = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal GZFJE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same formula with the miscellaneous rate, which defaults to 0, so this amount is
                // 0 until the rate is set.
                if (CanReadProperty("GZFZCBZ")
                    && CanReadProperty("Days")
                    && CanReadProperty("PersonNum"))
                    return _GZFZCBZ * _days * _personnum / (decimal)10000;
                else
                    throw new System.Security.SecurityException("读取GZFJE属性被禁止!");
            }
        }
        /// <summary>
        /// Stored, fetched and saved, but not added into Budget.
        /// </summary>
        public decimal Other
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _other;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_other.Equals(value))
                {
                    _other = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Adds the fare to the three computed amounts, formats the sum with two decimals and
        /// parses it back to round it. For example, fare 1.5 plus 0.15, 0.05 and 0 gives 1.70. This
        /// property has no permission check of its own, but reading ZSFJE, HSFJE or GZFJE can throw
        /// SecurityException.
        /// </summary>
        public decimal Budget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return decimal.Parse(((_CSJJTF + ZSFJE + HSFJE + GZFJE).ToString("F2")));
            }
        }
        public string Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_remark.Equals(value))
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }//备注
        public decimal Sequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sequence;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_sequence.Equals(value))
                {
                    _sequence = value;
                    PropertyHasChanged();
                }
            }
        }//排列顺序

        public string Classify
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _classify;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }//类型
        /// <summary>
        /// Same constant for every instance; read-only and never stored.
        /// </summary>
        public string EcoClassId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return @"30212";
            }
        }
        #endregion
        #endregion         
        
        # region 私有构造
        /// <summary>
        /// New objects are children of the project budget. CheckRules runs at once, so empty text
        /// and zero counts show up as broken rules straight away.
        /// </summary>
        private Budget_CGF()
        {
            MarkAsChild();
            ValidationRules.CheckRules();

        }

        private Budget_CGF(SafeDataReader dr)
        {
            MarkAsChild();

            // Fetch must run before CheckRules so the rules judge the loaded values rather than
            // the defaults.
            Fetch(dr);
            ValidationRules.CheckRules();
        }
        private void Fetch(SafeDataReader dr)
        {
            // Column names must match the reader's result set; SafeDataReader returns empty or
            // zero values for null columns.
            _id = dr.GetInt32("Id");
            _CCLC = dr.GetString("CCLC");
            _CCBYXSM = dr.GetString("CCBYXSM");
            _CCZYNR = dr.GetString("CCZYNR");
            _days = dr.GetInt32("Days");
            _personnum = dr.GetInt32("PersonNum");
            _CSJJTF = dr.GetDecimal("CSJJTF");
            _ZSFZCBZ = dr.GetDecimal("ZSFZCBZ");
            _HSFZCBZ = dr.GetDecimal("HSFZCBZ");
            _GZFZCBZ = dr.GetDecimal("GZFZCBZ");
            _other = dr.GetDecimal("Other");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies up to 8 bytes into the existing _timestamp array instead of replacing the
            // array.
            dr.GetBytes("LastChanged", 0, this._timestamp, 0, 8);
            // Clears the new and dirty flags, so the list sends this object to Update rather than
            // Insert.
            MarkOld();
        }
        internal void Insert(ProjectBudget pbudget)
        {
            // Returns without touching the database when the object has no unsaved changes.
            if (!IsDirty) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = @"prApp_Budget_CGFs_Insert";

                    // @newId must be added before DoInsertUpdate runs, because that method reads
                    // it back after execution when isInsert is true.
                    SqlParameter param = new SqlParameter("@newId", System.Data.SqlDbType.Int);
                    param.Direction = System.Data.ParameterDirection.Output;
                    cm.Parameters.Add(param);

                    // The owner's Guid key is passed as @PBudgetId to link the row to its project
                    // budget.
                    DoInsertUpdate(cm, pbudget.Id, true);
                }

                // After the write the object is marked old, so a later save goes through Update
                // with the returned id and timestamp.
                MarkOld(); 
            }
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            // Sets the command type for both callers, so each caller supplies only the procedure
            // name and its own extra parameters.
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@CCLC", _CCLC);
            cm.Parameters.AddWithValue("@CCBYXSM", _CCBYXSM);
            cm.Parameters.AddWithValue("@CCZYNR", _CCZYNR);
            cm.Parameters.AddWithValue("@Days", _days);
            cm.Parameters.AddWithValue("@PersonNum", _personnum);
            cm.Parameters.AddWithValue("@CSJJTF", _CSJJTF);
            cm.Parameters.AddWithValue("@ZSFZCBZ", _ZSFZCBZ);
            cm.Parameters.AddWithValue("@HSFZCBZ", _HSFZCBZ);
            cm.Parameters.AddWithValue("@GZFZCBZ", _GZFZCBZ);
            cm.Parameters.AddWithValue("@Other", _other);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);

            // Both procedures return the row's new timestamp here; storing it lets the next Update
            // send the current value.
            SqlParameter param = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
            param.Direction = System.Data.ParameterDirection.Output;
            cm.Parameters.Add(param);

            cm.ExecuteNonQuery();

            // Only inserts read @newId, which replaces the local id the list assigned with the
            // database key.
            if (isInsert)
                _id = (int)cm.Parameters["@newId"].Value;
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }
        internal void Update(ProjectBudget pbudget)
        {
            if (!IsDirty) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = @"prApp_Budget_CGFs_Update";
                    // @lastChanged carries the timestamp from the last load or save;
                    // DoInsertUpdate then overwrites _timestamp with the value the procedure
                    // returns.
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }

                MarkOld();
            }
        }
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            // Returns early when the object is clean or has never been saved, so no delete command
            // runs for it.
            if (!IsDirty) return;
            if (IsNew)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = @"prApp_Budget_CGFs_Delete";
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
            }
            // Leaves the object flagged as new once its row has been removed.
            MarkNew();


        }

        #endregion

        #region 工厂方法

        /// <summary>
        /// Public way to create a blank item; callers fill it in and pass it to the list's
        /// InsertItem.
        /// </summary>
        public static Budget_CGF NewBudget_CGF()
        {
            return new Budget_CGF();
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the list's Fetch, builds items from a
        /// reader positioned on a row.
        /// </summary>
        internal static Budget_CGF GetBudget_CGF(SafeDataReader dr)
        {
            return new Budget_CGF(dr);

        }
        #endregion
    }

}
