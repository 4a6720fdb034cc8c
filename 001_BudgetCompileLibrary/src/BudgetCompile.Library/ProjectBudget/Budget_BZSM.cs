/*
 * Represents a compilation-notes entry as a CSLA child business object holding a name, remark,
 * sequence, classification, timestamp and id. Only an in-memory creation path exists:
 * NewBudget_BZSM builds an instance marked as a child and validates it at once, and SetID assigns
 * the id. The setters follow the same pattern as Budget_BGF: null strings become empty, and
 * PropertyHasChanged fires only when a value actually differs. FYCode and FYName hold the same
 * values as those on Budget_BGF.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Validation;
using Csla.Data;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 表 【编制说明】
    /// </summary>
    [Serializable()]
    public class Budget_BZSM : BusinessBase<Budget_BZSM>
    {
        /// <summary>
        /// 办公费代号
        /// </summary>
        public static string FYCode="F10";
        /// <summary>
        /// 办公费名称
        /// </summary>
        public static string FYName = "办公费";
        #region 属性

        /// <summary>
        /// The id is set only through SetID, since no loading path is present here.
        /// </summary>
        int _id;

        /// <summary>
        /// 设置编号
        /// </summary>
        public void SetID(int id)
        {
            // Only negative ids are refused; zero passes.
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }
            _id = id;
        }

        string _name = string.Empty;
        string _measurementunits = string.Empty;
        string _remark = string.Empty;
        decimal _sequence = 0;
        string _classify = string.Empty;
        /// <summary>
        /// Eight-byte buffer that the Timestamp setter replaces with whatever non-null array it is
        /// given.
        /// </summary>
        byte[] _timestamp = new byte[8];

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
                if (value == null)
                {
                    throw new ArgumentNullException("参数时间戳为空");
                }
                // Array Equals compares references, so a different array with equal bytes still
                // counts as a change.
                if (!_timestamp.Equals(value))
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// A plain flag that is not tracked: setting it does not mark the object dirty.
        /// </summary>
        bool _isClassify = false;
        /// <summary>
        /// 是否拆分
        /// </summary>
        public bool IsClassify
        {
            get {
                return _isClassify;
            }
            set {
                _isClassify = value;
            }
        }

        /// <summary>
        /// 检测业务规则
        /// </summary>
        public void CheckRules()
        {
            // Re-runs every rule registered in AddBusinessRules against the current field values.
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// 编号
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
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                CanReadProperty(true);
                return _name;
            }
            set
            {
                CanWriteProperty(true);
                // Null becomes empty so that Equals and the StringRequired rule on Name always see
                // a string.
                if (value == null) value = string.Empty;
                if (!_name.Equals(value))
                {
                    _name = value;
                    PropertyHasChanged();
                }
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
                if (!_remark.Equals(value))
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
                // The value is stored and change is raised only when it actually differs from the
                // current one.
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
            get
            {
                CanReadProperty(true);
                return _classify;
            }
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

        #endregion


        #region 实现基类抽象方法

        /// <summary>
        /// 获取ID值
        /// </summary>
        protected override object GetIdValue()
        {
            // The id serves as the object's identity value for the framework.
            return _id;
        }

        #endregion

        /// <summary>
        /// 增加业务规则
        /// </summary>
        protected override void AddBusinessRules()
        {
            //验证名称
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "名称 不能为空！"));
            //验证计量单位
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("MeasurementUnits", "计量单位 不能为空！"));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001m));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001m));
        }

        /// <summary>
        /// 增加权限验证
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// 判断是否允许添加对象
        /// </summary>
        public static bool CanAddObject()
        {
            // No permission checks apply: each of these four static methods returns true
            // unconditionally.
            return true;
        }

        /// <summary>
        /// 判断是否允许检索对象
        /// </summary>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// 判断是否允许删除对象
        /// </summary>
        public static bool CanDeleteObject()
        {
            return true;
        }

        /// <summary>
        /// 判断是否允许修改对象
        /// </summary>
        public static bool CanEditObject()
        {
            return true;
        }

        #region 工厂方法

        /// <summary>
        /// 创建编制说明
        /// </summary>
        public static Budget_BZSM NewBudget_BZSM()
        {
            // This is the only public way to obtain an instance; the constructor is private.
            return new Budget_BZSM();
        }
        /// <summary>
        /// 创建编制说明
        /// </summary>
        private Budget_BZSM()
        {
            // The object is marked as a child so an owner saves it. Rules run immediately, so a
            // new entry with an empty name starts with broken rules.
            MarkAsChild();
            ValidationRules.CheckRules();
        }
        #endregion

    }
}
