/*
 * Represents one row of a cost-composition summary: a name and code, an all-year and a this-year
 * budget amount, and a sort value. It has the same CSLA property tracking and validation as
 * Budget_CLF. Fetch, Insert, Update and DeleteSelf have empty bodies, though, so these objects are
 * never loaded from or written to the database and exist only in memory. Budget_FYGJHZs creates
 * the rows, sets their Name, Code, Sequence and Id, and finds them by Id or code.
 */
using System;
using System.Security;
using System.Data.SqlClient;
using System.ComponentModel;

using Csla;
using Csla.Validation;
using BudgetCompile.Library;
using Csla.Data;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 费用构成汇总
    /// </summary>
    [Serializable()]
    public class Budget_FYGJHZ : BusinessBase<Budget_FYGJHZ>
    {
        private int _id = 0;
        private decimal _allbudget = 0;
        private decimal _thisbudget = 0;
        private decimal _sequence = 0;
        private bool _isClassify = false;
        /// <summary>
        /// Assigns the key without marking the object dirty; negative values throw. Budget_FYGJHZs
        /// passes in the next free Id.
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
                // Null throws instead of being replaced, unlike the string properties. Nothing in
                // this class reads or persists the value after it is set.
                if (value == null)
                {
                    throw new System.ArgumentNullException("参数时间戳为空");
                }
                if (!_timestamp.Equals(value))
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Plain flag outside authorization and change tracking. Budget_FYGJHZs sets it to false on
        /// every row it creates.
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
        /// Public entry point that reruns all rules. The parameterless constructor does not check
        /// them, so a new row reports no broken rules until this is called or a property changes.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        #region 业务对象属性
        //数据结构于此部分添加变量
        /// <summary>
        /// 编号
        /// </summary>
        [DataObjectField(true, true)]//标注主键
        public int Id
        {
            // Read-only; the key changes only through SetID.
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
                // Null becomes an empty string, which the StringRequired rule on Name reports as
                // broken.
                if (value == null) value = string.Empty;
                if (!_name.Equals(value))
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _code;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Budget_FYGJHZs.GetFYGJHZ looks rows up by this value, so changing it changes
                // which code finds the row.
                if (value == null) value = string.Empty;
                if (!_code.Equals(value))
                {
                    _code = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 总预算
        /// </summary>
        public decimal AllYearBudget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _allbudget;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Every decimal is accepted here. Negative amounts are left to the MinValue rule,
                // which allows 0.
                if (!_allbudget.Equals(value))
                {
                    _allbudget = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 本年预算
        /// </summary>
        public decimal ThisYearBudget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _thisbudget;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (!_thisbudget.Equals(value))
                {
                    _thisbudget = value;
                    PropertyHasChanged();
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
                // Budget_FYGJHZs sets this from GetSequenceFromCode when it creates a row.
                if (_sequence != value)
                {
                    _sequence = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion

        #region 对象框架方法

        /// <summary>
        /// Returns the Id as the object's identity value for the base class. The collection assigns
        /// Ids from 0 upward, so 0 is a real key.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }
        // 验证规则
        protected override void AddBusinessRules()
        {
            // Name and Code must be non-empty, and both budget amounts must be 0 or more.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Code", "代码 不能为空！"));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("AllYearBudget", "总预算不能小于0！", 0m));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("ThisYearBudget", "本年预算不能小于0！", 0m));
        }
        // 授权逻辑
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
        #region 工厂方法
        public static Budget_FYGJHZ NewBudget_FYGJHZ()
        {
            return new Budget_FYGJHZ();
        }

        internal static Budget_FYGJHZ GetBudget_FYGJHZ(SafeDataReader dr)
        {
            return new Budget_FYGJHZ(dr);
        }

        /// <summary>
        /// Only marks the object as a child; unlike the reader constructor, it does not run the
        /// rules.
        /// </summary>
        private Budget_FYGJHZ()
        {
            MarkAsChild();
        }

        private string _name = string.Empty;
        private string _code = string.Empty;
        private string _remark = string.Empty;
        /// <summary>
        /// Initialized here so the Timestamp getter never returns null.
        /// </summary>
        private byte[] _timestamp = new byte[8];

        /// <summary>
        /// Fetch reads nothing from the row, so the result has an empty Name and Code and zero
        /// amounts. The rule check that follows therefore leaves it invalid.
        /// </summary>
        private Budget_FYGJHZ(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Reads no columns and does not advance the reader.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
        }
        #endregion
        #region 持续化动作. Insert, Update and Delete "self" (our own object) within our parent's context

        /// <summary>
        /// Budget_FYGJHZs.Update does not call this either, and MarkOld is never reached, so a row
        /// created in memory stays new and dirty.
        /// </summary>
        internal void Insert(ProjectBudget pbudget)
        {
            //不做任何动作
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            //不做任何动作
        }

        internal void Update(ProjectBudget pbudget)
        {
            //不做任何动作
        }

        internal void DeleteSelf(ProjectBudget pbudget)
        {
            //不做任何动作
        }
        #endregion
    }
}
