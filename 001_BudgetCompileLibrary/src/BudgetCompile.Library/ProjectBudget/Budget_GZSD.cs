/*
 * Holds one work-method line of a project budget as a CSLA child business object. Its properties
 * cover the code, name, condition pairs, area coefficient, budget standard, workloads and remarks,
 * and most of them check read or write permission and mark the object changed. Derived amounts
 * multiply the standard by the area coefficient, and for budgets also by a workload divided by
 * 10000, then round to two places. The parent list creates items with NewBudget_GZSD, or with
 * GetBudget_GZSD from a SafeDataReader on a row, and saves them through Insert, Update or
 * DeleteSelf, each opening its own connection to a stored procedure. Condition is stored as one
 * text column of key@value pairs joined by '|': Fetch parses it, DoInsertUpdate rebuilds it, and
 * the row timestamp read in Fetch is sent back on update and refreshed after each insert or
 * update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Security.Principal;
using System.Security.Permissions;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;

namespace BudgetCompile.Library
{
    /// <summary>
    /// Budget_GZSD类 工点估算 工作手段类
    /// </summary>
    [Serializable()]
    public class Budget_GZSD : BusinessBase<Budget_GZSD>
    {
        /// <summary>
        /// Rounding helper that rounds halves away from zero rather than to even, so 2.345 becomes
        /// 2.35 where Math.Round's default gives 2.34.
        /// </summary>
        public static class ChinaRound
        {
            #region "MyRound"
            public static decimal MyRound(decimal value, int decimals)
            {
                // Negative input is rounded on its magnitude and negated again, so -2.345 gives
                // -(2.35) = -2.35.
                if (value < 0.0M)
                {
                    return -Math.Round(-value, decimals, MidpointRounding.AwayFromZero);
                }
                else
                {
                    return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
                }
            }
            /// <summary>
            /// Uses two decimal places by default.
            /// </summary>
            public static decimal MyRound(decimal value)
            {
                return Budget_GZSD.ChinaRound.MyRound(value, 2);
            }
            #endregion
        }

        #region 属性
        private int _id = 0;//id

        /// <summary>
        /// Plain field access without permission checks or PropertyHasChanged, so setting it does
        /// not mark the object dirty.
        /// </summary>
        public bool IsClassify//是否是分类段
        {
            get { return _isClassify; }
            set { _isClassify = value; }
        }
        /// <summary>
        /// Negative ids are rejected; the value is stored directly and does not mark the object
        /// changed.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }
            _id = id;
        }
        //时间戳
        byte[] _timestamp = new byte[8];
        /// <summary>
        /// Eight-byte row version: Fetch fills the existing buffer in place, while DoInsertUpdate
        /// replaces it with the array returned by the stored procedure.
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
                if (value == null) throw new ArgumentNullException("参数时间戳为空");
                // The comparison is by array reference, so assigning a new array with the same
                // bytes still counts as a change.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        //预算标准动态版本
        private string _bgtversion = string.Empty;
        public string BudgetStandardVersion
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _bgtversion;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_bgtversion != value)
                {
                    _bgtversion = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Empty unless GDJZ_Base is true and IsOther is false; otherwise the area coefficient
        /// rounded half away from zero to one place, e.g. 1.25 gives "1.3".
        /// </summary>
        public string ArearCoefficientString
        {
            get
            {
                if (!_GDJZ_base || _isother)
                {
                    return "";
                }
                else
                {
                    return Budget_GZSD.ChinaRound.MyRound(this._areardegree, 1).ToString("F1");
                }
            }
        }
        /// <summary>
        /// Read-only id, marked as primary key and identity for data-bound controls.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }

        //名称
        private string _name = string.Empty;
        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _name;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_name != value)
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }
        //报名名称(为了兼容部分功能,所以在客户端处理)
        private string _reportname = string.Empty;
        public string ReportName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _reportname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_reportname != value)
                {
                    _reportname = value;
                    PropertyHasChanged();
                }
            }
        }
        //编码本
        private string _code = string.Empty;
        public string Code
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _code;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_code != value)
                {
                    _code = value;
                    PropertyHasChanged();
                }
            }
        }
        //条件
        private Dictionary<string, string> _condition = new Dictionary<string, string>();
        /// <summary>
        /// The getter returns the live dictionary, so edits made through it bypass
        /// PropertyHasChanged and do not mark the object dirty; a null assignment becomes an empty
        /// dictionary.
        /// </summary>
        public Dictionary<string, string> Condition
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _condition;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = new Dictionary<string, string>();
                if (_condition != value)
                {
                    _condition = value;
                    PropertyHasChanged();
                }
            }
        }
        //地区系数
        private decimal _areardegree = 1.0M;
        /// <summary>
        /// Multiplier applied to the budget standard; it starts at 1.0 so an unset coefficient
        /// leaves the standard unchanged.
        /// </summary>
        public decimal ArearDegree
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _areardegree;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_areardegree != value)
                {
                    _areardegree = value;
                    PropertyHasChanged();
                }
            }
        }
        //预算标准
        decimal _budgetstandard = 0.0M;
        public decimal BudgetStandard
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                // Math.Floor returns a decimal with no fractional digits, so a whole value such as
                // 120.00 is returned as 120 and shows without trailing zeros, while 12.50 is
                // returned as stored.
                if (_budgetstandard == Math.Floor(_budgetstandard))
                {
                    return Math.Floor(_budgetstandard);
                }
                else
                {
                    return _budgetstandard;
                }
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_budgetstandard != value)
                {
                    _budgetstandard = value;
                    PropertyHasChanged();
                }
            }
        }
        //系统计算的预算标准
        decimal _sysbudgetstandard = 0.0M;
        /// <summary>
        /// Same whole-number normalisation as BudgetStandard; StandardDiffent compares this system
        /// value with the user's BudgetStandard.
        /// </summary>
        public decimal SysBudgetStandard
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                if (_sysbudgetstandard == Math.Floor(_sysbudgetstandard))
                {
                    return Math.Floor(_sysbudgetstandard);
                }
                else
                {
                    return _sysbudgetstandard;
                }
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_sysbudgetstandard != value)
                {
                    _sysbudgetstandard = value;
                    PropertyHasChanged();
                }
            }
        }
        //差异原因
        private string _reason = string.Empty;
        public string Reason
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _reason;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_reason != value)
                {
                    _reason = value;
                    PropertyHasChanged();
                }
            }
        }
        //实际预算标准
        public decimal BudgetStandardOfArearDegree
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // These checks return false instead of throwing, and the property throws its own
                // SecurityException when either one fails.
                if (CanReadProperty("BudgetStandard", false) && CanReadProperty("ArearDegree", false))
                {
                    decimal standard = this._budgetstandard * this._areardegree;
                    // Formatting with F2 and parsing back rounds the product to two places, e.g.
                    // 150 × 1.10 = 165.000 becomes "165.00", then 165.00, and the Floor check
                    // returns 165.
                    standard = decimal.Parse(standard.ToString("F2"));
                    if (standard == Math.Floor(standard))
                    {
                        return Math.Floor(standard);
                    }
                    else
                    {
                        return standard;
                    }
                }
                throw new System.Security.SecurityException("读取BudgetStandardOfArearDegree属性被禁止!");
            }
        }
        //基本预算-本阶段
        public decimal Budget_ThisYear
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (this.CanReadProperty("BudgetStandard", false) && this.CanReadProperty("ArearDegree", false) && this.CanReadProperty("GZL_ThisYear", false))
                {
                    // Example: standard 150, coefficient 1.1 and workload 200 give 33000 / 10000 =
                    // 3.3, returned as 3.30; unlike BudgetStandardOfArearDegree, whole results
                    // keep their two decimal places.
                    return decimal.Parse((this._budgetstandard * this._areardegree * this._gzl_thisyear / 10000).ToString("F2"));
                }
                throw new System.Security.SecurityException("读取Budget_ThisYear属性被禁止!");
            }
        }
        //基本预算-总预算
        public decimal Budget_All
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (this.CanReadProperty("BudgetStandard", false) && this.CanReadProperty("ArearDegree", false) && this.CanReadProperty("GZL_All", false))
                {
                    // Same formula as Budget_ThisYear, using the total workload instead of the
                    // current one.
                    return decimal.Parse((this._budgetstandard * this._areardegree * this._gzl_all / 10000).ToString("F2"));
                }
                throw new System.Security.SecurityException("读取Budget_All属性被禁止!");
            }
        }


        //工作量单位
        private string _gzl_measurementunits = string.Empty;
        public string GZL_MeasurementUnits
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _gzl_measurementunits;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_gzl_measurementunits != value)
                {
                    _gzl_measurementunits = value;
                    PropertyHasChanged();
                }
            }
        }
        //预算工作量-总预算
        decimal _gzl_all = 0.0M;
        public decimal GZL_All
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                // Whole workloads lose trailing zeros, as in BudgetStandard.
                if (_gzl_all == Math.Floor(_gzl_all))
                {
                    return Math.Floor(_gzl_all);
                }
                else
                {
                    return _gzl_all;
                }
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_gzl_all != value)
                {
                    _gzl_all = value;
                    PropertyHasChanged();
                }
            }
        }
        //预算工作量-本次批复
        decimal _gzl_thisyear = 0.0M;
        public decimal GZL_ThisYear
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                // Whole workloads lose trailing zeros, as in BudgetStandard.
                if (_gzl_thisyear == Math.Floor(_gzl_thisyear))
                {
                    return Math.Floor(_gzl_thisyear);
                }
                else
                {
                    return _gzl_thisyear;
                }
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_gzl_thisyear != value)
                {
                    _gzl_thisyear = value;
                    PropertyHasChanged();
                }
            }
        }
        //备注
        string _remark = string.Empty;
        public string Remark
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _remark;
            }

            [System.Diagnostics.DebuggerStepThrough]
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

        //是否合作
        bool _iscooperation = false;
        public bool IsCooperation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _iscooperation;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_iscooperation != value)
                {
                    _iscooperation = value;
                    PropertyHasChanged();
                }
            }
        }

        //条件描述
        string _conditiondescription = string.Empty;
        public string ConditionDescription
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _conditiondescription;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_conditiondescription != value)
                {
                    _conditiondescription = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// When true, ArearCoefficientString is blank and StandardDiffent does not require a
        /// reason.
        /// </summary>
        bool _isother = false;
        public bool IsOther
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _isother;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_isother != value)
                {
                    _isother = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Must be true, with IsOther false, for ArearCoefficientString to show the coefficient.
        /// </summary>
        bool _GDJZ_base = false;
        public bool GDJZ_Base
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                CanReadProperty(true);
                return _GDJZ_base;
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                CanWriteProperty(true);
                if (_GDJZ_base != value)
                {
                    _GDJZ_base = value;
                    PropertyHasChanged();
                }
            }
        }

        bool _isClassify = false;
        #endregion
        #region "Business "

        /// <summary>
        /// Returns _id as the object's identity value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }
        /// <summary>
        /// Rules are checked at once, so a new item starts invalid: its empty Name fails
        /// StringRequired and its BudgetStandard of 0 fails the 0.0001 minimum.
        /// </summary>
        private Budget_GZSD() /* require use of factory methods */
        {
            MarkAsChild();
            ValidationRules.CheckRules();
        }
        //复制
        public void Copy(Budget_GZSD gzsd)
        {
            // Copies the backing fields straight across, so no change notification runs and the
            // dirty and new states stay as they were; the condition dictionary and the timestamp
            // array end up shared by reference with gzsd.
            this._id = gzsd._id;
            this._code = gzsd._code;
            this._name = gzsd._name;
            this._isother = gzsd._isother;

            this._condition = gzsd._condition;
            this._areardegree = gzsd._areardegree;
            this._budgetstandard = gzsd._budgetstandard;
            this._sysbudgetstandard = gzsd._sysbudgetstandard;
            this._reason = gzsd._reason;
            this._gzl_measurementunits = gzsd._gzl_measurementunits;
            this._gzl_all = gzsd._gzl_all;
            this._gzl_thisyear = gzsd._gzl_thisyear;
            this._iscooperation = gzsd._iscooperation;
            this._GDJZ_base = gzsd._GDJZ_base;
            this._remark = gzsd._remark;
            this._conditiondescription = gzsd._conditiondescription;
            this._reportname = gzsd._reportname;
            this._timestamp = gzsd._timestamp;
            this._bgtversion = gzsd._bgtversion;
            this._isClassify = gzsd._isClassify;
        }
        //加入规则
        protected override void AddBusinessRules()
        {
            //工种名称验证特性
            #region "Name"
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "工作手段名称 不能为空！"));
            #endregion
            #region "BudgetStandard"
            // BudgetStandard must be at least 0.0001, so the default of 0 and any negative value
            // break this rule.
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("BudgetStandard", "预算标准 不能为空！", 0.0001M));
            #endregion
        }

        #region " business stuff "
        //预算标准差异判断
        private static bool StandardDiffent<T>(T target, RuleArgs e)
            where T : Budget_GZSD
        {
            // IsOther items always pass; otherwise a user standard of 120 against a system value
            // of 100 with a blank or whitespace-only Reason fails with the message below.
            if (target._isother) return true;
            if (target._budgetstandard != target._sysbudgetstandard && string.IsNullOrEmpty(target.Reason.Trim()))
            {
                e.Description = "用户确认的预算标准与系统计算的标准不一致时，请说明原因！";
                return false;
            }

            return true;
        }
        #endregion
        #region "Authorization Rules"
        protected override void AddAuthorizationRules()
        {
        }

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

        #endregion
        #region "  Factory Methods  "

        /// <summary>
        /// Creates a new, not yet saved child item.
        /// </summary>
        public static Budget_GZSD NewBudget_GZSD()
        {
            return new Budget_GZSD();
        }

        /// <summary>
        /// Expects the reader to be on a row that has each column Fetch reads.
        /// </summary>
        internal static Budget_GZSD GetBudget_GZSD(SafeDataReader dr)
        {
            return new Budget_GZSD(dr);
        }
        #endregion
        #region "  Data Access"
        /// <summary>
        /// Fetch runs before CheckRules so the rules judge the loaded values.
        /// </summary>
        private Budget_GZSD(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// 从数据库获取数据
        /// </summary>
        /// <param name="dr"></param>
        private void Fetch(SafeDataReader dr)
        {
            this._id = dr.GetInt32("Id");
            this._code = dr.GetString("Code");
            this._name = dr.GetString("Name");
            this._isother = dr.GetBoolean("IsOther");
            // Example: "a@1|b" becomes {a: "1", b: ""}; an empty column keeps the dictionary the
            // object already has.
            string conditiontemp = dr.GetString("Condition");
            if (conditiontemp != null && conditiontemp != "")
            {
                _condition = new Dictionary<string, string>();
                string[] kvold = conditiontemp.Split('|');
                int i;
                foreach (string kv in kvold)
                {
                    // Only the first '@' splits the pair, so a key cannot contain '@' while a
                    // value can; neither may contain '|'.
                    i = kv.IndexOf('@');
                    if (i > -1)
                    {
                        // A key that appears twice makes Dictionary.Add throw ArgumentException
                        // and stops the load.
                        _condition.Add(kv.Substring(0, i), kv.Substring(i + 1));
                    }
                    else
                    {
                        _condition.Add(kv, "");
                    }
                }
            }
            this._areardegree = dr.GetDecimal("ArearDegree");
            this._budgetstandard = dr.GetDecimal("BudgetStandard");
            this._sysbudgetstandard = dr.GetDecimal("SysBudgetStandard");
            this._reason = dr.GetString("Reason");
            this._gzl_measurementunits = dr.GetString("GZL_MeasurementUnits");
            this._gzl_all = dr.GetDecimal("GZL_All");
            this._gzl_thisyear = dr.GetDecimal("GZL_ThisYear");
            this._iscooperation = dr.GetBoolean("IsCooperation");
            this._GDJZ_base = dr.GetBoolean("GDJZ_Base");
            this._remark = dr.GetString("Remark");
            this._conditiondescription = dr.GetString("ConditionDescription");
            this._reportname = dr.GetString("ReportName");
            // Copies eight bytes into the buffer already held in _timestamp.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Clears the new and dirty flags so a later save goes through Update rather than
            // Insert.
            MarkOld();
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@Code", _code);
            cm.Parameters.AddWithValue("@Name", _name);
            string condition = "";
            string conditionItem = "";
            // Example: {a: "1", b: ""} is written as "a@1|b@", which Fetch reads back as the same
            // pairs; an empty or null dictionary writes "".
            if (_condition != null && _condition.Count > 0)
            {
                foreach (KeyValuePair<string, string> kv in _condition)
                {
                    conditionItem = kv.Key + "@" + kv.Value;
                    condition += conditionItem + "|";
                }
                // Drops the trailing '|' added after the last pair.
                condition = condition.Substring(0, condition.Length - 1);
            }

            cm.Parameters.AddWithValue("@Condition", condition);
            cm.Parameters.AddWithValue("@ArearDegree", _areardegree);
            cm.Parameters.AddWithValue("@BudgetStandard", _budgetstandard);
            cm.Parameters.AddWithValue("@SysBudgetStandard", _sysbudgetstandard);
            cm.Parameters.AddWithValue("@Reason", _reason);
            cm.Parameters.AddWithValue("@GZL_MeasurementUnits", _gzl_measurementunits);
            cm.Parameters.AddWithValue("@GZL_All", _gzl_all);
            cm.Parameters.AddWithValue("@GZL_ThisYear", _gzl_thisyear);
            cm.Parameters.AddWithValue("@IsCooperation", _iscooperation);
            cm.Parameters.AddWithValue("@IsOther", _isother);
            cm.Parameters.AddWithValue("@GDJZ_Base", _GDJZ_base);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@ConditionDescription", _conditiondescription);
            cm.Parameters.AddWithValue("@ReportName", _reportname);
            SqlParameter pLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            pLastChanged.Direction = ParameterDirection.Output;
            cm.Parameters.Add(pLastChanged);

            cm.ExecuteNonQuery();

            if (isInsert)
            {
                // The @newId output exists only when Insert added it, so it is read only for
                // inserts.
                _id = (int)cm.Parameters["@newId"].Value;
            }
            // Keeps the new row version so the next update sends the current value.
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        internal void Insert(ProjectBudget pbudget)
        {
            // Clean items are skipped.
            if (!IsDirty) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_GZSDs_Insert";

                    SqlParameter param = new SqlParameter("@newId", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param);

                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                // Marks the item as saved so the next save takes the Update path.
                MarkOld();
            }
        }

        internal void Update(ProjectBudget pbudget)
        {
            if (!IsDirty) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_GZSDs_Upate";
                    // Identifies the row by id and sends the stored timestamp together with it.
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        internal void DeleteSelf(ProjectBudget pbudget)
        {
            // Deletion is skipped for clean items and for items never saved, since a new item has
            // no row.
            if (!IsDirty) return;
            if (IsNew) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_GZSDs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // Marks the item new again, so saving it later would insert a fresh row.
                MarkNew();
            }
        }
        #endregion
    }
}
