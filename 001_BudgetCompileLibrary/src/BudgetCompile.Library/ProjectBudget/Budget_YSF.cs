/*
 * Holds one editable child row of a project budget's cost lines: name, unit, price, quantity,
 * remark, sequence and classification, plus a Budget amount derived from price and quantity.
 * NewBudget_YSF starts an unsaved object. GetBudget_YSF copies the current reader row through
 * Fetch and marks the object old. Saving goes through Insert, Update and DeleteSelf, each given
 * the owning ProjectBudget. Insert and Update share DoInsertUpdate, which binds the common
 * parameters, runs a stored procedure and reads back the row version (and, on insert, the new id).
 * The rules from AddBusinessRules run at construction and again on each tracked property change.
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
  /// <para>
  /// C# 泛型集合 - 可编辑业务类集合
  /// [可编辑业务类]Budget_YSF 可编辑业务类
  /// </para>
  /// <para>
  /// Csla自动生成的业务类代码 .
  /// <see cref="ModelColumn">数据编辑列信息属性类</see>
  /// </para>
  /// </summary>
  [Serializable]
  public class Budget_YSF : BusinessBase<Budget_YSF>, ICGSBGTBase, ICGSBGTBaseForExcel
  {
      #region Static Methods
      #region Factory Methods

      /// <summary>
      /// <para>
      ///  C# 泛型集合 - 工厂方法
      /// [可编辑业务类]Budget_YSF 工厂方法
      /// </para>
      /// <para>
      /// Csla自动生成的代码
      /// </para>
      /// <para>
      /// 生成时间:2007-12-16 10:35:53
      /// </para>
      /// </summary>
      /// <returns>
      /// <em>BudgetCompile.Library.Budget_YSF</em>
      /// </returns>
      public static Budget_YSF NewBudget_YSF()
      {
          // The new object is a child, new and dirty. Rules are checked in the constructor, so it
          // is invalid until Name, MeasurementUnits, Price and Number all hold acceptable values.
          return new Budget_YSF();
      }

      /// <summary>
      /// <para>
      ///  C# 泛型集合 - 工厂方法
      /// [可编辑业务类]Budget_YSF 工厂方法
      /// </para>
      /// <para>
      /// Csla自动生成的代码
      /// </para>
      /// </summary>
      /// <param name="dr">
      /// 存储从数据库检索出得信息
      /// </param>
      /// <returns>
      /// <em>BudgetCompile.Library.Budget_YSF</em>
      /// </returns>
      internal static Budget_YSF GetBudget_YSF(SafeDataReader dr)
      {
          // Expects the reader to be positioned on the row to copy already; each call reads only
          // that row.
          return new Budget_YSF(dr);
      }
      #endregion
      #endregion

      #region Constructor

      /// <summary>
      /// <para>C# 泛型集合 - 设有构造方法的可编辑业务类</para>
      /// Csla自动生成的代码 
      /// </summary>
      private Budget_YSF()
      {
          // Use factory methods and do not use direct creation.

          // show the framework that this is a child object
          MarkAsChild();

          // check all object rules and property rules
          ValidationRules.CheckRules();
      }

      /// <summary>
      /// <para>C# 泛型集合 - 设有构造方法的可编辑业务类的构造方法</para>
      /// Csla自动生成的代码 
      /// </summary>
      /// <param name="dr">
      /// 传入从数据库检索到的存储于datareader中的数据.
      /// </param>
      private Budget_YSF(SafeDataReader dr)
      {
          // Use factory methods and do not use direct creation.

          // show the framework that this is a child object
          MarkAsChild();
          // Fetch must run before CheckRules so the rules see the loaded values. Its MarkOld call
          // also makes a later save update this row instead of inserting it.
          Fetch(dr);
          // check all object rules and property rules
          ValidationRules.CheckRules();
      }

      #endregion

      #region Business Properties and Methods

      /// <summary>
      /// Not read by Fetch and not sent by DoInsertUpdate, so this value exists only in memory.
      /// </summary>
      string _interfaceclassify = string.Empty;

      int _id = 0;
      string _name = string.Empty;
      string _measurementunits = string.Empty;
      decimal _price = 0;
      decimal _number = 0;
      string _remark = string.Empty;
      decimal _sequence = 0;
      /// <summary>
      /// Backing flag for IsClassify; it is not loaded, saved or change-tracked.
      /// </summary>
      bool _isClassify = false; 
      string _classify = string.Empty;

      public static string FYCode = @"F15";
      public static string FYName = "印刷费";

      //关键属性，完成后不应外部更改。
      public void SetID(int id)
      {
          // Negative ids throw, while zero is allowed. No PropertyHasChanged call follows, so
          // setting the id does not make the object dirty.
          if(id<0)
          {
              throw new ArgumentOutOfRangeException("参数ID小于0");
          }
          _id = id;
      }



      /// <summary>
      /// Sized at 8 bytes because Fetch copies exactly 8 bytes of LastChanged into this array. Each
      /// insert or update replaces it with the array the procedure returns.
      /// </summary>
      byte[] _timestamp = new byte[8];

      //最后修改为比较时间戳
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
              //抛出异常
              if (value == null)
              {
                  // Rejecting null keeps an array available for Update to pass as @lastChanged.
                  throw new ArgumentNullException("参数时间戳为空");
              }
              // This is a reference comparison, so assigning another array with identical bytes
              // still marks the object dirty.
              if (_timestamp != value)
              {
                  _timestamp = value;
                  PropertyHasChanged();
              }
          }
      }

              /// <summary>
              /// Bypasses permission checks and PropertyHasChanged, so changing it does not mark
              /// the object dirty or re-run validation.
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
      /// 强制引发业务规则
      /// </summary>
      public void CheckRules()
      { 
          // Lets code outside the class re-run every rule at once, for example before an item is
          // added to a list.
          ValidationRules.CheckRules();
      }

      //### EditableChild property generation
      public string InterfaceClassify 
      {
          [System.Diagnostics.DebuggerStepThrough]
          get
          { 
              CanReadProperty(true);
              return _interfaceclassify; 
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
              // Null is turned into an empty string, and the field itself is guarded, so Equals
              // never runs on null.
              if (value == null) value = string.Empty;
              if (_interfaceclassify == null) _interfaceclassify = string.Empty;
              if (!_interfaceclassify.Equals(value)) 
              { 
                  _interfaceclassify = value;
                  PropertyHasChanged();
              }
          }
      }
      //### EditableChild property generation end
      
      [System.ComponentModel.DataObjectField(true, true)]
      //### Property generation
      /// <summary>
      /// 获取 ID
      /// </summary>
      public int Id
      {
          // Read-only here; the id changes only via SetID, Fetch or a completed Insert.
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _id;
          }
      }
      //### Property generation end

      //### Property generation
      /// <summary>
      /// 获取 经济分类
      /// </summary>
      public string EcoClass
      { 
          [System.Diagnostics.DebuggerStepThrough]
          get
            {
              CanReadProperty(true);
              // A constant returned on each read, not stored in a field and not saved.
              return @"30202";//印刷费标准编码为30202
            }
        }
		//### Property generation end
		
      //### Property generation
      /// <summary>
      /// 获取或设置 名称
      /// </summary>
      public string Name
      {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _name;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
              // Null is stored as empty text, which StringRequired treats as missing. An equal
              // value leaves the object unchanged and not dirty.
              if (value == null) value = string.Empty;
              if (_name != value)
              {
                  _name = value;
                  // Marks the object dirty and re-checks the rules registered for this property.
                  PropertyHasChanged();
              }
          }
      }
      //### Property generation end

        //### Property generation
        /// <summary>
        /// 获取或设置 单价
        /// </summary>
      public decimal Price
        {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _price;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
                    // Only a real change marks the object dirty and re-checks Price against the
                    // 0.0001 minimum.
                    if (_price != value)
                    {
                        _price = value;
                        PropertyHasChanged();
                    }
            }
        }
        //### Property generation end

        //### Property generation
        /// <summary>
        /// 获取或设置 数量
        /// </summary>
      public decimal Number
        {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _number;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
                    // Only a real change marks the object dirty; Number must then be at least
                    // 0.0001 to pass.
                    if (_number != value)
                    {
                        _number = value;
                        PropertyHasChanged();
                    }
            }
        }
        //### Property generation end

        //### Property generation
        /// <summary>
        /// 获取 经费
        /// </summary>
      public decimal Budget
        {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              // If either Price or Number may not be read, Budget throws rather than computing
              // from a hidden value.
              if (CanReadProperty("Price") && CanReadProperty("Number")) 
              {
                  // Divides the product by 10000, then keeps two decimals by formatting with "F2"
                  // and parsing back. For example, price 333.33 and number 7 give 2333.31, then
                  // 0.233331, formatted "0.23", returning 0.23.
                  return decimal.Parse((_price*_number/10000).ToString("F2"));
              }
              else
              {
                  throw new System.Security.SecurityException("读取budget属性被禁止!");
              }
          }
      }
      //### Property generation end

      //### Property generation
      /// <summary>
      /// 获取或设置 备注
      /// </summary>
      public string Remark
      {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _remark;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
              // Remark has no validation rule, so empty text is accepted.
              if (value == null) value = string.Empty;
              if (_remark != value)
              {
                  _remark = value;
                  PropertyHasChanged();
              }
          }
      }
      //### Property generation end

        //### Property generation
        /// <summary>
        /// 获取或设置 序号
        /// </summary>
      public decimal Sequence
        {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _sequence;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
                    // Assigning a different sequence marks the item dirty, so the next save sends
                    // the new order.
                    if (_sequence != value)
                    {
                        _sequence = value;
                        PropertyHasChanged();
                    }
            }
        }
        //### Property generation end

        //### Property generation
        /// <summary>
        /// 获取或设置 分类
        /// </summary>
		public string Classify
        {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _classify;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
              if (value == null) value = string.Empty;
              // _classify starts empty, and SafeDataReader.GetString gives empty text for a null
              // column, so Equals is called on a non-null string.
              if (!_classify.Equals(value))
              {
                  _classify = value;
                  PropertyHasChanged();
              }
          }
      }
      //### Property generation end
      
      //### Property generation
      /// <summary>
      /// 获取或设置 计量单位
      /// </summary>
      public string MeasurementUnits
      {
          [System.Diagnostics.DebuggerStepThrough]
          get
          {
              CanReadProperty(true);
              return _measurementunits;
          }
          [System.Diagnostics.DebuggerStepThrough]
          set
          {
              CanWriteProperty(true);
              if (value == null) value = string.Empty;
              // Null is kept as empty text so the StringRequired rule on MeasurementUnits flags
              // it.
              if (_measurementunits != value)
              {
                  _measurementunits = value;
                  PropertyHasChanged();
              }
          }
      }
      //### Property generation end
      #endregion
      #region Override Methods

      protected override object GetIdValue()
      {
          // Reports _id as this object's identity for CSLA. An id from SetID holds until Insert
          // overwrites _id with the database id.
          return _id;
      }
      //### EditableChild重载的AddBusinessRules方法
      protected override void AddBusinessRules()
      {
          
          // Empty Name or MeasurementUnits fails, and because the setters map null to empty, null
          // fails too.
          ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "名称 不能为空！"));
          ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("MeasurementUnits", "计量单位 不能为空！"));
            // MinValue with 0.0001 refuses zero and negatives: Number 0 fails with this message,
            // while 0.0001 passes. The next line applies the same bound to Price.
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Number", "数量不能为空！", (decimal)0.0001));
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("Price", "单价不能为空！", (decimal)0.0001));
      }
      //### AddBusinessRules方法 end

      protected override void AddAuthorizationRules()
      {
          // 此类的添加，删除，更新，查询权限无需与
          // 系统其他用户设置相关联。
      }

      #endregion

      #region Authorization Rules

      /// <summary>
      /// Each of the four static checks returns true, consistent with AddAuthorizationRules adding
      /// no rules.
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
      #region Data Access

      /// <summary>
      /// Reads each column by name; SafeDataReader maps null columns to empty strings and zeros, so
      /// every field gets a non-null value.
      /// </summary>
      private void Fetch(SafeDataReader dr)
      {
          //使用dr.GetXXX方法， Ordinal属性为常数
          _id = dr.GetInt32("Id");
          _name = dr.GetString("Name");
          _measurementunits = dr.GetString("MeasurementUnits");
          _price = dr.GetDecimal("Price");
          _number = dr.GetDecimal("Number");
          _remark = dr.GetString("Remark");
          _sequence = dr.GetDecimal("Sequence");
          _classify = dr.GetString("Classify");

          // Copies 8 bytes from offset 0 of LastChanged into the existing _timestamp array.
          dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
          // Clears the new and dirty flags, so the object counts as matching its stored row.
          MarkOld();
      }

      /// <summary>
      /// 应该由父工程项目调用,
      /// </summary>
      /// <param name="pbudget"></param>
      internal void Insert( ProjectBudget pbudget )
      {
          // Unchanged items skip the database; freshly created items are dirty and continue.
          if (!IsDirty) return;

          //更新 项目工程 费用现表
          using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
          {
              // Every call opens and disposes a separate connection.
              cn.Open();
              using (SqlCommand cm = cn.CreateCommand())
              {
                  cm.CommandText = "prApp_Budget_YSFs_Insert";  //存储过程名字要求相同.
                  // The @newId output is registered before DoInsertUpdate, because that method
                  // reads it back after execution when isInsert is true.
                  SqlParameter paramId =
                      new SqlParameter("@newId", SqlDbType.Int);
                  paramId.Direction = ParameterDirection.Output;
                  cm.Parameters.Add(paramId);
                  //以下是Update和Insert的公共部分
                  DoInsertUpdate(cm, pbudget.Id, true);  //调用
              }
              // Runs only if the procedure completed without an exception. Otherwise the item
              // remains new and dirty, and the next save retries the insert.
              MarkOld();
          }
      }

      //以下是现象数据库更新或插入数据的公共部分
      private void DoInsertUpdate(SqlCommand cm, Guid pbid, bool isInsert)
      {
          // Setting the command type here covers both the insert and the update procedure.
          cm.CommandType = CommandType.StoredProcedure;

          // pbid is the Guid id of the parent ProjectBudget, linking this row to its project
          // budget.
          cm.Parameters.AddWithValue("@PBudgetId", pbid);

          cm.Parameters.AddWithValue("@Name",_name);
          cm.Parameters.AddWithValue("@MeasurementUnits",_measurementunits);
          cm.Parameters.AddWithValue("@Price",_price);
          cm.Parameters.AddWithValue("@Number",_number);
          cm.Parameters.AddWithValue("@Remark",_remark);
          cm.Parameters.AddWithValue("@Sequence",_sequence);
          cm.Parameters.AddWithValue("@Classify",_classify);

          //输出时间和自动编号
          SqlParameter paramlastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          // Output filled by the procedure with the row's new version.
          paramlastChanged.Direction = ParameterDirection.Output;
          cm.Parameters.Add(paramlastChanged);

          // Runs the procedure with the caller's parameters and those added above in a single
          // call.
          cm.ExecuteNonQuery();

          if (isInsert)
          {
              // Only the insert command carries @newId, so only inserts read it.
              _id = (int)cm.Parameters["@newId"].Value;
          }
          // Stores the returned row version, which the next Update passes as @lastChanged.
          _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
      }

      /// <summary>
      /// 应该由父工程项目调用,
      /// </summary>
      /// <param name="pbudget"></param>
      internal void Update(ProjectBudget pbudget)
      {
          if (!IsDirty) return;

          //更新 项目工程 费用现表
          using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
          {
              cn.Open();
              using (SqlCommand cm = cn.CreateCommand())
              {
                  cm.CommandText = "prApp_Budget_YSFs_Update";  //存储过程名字要求相同.
                  // @Id selects the row and @lastChanged carries the version this object last saw;
                  // the shared values follow in DoInsertUpdate.
                  cm.Parameters.AddWithValue("@Id", _id);
                  cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                  //以下是Update和Insert的公共部分
                  DoInsertUpdate(cm, pbudget.Id, false);
              }
              // MarkOld is reached only when the update call did not throw.
              MarkOld();
          }
      }

      /// <summary>
      /// 删除方法必须由父工程来调用.
      /// </summary>
      /// <param name="pbudget"></param>
      internal void DeleteSelf(ProjectBudget pbudget)
      {
          // Nothing is deleted for a clean item, or for a new item that was never written to the
          // database.
          if (!IsDirty) return;
          if (IsNew) return;

          //进行数据库的修改
          using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
          {
              cn.Open();
              using (SqlCommand cm = cn.CreateCommand())
              {
                  cm.CommandText = "prApp_Budget_YSFs_Delete";
                  cm.CommandType = CommandType.StoredProcedure;
                  //输入id
                  cm.Parameters.AddWithValue("@id", _id);
                  cm.ExecuteNonQuery();
              }
          }
          // Leaves the object new and dirty, so saving it again would insert a new row rather than
          // touch the deleted one.
          MarkNew(); //避免误操作,所以设置为这个状态.已经删除.
      }

      #endregion
  }

} // 命名空间
