/*
 * Holds one training-cost budget line and computes its money totals, as a CSLA child object that
 * is saved only through its owning list. Lodging and meal amounts are derived on each read as
 * standard × days × persons / 10000; Budget adds them to the four entered cost fields and rounds
 * the sum to two decimals. A row is loaded from a SafeDataReader by Fetch, which also captures an
 * 8-byte LastChanged value. Insert, Update and DeleteSelf each open their own connection and call
 * a stored procedure. Insert and Update share DoInsertUpdate, which sends every stored field plus
 * the parent budget's Guid and reads back the new timestamp and, on insert, the new Id.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.Security.Principal;
using Csla;
using Csla.Validation;
using Csla.Data;
namespace BudgetCompile.Library
{
    /// <summary>
    /// Child business object: both constructors call MarkAsChild, and the persistence methods are
    /// internal and take the parent ProjectBudget, so saving goes through Budget_PXFs.Update rather
    /// than a Save call on this object.
    /// </summary>
    [Serializable()]
    public class Budget_PXF : Csla.BusinessBase<Budget_PXF>
    {
        int _id;
        /// <summary>
        /// Accepts zero and any positive value and throws ArgumentOutOfRangeException below zero.
        /// It writes the field directly without PropertyHasChanged, so the object is not marked
        /// dirty.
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
                // Null is rejected outright rather than turned into an empty array, so the field
                // never becomes null through this setter.
                if (value == null)
                {
                    throw new ArgumentNullException("参数时间戳为空");
                }
                // Arrays are compared by reference, not content, so assigning a new array with
                // identical bytes still counts as a change and marks the object dirty.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        public string InterfaceClassify
        {
            // CSLA's parameterless-name CanReadProperty and CanWriteProperty overloads find the
            // property name from the calling method on the stack. NoInlining keeps that accessor
            // frame present so the right property name is checked.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _interfaceclassify;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null is stored as an empty string. The backing field is also guarded against
                // null, so the Equals call below cannot throw. This value is not read by Fetch or
                // sent by DoInsertUpdate.
                if (value == null) value = string.Empty;
                if (_interfaceclassify == null)
                    _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Marks Id as the primary key and an identity column for data-binding designers. There is
        /// no setter, so the value changes only through SetID, Fetch or an insert.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _id;
            }

        }
        /// <summary>
        /// The string fields start as empty strings and their setters turn null into empty, so the
        /// StringRequired rules see an empty value rather than null.
        /// </summary>
        string _PXMC = string.Empty;
        public string PXMC
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _PXMC;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_PXMC != value)
                {
                    _PXMC = value;
                    PropertyHasChanged();
                }
            }
        }
        string _PXBYXSM = string.Empty;
        public string PXBYXSM
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _PXBYXSM;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_PXBYXSM != value)
                {
                    _PXBYXSM = value;
                    PropertyHasChanged();
                }
            }
        }
        string _PXZYNR = string.Empty;
        public string PXZYNR
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _PXZYNR;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_PXZYNR != value)
                {
                    _PXZYNR = value;
                    PropertyHasChanged();
                }
            }
        }
        int _days;
        /// <summary>
        /// The setter accepts any integer, including zero and negatives. The IntegerMinValue rule
        /// added in AddBusinessRules is what flags values below 1 as broken.
        /// </summary>
        public int Days
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _days;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_days != value)
                {
                    _days = value;
                    PropertyHasChanged();
                }
            }
        }
        int _personnum;
        public int PersonNum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _personnum;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        /// Per-person, per-day lodging standard. A new object starts at 150, which already
        /// satisfies its minimum-value rule of 0.0001.
        /// </summary>
        decimal _ZSFZCBZ = 150;
        public decimal ZSFZCBZ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ZSFZCBZ;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        /// Computed on every read and never stored. For example, with a standard of 150, 3 days and
        /// 10 persons, the result is 150 × 3 × 10 / 10000 = 0.45.
        /// </summary>
        public decimal ZSFJE
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Uses the string overload, which returns a bool instead of throwing. If any one
                // of the three source properties is not readable, a SecurityException is thrown.
                if (CanReadProperty("ZSFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                {
                    return _ZSFZCBZ * _days * _personnum / 10000;
                }
                else
                {
                    throw new System.Security.SecurityException("读取ZSFJE属性被禁止!");
                }
            }
        }
        /// <summary>
        /// Meal standard per person per day. It starts at 80 and is checked by its own
        /// minimum-value rule.
        /// </summary>
        decimal _HSFZCBZ = 80;
        public decimal HSFZCBZ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _HSFZCBZ;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        /// Same formula as ZSFJE, using the meal standard. For example, 80 × 3 × 10 / 10000 = 0.24.
        /// </summary>
        public decimal HSFJE
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (CanReadProperty("HSFZCBZ") && CanReadProperty("Days") && CanReadProperty("PersonNum"))
                {
                    return _HSFZCBZ * _days * _personnum / 10000;
                }
                else
                {
                    throw new System.Security.SecurityException("读取HSFJE属性被禁止!");
                }
            }
        }
        decimal _JTF;
        public decimal JTF
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _JTF;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_JTF != value)
                {
                    _JTF = value;
                    PropertyHasChanged();
                }
            }
        }
        decimal _CDZJ;
        public decimal CDZJ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _CDZJ;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_CDZJ != value)
                {
                    _CDZJ = value;
                    PropertyHasChanged();
                }
            }
        }
        decimal _ZLF;
        public decimal ZLF
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ZLF;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ZLF != value)
                {
                    _ZLF = value;
                    PropertyHasChanged();
                }
            }
        }
        decimal _other;
        public decimal Other
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _other;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        /// Reads ZSFJE and HSFJE through their getters, so their permission checks apply, then adds
        /// the four stored cost fields. The sum is formatted with two decimals and parsed back,
        /// which rounds it: 0.45 + 0.24 + 0.1234 gives 0.8134, formatted as "0.81", returned as
        /// 0.81. Formatting and parsing both use the current culture.
        /// </summary>
        public decimal Budget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return decimal.Parse((this.ZSFJE + HSFJE + _JTF + _CDZJ + _ZLF + _other).ToString("F2")); }
        }
        string _remark = string.Empty;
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
                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Decimal ordering value. It is stored and reloaded as given, with no validation rule.
        /// </summary>
        decimal _sequence;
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
                if (_sequence != value)
                {
                    _sequence = value;
                    PropertyHasChanged();
                }
            }
        }
        string _classify = string.Empty;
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
        /// <summary>
        /// Read-only constant. It is not read by Fetch or sent by DoInsertUpdate, so it is the same
        /// for every instance.
        /// </summary>
        public string EcoClassId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return "30216";//培训费的经济分类科目
            }
        }
        /// <summary>
        /// Pre-sized to 8 bytes because Fetch copies exactly 8 bytes of LastChanged into this array
        /// in place. DoInsertUpdate later replaces it with the array returned by the procedure.
        /// </summary>
        private byte[] _timestamp = new byte[8];
        string _interfaceclassify = string.Empty;

        protected override object GetIdValue()
        {
            return _id;
        }

        /// <summary>
        /// Rules run when the constructors call CheckRules and whenever PropertyHasChanged fires.
        /// They cover the three text fields, a minimum of 1 for Days and PersonNum, and a minimum
        /// of 0.0001 for both standards. The four entered cost fields, Remark, Sequence and
        /// Classify have no rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("PXMC", "培训名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("PXBYXSM", "培训必要性说明 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("PXZYNR", "培训主要内容和预期成果 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("PXZYNR", "培训主要内容和预期成果 不能为空！"));
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("Days", "培训天数不能小于1！", 1));
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("PersonNum", "培训人数不能小于1！", 1));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("ZSFZCBZ", "住宿费支出标准 不能为空！", 0.0001M));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("HSFZCBZ", "伙食费支出标准 不能为空！", 0.0001M));
        }
        /// <summary>
        /// Registers no role rules, so the CanReadProperty and CanWriteProperty checks in the
        /// accessors have no role lists to compare against.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }
        /// <summary>
        /// The four static permission checks return true unconditionally, so the UI allows every
        /// operation.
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
        #region Factorys
        /// <summary>
        /// New instance with Id 0 and default values. It is reported invalid straight away, because
        /// Days, PersonNum and the three text fields start below their rule limits.
        /// </summary>
        public static Budget_PXF NewBudget_PXF()
        {
            return new Budget_PXF();
        }
        
        /// <summary>
        /// Called once per data row by Budget_PXFs.Fetch. The reader must already be positioned on
        /// that row.
        /// </summary>
        internal static Budget_PXF GetBudget_PXF(SafeDataReader dr)
        {
            return new Budget_PXF(dr);
        }
        private Budget_PXF()
        {
            MarkAsChild();
            // Running the rules here makes broken rules visible before any property is set. A
            // bound form can show errors on a blank entry at once.
            ValidationRules.CheckRules();
        }

        private Budget_PXF(SafeDataReader dr)
        {
            MarkAsChild();
            // Fields are filled directly before CheckRules runs, so loading raises no
            // PropertyHasChanged. The object stays clean until the user edits it.
            Fetch(dr);
            ValidationRules.CheckRules();
        }
        /// <summary>
        /// Reads the columns by name. SafeDataReader turns database nulls into empty strings and
        /// zeros, so the string fields stay non-null as the setters expect.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            _id = dr.GetInt32("Id");
            _PXMC = dr.GetString("PXMC");
            _PXBYXSM = dr.GetString("PXBYXSM");
            _PXZYNR = dr.GetString("PXZYNR");
            _days = dr.GetInt32("Days");
            _personnum = dr.GetInt32("PersonNum");
            _ZSFZCBZ = dr.GetDecimal("ZSFZCBZ");
            _HSFZCBZ = dr.GetDecimal("HSFZCBZ");
            _JTF = dr.GetDecimal("JTF");
            _CDZJ = dr.GetDecimal("CDZJ");
            _ZLF = dr.GetDecimal("ZLF");
            _other = dr.GetDecimal("Other");
            _remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
            // Copies 8 bytes from offset 0 of LastChanged into the existing array, which must
            // therefore hold at least 8 bytes.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Clears the new and dirty flags, so the list's Update treats a loaded row as existing
            // and skips it unless it is edited.
            MarkOld();
        }


        /// <summary>
        /// Called by the list for new items. A clean object is skipped. Otherwise the insert
        /// procedure runs and the object is marked old, so the next save goes through Update.
        /// </summary>
        internal void Insert(ProjectBudget pbudget)
        {
            // if we're not dirty then don't update the database
            if (!this.IsDirty) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                // create the command
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "prApp_Budget_PXFs_Insert";
                    // This output parameter must be added before DoInsertUpdate runs, because that
                    // method reads @newId back after execution when isInsert is true.
                    SqlParameter idparam = new SqlParameter("@newId", SqlDbType.Int);
                    idparam.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(idparam);

                    // Passes the parent budget's Guid. With isInsert set to true, the generated Id
                    // is copied into _id.
                    DoInsertUpdate(cmd, pbudget.Id, true);
                }
                //mark new object as old
                MarkOld();
            }
        }

        /// <summary>
        /// Shared tail of insert and update. The caller adds its own leading parameters and
        /// CommandText first; this method sets the command type, adds the stored fields and the
        /// timestamp output, executes, then copies the outputs back. Any SqlException from
        /// ExecuteNonQuery propagates, and _id and _timestamp are left unchanged.
        /// </summary>
        private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@PXMC", _PXMC);
            cm.Parameters.AddWithValue("@PXBYXSM", _PXBYXSM);
            cm.Parameters.AddWithValue("@PXZYNR", _PXZYNR);
            cm.Parameters.AddWithValue("@Days", _days);
            cm.Parameters.AddWithValue("@PersonNum", _personnum);
            cm.Parameters.AddWithValue("@ZSFZCBZ", _ZSFZCBZ);
            cm.Parameters.AddWithValue("@HSFZCBZ", _HSFZCBZ);
            cm.Parameters.AddWithValue("@JTF", _JTF);
            cm.Parameters.AddWithValue("@CDZJ", _CDZJ);
            cm.Parameters.AddWithValue("@ZLF", _ZLF);
            cm.Parameters.AddWithValue("@Other", _other);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
            // Output parameter that carries the row version back from the procedure. After the
            // call it replaces _timestamp.
            SqlParameter timestamp = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            timestamp.Direction = ParameterDirection.Output;
            cm.Parameters.Add(timestamp);
            
            cm.ExecuteNonQuery();

            // Only inserts declare @newId, so this read is limited to the insert path. Reading it
            // on an update would fail because the parameter does not exist.
            if (isInsert)
            {
                // update the id
                _id = (int)cm.Parameters["@newId"].Value;
            }
            // update the timestamp
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        /// <summary>
        /// Used for existing items. It sends the key and the timestamp last read or saved, and then
        /// the shared field parameters.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            // if we're not dirty then don't update the database
            if (!this.IsDirty) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                // create the command
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_PXFs_Update";
                    cm.Parameters.AddWithValue("@Id", _id);
                    cm.Parameters.AddWithValue("@lastChanged", _timestamp);

                    DoInsertUpdate(cm, pbudget.Id, false);
                }
                // update the object's state
                MarkOld();
            }
        }
        /// <summary>
        /// Called for items in the list's DeletedList. It returns without touching the database
        /// when the object is clean or still new. After a delete it is marked new, since the row no
        /// longer exists.
        /// </summary>
        internal void DeleteSelf(ProjectBudget pbudget)
        {
            // if we're not dirty then don't update the database
            if (!this.IsDirty) return;

            // if we're new then don't update the database
            if (this.IsNew) return;

            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                // create the command
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_PXFs_Delete";
                    cm.CommandType = CommandType.StoredProcedure;

                    // The key is the only parameter. The parent budget is not passed to the delete
                    // procedure.
                    cm.Parameters.AddWithValue("@id", _id);

                    cm.ExecuteNonQuery();
                }
                // mark ourselves as new
                MarkNew();
            }
        }
        #endregion
    }
}
