/*
 * Holds one budget line of trip costs as a CSLA child object. It keeps trip text, day and person
 * counts, unit amounts and an extra amount, and derives three subtotals and a total from them.
 * Validation rules run on construction and again through CheckRules. The parent list creates items
 * through the factory methods and saves them through Insert, Update and DeleteSelf, passing the
 * owning ProjectBudget whose Guid Id becomes the parent key. The LastChanged timestamp is read on
 * load, sent with each update and replaced by the value the stored procedure returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 差旅费
    /// </summary>
    [Serializable()]
    public class Budget_CHLF : BusinessBase<Budget_CHLF>
    {
        #region 差旅费代码
        /// <summary>
        /// 差旅费代码
        /// </summary>
        public static string FYCode = "F35";
        /// <summary>
        /// 差旅费名称
        /// </summary>
        public static string FYName = "差旅费";
        #endregion

        #region 属性

        int _id = 0;
        /// <summary>
        /// 确定编号
        /// </summary>
        /// <param name="id"></param>
        public void SetID(int id)
        {
            // Zero is allowed, and it is also the default for an object that has not been numbered
            // yet.
            if (id < 0)
                throw new ArgumentOutOfRangeException("参数ID小于0");
            _id = id;
        }

        /// <summary>
        /// The string setters turn null into an empty string, so after any assignment these fields
        /// hold a string and never null.
        /// </summary>
        string _CCLC = string.Empty;
        int _days = 0;
        int _personnum = 0;
        decimal _CSJJTF = 0;
        decimal _ZSFZCBZ = 0;
        decimal _HSFZCBZ = 0;
        decimal _GZFZCBZ = 0;
        decimal _other = 0;
        string _CCBYXSM = string.Empty;
        string _CCZYNR = string.Empty;
        string _remark = string.Empty;
        decimal _sequence = 0;
        string _classify = string.Empty;
        bool _isClassify = false;
        /// <summary>
        /// Fetch fills this 8-byte buffer in place; an insert, an update or the Timestamp setter
        /// replaces it with a different array.
        /// </summary>
        byte[] _timestamp = new byte[8];
        string _interfaceclassify = string.Empty;

        /// <summary>
        /// 时间戳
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
                // Update sends this array as @lastChanged, so null is rejected here. The
                // comparison below is by array reference, so any new array instance counts as a
                // change, even with identical bytes.
                if (value == null)
                    throw new ArgumentNullException("参数时间戳为空");
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 是否分类
        /// </summary>
        public bool IsClassify
        {
            // Unlike the other properties, there is no authorization check and no
            // PropertyHasChanged call, and Fetch and DoInsertUpdate never touch this flag, so it
            // lives only in memory.
            get { return _isClassify; }
            set { _isClassify = value; }
        }
        /// <summary>
        /// 检查规则
        /// </summary>
        public void CheckRules()
        {
            // Public so the parent list can re-run every rule on an item before adding it, as
            // InsertItem does.
            ValidationRules.CheckRules();
        }
        /// <summary>
        /// 与财政接口界面的分类
        /// </summary>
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
                // The null guard on the field as well as the value keeps Equals from being called
                // on null. Fetch and DoInsertUpdate do not read or write this value.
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
        /// Marks Id as key and identity for data-bound designers. It is read-only here, and callers
        /// change it through SetID.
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
        /// <summary>
        /// 出差旅程
        /// </summary>
        public string CCLC
        {
            get
            {
                CanReadProperty(true);
                return _CCLC;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_CCLC != value)
                {
                    _CCLC = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 出差必要性说明
        /// </summary>
        public string CCBYXSM
        {
            get
            {
                CanReadProperty(true);
                return _CCBYXSM;
            }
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
        }
        /// <summary>
        /// 出差主要内容和预期成果
        /// </summary>
        public string CCZYNR
        {
            get
            {
                CanReadProperty(true);
                return _CCZYNR;
            }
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
        }
        /// <summary>
        /// 出差天数
        /// </summary>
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
                // Assigning the current value again does not mark the object dirty or re-run
                // rules. The same holds for every setter below.
                if (_days != value)
                {
                    _days = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 人数
        /// </summary>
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
        /// <summary>
        /// 城市间交通费
        /// </summary>
        public decimal CSJJTF
        {
            get
            {
                CanReadProperty(true);
                return _CSJJTF;
            }
            set
            {
                CanWriteProperty(true);
                if (_CSJJTF != value)
                {
                    _CSJJTF = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 住宿费支出标准
        /// </summary>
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
        /// 住宿费小计
        /// </summary>
        public decimal ZSFJE
        {
            get
            {
                // Each read right is checked by name, and a denial throws instead of returning
                // zero. Example: standard 300, 3 days, 2 people gives 300 × 3 × 2 = 1800, and 1800
                // / 10000 = 0.18.
                if (CanReadProperty("ZSFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                    return _ZSFZCBZ * _days * _personnum / 10000;
                else
                    throw new System.Security.SecurityException("读取ZSFJE属性被禁止!");
            }
        }
        /// <summary>
        /// 伙食费支出标准
        /// </summary>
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
        /// 伙食费小计
        /// </summary>
        public decimal HSFJE
        {
            get
            {
                // Same formula as ZSFJE: 50 × 3 × 2 / 10000 = 0.03.
                if (CanReadProperty("HSFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                    return _HSFZCBZ * _days * _personnum / 10000;
                else
                    throw new System.Security.SecurityException("读取HSFJE属性被禁止!");
            }
        }
        /// <summary>
        /// 公杂费支出标准
        /// </summary>
        public decimal GZFZCBZ
        {
            get
            {
                CanReadProperty(true);
                return _GZFZCBZ;
            }
            set
            {
                CanWriteProperty(true);
                if (_GZFZCBZ != value)
                {
                    _GZFZCBZ = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 公杂费小计
        /// </summary>
        public decimal GZFJE
        {
            get
            {
                // Same formula again: 20 × 3 × 2 / 10000 = 0.012.
                if (CanReadProperty("GZFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                    return _GZFZCBZ * _days * _personnum / 10000;
                else
                    throw new System.Security.SecurityException("读取GZFJE属性被禁止!");
            }
        }
        /// <summary>
        /// 其它
        /// </summary>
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
        /// 预算
        /// </summary>
        public decimal Budget
        {
            get
            {
                // CSJJTF is added as stored and not divided, unlike the three subtotals.
                // Formatting with F2 and parsing back rounds the sum to two decimals. Example: 0.5
                // + 0.18 + 0.03 + 0.012 + 0 = 0.722, which becomes "0.72" and then 0.72.
                return decimal.Parse((_CSJJTF + ZSFJE + HSFJE + GZFJE + Other).ToString("F2"));
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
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
        /// <summary>
        /// 序号
        /// </summary>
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
        /// <summary>
        /// 分类
        /// </summary>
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
                // _classify starts empty, the setter never stores null and Fetch reads it through
                // SafeDataReader, so calling Equals on it does not meet null.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 该费用对应的财政项目分类ID
        /// </summary>
        public string EcoClassId
        {
            get
            {
                CanReadProperty(true);
                // Fixed value that does not depend on any field of the object.
                return "30211";
            }
        }

        #endregion

        #region 初始化与加载规则

        /// <summary>
        /// 相应数据库Id字段作为对象区分的依据
        /// </summary>
        /// <returns></returns>
        protected override object GetIdValue()
        {
            // CSLA uses this value to tell objects apart, so items that have not been numbered yet
            // all share 0 until SetID gives them distinct ids.
            return _id;
        }
        /// <summary>
        /// 数据验证规则
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Each rule is keyed by property name. It runs when that property's setter calls
            // PropertyHasChanged, and it runs on a full CheckRules call.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CCLC", "出差旅程 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CCBYXSM", "出差必要性说明 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CCZYNR", "出差主要内容和预期成果 不能为空！"));
            // Days and PersonNum must be at least 1, so the default 0 fails until the user sets
            // them.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("Days", "出差天数不能小于1！", 1));
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("PersonNum", "出差人数不能小于1！", 1));
            // These amounts fail only below 0. An amount of exactly 0 passes.
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("CSJJTF", "城市间交通费 不能为空！", 0));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("ZSFZCBZ", "住宿费支出标准 不能为空！", 0));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("HSFZCBZ", "伙食费支出标准 不能为空！", 0));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("GZFZCBZ", "公杂费支出标准 不能为空！", 0));
            // No setter reports a change under the name Budget, so this rule is evaluated by full
            // rule checks, such as those in the constructors and CheckRules.
            ValidationRules.AddRule<Budget_CHLF>(BudgetCheck, "Budget");
        }
        /// <summary>
        /// Reads the rounded total. A total of 0 or less fails with a message built from that
        /// total, so a line whose amounts are all zero is invalid.
        /// </summary>
        private static bool BudgetCheck<T>(T target, Csla.Validation.RuleArgs e)
            where T : Budget_CHLF
        {
            decimal Budget = target.Budget;
            if (Budget <= 0)
            {
                e.Description = CGSBgtError.FYHJBudgetError(Budget);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Object-level authorization rules
        /// </summary>
        protected override void AddAuthorizationRules()
        { }
        /// <summary>
        /// Determines whether the current user can create a new instance of the type. 
        /// </summary>
        /// <returns></returns>
        public static bool CanAddObject()
        {
            // All four permission checks return true without looking at the user.
            return true;
        }
        /// <summary>
        /// Determines whether the current user can retrieve the requested object.
        /// </summary>
        /// <returns></returns>
        public static bool CanGetObject()
        {
            return true;
        }
        /// <summary>
        /// Determines whether the current user can delete an instance of the type. 
        /// </summary>
        /// <returns></returns>
        public static bool CanDeleteObject()
        {
            return true;
        }
        /// <summary>
        /// Determines whether the current user can edit the object 
        /// </summary>
        /// <returns></returns>
        public static bool CanEditObject()
        {
            return true;
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// 新建一个对象
        /// </summary>
        /// <returns></returns>
        public static Budget_CHLF NewBudget_CHLF()
        {
            // Goes through the private constructor, so the new item is a child with its rules
            // already checked.
            return new Budget_CHLF();
        }
        /// <summary>
        /// 获取一个存在的对象
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        internal static Budget_CHLF GetBudget_CHLF(SafeDataReader dr)
        {
            return new Budget_CHLF(dr);
        }

        #endregion

        #region 内部构造

        /// <summary>
        /// Marking the object as a child means it is saved through its parent list, not on its own.
        /// Checking rules here makes a blank item start invalid, since CCLC is empty, Days and
        /// PersonNum are 0 and Budget is 0.
        /// </summary>
        private Budget_CHLF()
        {
            /* Require use of factory method */
            MarkAsChild();
            ValidationRules.CheckRules();
        }
        private Budget_CHLF(SafeDataReader dr)
        {
            /* Require use of factory method */
            MarkAsChild();
            // Fetch runs before CheckRules so the rules judge the loaded values and not the
            // defaults.
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        #endregion

        #region 数据操作函数

        private void Fetch(SafeDataReader dr)
        {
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
            // Copies 8 bytes of the LastChanged column into the existing buffer.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Clears the new and dirty flags so a freshly loaded item is not written back unless
            // it is edited.
            MarkOld();
        }
        internal void Insert(ProjectBudget pbudget)
        {
            // Unchanged items cost no database call. Each saved item opens its own connection.
            if (!IsDirty)
                return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_CHLFs_Insert";
                    // The output parameter must be added before DoInsertUpdate, which reads @newId
                    // back after execution when isInsert is true.
                    SqlParameter paramNewId = new SqlParameter("@newId", SqlDbType.Int);
                    paramNewId.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(paramNewId);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                // Reached only if the procedure succeeded. An exception leaves the item new and
                // dirty, so a later save tries the insert again.
                MarkOld();
            }
        }
        /// <summary>
        /// Adds the parameters shared by insert and update, executes the command and reads the
        /// outputs back. The caller sets CommandText and any operation-specific parameters first.
        /// </summary>
        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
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
            // The procedure returns the row's new timestamp here for both insert and update.
            SqlParameter paramNewLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            paramNewLastChanged.Direction = ParameterDirection.Output;
            cm.Parameters.Add(paramNewLastChanged);
            cm.ExecuteNonQuery();
            if (isInsert)
                _id = (int)cm.Parameters["@newId"].Value;
            // Keeps the returned value so the next Update sends it as @lastChanged.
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
                    cm.CommandText = "prApp_Budget_CHLFs_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    // Sends the timestamp held since the last load or save along with the row id.
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                // After a successful update the item reads as clean again.
                MarkOld();
            }
        }

        /// <summary>
        /// Returns without any database call when the item is not dirty, or when it is new and
        /// therefore has no row.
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
                    cm.CommandText = "prApp_Budget_CHLFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // After the row is removed the object reads as new, matching its state of having
                // no stored row.
                MarkNew();
            }
        }

        #endregion

    }
}
