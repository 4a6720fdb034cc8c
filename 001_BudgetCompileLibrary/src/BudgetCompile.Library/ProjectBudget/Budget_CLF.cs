/*
 * Holds one material cost line as a CSLA child object: name, unit, price, quantity, remark, cost
 * code, sort value and category, plus a total derived from price and quantity. Budget_CLFs creates
 * instances through NewBudget_CLF, or from a SafeDataReader row through GetBudget_CLF. It later
 * calls Insert, Update or DeleteSelf, and each of these opens its own SQL connection and runs a
 * stored procedure keyed by the parent ProjectBudget's Guid. The setters go through CSLA
 * authorization and change tracking, so an edit marks the object dirty and rechecks the rules from
 * AddBusinessRules. MarkOld after a save or load clears that state again.
 */
using System;
using System.Data;
using System.Linq;
using System.Security;
using System.Data.SqlClient;
using System.ComponentModel;

using Csla;
using Csla.Validation;
using BudgetCompile.Library;
using Csla.Data;


namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_CLF: BusinessBase<Budget_CLF> ,ICGSBGTBase,ICGSBGTBaseForExcel
    {
        private int _id = 0;
        private decimal _price = 0;
        private decimal _number = 0;
        private decimal _sequence = 0;
        private bool _isClassify = false;
        /// <summary>
        /// Sets the key directly without calling PropertyHasChanged, so the object does not become
        /// dirty. Budget_CLFs.InsertItem uses it to assign the next free Id. Negative values throw;
        /// zero is accepted.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
            {
                throw new System.ArgumentOutOfRangeException("参数ID小于0");
            }
            _id = id;
        }
        /// <summary>
        /// 取得文件最后更新时间
        /// </summary>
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
                // Compares the arrays byte by byte, so assigning an equal copy leaves the object
                // clean and only different bytes mark it dirty. Fetch overwrites the backing
                // eight-byte array in place, and a save replaces it with the returned row version.
                if (!_timestamp.SequenceEqual(value))
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Plain flag with no authorization check and no PropertyHasChanged call, so toggling it
        /// never marks the object dirty. It is neither read from nor written to the database.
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
        /// Public entry point that reruns every validation rule. Budget_CLFs.InsertItem calls it
        /// before adding an item.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        #region 业务对象属性
        //数据结构于此部分添加变量
        public string InterfaceClassify
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _interfaceclassify;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Null is stored as an empty string, and the extra guard on the field keeps Equals
                // from being called on null. The value lives only in memory: Fetch does not load
                // it and DoInsertUpdate does not send it.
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
        /// 编号
        /// </summary>
        [DataObjectField(true, true)]//标注主键
        public int Id
        {
            // There is no setter. The key changes only through SetID, Fetch, or the @newId output
            // of an insert.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _name;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null becomes an empty string, which the StringRequired rule on Name then reports
                // as broken. The field itself is never null because it starts empty, and
                // SafeDataReader.GetString returns an empty string for database nulls.
                if (value == null) value = string.Empty;
                if (!_name.Equals(value))
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _price;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Any decimal is accepted here. Values below 0.0001, including 0 and negatives,
                // are not rejected by the setter but are flagged by the MinValue rule.
                if (!_price.Equals(value))
                {
                    _price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Number
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _number;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_number.Equals(value))
                {
                    _number = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 合价
        /// </summary>
        public decimal Budget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Checks read access to both Price and Number rather than to Budget itself. If
                // either is denied, a SecurityException is thrown instead of a partial value.
                if (CanReadProperty("Price") && CanReadProperty("Number"))
                {
                    // Multiplies price by quantity, divides by 10000, and rounds to two decimals
                    // through a format-and-parse round trip. For example, price 1500 and number 20
                    // give 30000 / 10000 = 3, formatted as "3.00" and parsed back to 3. Price
                    // 12.345 and number 7 give 0.0086415, which becomes 0.01. Nothing is stored,
                    // so the value always follows the current price and number.
                    return decimal.Parse((_price * _number / 10000).ToString("F2"));
                }
                else
                {
                    throw new SecurityException("读取budget属性被禁止!");
                }
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _remark;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        }
        /// <summary>
        /// 对应生态类费用代码
        /// </summary>
        public string EcoClassId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ecoclass;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // Backed by the EcoclassCode column in Fetch and the @EcoclassCode parameter on
                // save, not by a column named after the property.
                if (!_ecoclass.Equals(value))
                {
                    _ecoclass = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 排序码
        /// </summary>
        public decimal Sequence
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sequence;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Budget_CLFs.InsertItem sets this for new items, and that list sorts on it to
                // find the current last value.
                if (!_sequence.Equals(value))
                {
                    _sequence = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 分类
        /// </summary>
        public string Classify
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _classify;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        }
        /// <summary>
        /// 计量单位
        /// </summary>
        public string MeasurementUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _measurementunits;
            }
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

        #endregion

        #region 对象框架方法

        /// <summary>
        /// Returns the Id to the base class as the object's identity value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }


        protected override void AddBusinessRules()
        {
            // StringRequired fails on empty strings, and the setters turn null into empty, so a
            // blank Name or MeasurementUnits always breaks a rule.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("MeasurementUnits", "计量单位 不能为空！"));
            // A minimum of 0.0001 means an unset value of 0 breaks this rule, and so does any
            // negative quantity or price.
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001m));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001m));
        }
        /// <summary>
        /// No authorization rules are registered, so the CanReadProperty and CanWriteProperty calls
        /// in the accessors find no role to deny.
        /// </summary>
        protected override void AddAuthorizationRules()
        {

        }
        /// <summary>
        /// All four static permission checks return true unconditionally.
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
        /// <summary>
        /// Static, so shared by all instances. Nothing in this class reads these fields.
        /// </summary>
        public static string FYCode = "F45";
        public static string FYName = "专用材料和燃料费";
        #region 工厂方法
        public static Budget_CLF NewBudget_CLF()
        {
            return new Budget_CLF();
        }
        internal static Budget_CLF GetBudget_CLF(SafeDataReader dr)
        {
            return new Budget_CLF(dr);
        }

        /// <summary>
        /// A new blank item starts invalid: the rules run right away and find Name and
        /// MeasurementUnits empty and Number and Price at 0.
        /// </summary>
        private Budget_CLF()
        {
            // MarkAsChild means the framework will not save the object directly; it is written
            // through its parent list's Update.
            MarkAsChild();
            ValidationRules.CheckRules();
        }
        /// <summary>
        /// Field initializers run before either constructor body despite their position. The
        /// setters can therefore call Equals on these strings without a null check, and Fetch can
        /// copy bytes into _timestamp.
        /// </summary>
        private string _name = string.Empty;
        private string _measurementunits = string.Empty;
        private string _ecoclass = string.Empty;
        private string _remark = string.Empty;
        private string _classify = string.Empty;
        private byte[] _timestamp = new byte[8];
        private string _interfaceclassify = string.Empty;

        /// <summary>
        /// Loads an existing row. Fetch fills the fields and marks the object old, then the rules
        /// are checked against the loaded values, so bad stored data shows up as broken rules.
        /// </summary>
        private Budget_CLF(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        private void Fetch(SafeDataReader dr)
        {
            // Reads columns by name; SafeDataReader yields empty strings and zeros for database
            // nulls. InterfaceClassify and IsClassify are not loaded.
            _id = dr.GetInt32("Id");
            _name = dr.GetString("Name");
            _measurementunits = dr.GetString("MeasurementUnits");
            _ecoclass = dr.GetString("EcoclassCode");
            _price = dr.GetDecimal("Price");
            _number = dr.GetDecimal("Number");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");

            // this stays as last set
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // MarkOld clears IsNew and IsDirty, so the list's Update routes this object to Update
            // rather than Insert and skips it while it is unchanged.
            MarkOld();
        }


        #endregion

        #region 持续化动作. Insert, Update and Delete "self" (our own object) within our parent's context

        /// <summary>
        /// Does nothing for a clean object. Each item opens its own connection, so saving a list
        /// makes one connection and one stored procedure call per changed row, with no shared
        /// transaction in this code.
        /// </summary>
        internal void Insert(ProjectBudget pbudget)
        {
            if (!IsDirty) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_CLFs_Insert";

                    // The @newId output must be added before DoInsertUpdate runs, because that
                    // method reads it back after execution when isInsert is true.
                    SqlParameter param = new SqlParameter("@newId", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;

                    cm.Parameters.Add(param);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                // Reached only when the command succeeded. An exception leaves the object new and
                // dirty, so a later save tries the insert again.
                MarkOld();
            }
        }

        private void DoInsertUpdate(SqlCommand cm, System.Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;

            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@Name", _name);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@EcoclassCode", _ecoclass);
            cm.Parameters.AddWithValue("@Price", _price);
            cm.Parameters.AddWithValue("@Number", _number);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);


            SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            param.Direction = ParameterDirection.Output;
            cm.Parameters.Add(param);

            cm.ExecuteNonQuery();

            if (isInsert)
            {
                _id = (int)cm.Parameters["@newId"].Value;
            }
            // Storing the returned row version means the next Update sends the value the database
            // now holds as @lastChanged.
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
                    cm.CommandText = "prApp_Budget_CLFs_Update";

                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);

                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        /// <summary>
        /// Returns early for a clean object, and for one that was never saved, since a new object
        /// has no row to delete.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            if (!IsDirty) return;

            if (IsNew) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_CLFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // MarkNew makes the object look unsaved again, so a later Insert would create a
                // fresh row.
                MarkNew();
            }
        }
        #endregion
    }
}
