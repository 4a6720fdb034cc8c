/*
 * Holds one equipment or tool purchase line of a project budget as a CSLA child business object
 * that can't be saved on its own. Instances come from NewBudget_SBGZF for a blank line or from
 * GetBudget_SBGZF, which reads one SafeDataReader row through Fetch. Setters normalise nulls and
 * call PropertyHasChanged, and the validation rules decide IsValid. The owning list later calls
 * Insert, Update or DeleteSelf with the ProjectBudget, whose Id becomes @PBudgetId. Insert and
 * Update share DoInsertUpdate, which writes every stored field and reads back the new timestamp.
 * Budget is computed from the fields on each read and is never stored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;


namespace BudgetCompile.Library
{
    /// <summary>
    /// 工具、器具及机器设备购置费
    /// </summary>
    [Serializable()]
    public class Budget_SBGZF : BusinessBase<Budget_SBGZF>,ICGSBGTBase
    {


        /// <summary>
        /// Stays 0 until SetID, Fetch or a successful Insert sets it, because Id has no setter.
        /// </summary>
        private int _id;
        private int _usingyear;
        private decimal _depreciationrate;
        /// <summary>
        /// Fetch copies 8 bytes into this preallocated buffer, and DoInsertUpdate replaces it with
        /// the array returned by the database.
        /// </summary>
        private byte[] _timestamp = new byte[8];
        /// <summary>
        /// Not read in Fetch and not sent in DoInsertUpdate, so it lives only in memory.
        /// </summary>
        private string _interfaceclassify = string.Empty;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string Name
        {
            get { 
                CanReadProperty(true);
                // Name and NameCode both read and write _namecode, so setting one changes the
                // other. The StringRequired rule on "Name" therefore checks the name code.
                return _namecode;
            }
            set
            {
                CanWriteProperty(true); 
                // A null is stored as an empty string so that the field never holds null.
                if (value == null) value = string.Empty;
                if (_namecode != value)
                {
                    _namecode = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 区分是工具器具购置费还是设备购置费
        /// </summary>
        public bool IsRate
        {
            get 
            {
                CanReadProperty(true);
                // Only this exact classification string makes IsRate true. Any other value,
                // including the empty default, makes Budget use the plain price-times-quantity
                // formula.
                if (_classify == "F60100200")
                    return true;
                else
                    return false;
            }
        }

 
  
        /// <summary>
        /// 设置id
        /// </summary>
        public void SetID(int id)
        {
            // Zero is accepted and only negative ids throw. InsertItem in the list uses this to
            // give each new item the next free id.
            if (id < 0)
            {
                throw new System.ArgumentOutOfRangeException("参数ID小于0");
            }
            else
            {
                this._id = id; 
            }

        }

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
                    throw new System.ArgumentNullException("参数时间戳为空");
                }
                // This compares array references, not contents. Assigning a different array that
                // holds the same bytes still marks the object dirty.
                if (_timestamp != value)
                {
                    _timestamp = value; 
                    PropertyHasChanged();
                }
            }

        }


        /// <summary>
        /// 是否为类别(此属性在生成费用代码的过程中使用)
        /// </summary>
        public bool IsClassify
        {
            // Skips the authorization checks and PropertyHasChanged, so setting it never marks the
            // object dirty. It is also neither loaded nor saved.
            get { return _isClassify; }
            set { _isClassify = value; }
        }



        private bool _isClassify;

        /// <summary>
        /// 对规则进行检验
        /// </summary>
        public void CheckRules()
        {
            // Lets callers re-run every rule after changing fields. InsertItem in the list calls
            // it before adding an item.
            ValidationRules.CheckRules();
        }



        /// <summary>
        /// 对应接口分类
        /// <remarks>每个类费用细节都可能对应着不同的接口类型，用此字段指定</remarks>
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
                // Both a null value and a null field become empty strings, so the Equals call
                // below can't throw.
                if (value == null)
                    value = string.Empty;
                if (_interfaceclassify == null)
                    _interfaceclassify = string.Empty;
                if (!(_interfaceclassify.Equals(value)))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }


        
        /// <summary>
        /// 损失时间
        /// </summary>
        public decimal SYSJ
        {
            get
            {
                CanReadProperty(true);
                return _SYSJ;
            }
            set
            {
                CanWriteProperty(true);
                // No range check here. A value of 0 makes the rate-type Budget 0.
                if (_SYSJ != value)
                {
                    _SYSJ = value;
                    PropertyHasChanged();
                }
            }
        }
        private decimal _SYSJ;

        
        /// <summary>
        /// 内资机械
        /// </summary>
        public decimal NZJL
        {
            get
            {
                CanReadProperty(true);
                return _NZJL;
            }
            set
            {
                CanWriteProperty(true);
                // Budget treats this as a percentage and divides it by 100. For example, 40
                // becomes a factor of 0.4.
                if (_NZJL != value)
                {
                    _NZJL = value;
                    PropertyHasChanged();
                }
            }
        }
        private decimal _NZJL;


        /// <summary>
        /// Marks Id as the primary key and an identity column for data-binding tools.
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
       /// 名称代码
       /// <remarks>名称代码由name（或translate）+“-”+SBXH组成,这样做的目的是方便用户对设备名称的一些特殊要求，如混凝土搅拌机400L，混凝土搅拌机1000L</remarks>
       /// </summary>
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
                // Shares _namecode with Name, so both properties always return the same text.
                if (value == null) value = string.Empty;
                if (_namecode != value)
                {
                    _namecode = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _namecode = string.Empty;


        /// <summary>
        /// 设备型号
        /// </summary>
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
        private string _SBXH = string.Empty;


        /// <summary>
        /// 厂牌
        /// </summary>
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
        private string _CD = string.Empty;


        /// <summary>
        /// 折旧及修理维护费综合折现
        /// </summary>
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
        private string _ZYJSXNZB = string.Empty;


        /// <summary>
        /// 设备备用系数名
        /// </summary>
        public string SBBYXSM
        {
            get
            {
                CanReadProperty(true);
                return _SBBYXSM;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_SBBYXSM != value)
                {
                    _SBBYXSM = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _SBBYXSM = string.Empty;


        /// <summary>
        /// 设备使用寿命
        /// </summary>
        public string SBSYJH
        {
            get
            {
                CanReadProperty(true);
                return _SBSYJH;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_SBSYJH != value)
                {
                    _SBSYJH = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _SBSYJH = string.Empty;


        /// <summary>
        /// 备注（预算编制说明）
        /// </summary>
        public string EcoClassId
        {
            get
            {
                CanReadProperty(true);
                return _ecoclass;
            }
            set
            {
                CanWriteProperty(true);

                if (value == null)
                    value = string.Empty;

                if (_ecoclass != value)
                {
                    // Persisted through the EcoclassCode column in both Fetch and DoInsertUpdate.
                    _ecoclass = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _ecoclass = string.Empty;


        /// <summary>
        /// 价格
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
                // No check in the setter. The Price rule added in AddBusinessRules breaks for
                // values below 0.0001.
                if (_price != value)
                {
                    _price = value;
                    PropertyHasChanged();
                }
            }
        }
        private decimal _price;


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
                if (_number != value)
                {
                    _number = value;
                    PropertyHasChanged();
                }
            }
        }
        private decimal _number;



        /// <summary>
        /// 预算
        /// <remarks>需要考虑是工器具购置费还是设备购置费（2012.03.04补充）</remarks>
        /// </summary>
        public decimal Budget
        {
            get
            {
                // The formula depends on IsRate, which reads _classify. It reads the backing
                // fields directly after its own permission checks, so it never goes through the
                // property getters.
                if (this.IsRate)
                {
                    if (CanReadProperty("Price") && CanReadProperty("Number") && CanReadProperty("SYSJ") && CanReadProperty("NZJL"))
                    {
                        // Example: price 2000, number 3, SYSJ 5 and NZJL 40 give 2000*3*5*0.4 =
                        // 12000, which divided by 10000 is 1.2. Formatting with F2 and parsing
                        // back gives 1.20.
                        return decimal.Parse((_price * _number * _SYSJ * (_NZJL / 100) / 10000).ToString("F2"));
                    }
                    else
                    {
                        // Throws instead of returning 0 when any of the four source properties
                        // can't be read.
                        throw new System.Security.SecurityException("读取budget属性被禁止!");
                    }
                }
                else
                {
                    if (CanReadProperty("Price") && CanReadProperty("Number"))
                        return decimal.Parse((_price * _number / 10000).ToString("F2"));
                    else
                        throw new System.Security.SecurityException("读取budget属性被禁止!");
                }

            }
        }

        /// <summary>
        /// 预算编制说明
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

                if (value == null)
                    value = string.Empty;

                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _remark = string.Empty;

        /// <summary>
        /// 列表显示排序依据
        /// </summary>
        public decimal Sequence
        {
            get
            {
                CanReadProperty(true);
                // Sequence only orders the displayed list. InsertItem gives the first item 10 and
                // each later item the current highest plus 10.1, for example 10, 20.1, 30.2.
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
        private decimal _sequence;



        /// <summary>
        /// 类别(来源于8个大分类(F60100:工器200，设备器具300)及其内部细分后生成的代码)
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
                // Equals is safe here because the field starts empty and the setter never stores
                // null.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _classify = string.Empty;


        #region BO各方法重写
        /// <summary>
        /// Returns the properties value of this
        /// object used to distinguish it from other instances.
        /// </summary>
        ///		
        protected override object GetIdValue()
        {
            // Every object not yet given an id returns the same value, 0.
            return _id;
        }
        /// <summary>
        /// 添加业务规则,验证属性不能为空
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Name reads _namecode, so this rule breaks whenever NameCode is empty.
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, new Csla.Validation.RuleArgs("Name", "设备名称 不能为空！"));
            // The default 0, and any value below 0.0001, breaks this rule even though its message
            // talks about an empty value.
            ValidationRules.AddRule(Csla.Validation.CommonRules.MinValue<decimal>, new Csla.Validation.CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001M));
            ValidationRules.AddRule(Csla.Validation.CommonRules.MinValue<decimal>, new Csla.Validation.CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001M));       
        }

        /// <summary>
        /// No per-property authorization rules are registered.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }


        public static bool CanAddObject()
        {
            // All four static permission checks return true unconditionally.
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
        /// 在指定范围创建新
        /// </summary>
        /// <returns>boq</returns>
        public static Budget_SBGZF NewBudget_SBGZF()
        {
            // The private constructor marks the object as a child and runs the rules. A fresh
            // object therefore starts invalid until Name, Number and Price are set.
            return new Budget_SBGZF();
        }

        /// <summary>
        /// Factory method. Loads a <see cref="Budget_SBGZF"/> object from the given <see cref="SafeDataReader"/>.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="Budget_SBGZF"/> object.</returns>
        internal static Budget_SBGZF GetBudget_SBGZF(SafeDataReader dr)
        {
            // Called once per reader row by the list's Fetch. The reader must already be
            // positioned on that row.
            return new Budget_SBGZF(dr);
        }


        #region Private Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="Budget_SBGZF"/>, for new
        /// and deserialization scenarios.
        /// </summary>
        ///
        private Budget_SBGZF()
        {
            // Must have a parent in these circumstances as can't be inserted/updated directly
            MarkAsChild();
            // Running the rules here means broken rules for the empty defaults are visible at
            // once.
            ValidationRules.CheckRules();
        }


        /// <summary>
        /// Initializes a new instance of <see cref="Budget_SBGZF"/>, for
        /// loading from the database scenarios.
        /// </summary>
        ///
        private Budget_SBGZF(SafeDataReader dr)
        {
            MarkAsChild();
            // Fetch must run before CheckRules so the rules judge the loaded values, not the
            // defaults.
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Loads this <see cref="Budget_SBGZF"/> object from the given 
        /// <see cref="SafeDataReader"/>.
        /// </summary>
        /// <param name="dr">The DataReader to use.</param>
        private void Fetch(SafeDataReader dr)
        {
            // Value properties
            _id = dr.GetInt32("Id");
            // Each column name here must match what DoInsertUpdate sends. The one exception is
            // LastChanged, which is returned through @newLastChanged.
            this._namecode = dr.GetString("NameCode");
            _SBXH = dr.GetString("SBXH");
            _CD = dr.GetString("CD");
            this._ZYJSXNZB = dr.GetString("ZYJSXNZB");
            this._SBBYXSM = dr.GetString("SBBYXSM");
            this._SBSYJH = dr.GetString("SBSYJH");
            this._ecoclass = dr.GetString("EcoclassCode");
            _price = dr.GetDecimal("Price");
            _number = dr.GetDecimal("Number");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            _SYSJ = dr.GetDecimal("SYSJ");
            _NZJL = dr.GetDecimal("NZJL");

            // Copies exactly 8 bytes of the row version into the existing buffer, starting at
            // offset 0.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);

            // Marks the loaded object as neither new nor dirty. Update then skips it until a
            // property changes.
            MarkOld();
        }

      



        /// <summary>
        /// Inserts a new <see cref="Budget_SBGZF"/> object in the database.
        /// </summary>
        /// <param name="pbudget">The parent object.</param>
        internal void Insert(ProjectBudget pbudget)
        {
            // A clean object sends nothing to the database.
            if (!this.IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_SBGZFs_Insert";

                    // Receives the id created by the stored procedure. DoInsertUpdate reads it
                    // only when isInsert is true.
                    SqlParameter paramNewId = new SqlParameter("@newId", SqlDbType.Int);
                    paramNewId.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(paramNewId);
                    // The parent's Guid id links this row to its project budget.
                    DoInsertUpdate(cm, pbudget.Id,true);
                }
                // Reached only if ExecuteNonQuery succeeds. After an exception the object stays
                // new and dirty, so a later save tries the insert again.
                MarkOld();
                
            }
        }

        /// <summary>
        /// 执行添加或者修改操作共用的命令
        /// </summary>
        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            // Setting the type here gives both Insert and Update stored-procedure mode, so callers
            // only set CommandText.
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@NameCode", _namecode);
            cm.Parameters.AddWithValue("@SBXH", _SBXH);
            cm.Parameters.AddWithValue("@CD", _CD);
            cm.Parameters.AddWithValue("@ZYJSXNZB", _ZYJSXNZB);
            cm.Parameters.AddWithValue("@SBBYXSM", _SBBYXSM);
            cm.Parameters.AddWithValue("@SBSYJH", _SBSYJH);
            cm.Parameters.AddWithValue("@EcoclassCode", _ecoclass);
            cm.Parameters.AddWithValue("@Price", _price);
            cm.Parameters.AddWithValue("@Number", _number);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
            cm.Parameters.AddWithValue("@SYSJ", _SYSJ);
            // InterfaceClassify and IsClassify are not among these parameters, so their values are
            // lost on reload.
            cm.Parameters.AddWithValue("@NZJL", _NZJL);

            SqlParameter paramNewLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            paramNewLastChanged.Direction = ParameterDirection.Output;
            cm.Parameters.Add(paramNewLastChanged);

            // The output parameters are filled only after this call completes.
            cm.ExecuteNonQuery();

            // update the id and lastchanged properties
            if (isInsert)
            {
                // The cast requires the procedure to have set @newId to an int.
                _id = (int)cm.Parameters["@newId"].Value;
            }
            // Replaces the buffer with the returned array. The next Update sends this value as
            // @lastChanged.
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="Budget_SBGZF"/> object.
        /// </summary>
        /// <param name="pbudget">The parent object.</param>
        internal void Update(ProjectBudget pbudget)
        {
            if (!this.IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_SBGZFs_Update";

                    // The id set by Fetch or Insert selects the row to change.
                    cm.Parameters.AddWithValue("@Id", _id);


                    // Sends the row version held since the last load or save, together with the
                    // new values.
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);

                    DoInsertUpdate(cm, pbudget.Id,false);
                }
                MarkOld();
            }
        }
        /// <summary>
        /// 删除自己 
        /// </summary>
        /// <param name="pbudget"></param>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            // Skips objects that are not dirty.
            if (!this.IsDirty) return;
            // A new object was never stored, so there is no row to delete.
            if (this.IsNew) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_SBGZFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // Marks the object new again, so a later save would insert it instead of updating
                // it.
                MarkNew();
            }
        }

        #endregion

        #region 成员定义

        /// <summary>
        /// A static field shared by every instance and assignable by any caller, so it is not fixed
        /// at compile time.
        /// </summary>
        public static string FYCode = "F60";
        public static string FYName = "设备使用和购置费";


        #endregion

    }
}
