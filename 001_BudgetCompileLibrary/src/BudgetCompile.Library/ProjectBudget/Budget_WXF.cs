/*
 * Holds one maintenance-expense line of a project budget as a CSLA editable child: four required
 * text fields, a price, a quantity, a remark, a sort sequence and a classification, plus a derived
 * total and a row-version timestamp. The parent list creates items through the factory methods.
 * Each constructor marks the object as a child and runs the validation rules, so broken rules are
 * known from the start. Saving happens when the parent list calls Insert, Update or DeleteSelf,
 * passing the owning ProjectBudget, whose Id goes into every write as the foreign key. Insert and
 * Update share DoInsertUpdate, which reads the new key and timestamp back into the object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace BudgetCompile.Library
{
    /// <summary>
    /// Budget_WXF (editable child).<br/>
    /// This is a generated base class of <see cref="Budget_WXF"/> business object.
    /// This class is an item of <see cref="Budget_WXFs"/> collection.
    /// </summary>
    [Serializable]
    public class Budget_WXF : BusinessBase<Budget_WXF>,ICGSBGTBase
    {

        /// <summary>
        /// These are public mutable static fields, so assigning either one changes the value seen
        /// by every instance.
        /// </summary>
        public static string FYCode = "F65";
        public static string FYName = "维修费";
        #region 主要属性字段埋点

        /// <summary>
        /// Holds -1 until Fetch, SetID or a successful insert gives it a key. GetIdValue returns
        /// this field.
        /// </summary>
        private int _id = -1; //主键
        /// <summary>
        /// Each of the block comments below describes the field declared just above it.
        /// </summary>
        private string _WXXM = string.Empty;
        /**
        * string :维修项目
        */
        private string _WXBYXSM = string.Empty;
        /**
        * string :维修必要性说明
        */
        private string _ZYJSYQ = string.Empty;
        /**
        * string :主要技术要求
        */
        private string _WXGZJH = string.Empty;
        /**
        * string :维修工作计划
 
        */
        private decimal _price = 0;
        /**
        * decimal :价格
        */
        private decimal _number = 0;
        /**
        * decimal :数量
        */
        private string _remark = string.Empty;
        /**
        * string :备注
        */
        private decimal _sequence = 0;
        /**
        * decimal :排序
        */

        #endregion

        private string _classify = string.Empty;
        /**
        * string :分类
        */

        private string _interfaceclassify = string.Empty;

        #region 读写设定

        /// <summary>
        /// Sets the key without calling PropertyHasChanged, so the object's dirty state does not
        /// change. Budget_WXFs.InsertItem uses it to give new items unique in-memory ids. Example:
        /// SetID(0) is accepted and SetID(-1) throws.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0) throw new ArgumentOutOfRangeException("参数ID小于0");
            this._id = id;
        }

         private byte[] _timestamp = new Byte[8];
        public byte[] Timestamp 
        {
            get
            {
                this.CanReadProperty(true);
                return _timestamp; 
            }
            set 
            { 
                this.CanWriteProperty(true);
                if (value == null)
                    throw new ArgumentNullException("参数时间戳为空");
                // This compares array references, not contents, so assigning any new array marks
                // the object changed even if its bytes are equal.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Reads and writes the same backing field as WXXM, so a change through either property
        /// shows in both.
        /// </summary>
        public string Name
        {
            get
            {
                this.CanReadProperty(true);
                return this._WXXM;
            }
            set
            {
                this.CanWriteProperty(true);

                if (this._WXXM != value)
                 {
                    this._WXXM = value;
                    PropertyHasChanged();
                }
            }
        }


        /// <summary>
        /// A plain flag with no permission check and no PropertyHasChanged call. Setting it does
        /// not make the object dirty, and Fetch and DoInsertUpdate never read or write it.
        /// </summary>
        private bool _isClassify = false;//是否分类表示符

        public bool IsClassify
        {
            get { return _isClassify; }
            set { _isClassify = value; }
        }

        /// <summary>
        /// Public so the parent list can re-run every rule on an item before adding it (see
        /// Budget_WXFs.InsertItem).
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

      

        #endregion

        #region  自定义功能接口
        /// <summary>
        /// Held only in memory: Fetch and DoInsertUpdate neither load nor save this value.
        /// </summary>
        public string InterfaceClassify
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _interfaceclassify;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // Guards the Equals call on the next line against a null field.
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion


        #region 公共字段属性

        /// <summary>
        /// 主键
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return this._id;
            }
        }
        /// <summary>
        /// 经济分类编码
        /// </summary>
        public string EcoClass
        {
            // Returns the same constant for every instance. It has no backing field and no setter.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return "30213";
              
            }
        }
        
        /// <summary>
        /// 维修（护）项目
        /// </summary>
        public string WXXM
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _WXXM;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                // Null is stored as an empty string, so the StringRequired rule treats it as
                // missing, and later comparisons and SQL parameters never see null.
                if (value == null) value = string.Empty;
                if (_WXXM != value)
                {
                    _WXXM = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 维修（护）必要性说明
        /// </summary>
        public string WXBYXSM
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _WXBYXSM;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_WXBYXSM != value)
                {
                    _WXBYXSM = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 主要技术要求
        /// </summary>
        public string ZYJSYQ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _ZYJSYQ;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_ZYJSYQ != value)
                {
                    _ZYJSYQ = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 维修（护）工作计划
        /// </summary>
        public string WXGZJH
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _WXGZJH;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_WXGZJH != value)
                {
                    _WXGZJH = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 价格(算法)
        /// </summary>
        public decimal Price
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _price;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                // No range check happens here. The MinValue rule in AddBusinessRules marks values
                // below 0.0001 as broken, but the value is still stored.
                if (_price != value)
                {
                    _price = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 数量(算法)
        /// </summary>
        public decimal Number
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _number;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (_number != value)
                {
                    _number = value;
                    PropertyHasChanged();
                }
            }
        }


        /// <summary>
        /// 估算总价
        /// </summary>
        public decimal Budget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Allows the derived value to be read only when both of its source properties may
                // be read.
                if (!(this.CanReadProperty("Price") && this.CanReadProperty("Number")))
                    throw new System.Security.SecurityException("读取budget属性被禁止!");
                // Divides the product by 10000 and rounds it to two decimals through an F2 string.
                // Example: Price 12345.67 and Number 2 give 24691.34 / 10000 = 2.469134, which
                // becomes "2.47" and then 2.47.
                return decimal.Parse((_price * _number / 10000).ToString("F2"));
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
                this.CanReadProperty(true);
                return _remark;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public decimal Sequence
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _sequence;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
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
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.CanReadProperty(true);
                return _classify;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // Calling Equals on _classify is safe here because the field starts as empty, the
                // setter maps null to empty, and SafeDataReader.GetString returns an empty string
                // for a database null.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion


     
        #region 验证规则埋点

        /// <summary>
        /// The identity value CSLA uses for this object. Two items with the same _id share it,
        /// which is why new items get distinct ids.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

   

        /// <summary>
        /// Requires the four text fields to be non-empty and Number and Price to be at least
        /// 0.0001. A freshly created item therefore starts with broken rules until these values are
        /// filled in.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WXXM", "维修（护）项目 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WXBYXSM", "维修（护）必要性说明 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("ZYJSYQ", "主要技术要求 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WXGZJH", "维修（护）工作计划 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WXGZJH", "维修（护）工作计划 不能为空！"));
            // Although the message speaks of an empty value, this is a minimum check. Example:
            // Number 0 or -1 breaks the rule, while 0.0001 passes.
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001m));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001m));
        }

        #endregion
    


        #region 授权规则埋点

        /// <summary>
        /// No per-property role rules are registered, so the CanReadProperty and CanWriteProperty
        /// checks in this class get no restrictions from here.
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


        #region 工厂方法
        /// <summary>
        /// Factory method. Creates a new <see cref="Budget_WXF"/> object, this is the constructor for new object creation.
        /// </summary>
        public static Budget_WXF NewBudget_WXF()
        {
                // Runs the private constructor, which marks the object as a child and checks the
                // rules at once.
                return new Budget_WXF();
        }

        /// <summary>
        /// Factory method. Loads a <see cref="Budget_WXF"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A <see cref="Budget_WXF"/> object.</returns>
        internal static Budget_WXF GetBudget_WXF(SafeDataReader dr)
        {
            // Called by the list's Fetch once per row. The reader must already be positioned on
            // that row.
            return new Budget_WXF(dr);
        }

        #endregion


        #region 构造函数方法

        /// <summary>
        /// Initializes a new instance of the <see cref="Budget_WXF"/> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        private Budget_WXF()
        {
            // Prevent direct creation
            MarkAsChild();
            // Running the rules right away makes the empty required fields and the zero Price and
            // Number show as broken before any edit.
            ValidationRules.CheckRules();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Budget_WXF"/> class.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        private Budget_WXF(SafeDataReader dr)
        {
            // Prevent direct creation
            MarkAsChild();
            // Fetch runs before CheckRules so that the rules judge the loaded values and not the
            // defaults.
            Fetch(dr);
            ValidationRules.CheckRules();
        }


        #endregion


        #region 数据访问
        private void Fetch(SafeDataReader dr)
        {
            // Value properties

            _id = dr.GetInt32("Id");
            // Columns are read by name. SafeDataReader turns database nulls into empty strings and
            // zeros.
            _WXXM = dr.GetString("WXXM");
            _WXBYXSM = dr.GetString("WXBYXSM");
            _ZYJSYQ = dr.GetString("ZYJSYQ");
            _WXGZJH = dr.GetString("WXGZJH");
            _price = dr.GetDecimal("Price");
            _number = dr.GetDecimal("Number");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies exactly 8 bytes into the existing buffer instead of creating a new array.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Clears the new and dirty flags, so a loaded row is saved later through Update, not
            // Insert.
            this.MarkOld();
        }

        /// <summary>
        /// Inserts a new <see cref="Budget_WXF"/> object in the database.
        /// </summary>
        internal void Insert(ProjectBudget pbudget)
        {
            // Skips the database call when nothing has changed since the last load or save.
            if (!this.IsDirty) return;

            // Each save opens its own connection from Database.BudgetCompileConnection.
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_WXFs_Insert";

                    // The output parameter has to be added before DoInsertUpdate runs, because
                    // that method reads @newId back when isInsert is true.
                    SqlParameter param = new SqlParameter("@newId", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param);

                    // The parent's Guid Id is sent as @PBudgetId.
                    DoInsertUpdate(cm, pbudget.Id, true);
                }

                // Reached only if the command succeeds. If ExecuteNonQuery throws, the object
                // stays new and dirty.
                MarkOld();
            }
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid,bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId",pbid);
            cm.Parameters.AddWithValue("@WXXM", _WXXM);
            cm.Parameters.AddWithValue("@WXBYXSM", _WXBYXSM);
            cm.Parameters.AddWithValue("@ZYJSYQ", _ZYJSYQ);
            cm.Parameters.AddWithValue("@WXGZJH", _WXGZJH);
            cm.Parameters.AddWithValue("@Price", _price);
            cm.Parameters.AddWithValue("@Number", _number);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
           
            SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            param.Direction = ParameterDirection.Output;
            cm.Parameters.Add(param);

            cm.ExecuteNonQuery();

            // Only Insert adds @newId, so it may be read only on that path.
            if (isInsert)
            {
                // update auto-generated columns
                _id = (int)cm.Parameters["@newId"].Value;
            }
            // Replaces the timestamp buffer with the server's new value, so the next Update sends
            // the current row version.
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
                   
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="Budget_WXF"/> object.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            // Skips the database call when nothing has changed since the last load or save.
            if (!this.IsDirty) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_WXFs_Update";
                    // These identify the row and its last known version. DoInsertUpdate then adds
                    // the value parameters.
                    cm.Parameters.AddWithValue("@Id",_id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);   
                    DoInsertUpdate(cm, pbudget.Id,false);
               }

                // Clears the dirty flag once the update has succeeded.
                MarkOld();
            }
        }

 
        /// <summary>
        /// Self deletes the <see cref="Budget_WXF"/> object from database.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            // Skips objects with no pending change, and (next line) objects that were never saved,
            // since no row exists for them.
            if (!this.IsDirty) return;
            // if we're not dirty then don't update the database
            if (this.IsNew) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
 
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_WXFs_Delete";
                    // Only the key is sent. No timestamp is passed to the delete.
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    // Once the row is gone, the object is marked new, so saving it again would
                    // insert it rather than update it.
                    cm.ExecuteNonQuery();
                }

                // update business object status
                MarkNew();
            }
        }

        #endregion
    }
}
