/*
 * Holds one custom material record as an editable CSLA root object: name, unit price, economic
 * classification code, sort code, category, measurement unit, a classification flag and a
 * timestamp. Static factory methods check the current user's roles and then call the DataPortal,
 * which runs the private DataPortal_ methods that read and write through SingleCustomDataBaseHelp.
 * Tracked setters mark the object dirty through PropertyHasChanged only when the value really
 * changes. Save repeats the role checks before handing off to the base save. A nested command
 * reports whether a material with a given id exists, and CompareTo orders materials by Sequence.
 */
using System;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Data.Common;
using Csla;
using Csla.Validation;
using Csla.Data;
namespace BudgetCompile.Library
{
    /// <summary>
    /// 自定义材料(可编辑根对象).
    /// </summary>
    [Serializable()]
    public class CustomMaterial : BusinessBase<CustomMaterial>,IComparable
    {
        #region  字段、属性


        /// <summary>
        /// Id has no setter, so this is the only public way to assign the key, for example after an
        /// insert; zero is accepted and only negative values throw.
        /// </summary>
        public void SetID(int id)
        {
            if (id < 0)
                throw new ArgumentOutOfRangeException("参数ID小于0");
            _id = id;
        }

        private int _id;
        /// <summary>
        /// Marks Id as the primary key and as an identity column for data-bound designers.
        /// </summary>
        [System.ComponentModel.DataObjectFieldAttribute(true, true)]
        public int Id
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _id; }
        }


        private string _name = string.Empty;
        /// <summary>
        /// 获取或设置 材料名称
        /// </summary>
        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _name; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                // A null name is stored as an empty string, so the field is never null and the
                // comparison below cannot fail.
                if (value == null)
                    value = string.Empty;
                // Setting the same value again leaves the object unchanged; only a real change
                // calls PropertyHasChanged, which marks it dirty and raises change notification.
                if (_name != value)
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }

        private decimal _price;
        /// <summary>
        /// 获取或设置 材料单价
        /// </summary>
        public decimal Price
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _price; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {               
                // Decimals compare by value, so 5.0 and 5.00 are equal and do not mark the object
                // dirty.
                if (_price != value)
                {
                    _price = value;                 
                    PropertyHasChanged();
                }
            }
        }

        private string _ecoclass = string.Empty;
        /// <summary>
        /// 获取或设置 经济分类码
        /// </summary>
        public string EcoClassId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _ecoclass; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                if (value == null)
                    value = string.Empty;
                if (_ecoclass != value)
                {
                    _ecoclass = value;
                    PropertyHasChanged();
                }
            }
        }

        private decimal _sequence;
        /// <summary>
        /// 获取或设置 排序码
        /// </summary>
        public decimal Sequence
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _sequence; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {               
                if (_sequence != value)
                {
                    _sequence = value;                   
                    PropertyHasChanged();
                }
            }
        }


        private string _classify = string.Empty;
        /// <summary>
        /// 获取或设置 类别
        /// </summary>
        public string Classify
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _classify; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                if (value == null)
                    value = string.Empty;
                // Equals gives the same result as != here because the field is never null.
                if (!_classify.Equals(value))
                {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }


        private string _measurementunits = string.Empty;
        /// <summary>
        /// 获取或设置 计量单位
        /// </summary>
        public string MeasurementUnits
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _measurementunits; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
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
        /// 获取或设置 是否为物资分类
        /// </summary>
        private bool _isClassify = false;
        /// <summary>
        /// Unlike the other properties, this setter does not call PropertyHasChanged, so changing
        /// only this flag leaves IsDirty as it was and raises no notification.
        /// </summary>
        public bool IsClassify
        {
            get { return this._isClassify; }
            set { this._isClassify = value; }
        }
       
        /// <summary>
        /// Starts as eight zero bytes, and the setter rejects null, so the field is never null.
        /// </summary>
        private byte[]  _timestamp = new byte[8];
        public byte[] Timestamp
        {
            get
            {
                return this._timestamp;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("参数时间戳为空");
                // Arrays compare by reference, so assigning a new array with the same bytes still
                // counts as a change and marks the object dirty.
                if (this._timestamp != value)
                {
                    this._timestamp = value;
                    PropertyHasChanged();
                }
            }
        }


        /// <summary>
        /// 是否修改
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }
        }

        /// <summary>
        /// CSLA takes the value returned here as the object's identity value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }
        #endregion
        #region  重写AddAuthorizationRules

        /// <summary>
        /// No validation rules are registered, so CheckRules in DataPortal_Create finds nothing
        /// broken.
        /// </summary>
        protected override void AddBusinessRules()
        {
        }

        protected override void AddAuthorizationRules()
        {
        }

        #region  增删改授权方法

        /// <summary>
        /// Either EditUser or Administrator is enough to add; roles are read from the CSLA
        /// ApplicationContext user.
        /// </summary>
        public static bool CanAddObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("EditUser"))
                result = true;
            if (ApplicationContext.User.IsInRole("Administrator"))
                result = true;
            return result;
        }

        /// <summary>
        /// Reading is open to every user, so the check in GetCustomMaterial never throws.
        /// </summary>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Deleting needs both UnitUser and EditUser, or Administrator alone; EditUser by itself
        /// returns false.
        /// </summary>
        public static bool CanDeleteObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("UnitUser") && ApplicationContext.User.IsInRole("EditUser"))
                result = true;
            if (ApplicationContext.User.IsInRole("Administrator"))
                result = true;
            return result;
        }

        public static bool CanEditObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("EditUser"))
                result = true;
            if (ApplicationContext.User.IsInRole("Administrator"))
                result = true;
            return result;
        }
        #endregion
        #endregion
        #region  构造方法
        private CustomMaterial()
        { }



        /// <summary>
        /// Raises a notification that all properties may have changed whenever a list it is
        /// attached to changes.
        /// </summary>
        private void ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            OnUnknownPropertyChanged();
        }

        #endregion
        #region  工厂方法
        public static CustomMaterial NewCustomMaterial()
        {

            if (!CanAddObject())
                throw new System.Security.SecurityException("用户未授权添加人员！");
            // DataPortal.Create ends in DataPortal_Create, which runs locally and returns a new
            // object holding default field values.
            return DataPortal.Create<CustomMaterial>();
        }

        public static void DeleteCustomMaterial(int id)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("用户未授权删除人员！");
            // Deletes by id through the DataPortal without loading the object first; the call
            // reaches the private DataPortal_Delete.
            DataPortal.Delete(new Criteria(id));
        }

        public static CustomMaterial GetCustomMaterial(int id)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("用户未授权查看人员信息！");


            return DataPortal.Fetch<CustomMaterial>(new Criteria(id));
        }
        public override CustomMaterial Save()
        {
            // The checks are chained with else. A deleted object passes the first test only with
            // delete rights but still needs edit rights at the last test. A new object needs both
            // add and edit rights.
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("用户未授权删除人员！");
            else if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("用户未授权添加人员！");
            else if (!CanEditObject())
                throw new System.Security.SecurityException("用户未授权编辑人员信息！");
            return base.Save();
        }
        #endregion
        #region  实现DateportalHook
        /// <summary>
        /// RunLocal keeps creation on the client side, so no server round trip is made for a new,
        /// empty material.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            ValidationRules.CheckRules();
        }


        #endregion
        #region  DataPortal方法
        private void DataPortal_Fetch(Criteria criteria)
        {
            // The lookup returns a whole CustomMaterial whose private fields are copied into this
            // instance one by one. A null result means no row matched the id and is reported as an
            // error.
            CustomMaterial temp  = SingleCustomDataBaseHelp.FindCustomMaterial(criteria.Id);
            if (temp == null)
                throw new ApplicationException("材料不存在！");

            this._id = temp.Id;
            this._name = temp._name;
            this._measurementunits = temp._measurementunits;
            this._classify = temp._classify;
            this._price = temp._price;
            this._ecoclass = temp._ecoclass;
            this._sequence = temp._sequence;
            this._timestamp = temp._timestamp;        
        }

        /// <summary>
        /// TransactionScope wraps the insert in a System.Transactions transaction, so a failure
        /// inside it rolls back.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {           
            // The helper receives this object and reads its properties; CSLA calls this method for
            // objects that are new.
            SingleCustomDataBaseHelp.AddCustomMaterial(this);
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            SingleCustomDataBaseHelp.ModifyCustomMaterial(this);
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Reuses the criteria-based delete with the current id, so deleting a loaded object
            // and deleting by id follow the same path.
            DataPortal_Delete(new Criteria(_id));
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Criteria criteria)
        {
            //单机版本
            SingleCustomDataBaseHelp.DelCustomMaterial(SingleCustomDataBaseHelp.FindCustomMaterial(criteria.Id));
        }
        #endregion

        #region  Nested Criteria Class

        /// <summary>
        /// Criteria object for retrieving CustomMaterial
        /// objects.
        /// </summary>
        [Serializable()]
        private class Criteria
        {
            #region  字段\属性
            private int _id;
            public int Id
            {
                get { return _id; }
            }
            #endregion

            #region  构造函数
            /// <summary>
            /// 构造函数(只能由工厂方法或者序列化调用)
            /// </summary>
            public Criteria(int id)
            {
                _id = id;
            }
            #endregion
        }
        #endregion

     

        #region  实现序列化接口

        protected override void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
        }
        #endregion

        #region  存在性检验
        /// <summary>
        /// 检测某个自定义材料是否已经存在
        /// </summary>
        public static bool Exists(string id)
        {
            return ExistsCommand.Exists(id);
        }

        #endregion

        #region  Nested ExistsCommand class


        /// <summary>
        /// Runs the existence check through the DataPortal as a command, so it executes wherever
        /// the data portal is configured to run.
        /// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
        {
            #region  字段、属性
            private string _id;
            private bool _exists;

            public bool CustomMaterialExists
            {
                get { return _exists; }
            }
            #endregion

            #region  构造方法
            public static bool Exists(string id)
            {
                // Execute returns the command after DataPortal_Execute has run, and the result
                // flag is read from that returned instance.
                ExistsCommand command  = DataPortal.Execute<ExistsCommand>(new ExistsCommand(id));
                return command.CustomMaterialExists;
            }

            private ExistsCommand(string id)
            {
                _id = id;
            }

            #endregion

            #region  实现数据门户方法
            protected override void DataPortal_Execute()
            {
                // The id arrives as a string and is converted to int. For example, "12" looks up
                // id 12, a non-numeric string throws a FormatException, and null converts to 0.
                _exists = SingleCustomDataBaseHelp.FindCustomMaterial(Convert.ToInt32(_id)) != null;
            }
            #endregion
        }

        #endregion

        #region IComparable 成员

        /// <summary>
        /// Sorting materials with this puts the lower Sequence first, so 1.5 comes before 2.
        /// </summary>
        public int CompareTo(object obj)
        {
            int nRes = 0;
            try
            {
                // A non-CustomMaterial argument fails the cast. Null passes the cast but fails on
                // reading Sequence. Both errors are rethrown wrapped, with the original as the
                // inner exception.
                CustomMaterial compatarMaterial = (CustomMaterial)obj;
                nRes = Sequence.CompareTo(compatarMaterial.Sequence);

            }
            catch (Exception ex)
            {
                throw new Exception("比较异常", ex);
            }

            return nRes;
        }

        #endregion
    }
}
