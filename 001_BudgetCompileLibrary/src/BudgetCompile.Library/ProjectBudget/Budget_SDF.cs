/*
 * Represents one budget line for water, electricity and heating costs as a CSLA child object,
 * holding its name, unit, economic class code, price, quantity, remark, sort sequence and
 * classification. It validates these values and derives a budget amount. An instance is either
 * created empty by NewBudget_SDF or loaded from one reader row by GetBudget_SDF. The owning
 * collection then calls Insert, Update or DeleteSelf with the parent ProjectBudget, whose Id
 * becomes the @PBudgetId key. Insert and Update share DoInsertUpdate, which sends the column
 * values to a stored procedure and reads back the new row version.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 水电暖费
    /// </summary>
    [Serializable]
    public class Budget_SDF : Csla.BusinessBase<Budget_SDF>, ICGSBGTBase, ICGSBGTBaseForExcel
    {
        #region 获取和设置属性

        /// <summary>
        /// Static and public, so this value is shared by every instance, and any caller can
        /// reassign it; the data access code below does not send it to the database.
        /// </summary>
        public static string FYCode="F20";
        public static string FYName="水电暖费";

        private int _id;
        private string _name = string.Empty;
        private string _measurementunits = string.Empty;
        private string _ecoclass = string.Empty;
        private decimal _price;
        private decimal _number;
        private string _remark = string.Empty;
        private decimal _sequence;
        private string _classify = string.Empty;

        private byte[] _timestamp = new Byte[8];

        #region 新增属性

        private string _interfaceclassify = string.Empty;
        private bool _isClassify;

        #endregion

        /// <summary>
        /// Sets the key directly, without PropertyHasChanged, so the object does not become dirty.
        /// Zero is accepted and a negative id throws; Budget_SDFs.InsertItem uses this to give
        /// unsaved items a local id.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }

            _id = id;
        }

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

                // For arrays, != compares references, so assigning a different array holding the
                // same bytes still counts as a change and marks the object dirty.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        #region 新增属性

        public bool IsClassify
        {
            get { return _isClassify; }
            set { _isClassify = value; }
        }

        /// <summary>
        /// 检查规则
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

                if (value == null)
                {
                    value = string.Empty;
                }

                // Guards the field before Equals is called on it, so a null here cannot cause a
                // NullReferenceException.
                if (_interfaceclassify == null)
                {
                    _interfaceclassify = string.Empty;
                }

                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion

        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }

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

                if (value == null)
                {
                    value = string.Empty;
                }

                if (_name != value)
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }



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

                if (_price != value)
                {
                    _price = value;
                    PropertyHasChanged();
                }
            }
        }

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

        /// <summary>
        /// Price times Number divided by 10000, rounded to two decimals by formatting with F2 and
        /// parsing the result again. For example, a Price of 1234.5 and a Number of 3 give 3703.5 /
        /// 10000 = 0.37035, then "0.37", then 0.37. Unlike the other getters, it checks permissions
        /// by name and throws SecurityException when either read is denied.
        /// </summary>
        public decimal Budget
        {
            get
            {
                if (CanReadProperty("Price") && CanReadProperty("Number"))
                {
                    return decimal.Parse((_price*_number/10000).ToString("F2"));
                }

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

                if (value == null)
                {
                    value = string.Empty;
                }

                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }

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
                {
                    value = string.Empty;
                }

                if (_ecoclass != value)
                {
                    _ecoclass = value;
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

                if (value == null)
                {
                    value = string.Empty;
                }

                // Equals is called on the field, so this relies on _classify never being null; it
                // starts as an empty string.
                if (!(_classify.Equals(value)))
                {
                    _classify = value;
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

                if (value == null)
                {
                    value = string.Empty;
                }
                if (_measurementunits != value)
                {
                    _measurementunits = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 重写基类BusinessBase的方法

        /// <summary>
        /// CSLA uses this value to identify the object, so two unsaved items with the same _id are
        /// treated as the same object.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        /// <summary>
        /// Name and MeasurementUnits must be non-empty. Number and Price must each be at least
        /// 0.0001, so a zero or negative value breaks the rule even though the messages only
        /// mention an empty value.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, new Csla.Validation.RuleArgs("Name", "名称 不能为空！"));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired,
                                    new Csla.Validation.RuleArgs("MeasurementUnits", "计量单位 不能为空！"));
            ValidationRules.AddRule(
                Csla.Validation.CommonRules.MinValue<decimal>,
                new Csla.Validation.CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001M));
            ValidationRules.AddRule(
                Csla.Validation.CommonRules.MinValue<decimal>,
                new Csla.Validation.CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001M));
        }

        /// <summary>
        /// No per-property rules are registered, so the CanReadProperty and CanWriteProperty checks
        /// in the accessors have nothing to deny.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }

        #endregion
        #region 授权规则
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

        public static Budget_SDF NewBudget_SDF()
        {
            return new Budget_SDF();
        }

        internal static Budget_SDF GetBudget_SDF(Csla.Data.SafeDataReader dr)
        {
            return new Budget_SDF(dr);
        }

        #endregion
        #region   Constructors
        /// <summary>
        /// MarkAsChild means the object is saved through its parent collection, not by itself. The
        /// rules are checked at once, so a new empty item starts out invalid until Name,
        /// MeasurementUnits, Number and Price are filled in.
        /// </summary>
        private Budget_SDF()
        {
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Rules are checked after Fetch, so the broken-rule state reflects the loaded values.
        /// </summary>
        private Budget_SDF(Csla.Data.SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }
        #endregion
        #region Data Access
        /// <summary>
        /// Each column is read into its field directly, bypassing the property setters, so loading
        /// does not mark the object dirty. MarkOld then flags it as existing and clean, which
        /// routes a later save to Update, not Insert.
        /// </summary>
        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            _id = dr.GetInt32("Id");
            _name = dr.GetString("Name");
            _measurementunits = dr.GetString("MeasurementUnits");
            _ecoclass = dr.GetString("EcoclassCode");

            _price = dr.GetDecimal("Price");
            _number = dr.GetDecimal("Number");

            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies exactly 8 bytes into the buffer that already exists, instead of allocating a
            // new array.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            MarkOld();
        }

        internal void Insert(ProjectBudget pbudget)
        {
            // A clean object is skipped, so saving an unchanged collection causes no database
            // calls.
            if (!IsDirty)
            {
                return;
            }

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_SDFs_Insert";

                    // The @newId output parameter has to be added before DoInsertUpdate runs,
                    // because that method reads it back when isInsert is true.
                    SqlParameter param = new SqlParameter("@newId", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param);

                    DoInsertUpdate(cm, pbudget.Id, true);
                }

                // After the insert the object counts as existing and clean, so the next save goes
                // through Update.
                MarkOld();
            }
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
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
                _id = (int) cm.Parameters["@newId"].Value;
            }
            // The new row version from the database replaces the local one, so the next Update
            // sends the latest value.
            _timestamp = (byte[]) cm.Parameters["@newLastChanged"].Value;
        }

        internal void Update(ProjectBudget pbudget)
        {
            if (!IsDirty)
            {
                return;
            }

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_SDFs_Update";

                    // These two parameters are added before the shared ones; the procedure matches
                    // them by name, not by position.
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);

                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        /// <summary>
        /// Exits without a database call when the object is clean, and also when it is new, since a
        /// new object has no stored row to remove.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            if (!IsDirty)
            {
                return;
            }

            if (this.IsNew)
            {
                return;
            }

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_SDFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);

                    cm.ExecuteNonQuery();
                }
                // After the delete the object counts as new again, so saving it later would insert
                // a fresh row.
                MarkNew();
            }
        }
        #endregion
    }
}
