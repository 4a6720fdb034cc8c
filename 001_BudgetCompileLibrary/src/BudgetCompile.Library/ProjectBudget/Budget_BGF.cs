/*
 * Represents one office-expense budget line as a CSLA child business object. It holds name, unit,
 * price, quantity, remark, sequence and classification, derives a budget amount from price times
 * quantity, and saves itself through stored procedures. Instances come from NewBudget_BGF for
 * blank entries or from GetBudget_BGF when the parent list reads rows, and both paths mark the
 * object as a child and run validation at once. The owning list later calls Insert, Update or
 * DeleteSelf with the parent ProjectBudget, whose Id keys the row; each call opens its own
 * connection and does nothing when the object is not dirty. After a save, the database returns a
 * new timestamp and, on insert, a new Id, and these replace the cached values.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using Csla;
using Csla.Validation;
using Csla.Data;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 办公费
    /// </summary>
    [Serializable()]
    public class Budget_BGF : BusinessBase<Budget_BGF>,ICGSBGTBase,ICGSBGTBaseForExcel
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

        int _id;

        /// <summary>
        /// 设置编号
        /// </summary>
        public void SetID(int id)
        {
            // Only negative ids are refused; zero is accepted, so the list's numbering, which
            // starts at 0, passes.
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }
            _id = id;
        }

        string _name = string.Empty;
        decimal _price = 0;
        decimal _number = 0;
        string _remark = string.Empty;
        string _measurementunits = string.Empty;
        decimal _sequence = 0;
        string _classify = string.Empty;
        /// <summary>
        /// Eight bytes, matching a SQL Server timestamp column. Fetch copies into this same array,
        /// while a save replaces it with the array the procedure returns.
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
                // Array Equals compares references, so assigning any different array instance
                // counts as a change even when the bytes match.
                if (!_timestamp.Equals(value))
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// This is a plain field with no authorization check and no PropertyHasChanged call, so
        /// setting IsClassify neither marks the object dirty nor re-runs rules.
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
            ValidationRules.CheckRules();
        }


        /// <summary>
        /// Kept only in memory: neither Fetch nor DoInsertUpdate reads or writes this value.
        /// </summary>
        string _interfaceclassify = string.Empty;
        /// <summary>
        /// 接口分类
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
                // Null on either side becomes empty, so the Equals call below never runs on or
                // against null.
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
        /// 经济分类
        /// </summary>
        public string EcoClass
        {
            get
            {
                CanReadProperty(true);
                // The same fixed value is returned for every instance; it does not depend on any
                // field.
                return "30201";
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
                // Null is stored as empty, so later Equals calls and the StringRequired rule
                // always see a string.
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
            get
            {
                CanReadProperty(true);
                return _price;
            }
            set
            {
                CanWriteProperty(true);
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
            get
            {
                CanReadProperty(true);
                return _number;
            }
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
        /// 预算
        /// </summary>
        public decimal Budget
        {
            get
            {
                // Budget has no permission of its own: it can be read only when both Price and
                // Number can be, and otherwise it throws instead of returning a value.
                if (CanReadProperty("Price") && CanReadProperty("Number"))
                {
                    // Price times Number is divided by 10000, rounded to two decimals through the
                    // F2 string, and parsed back; for example, Price 1234.5 and Number 2 give
                    // 2469, then 0.2469, then 0.25.
                    return decimal.Parse((_price * _number / 10000).ToString("F2"));
                }
                else
                {
                    throw new System.Security.SecurityException("读取budget属性被禁止!");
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

        /// <summary>
        /// 计量单位
        /// </summary>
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
                if (!_measurementunits.Equals(value))
                {
                    _measurementunits = value;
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
            // Number and Price must each be at least 0.0001, so the default 0 of a new item breaks
            // both rules until it is set.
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
        /// 创建办公费预算
        /// </summary>
        public static Budget_BGF NewBudget_BGF()
        {
            return new Budget_BGF();
        }

        /// <summary>
        /// 加载办公费预算
        /// </summary>
        internal static Budget_BGF GetBudget_BGF(SafeDataReader dr)
        {
            return new Budget_BGF(dr);
        }

        /// <summary>
        /// 创建办公费
        /// </summary>
        private Budget_BGF()
        {
            // The item is marked as a child so that its parent list saves it. CheckRules runs
            // immediately, so a blank item starts invalid with an empty name and unit and a zero
            // price and number.
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// 创建办公费
        /// </summary>
        private Budget_BGF(SafeDataReader dr)
        {
            MarkAsChild();
            // Fetch runs before CheckRules so the broken rules reflect the loaded values rather
            // than the defaults.
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// 加载办公费
        /// </summary>
        /// <param name="reader"></param>
        private void Fetch(SafeDataReader reader)
        {
            _id = reader.GetInt32("Id");
            _name = reader.GetString("Name");
            _measurementunits = reader.GetString("MeasurementUnits");
            _price = reader.GetDecimal("Price");
            _number = reader.GetDecimal("Number");
            _remark = reader.GetString("Remark");
            _sequence = reader.GetDecimal("Sequence");
            _classify = reader.GetString("Classify");
            // Copies the 8 timestamp bytes into the existing buffer.
            reader.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Clears the new and dirty state, so a freshly loaded row is not written back unless
            // it is edited.
            MarkOld();
        }

        /// <summary>
        /// 插入
        /// </summary>
        internal void Insert(ProjectBudget pbudget)
        {
            // A clean object skips the database round trip entirely.
            if (IsDirty)
            {
                using (SqlConnection conn = new SqlConnection(Database.BudgetCompileConnection))
                {
                    conn.Open();
                    using (SqlCommand cm = conn.CreateCommand())
                    {
                        cm.CommandText = "prApp_Budget_BGFs_Insert";
                        // The output parameter must be added before DoInsertUpdate, which reads
                        // @newId after executing when isInsert is true.
                        SqlParameter newid = new SqlParameter("@newId", System.Data.SqlDbType.Int);
                        newid.Direction = System.Data.ParameterDirection.Output;
                        cm.Parameters.Add(newid);
                        DoInsertUpdate(cm, pbudget.Id, true);
                    }
                // MarkOld makes the item non-new and clean, so the next list save sends it to
                // Update instead of Insert.
                MarkOld();
                }
            }
        }

        /// <summary>
        /// Shared by Insert and Update. The caller supplies the command text and any extra
        /// parameters; this method adds the common field parameters keyed by the parent's Guid,
        /// executes the command, and copies the returned values back.
        /// </summary>
        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@Name", _name);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@Price", _price);
            cm.Parameters.AddWithValue("@Number", _number);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);

            // Receives the row's new timestamp, which replaces _timestamp so that the next Update
            // sends the current value.
            SqlParameter newlastchanged = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
            newlastchanged.Direction = System.Data.ParameterDirection.Output;

            cm.Parameters.Add(newlastchanged);
            cm.ExecuteNonQuery();

            // Only an insert registered @newId, so the id is read back only in that case.
            if (isInsert) _id = (int)cm.Parameters["@newId"].Value;
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        /// <summary>
        /// 更新
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            if (IsDirty)
            {
                using (SqlConnection conn = new SqlConnection(Database.BudgetCompileConnection))
                {
                    conn.Open();
                    using (SqlCommand cm = conn.CreateCommand())
                    {
                        cm.CommandText = "prApp_Budget_BGFs_Update";
                        cm.Parameters.AddWithValue("@Id", _id);
                        // Sends the timestamp held since the last fetch or save, together with the
                        // id.
                        cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                        DoInsertUpdate(cm, pbudget.Id, false);
                    }
                    MarkOld();
                }
            }
        }

        /// <summary>
        /// 自我删除
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            if (IsDirty)
            {
                // A new item has no row yet, so there is nothing to delete; a clean item is
                // already skipped by the outer check.
                if (IsNew) return;
                using (SqlConnection conn = new SqlConnection(Database.BudgetCompileConnection))
                {
                    conn.Open();
                    using (SqlCommand cm = conn.CreateCommand())
                    {
                        cm.CommandText = "prApp_Budget_BGFs_Delete";
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.Parameters.AddWithValue("@id", _id);

                        cm.ExecuteNonQuery();
                    }
                    // The item is marked new again because its row is gone.
                    MarkNew();
                }
            }
        }
        #endregion

    }
}
