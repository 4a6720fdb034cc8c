/*
 * Holds one "other fee" budget line as a CSLA child object: name, descriptions, unit, economic
 * code, price, quantity, remark, sequence, classification and a row timestamp, with Budget derived
 * from price and quantity. Objects are created empty through NewBudget_QTF or loaded from a data
 * reader through GetBudget_QTF, which calls Fetch and then marks the object old. The owning
 * collection saves each item by calling Insert, Update or DeleteSelf with the parent
 * ProjectBudget, whose Id becomes the parent key. Insert and Update share DoInsertUpdate, which
 * sends the stored procedure parameters and reads back the new id and timestamp.
 */
using System;
using System.Data.SqlClient;

using Csla;
using Csla.Data;
using Csla.Validation;

namespace BudgetCompile.Library
{
	[Serializable]
	public class Budget_QTF : BusinessBase<Budget_QTF>, ICGSBGTBase
	{
        #region Business Properties & Methods
        #region
        private int _id;
        /// <summary>
        /// Public static fields, so every instance shares them and any caller can reassign them.
        /// </summary>
        public static String FYCode = "F70";
        public static String FYName = "其他费";

        /// <summary>
        /// Lets the owning list give the item an id before it is saved; zero is accepted and
        /// negative values throw.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }
            else
            { 
                _id = id;
            }        
        }
        #endregion

        #region 时间戳ok

        /// <summary>
        /// 时间戳
        /// </summary>
        public byte[] Timestamp
        {
            get { CanReadProperty(true); return _timestamp; }
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    throw new ArgumentNullException("参数时间戳为空");
                }
                else
                {
                    // Arrays are compared by reference here, so assigning a different array with
                    // the same bytes still counts as a change and marks the object dirty.
                    if (_timestamp != value)
                    {
                        _timestamp = value;
                        PropertyHasChanged();
                    }
                }
            }
        }
        #endregion

        #region 自定义

        /// <summary>
        /// This property skips the read and write checks and never calls PropertyHasChanged, so
        /// setting it does not make the object dirty; it is neither loaded in Fetch nor sent in
        /// DoInsertUpdate.
        /// </summary>
        private bool _isClassify=false;

        /// <summary>
        /// 综合合价分拆
        /// </summary>
        public bool IsClassify
        {
            get
            {
                return _isClassify;
            }
            set
            {
                _isClassify= value;
            }
        }

        /// <summary>
        /// Starts at 1.0 and, like InterfaceClassify, is neither loaded in Fetch nor sent to the
        /// database.
        /// </summary>
        private decimal _wybhfdqtz = 1.0M;

        /// <summary>
        /// 万元比一夫多gz量
        /// </summary>
        public decimal WYBHFDQTZ
        {
            get { CanReadProperty(true); return _wybhfdqtz; }
            set
            {
                CanWriteProperty(true);
                if (_wybhfdqtz != value)
                {
                    _wybhfdqtz = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 检查规则
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        //接口分类
        private string _interfaceclassify = string.Empty;
        public string InterfaceClassify
        {
            get { CanReadProperty(true); return _interfaceclassify; }
            set
            {
                CanWriteProperty(true);
                // Null becomes an empty string, so the field never holds null and the Equals call
                // on the following lines cannot fail.
                if (value == null)
                    value = string.Empty;
                if (_interfaceclassify == null)
                    _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value))
                {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion

        #region NOK
        /// <summary>
        /// Marks Id as primary key and identity for data-binding designers; it has no setter, so it
        /// changes only through SetID, Fetch or an insert.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int Id
		{
			get { CanReadProperty(true); return _id; }
		}

        private string _name = string.Empty;
        public string Name
		{
			get { CanReadProperty(true); return _name; }
			set
			{
                CanWriteProperty(true);
                // Null becomes an empty string here and in the other string setters, so the Name
                // rule sees an empty value rather than null.
                if (value == null) 
                    value = string.Empty;
                if (_name != value)
				{
					_name = value;
					PropertyHasChanged();
				}
			}
		}

        private string _ZCBYXSM = string.Empty;

        /// <summary>
        /// 主材、便用工程量说明
        /// </summary>
        public string ZCBYXSM
        {
            get { CanReadProperty(true); return _ZCBYXSM; }
            set
            {
                CanWriteProperty(true);
                if (value == null) 
                    value = string.Empty;
                if (_ZCBYXSM != value)
                {
                    _ZCBYXSM = value;
                    PropertyHasChanged();
                }
            }
        }

        private string _ZYNRJCSYJ = string.Empty;

        /// <summary>
        /// 主要内容及措施要求
        /// </summary>
        public string ZYNRJCSYJ
        {
            get { CanReadProperty(true); return _ZYNRJCSYJ; }
            set
            {
                CanWriteProperty(true);
                if (value == null) 
                    value = string.Empty;
                if (_ZYNRJCSYJ != value)
                {
                    _ZYNRJCSYJ = value;
                    PropertyHasChanged();
                }
            }
        }

		private decimal _price = 0;
		public decimal Price
		{
			get { CanReadProperty(true); return _price; }
			set
			{
				CanWriteProperty(true);
				if (_price != value)
				{
					_price= value;
					PropertyHasChanged();
				}
			}
		}

		private decimal _GZL= 0;
        public decimal GZL
		{
			get { CanReadProperty(true); return _GZL; }
			set
			{
				CanWriteProperty(true);
				if (_GZL != value)
				{
					_GZL= value;
					PropertyHasChanged();
				}
			}
		}

        public decimal Budget
        {
            // Price times GZL divided by 10000, formatted to two decimals and parsed back to round
            // it; for example Price 1234.5 and GZL 3 give 3703.5 / 10000 = 0.37035, which becomes
            // "0.37" and then 0.37.
            get
            {
                // Uses the bool-returning overloads of CanReadProperty and throws its own
                // SecurityException when either source property is not readable.
                if (this.CanReadProperty("Price") && this.CanReadProperty("GZL"))
                {
                    return decimal.Parse((_price * _GZL / 10000).ToString("F2"));
                }
                else
                {
                    throw new System.Security.SecurityException("读取budget属性被禁止!");
                }
            }
        }

        private string _remark = string.Empty;
        public string Remark
		{
			get { CanReadProperty(true); return _remark; }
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

        private string _ecoclass = string.Empty;

        /// <summary>
        /// 经济代码
        /// </summary>
        public string EcoClassId
        {
            get { CanReadProperty(true); return _ecoclass; }
            set
            {
                CanWriteProperty(true);
                if (value == null) 
                    value = string.Empty;
                if (_ecoclass != value)
                {
                    _ecoclass = value;
                    PropertyHasChanged();
                }
            }
        }

        private decimal _sequence = 0;
        public decimal Sequence
        {
            get { CanReadProperty(true); return _sequence; }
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

        private string _classify=string.Empty;
        public string Classify
        {
            get { CanReadProperty(true); return _classify; }
            set
            {
                CanWriteProperty(true);
                if (value == null)
                    value = string.Empty;
                // Equals on a string compares by value, and because _classify starts empty and
                // null input becomes empty, it is never null here.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }

        private string _measurementunits = string.Empty;

        /// <summary>
        /// 单位
        /// </summary>
        public string MeasurementUnits
        {
            get { CanReadProperty(true); return _measurementunits; }
            set
            {
                CanWriteProperty(true);
                if (value == null) 
                    value = string.Empty;
                if (_measurementunits != value)
                {
                    _measurementunits = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Eight bytes, the size Fetch copies from the LastChanged column into this same buffer.
        /// </summary>
        private byte[] _timestamp = new byte[8];

        #endregion

        #endregion

        #region Validation Rules

        /// <summary>
        /// Returns the row id as the value CSLA uses to identify this object.
        /// </summary>
        protected override object GetIdValue()
		{
			return _id;
		}

        /// <summary>
        /// AddBusinessRules
        /// </summary>
        protected override void AddBusinessRules() 
		{
            
            // Add validation rules
            ValidationRules.AddRule(CommonRules.StringRequired,new RuleArgs("Name", "费用名称 不能为空！"));
        }

        #endregion		
		#region Authorization Rules

		protected override void AddAuthorizationRules() 
		{
		}

		/// <summary>
		/// These four checks return true for every caller.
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
		#region Factory Methods

		public static Budget_QTF NewBudget_QTF()
		{
			return new Budget_QTF();
		}

		/// <summary>
		/// Used by the collection's Fetch while the reader is already on the row to load.
		/// </summary>
		internal static Budget_QTF GetBudget_QTF(SafeDataReader dr)
		{
			return new Budget_QTF(dr);
		}

		private Budget_QTF()
		{
            // A child is saved through its parent collection rather than on its own; CheckRules
            // then records the broken Name rule from the start.
            MarkAsChild();
            ValidationRules.CheckRules();
		}

		private Budget_QTF(SafeDataReader dr)
		{
			MarkAsChild();
			// Fetch finishes with MarkOld, so the loaded object counts as existing and clean
			// before the rules run.
			Fetch(dr);
            ValidationRules.CheckRules();
		}
		#endregion
		#region Data Access

		private void Fetch(SafeDataReader dr)
		{
			_id = dr.GetInt32("Id");
			_name = dr.GetString("Name");

            _ZCBYXSM = dr.GetString("ZCBYXSM");
            _ZYNRJCSYJ = dr.GetString("ZYNRJCSYJ");
            _measurementunits = dr.GetString("MeasurementUnits");
            _ecoclass = dr.GetString("EcoclassCode");
			_price = dr.GetDecimal("Price");
			_GZL = dr.GetDecimal("GZL");
			_remark = dr.GetString("Remark");
            _sequence = dr.GetDecimal("Sequence");
            _classify = dr.GetString("Classify");
			// Copies eight bytes of the LastChanged column into the existing _timestamp buffer
			// instead of allocating a new array.
			dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
			MarkOld();
		}

		/// <summary>
		/// Saves a new item under the parent budget's Id, and does nothing unless the item has
		/// unsaved changes.
		/// </summary>
		internal void Insert(ProjectBudget pbudget)
		{
            if (!IsDirty) return;
            using (SqlConnection lcn = new SqlConnection(Database.BudgetCompileConnection))
            {
                lcn.Open();
                using (SqlCommand cm = lcn.CreateCommand())
                {
                    cm.CommandText = "prApp_Budget_QTFs_Insert";
                    // Output parameter that DoInsertUpdate reads back as the new row id, since it
                    // passes isInsert as true.
                    SqlParameter pid = new SqlParameter("@newId", System.Data.SqlDbType.Int);
                    pid.Direction = System.Data.ParameterDirection.Output;
                    cm.Parameters.Add(pid);
                    DoInsertUpdate(cm, pbudget.Id, true);
                }
                // After a successful save the object is marked clean and no longer new, so the
                // next list save routes it to Update.
                MarkOld();
            }

			
		}

		/// <summary>
		/// Completes a command already named by Insert or Update: adds the parent key and every
		/// persisted field, adds the timestamp output, executes, then reads back the new id when
		/// isInsert is true and the new timestamp in both cases.
		/// </summary>
		private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
		{
            cm.CommandType = System.Data.CommandType.StoredProcedure;
			cm.Parameters.AddWithValue("@PBudgetId", pbid);
            cm.Parameters.AddWithValue("@Name",_name);
            cm.Parameters.AddWithValue("@ZCBYXSM", _ZCBYXSM);
            cm.Parameters.AddWithValue("@ZYNRJCSYJ", _ZYNRJCSYJ);
            cm.Parameters.AddWithValue("@MeasurementUnits", _measurementunits);
            cm.Parameters.AddWithValue("@EcoclassCode",_ecoclass);
			cm.Parameters.AddWithValue("@Price",_price);
            cm.Parameters.AddWithValue("@GZL", _GZL);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Sequence", _sequence);
            cm.Parameters.AddWithValue("@Classify", _classify);
			SqlParameter tt = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
			tt.Direction = System.Data.ParameterDirection.Output;
			cm.Parameters.Add(tt);
			cm.ExecuteNonQuery();
			if (isInsert)
			{
				_id = (int)cm.Parameters["@newId"].Value;
			}
			// The refreshed timestamp replaces the buffer, so the next Update sends the value the
			// database returned for this save.
			_timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;			
		}

		/// <summary>
		/// Sends the row id and the timestamp held since the last fetch or save, then the shared
		/// field parameters, and does nothing for an item with no changes.
		/// </summary>
		internal void Update(ProjectBudget pbudget)
		{
            if (!IsDirty) return;
            using (SqlConnection lcn = new SqlConnection(Database.BudgetCompileConnection))
            {
                lcn.Open();
                    using (SqlCommand cm = lcn.CreateCommand())
                    {
                        cm.CommandText = "prApp_Budget_QTFs_Update";
                        cm.Parameters.AddWithValue("@Id",_id);
                        cm.Parameters.AddWithValue("@lastChanged",_timestamp);
                        DoInsertUpdate(cm, pbudget.Id, false);
                    }
                    MarkOld();
            }
		}

		internal void DeleteSelf(ProjectBudget pbudget)
		{
            // Returns without touching the database when the item is clean or was never saved.
            if (!IsDirty) return;
            if (IsNew) return;
			using (SqlConnection lcn = new SqlConnection(Database.BudgetCompileConnection))
			{
				lcn.Open();
					using (SqlCommand cm = lcn.CreateCommand())
					{
                        cm.CommandText = "prApp_Budget_QTFs_Delete";
						cm.CommandType = System.Data.CommandType.StoredProcedure;
						cm.Parameters.AddWithValue("@id",_id);
						cm.ExecuteNonQuery();
					}
                // Marks the object new again after its row is removed, so saving it later would go
                // through Insert.
                MarkNew();
			}
		}		
		#endregion
	}
}
