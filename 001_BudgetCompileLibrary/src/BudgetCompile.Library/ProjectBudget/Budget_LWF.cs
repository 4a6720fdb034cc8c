/*
 * Defines a CSLA child business object for one fee line (name, service content, price, quantity,
 * unit, remark, order, classification) and its list Budget_LWFs. Getters and setters ask CSLA for
 * read/write permission, and setters call PropertyHasChanged only on a real change, which marks
 * the object dirty and rechecks rules. Items come from factory methods, either empty or from a
 * SafeDataReader row. The list saves them through stored procedures keyed to the owning
 * ProjectBudget's Id: it deletes removed items first, then inserts new items and updates the rest.
 */
using System;
using System.Text;
using Csla;
using Csla.Data;
using System.ComponentModel;
using Csla.Validation;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Principal;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_LWF : BusinessBase<Budget_LWF>, ICGSBGTBase, ICGSBGTBaseForExcel
    {
        public static string FYCode = "F50";
        public static string FYName = "咨询劳务费";

        #region 业务方法

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Number
        {
            get
            {
                // CanReadProperty(true) throws rather than returning false when reading is not
                // allowed; every guarded getter here starts this way.
                CanReadProperty(true);
                return _number;
            }
            set
            {
                CanWriteProperty(true);
                // Only a real change calls PropertyHasChanged, so assigning the current value
                // leaves the object clean.
                if (_number != value)
                {
                    _number = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Sets the Id directly without PropertyHasChanged, so the object's dirty state is
        /// unchanged; InsertItem uses it to number new items. Negative values throw.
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
                // Null throws. The comparison below compares array references, so any different
                // array instance counts as a change even if its bytes are equal.
                if (value == null)
                {
                    throw new ArgumentNullException("参数时间戳为空");
                }

                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Plain flag with no permission check and no change tracking; setting it never marks the
        /// object dirty.
        /// </summary>
        private bool _isClassify = false;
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
        /// Public entry point that reruns every validation rule. Budget_LWFs.InsertItem calls it
        /// before adding an item.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// 国标接口分类
        /// </summary>
        private string _interfaceclassify = string.Empty;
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
                // Both the incoming value and the field are turned from null into an empty string,
                // so Equals is never called on null.
                if (value == null) value = string.Empty;
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion

        #region 属性

        private int _id;
        /// <summary>
        /// Marks Id as key and identity for data-binding designers. There is no public setter; only
        /// SetID, Fetch and a successful insert change it.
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

        private string _name = string.Empty;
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
                // Null becomes an empty string, so Name is never null and the StringRequired rule
                // sees an empty value instead.
                if (value == null) value = string.Empty;
                if (_name != value)
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }

        private string _fwnr = string.Empty;
        public string FWNR
        {
            get
            {
                CanReadProperty(true);
                return _fwnr;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_fwnr != value)
                {
                    _fwnr = value;
                    PropertyHasChanged();
                }
            }
        }

        private string _zcyq = string.Empty;
        public string ZCYQ
        {
            get
            {
                CanReadProperty(true);
                return _zcyq;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_zcyq != value)
                {
                    _zcyq = value;
                    PropertyHasChanged();
                }
            }
        }

        private string _measurementunits = string.Empty;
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

        /// <summary>
        /// Backing field shared by ZCBZ and Price. Setting either one changes the other and the
        /// Budget result.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// 支出标准
        /// </summary>
        public decimal ZCBZ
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

        private decimal _number;

        /// <summary>
        /// Computes Price × Number / 10000 and rounds to two decimals by formatting with F2 and
        /// parsing back in the same culture. For example, Price 1234 and Number 3 give 3702 / 10000
        /// = 0.3702, then "0.37", then 0.37. This getter checks permission by property name and
        /// throws SecurityException itself.
        /// </summary>
        public decimal Budget
        {
            get
            {
                if (CanReadProperty("Price") && CanReadProperty("Number"))
                    return decimal.Parse((_price * _number / 10000).ToString("F2"));
                else
                    throw new System.Security.SecurityException("读取budget属性被禁止!");
            }
        }

        private string _remark = string.Empty;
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

        private decimal _sequence;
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

        private string _classify = string.Empty;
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
        /// Eight-byte buffer for the row's LastChanged value. Fetch copies into it, and each insert
        /// or update replaces it with the value the procedure returns.
        /// </summary>
        private byte[] _timestamp = new byte[8];

        #endregion

        #region 构造函数

        /// <summary>
        /// Private, so new items come only from NewBudget_LWF. MarkAsChild means the object is
        /// saved through its parent list. The immediate CheckRules makes a fresh item start
        /// invalid: Name and FWNR are empty, and Price and Number are 0, below the 0.0001 minimum.
        /// </summary>
        private Budget_LWF()
        {
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Loads the row, then validates it, so a stored row that breaks a rule shows as invalid
        /// right after loading.
        /// </summary>
        private Budget_LWF(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }


        #endregion

        #region 辅助方法

        /// <summary>
        /// Reads the current reader row by column name straight into the fields, bypassing the
        /// setters so nothing is marked dirty. MarkOld then flags the item as existing, so a later
        /// save goes through Update instead of Insert.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            _id = dr.GetInt32("Id");

            _name = dr.GetString("Name");
            _fwnr = dr.GetString("FWNR");
            _zcyq = dr.GetString("ZCYQ");
            _measurementunits = dr.GetString("MeasurementUnits");
            _price = dr.GetDecimal("Price");
            _number = dr.GetDecimal("Number");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies 8 bytes of LastChanged into the existing _timestamp array instead of
            // replacing the array.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);

            MarkOld();
        }

        #endregion
        
        #region 数据库事务方法

        internal void Insert(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_LWFs_Insert";

                    SqlParameter param;
                    param = new SqlParameter("@newId", System.Data.SqlDbType.Int);
                    param.Direction = System.Data.ParameterDirection.Output;
                    cm.Parameters.Add(param);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }

                MarkOld();
            }
        }

        protected override object GetIdValue()
        {
            return _id;
        }

        /// <summary>
        /// Shared by Insert and Update. The caller sets CommandText and any extra parameters, and
        /// this method adds the common ones and runs the stored procedure. It then stores the new
        /// Id (on insert only) and the new LastChanged value. pbid is the owning ProjectBudget's
        /// Id.
        /// </summary>
        private void DoInsertUpdate(SqlCommand cm,Guid pbid,bool isInsert)
        {
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@Name", _name);
            cm.Parameters.AddWithValue("@FWNR", _fwnr);
            cm.Parameters.AddWithValue("@ZCYQ", _zcyq);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@Price", _price);
            cm.Parameters.AddWithValue("@Number", _number);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
            // Output parameter through which the procedure returns the row's new LastChanged
            // value.
            SqlParameter paramLastChanged = new SqlParameter("@newLastChanged",
            System.Data.SqlDbType.Timestamp);
            paramLastChanged.Direction = System.Data.ParameterDirection.Output;
            cm.Parameters.Add(paramLastChanged);

            cm.ExecuteNonQuery();
            if (isInsert)
            {
                // Read only on insert, because Update adds no @newId parameter and looking it up
                // there would throw.
                _id = (int)cm.Parameters["@newId"].Value;
            }
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }


        /// <summary>
        /// Skipped when the item is not dirty. Sends the Id and the timestamp last read or saved,
        /// along with the common parameters.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_LWFs_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id,false);
                }

                MarkOld();
            }
        }

        /// <summary>
        /// Called by the list for removed items. It does no database work when the item is not
        /// dirty or was never saved (IsNew). After the delete, MarkNew flags the item as unsaved
        /// again.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            if (this.IsNew)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_LWFs_Delete";
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }

                MarkNew();
            }
        }

        #endregion

        #region 规则和授权

        /// <summary>
        /// These rules run on CheckRules and on each PropertyHasChanged. Name and FWNR must be
        /// non-empty, and Price and Number must be at least 0.0001, so zero or negative values
        /// break the rule even though the messages mention empty values.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired,
                new RuleArgs("Name", "咨询劳务名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired,
                new RuleArgs("FWNR", "服务内容 不能为空！"));

            ValidationRules.AddRule(CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("Price", "支出标准不能为空！", 0.0001m));

            ValidationRules.AddRule(CommonRules.MinValue<decimal>,
                new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001m));
        }

        protected override void AddAuthorizationRules()
        {
            
        }

        /// <summary>
        /// These static permission checks allow every action for every user.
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
        /// Public way to create an empty item, which starts in the invalid state described at the
        /// private constructor.
        /// </summary>
        public static Budget_LWF NewBudget_LWF()
        {
            return new Budget_LWF();
        }

        /// <summary>
        /// Internal factory that Budget_LWFs.Fetch calls once for each reader row.
        /// </summary>
        internal static Budget_LWF GetBudget_LWF(SafeDataReader dr)
        {
            return new Budget_LWF(dr);
        }

        #endregion
    }

    [Serializable()]
    public class Budget_LWFs : BusinessListBase<Budget_LWFs, Budget_LWF>
    {
        /// <summary>
        /// True only when every item in the list is valid; an empty list counts as valid. Items in
        /// the deleted list are not checked.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_LWF item in this)
                {
                    if (!item.IsValid)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Linear search that returns the first item with the given Id, or null when none matches.
        /// </summary>
        public Budget_LWF GetItem(int Id)
        {
            foreach (Budget_LWF item in this)
            {
                if (item.Id == Id)
                    return item;
            }
            return null;
        }

        public void Assign(Budget_LWF lwf)
        {
            if (!this.Contains(lwf))
            {
                this.Add(lwf);
            }
            else
            {
                throw new InvalidOperationException("已经存在该咨询劳务费！");
            }

        }

        #region 添加 移出  条目

        /// <summary>
        /// Adds a new item with a fresh Id and a Sequence after the current last one; null throws.
        /// The sorted view sl is built before the Add, so it holds only the existing items.
        /// </summary>
        public void InsertItem(Budget_LWF itemin)
        {
            if (itemin == null)
                throw new InvalidOperationException("信息为空！");

            itemin.CheckRules();

            SortedBindingList<Budget_LWF> sl = new SortedBindingList<Budget_LWF>(this);
            sl.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);

            itemin.Timestamp = ClassHelper.GetTimestamp();
            // maxid ends as one more than the largest existing Id, or 0 for an empty list. For Ids
            // 0, 3, 1: 0 gives 1, then 3 gives 4, then 1 leaves 4.
            int maxid = 0;
            foreach (Budget_LWF item in this)
            {
                if (maxid <= item.Id)
                    maxid = item.Id + 1;
            }
            itemin.SetID(maxid);

            // The first item gets Sequence 10. Otherwise the new item gets the largest existing
            // Sequence plus 10.1, so 20.1 becomes 30.2 and the new item sorts last.
            if (sl.Count == 0)
            {
                itemin.Sequence = 10;
            }
            else
            {
                itemin.Sequence = sl[sl.Count - 1].Sequence + 10.1m;
            }

            this.Add(itemin);
        }

        #endregion

        #region 检测是否包含

        public bool Contains(Budget_LWF lwf)
        {
            return false;
        }

        public bool ContainsDeleted(Budget_LWF lwf)
        {
            return false;
        }
        #endregion // 检测是否包含

        #region 数据的获取

        public static Budget_LWFs NewBudget_LWFs()
        {
            return new Budget_LWFs();
        }

        /// <summary>
        /// Internal factory that builds the list from all remaining rows of the reader.
        /// </summary>
        internal static Budget_LWFs GetBudget_LWFs(SafeDataReader dr)
        {
            return new Budget_LWFs(dr);
        }

        /// <summary>
        /// Marked as child so the list is saved only through its owning object.
        /// </summary>
        private Budget_LWFs()
        {
            MarkAsChild();
        }

        private Budget_LWFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        private void Fetch(SafeDataReader dr)
        {
            // ListChanged events are turned off while rows are added in bulk and turned back on
            // once the reader is exhausted.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_LWF.GetBudget_LWF(dr));
            }
            this.RaiseListChangedEvents = true;
        }

        #endregion

        #region 数据的更新操作

        /// <summary>
        /// Saves the list under pbudget. Removed items are deleted first and the deleted list is
        /// cleared; then new items are inserted and existing ones updated. Each item skips itself
        /// when not dirty, and list events stay off during the save.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            this.RaiseListChangedEvents = false;
            foreach (Budget_LWF item in base.DeletedList)
                item.DeleteSelf(pbudget);

            // Clearing after the deletes prevents the same rows from being deleted again on the
            // next save.
            base.DeletedList.Clear();

            foreach (Budget_LWF item in this)
            {
                if (item.IsNew)
                {
                    item.Insert(pbudget);
                }
                else
                {
                    item.Update(pbudget);
                }
            }          

            this.RaiseListChangedEvents = true;
        }

        #endregion

    }
}
