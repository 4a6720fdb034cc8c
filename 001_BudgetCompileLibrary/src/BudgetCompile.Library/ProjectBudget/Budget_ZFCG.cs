/*
 * Models one government-procurement budget line as a CSLA child business object that a
 * ProjectBudget's Budget_ZFCGs list owns and saves. Field values are exposed through properties
 * that check read and write permission and call PropertyHasChanged only when the value really
 * changes, which is what makes the object dirty. The object is built by NewBudget_ZFCG or by
 * GetBudget_ZFCG from a reader row, and both constructors run the validation rules at once. Saving
 * goes through Insert, Update or DeleteSelf, each opening its own connection and calling a stored
 * procedure; Insert and Update share DoInsertUpdate, which sends every field and reads back the
 * new row version and, on insert, the new Id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

using Csla;
using Csla.Data;
using Csla.Validation;
#pragma warning disable 1591

namespace BudgetCompile.Library
{
    /// <summary>
    /// 政府采购预算(Budget_ZFCG type).
    /// </summary>
    [Serializable()]
    public class Budget_ZFCG : BusinessBase<Budget_ZFCG>,ICGSBGTBase
    {
        #region 成员常量
        // FY - 费用
        public static string FYCode = "F75";
        public static string FYName = "政府采购预算明细表";
        #endregion

        #region 成员变量

        /// <summary>
        /// Set from the database on fetch or insert, or by SetID; it is also the identity value
        /// returned by GetIdValue.
        /// </summary>
        private int _id = 0;
        private string _namecode = string.Empty;
        private string _measurementunits = string.Empty;
        /// <summary>
        /// _number is read only by GetNumber; the Number property reads and writes _numberDec,
        /// which is the value Fetch loads and DoInsertUpdate sends.
        /// </summary>
        private int _number = 0;
        private decimal _numberDec = 0m;
        private decimal _CZBK = 0.0m;
        private decimal _YSWZJ = 0.0m;
        private decimal _QTZJ = 0.0m;
        private string _remark = string.Empty;
        private decimal _sequence = 0.0m;
        private string _classify = string.Empty;
        private byte[] _timestamp = new byte[8];
        private string _SBXH = string.Empty;
        private string _CD = string.Empty;
        private decimal _Price = 0.0m;
        private string _ZYJSXNZB = string.Empty;
        private Boolean _isClassify = false;
        private string _interfaceclassify = string.Empty;
        #endregion

        #region 属性

        /// <summary>
        /// Name and NameCode read and write the same _namecode field, so setting either one changes
        /// both.
        /// </summary>
        public string Name 
        {
            get
            {
                CanReadProperty(true);
                return _namecode;
            }
            set
            {
                CanWriteProperty(true);
                // Null is stored as an empty string, so null and empty count as the same value and
                // do not mark the object changed.
                if (value == null) value = string.Empty;
                if (_namecode != value)
                {
                    _namecode = value;
                    PropertyHasChanged();
                }
            }
        }

        public Decimal Price
        {
            get
            {
                CanReadProperty(true);
                return _Price;
            }
            set
            {
                CanWriteProperty(true);
                if (_Price != value)
                {
                    _Price = value;
                    PropertyHasChanged();
                }
            }
        }


        public string SBXH
        {
            get
            {
                CanReadProperty(true);
                return _SBXH;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_SBXH != value)
                {
                    _SBXH = value;
                    PropertyHasChanged();
                }
            }
        }

        public string CD
        {
            get
            {
                CanReadProperty(true);
                return _CD;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_CD != value)
                {
                    _CD = value;
                    PropertyHasChanged();
                }
            }
        }
        public string ZYJSXNZB
        {
            get
            {
                CanReadProperty(true);
                return _ZYJSXNZB;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_ZYJSXNZB != value)
                {
                    _ZYJSXNZB = value;
                    PropertyHasChanged();
                }
            }
        }
        #region ICGSBGTBase 成员

        /// <summary>
        /// Negative Ids throw; SetID does not call PropertyHasChanged, so it does not by itself
        /// make the object dirty.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
                throw new ArgumentOutOfRangeException("参数ID小于0");
            _id = id;
        }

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
                // A null timestamp throws; the comparison below is between array references, so
                // assigning a different array marks a change even when its bytes match.
                if(value == null)
                    throw new ArgumentNullException("参数时间戳为空");
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// IsClassify has no permission check and no PropertyHasChanged call, so setting it never
        /// marks the object dirty.
        /// </summary>
        public Boolean IsClassify
        {
            get { return _isClassify; }
            set { _isClassify = value; }
        }
        /// <summary>
        /// Lets the owning list re-run all validation rules, as Budget_ZFCGs.InsertItem does before
        /// adding an item.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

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
                // Guards against a null backing field before Equals is called on it.
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion
        /// <summary>
        /// Marks Id as the key and identity column for data-bound designers; with no setter it
        /// changes only through SetID, Fetch or a successful insert.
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

        public string NameCode
        {
            get
            {
                CanReadProperty(true);
                return _namecode;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_namecode != value)
                {
                    _namecode = value;
                    PropertyHasChanged();
                }
            }
        }

        public string MeasurementUnits
        {
            get
            {
                CanReadProperty(true);
                return _measurementunits;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_measurementunits != value)
                {
                    _measurementunits = value;
                    PropertyHasChanged();
                }
            }
        }


        public decimal Number
        {
            get
            {
                CanReadProperty(true);
                return _numberDec;
            }
            set
            {
                CanWriteProperty(true);
                if (_numberDec != value)
                {
                    _numberDec = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Copies the integer _number into _numberDec only when the decimal is still zero and the
        /// integer is positive: _numberDec 0 and _number 5 gives 5, while a nonzero _numberDec is
        /// kept. It does not mark the object changed.
        /// </summary>
        public void GetNumber()
        {
            if (_numberDec == 0 && _number > 0)
                _numberDec = _number;
        }
        public decimal CZBK
        {
            get
            {
                CanReadProperty(true);
                return _CZBK;
            }
            set
            {
                CanWriteProperty(true);
                if (_CZBK != value)
                {
                    _CZBK = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal YSWZJ
        {
            get
            {
                CanReadProperty(true);
                return _YSWZJ;
            }
            set
            {
                CanWriteProperty(true);
                if (_YSWZJ != value)
                {
                    _YSWZJ = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal QTZJ
        {
            get
            {
                CanReadProperty(true);
                return _QTZJ;
            }
            set
            {
                CanWriteProperty(true);
                if (_QTZJ != value)
                {
                    _QTZJ = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// The three funding sources are summed and rounded to two places by formatting with F2 and
        /// parsing back: 1.111 + 2.222 + 3.333 = 6.666 gives 6.67. A SecurityException is thrown
        /// when any of the three may not be read.
        /// </summary>
        public decimal Budget
        {
            get
            {
                if (CanReadProperty("CZBK") && CanReadProperty("YSWZJ") && CanReadProperty("QTZJ"))
                    return decimal.Parse((_CZBK + _YSWZJ + _QTZJ).ToString("F2"));
                else
                    throw new System.Security.SecurityException("读取budget属性被禁止!");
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
                // Equals is called on _classify, so the backing field must not be null when this
                // setter runs.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion

        #region  判断对象是否有效
        /// <summary>
        /// Returns the identity value of this object.
        /// </summary>
        protected override object GetIdValue()
        {
            // CSLA uses this value as the object's identity, so it comes from the same _id that
            // Fetch, insert and SetID set.
            return _id;
        }
        #endregion

        #region Validation Rules
        /// <summary>
        /// NameCode must be non-empty, and Number and Price must each be at least 0.0001, so zero
        /// or negative amounts break a rule even though the messages speak of an empty value.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("NameCode", "设备名称编号 不能为空！"));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001m));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001m));
        }

        /// <summary>
        /// No per-property authorization rules are registered here.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// 当前用户是否有创建[政府采购预算]的权限。
        /// </summary>
        /// <returns>true if the user can create a new Budget_ZFCG; otherwise, false.</returns>
        public static Boolean CanAddObject()
        {
            // Returns true with no user or role check; CanGetObject, CanDeleteObject and
            // CanEditObject below do the same.
            return true;
        }
        /// <summary>
        /// 当前用户是否有获得[政府采购预算]的权限。
        /// </summary>
        /// <returns>true if the user can retrive a Budget_ZFCG; otherwise, false.</returns>
        public static Boolean CanGetObject()
        {
            return true;
        }
        /// <summary>
        /// 当前用户是否有删除[政府采购预算]的权限。
        /// </summary>
        /// <returns>true if the user can delete a Budget_ZFCG; otherwise, false.</returns>
        public static Boolean CanDeleteObject()
        {
            return true;
        }
        /// <summary>
        /// 当前用户是否有编辑[政府采购预算]权限。
        /// </summary>
        /// <returns>true if the user can change a Budget_ZFCG.</returns>
        public static Boolean CanEditObject()
        {
            return true;
        }
        #endregion

        #region 工厂方法
        /// <summary>
        /// The constructor is private, so outside code creates blank lines only through this
        /// factory.
        /// </summary>
        public static Budget_ZFCG NewBudget_ZFCG()
        {
            return new Budget_ZFCG();
        }

        /// <summary>
        /// Internal, so only code in this library, such as Budget_ZFCGs.Fetch, builds items from a
        /// reader; the reader must already be positioned on a row.
        /// </summary>
        internal static Budget_ZFCG GetBudget_ZFCG(SafeDataReader dr)
        {
            return new Budget_ZFCG(dr);
        }

        private Budget_ZFCG()
        {
            // MarkAsChild means the object is saved through its parent list rather than on its
            // own; checking rules at once means a blank item starts with broken rules for
            // NameCode, Number and Price.
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        private Budget_ZFCG(SafeDataReader dr)
        {
            MarkAsChild();
            // Rules are checked after Fetch so that they judge the loaded values.
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        #endregion

        #region 数据访问

        private void Fetch(SafeDataReader dr)
        {
            // Each column name must exist in the reader's row; Number is read as a decimal
            // straight into _numberDec.
            _id = dr.GetInt32("Id");
            _namecode = dr.GetString("NameCode");
            _measurementunits = dr.GetString("MeasurementUnits");
            _numberDec = dr.GetDecimal("Number");
            _Price = dr.GetDecimal("Price");
            _SBXH = dr.GetString("SBXH");
            _CD = dr.GetString("CD");
            _ZYJSXNZB = dr.GetString("ZYJSXNZB");
            _CZBK = dr.GetDecimal("CZBK");
            _YSWZJ = dr.GetDecimal("YSWZJ");
            _QTZJ = dr.GetDecimal("QTZJ");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies the first eight bytes of LastChanged into the existing _timestamp array
            // rather than allocating a new one.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            //开始监视状态
            MarkOld();
        }
        /// <summary>
        /// 将[政府采购预算]保存到数据库。
        /// </summary>
        /// <param name="pbudget">[项目概算]实例。</param>
        internal void Insert(ProjectBudget pbudget)
        {
            // Returns without touching the database when nothing has changed; MarkOld is then
            // skipped, so the flags stay as they were.
            if(!this.IsDirty) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_ZFCGs_Insert";
                    // @newId must be declared as an output before DoInsertUpdate runs, because
                    // that method reads it back after executing when isInsert is true.
                    SqlParameter p = new SqlParameter("@newId", SqlDbType.Int);
                    p.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(p);
                    // pbudget.Id is the Guid that links the row to its parent project budget.
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                // MarkOld clears the new and dirty flags, so the next save goes through Update
                // instead of Insert.
                MarkOld();
            }
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, Boolean isInsert)
        {
            // Both procedures take these same field parameters; callers add only the ones that
            // differ (@newId for insert, @Id and @lastChanged for update) before calling here.
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@NameCode", _namecode);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@Number", _numberDec);
            cm.Parameters.AddWithValue("@Price", _Price);
            cm.Parameters.AddWithValue("@SBXH", _SBXH);
            cm.Parameters.AddWithValue("@CD", _CD);
            cm.Parameters.AddWithValue("@ZYJSXNZB", _ZYJSXNZB);
            cm.Parameters.AddWithValue("@CZBK", _CZBK);
            cm.Parameters.AddWithValue("@YSWZJ", _YSWZJ);
            cm.Parameters.AddWithValue("@QTZJ", _QTZJ);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
            SqlParameter p = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            p.Direction = ParameterDirection.Output;
            cm.Parameters.Add(p);
            cm.ExecuteNonQuery();
            // Output values can be read only after ExecuteNonQuery; the cast of @newId throws if
            // the procedure leaves it without an integer value.
            if (isInsert) _id = (int)cm.Parameters["@newId"].Value;
            // The returned row version replaces _timestamp so the next Update sends the current
            // one.
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        internal void Update(ProjectBudget pbudget)
        {
            if(!this.IsDirty) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_ZFCGs_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    // Sends the row version read at fetch or last save along with the Id of the
                    // row to change.
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        internal void DeleteSelf(ProjectBudget pbudget)
        {
            // Returns without touching the database for unchanged objects, and also for new ones,
            // since they were never stored.
            if (!this.IsDirty) return;
            // if were not new then we need to delete
            if (IsNew) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    // After the delete the object is marked new, so saving it again would insert
                    // it as a fresh row.
                    cm.CommandText = "prApp_Budget_ZFCGs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                //mark ourselves as new
                MarkNew();
            }
        }
        #endregion


    }
}
#pragma warning restore 1591
