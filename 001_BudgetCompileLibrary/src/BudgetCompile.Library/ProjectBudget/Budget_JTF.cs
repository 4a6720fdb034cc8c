/*
 * Budget_JTF is a CSLA child business object for one cost line: name, unit, price, quantity,
 * remark, sort sequence, classification and an 8-byte row timestamp. Its Budget amount is derived
 * as price times quantity divided by 10000, rounded to two decimals. Budget_JTFs is the editable
 * list of these lines. It loads them from a SafeDataReader row by row, numbers and orders new
 * entries locally in InsertItem, and saves through three stored procedures. The owning
 * ProjectBudget's Guid Id is passed down on every save call. On Update the list first deletes
 * removed items, then clears DeletedList, then inserts new items and updates existing ones.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Csla;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Security;
using Csla.Validation;
using System.Runtime.CompilerServices;
using Csla.Data;

namespace BudgetCompile.Library
{
    [Serializable]
    public class Budget_JTF : BusinessBase<Budget_JTF>, ICGSBGTBase, ICGSBGTBaseForExcel
    {
        #region 属性
        /// <summary>
        /// Public static and not readonly, so any code in the program can reassign these two values
        /// for every instance.
        /// </summary>
        public static string FYCode = "F30";
        public static string FYName = "交通费";
        private int _id;

        private string _name = string.Empty;

        private string _measurementunits = string.Empty;

        private decimal _price;

        private decimal _number;

        private string _remark = string.Empty;

        private decimal _sequence;

        private string _classify = string.Empty;

        /// <summary>
        /// Starts as an 8-byte buffer that Fetch fills in place; Timestamp's setter and
        /// DoInsertUpdate replace it with a new array.
        /// </summary>
        private byte[] _timestamp = new Byte[8];

        private string _interfaceclassify = string.Empty;

        /// <summary>
        /// The only way outside the data-access methods to give an item an Id. InsertItem uses it;
        /// negative values are rejected with ArgumentOutOfRangeException.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }

            this._id = id;
        }

        public Byte[] Timestamp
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

                // Arrays are compared by reference here, so any new array instance counts as a
                // change and marks the object dirty, even when its bytes match.
                if (!_timestamp.Equals(value))
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Plain field: no authorization check and no PropertyHasChanged, so changing it doesn't
        /// make the object dirty or re-run rules.
        /// </summary>
        private bool _isClassify;
        public bool IsClassify
        {
            get { return this._isClassify; }
            set { this._isClassify = value; }
        }

        /// <summary>
        /// Public entry to re-run every rule from AddBusinessRules; InsertItem calls it before
        /// adding an item.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        public string InterfaceClassify
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _interfaceclassify; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // The field is also reset to empty if null, so the Equals call below never runs on
                // a null reference.
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        #region 业务属性
        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _id; }
        }
        /// <summary>
        /// Returns the same constant for every instance; nothing is stored or loaded for it.
        /// </summary>
        public string EcoClass
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return "30210"; }

        }
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _name; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_name.Equals(value))
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal Price
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true); return _price;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        public decimal Number
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _number; }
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
        public decimal Budget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Uses the bool-returning CanReadProperty overload on both inputs and throws
                // SecurityException if either read is denied.
                if (this.CanReadProperty("Price") && this.CanReadProperty("Number"))
                {
                    // Example: Price 1234 and Number 5 give 6170 / 10000 = 0.617, which formats as
                    // "0.62" and parses back as 0.62. Formatting and parsing both use the current
                    // culture, so the round trip stays consistent.
                    return decimal.Parse((_price * _number / 10000).ToString("F2"));
                }
                throw new SecurityException("读取budget属性被禁止!");
            }
        }

        public string Remark
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _remark; }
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
        public decimal Sequence
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _sequence; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        public string MeasurementUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty(true); return _measurementunits; }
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
        #endregion

        #region 自定义方法

        protected override object GetIdValue()
        {
            return _id;
        }

        #endregion

        #region 自定义规则

        /// <summary>
        /// Name and MeasurementUnits must be non-empty. Number and Price must be at least 0.0001,
        /// so zero or negative values fail with the same messages as a missing value.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("MeasurementUnits", "计量单位 不能为空！"));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>,
                                             new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", 0.0001m));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>,
               new CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", 0.0001m));
        }

        #endregion

        #region 验证规则

        protected override void AddAuthorizationRules()
        {
        }

        #endregion

        #region 权限设计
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
        /// The constructor runs the rules at once, so a fresh item has an empty Name and starts
        /// invalid until its fields are filled.
        /// </summary>
        public static Budget_JTF NewBudget_JTF()
        {
            return new Budget_JTF();
        }

        #endregion

        #region 数据访问

        /// <summary>
        /// MarkAsChild means the object is saved through its parent list rather than on its own.
        /// </summary>
        private Budget_JTF()
        {
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read;
        /// Budget_JTFs.Fetch does so in its loop.
        /// </summary>
        internal static Budget_JTF GetBudget_JTF(SafeDataReader dr)
        {
            return new Budget_JTF(dr);
        }

        private Budget_JTF(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        private void Fetch(SafeDataReader dr)
        {
            _id = dr.GetInt32("Id");
            _name = dr.GetString("Name");
            _measurementunits = dr.GetString("MeasurementUnits");
            _price = dr.GetDecimal("Price");
            _number = dr.GetDecimal("Number");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies exactly 8 bytes into the existing _timestamp buffer instead of allocating a
            // new one.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Leaves the loaded object neither new nor dirty, so a later save skips it unless a
            // property changes.
            MarkOld();
        }

        internal void Insert(ProjectBudget pbudget)
        {
            if (!IsDirty)
                return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_JTFs_Insert";
                    SqlParameter param = new SqlParameter("@newId", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                // After a successful insert the item counts as existing and clean, so the list's
                // next Update routes it to Update, not Insert.
                MarkOld();
            }
        }

        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@Name", _name);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@Price", _price);
            cm.Parameters.AddWithValue("@Number", _number);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
            SqlParameter tParam = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            tParam.Direction = ParameterDirection.Output;
            cm.Parameters.Add(tParam);
            cm.ExecuteNonQuery();
            if (isInsert)
                _id = (int)cm.Parameters["@newId"].Value;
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
                    cm.CommandText = "prApp_Budget_JTFs_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                MarkOld();
            }
        }

        /// <summary>
        /// Skips clean items and also new ones, since a never-inserted item has no row to delete.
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
                    cm.CommandText = "prApp_Budget_JTFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@id", _id);
                    cm.ExecuteNonQuery();
                }
                // After the row is removed the object is treated as new again, so saving it later
                // would insert it.
                MarkNew();
            }
        }
        #endregion
    }

    /// <summary>
    /// The list loads and saves all its items together, and InsertItem assigns Id and Sequence
    /// before adding an entry.
    /// </summary>
    [Serializable]
    public class Budget_JTFs : BusinessListBase<Budget_JTFs, Budget_JTF>
    {
        #region 属性

        /// <summary>
        /// Checks only the live items, not DeletedList; an empty list is valid.
        /// </summary>
        public override bool IsValid
        {

            get
            {
                foreach (Budget_JTF item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Linear scan returning the first item with a matching Id, or null when none matches.
        /// </summary>
        public Budget_JTF GetItem(int Id)
        {
            foreach (Budget_JTF item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }
            return null;
        }

        public void Assign(Budget_JTF jtf)
        {
            if (!Contains(jtf))
            {
                this.Add(jtf);
            }
            else
            {
                throw new InvalidOperationException("已经存在该交通费！");
            }
        }

        /// <summary>
        /// A null argument throws InvalidOperationException. The item's rules are run, but it is
        /// added whether or not it is valid.
        /// </summary>
        public void InsertItem(Budget_JTF itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            itemin.CheckRules();

            // Built before itemin is added, so the sorted view holds only existing items and its
            // last entry has the largest Sequence.
            SortedBindingList<Budget_JTF> thisSBList = new SortedBindingList<Budget_JTF>(this);
            thisSBList.ApplySort("Sequence", ListSortDirection.Ascending);

            itemin.Timestamp = ClassHelper.GetTimestamp();
            // New Id is the largest live Id plus one, or 0 for an empty list. For example, Ids 0,
            // 3 and 1 give 4. Items in DeletedList are not considered.
            int aId = 0;
            foreach (Budget_JTF item in this)
            {
                if (aId <= item.Id)
                {
                    aId = item.Id + 1;
                }
            }
            itemin.SetID(aId);

            // The first item gets 10; otherwise the largest Sequence plus 10.1, so a last Sequence
            // of 20 gives 30.1.
            itemin.Sequence = (thisSBList.Count == 0) ? 10 : thisSBList[thisSBList.Count - 1].Sequence + 10.1m;

            this.Add(itemin);

        }

        public bool Contains(Budget_JTF jtf)
        {
            return false;
        }

        /// <summary>
        /// Matches a removed item by both Name and MeasurementUnits.
        /// </summary>
        public bool ContainsDeleted(Budget_JTF jtf)
        {
            foreach (Budget_JTF item in this.DeletedList)
            {
                if (item.Name == jtf.Name && item.MeasurementUnits == jtf.MeasurementUnits)
                {
                    return true;
                }
            }
            return false;
        }

        #region 工厂方法

        public static Budget_JTFs NewBudget_JTFs()
        {
            return new Budget_JTFs();
        }



        #endregion

        #region 数据访问

        /// <summary>
        /// Marked as a child so the list is saved only through its owning object.
        /// </summary>
        private Budget_JTFs()
        {
            MarkAsChild();
        }

        #endregion

        #region Factory Methods

        internal static Budget_JTFs GetBudget_JTFs(SafeDataReader dr)
        {
            return new Budget_JTFs(dr);
        }

        private Budget_JTFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        /// <summary>
        /// List-changed events are off while rows are added and on again afterwards; each row read
        /// becomes one child item.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_JTF.GetBudget_JTF(dr));
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Deletes run before inserts and updates. Each child call opens its own SqlConnection, so
        /// the steps are separate database calls. An exception from any child leaves
        /// RaiseListChangedEvents false and the lists in whatever state they had reached.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;
            foreach (Budget_JTF item in this.DeletedList)
            {
                item.DeleteSelf(pbudget);
            }

            // Clearing here stops the same removed items from being sent to the delete procedure
            // again on a later save.
            this.DeletedList.Clear();

            foreach (Budget_JTF item in this)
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
            RaiseListChangedEvents = true;
        }
        #endregion
    }
}
