/*
 * Holds one editable person record with its list of project assignments, and loads, saves and
 * deletes that person in the database. Public factory methods check role permissions and then go
 * through the CSLA data portal, which calls the matching DataPortal_ method. A fetch copies its
 * fields from a person found by SingleCustomDataBaseHelp.FindPerson. An insert or update writes
 * the person row by stored procedure and then hands itself to the assignment list so each child
 * can save against the person's Id. The person watches its assignment list for changes, and its
 * IsValid and IsDirty also cover that list, so changes to assignments alone still count as changes
 * to the person.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

using Csla;
using Csla.Data;
using Csla.Validation;
using BudgetCompile.Library.Help;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 人员类，实现人员基本信息，分配情况等属性、方法。
    /// </summary>
    [Serializable()]
    public class Person : BusinessBase<Person>, IComparable
    {
        #region 字段和属性
        private int _id = 0;
        private string _name= string.Empty;
        /// <summary>
        /// Starts at the same default that the Sex setter puts in for null, so an unset sex and a
        /// null assignment end in the same state.
        /// </summary>
        private string _sex="男";
        private string _code =string.Empty;
        private string _workunit= string.Empty;
        private string _duty=string.Empty;
        private bool _isfanpin = false;
        /// <summary>
        /// The child assignment list; DataPortal_Fetch replaces it as a whole, and each list that
        /// is stored here gets a ListChanged subscription so that edits inside it reach this
        /// object.
        /// </summary>
        private PersonAssignments _assignments;
        /// <summary>
        /// Eight-byte row version; a new object holds zeros until DataPortal_Insert stores the
        /// value returned by the database, and DataPortal_Update sends it back and replaces it.
        /// </summary>
        private byte[] _timestamp = new byte[8];
        /// <summary>
        /// Only DataPortal_Fetch sets _age; the Age getter uses it to build a birthday string
        /// whenever _birthday is empty.
        /// </summary>
        private int _age = 0;
        private string _birthday = string.Empty;      
        /// <summary>
        /// 设置人员ID。
        /// </summary>
        /// <param name="id">人员编码</param>
        public void SetID(int id)
        {
            // Zero is accepted and only negatives throw; the id is set without PropertyHasChanged,
            // so calling this does not make the object dirty.
            if ( id < 0 )
            {
                throw new ArgumentOutOfRangeException("参数ID小于0");
            }
            _id = id;
        }
        /// <summary>
        /// 时间戳。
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
                // Null is refused outright, so later code that reads the timestamp can rely on an
                // array being present.
                if ( value == null )
                {
                    throw new ArgumentNullException("参数时间戳为空");
                }
                // The != operator on arrays compares references, so assigning a different array
                // that holds the same eight bytes still counts as a change and marks the object
                // dirty.
                if ( _timestamp != value )
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 人员id。
        /// </summary>
        [DataObjectField(true, true)]
        public int Id        
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }
        /// <summary>/// 姓名。/// </summary>
        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _name;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                // Null becomes an empty string, so the StringRequired rule and the comparison
                // below never see null.
                if ( value == null )
                    value = string.Empty;
                if ( _name != value )
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary> /// 身份证编码。 /// </summary>
        public string Code
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _code;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if ( value == null )
                    value = string.Empty;
                // The comparison uses the untrimmed value but the stored value is trimmed; with
                // _code "A1", setting "A1 " differs, stores "A1" again and still marks the object
                // changed.
                if ( _code != value )
                {
                    _code = value.Trim();
                    PropertyHasChanged();
                }
            }
        }
        /// <summary> /// 性别。/// </summary>
        public string Sex
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _sex;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                // Null puts back the field's starting default rather than an empty string.
                if ( value == null )
                    value = "男";
                if ( _sex != value )
                {
                    _sex = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>/// 工作单位。 /// </summary>
        public string WorkUnit
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _workunit;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if ( value == null )
                    value = string.Empty;
                if ( _workunit != value )
                {
                    _workunit = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>/// 职责。 /// </summary>
        public string Duty
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _duty;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if ( value == null )
                    value = string.Empty;
                if ( _duty != value )
                {
                    _duty = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>/// 是否有反聘关系。 /// </summary>
        public bool IsFanPin
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _isfanpin;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if ( _isfanpin != value )
                {
                    _isfanpin = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>/// 年龄。 /// </summary>
        public int Age
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // With no birthday, one is derived from _age and kept in _birthday without
                // PropertyHasChanged, so reading Age can silently fill Birthday; the age returned
                // is always computed from the birthday string.
                if ( string.IsNullOrEmpty(_birthday) )
                {
                    _birthday = CheckDataHelper.GetStringFromIntAge(_age);
                }
                return CheckDataHelper.GetAge(_birthday);
            }
        }
        /// <summary>/// 生日。/// </summary>
        public string Birthday
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _birthday;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if ( value == null )
                    value = string.Empty;
                if ( _birthday != value )
                {
                    _birthday = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>/// 人员分配情况。/// </summary>
        public PersonAssignments Assignments
        {
            get
            {
                // There is no setter; callers change assignments through the list's own methods,
                // and the list object is replaced only during a fetch.
                return _assignments;
            }
        }
        /// <summary>/// 人员信息有效。/// </summary>
        public override bool IsValid
        {
            get
            {
                // Valid only when this object's own rules and every assignment pass; an empty
                // assignment list counts as valid.
                return base.IsValid
                    && _assignments.IsValid;
            }
        }
        /// <summary>/// 人员信息更改。/// </summary>
        public override bool IsDirty
        {
            get
            {
                // Dirty when either part changed, which is why DataPortal_Update rewrites the
                // person row even when only assignments were edited.
                return base.IsDirty
                    || _assignments.IsDirty;
            }
        }
        #endregion

        /// <summary>
        /// CSLA uses this value for identity; every unsaved person returns 0 until
        /// DataPortal_Insert stores the new id.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }
        #region 验证规则

        /// <summary>
        /// Infrastructure. Adds busines rules
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Name, WorkUnit and Duty must be non-empty strings; Birthday is checked by
            // HaveBirthday through CheckDataHelper.CheckBirthday.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "用户姓名 不能为空"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WorkUnit", "工作单位全称 不能为空"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Duty", "职务/职称 不能为空"));
            ValidationRules.AddRule<Person>(HaveBirthday<Person>, "Birthday");
        }
        private static bool HaveBirthday<T>(T target, RuleArgs e)
            where T : Person
        {
            // Fails on null or on a string that CheckBirthday rejects, and sets the message shown
            // for the broken rule.
            if (target._birthday == null
                || !CheckDataHelper.CheckBirthday(target._birthday))
            {
                e.Description = "人员生日不能为空或格式不正确！";
                return false;
            }
            return true;
        }
        private static bool HaveCodeDate<T>(T target, RuleArgs e)
            where T : Person
        {
            if (target._code == null
                || !CheckDataHelper.CheckIDCard(target._code))
            {
                e.Description = "人员身份证号不能为空或格式不正确！";
                return false;
            }
            return true;
        }
        /// <summary>/// Infrastructure. Adds authorization rules.本部分只是定义了对属性的读、写权限。
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }
        #endregion

        #region 权限处理
        /// <summary> /// 添加权限。只有编辑人员和系统管理员具有添加非管理角色的权限
        /// </summary>
        /// <returns>添加权限。</returns>
        public static bool CanAddObject()
        {
            bool flag = false;
            // Either role grants the right; the two checks are independent, so their order does
            // not matter.
            if (ApplicationContext.User.IsInRole("EditUser"))
            {
                flag = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>/// 读取权限。所有登录权限可查看人员信息 /// </summary>
        /// <returns>读取权限。</returns>
        public static bool CanGetObject()
        {
            // Every caller passes, so GetPerson never throws its SecurityException.
            return true;
        }
        /// <summary>/// 删除权限。只有编辑人员和系统管理员具有删除非管理角色的权限 /// </summary>
        /// <returns>删除权限。</returns>
        public static bool CanDeleteObject()
        {
            bool flag = false;
            // Outside Administrator, deleting needs both UnitUser and EditUser, while adding and
            // editing need only EditUser.
            if (ApplicationContext.User.IsInRole("UnitUser")
                && ApplicationContext.User.IsInRole("EditUser"))
            {
                flag = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>/// 编辑权限。只有编辑人员和系统管理员具有编辑非管理角色的权限 /// </summary>
        /// <returns>编辑权限。</returns>
        public static bool CanEditObject()
        {
            bool flag = false;
            if (ApplicationContext.User.IsInRole("EditUser"))
            {
                flag = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                flag = true;
            }
            return flag;
        }
        #endregion
        #region 工厂方法
        /// <summary> /// 工厂方法。创建一个新的人员对象。/// </summary>
        /// <returns>人员对象。</returns>
        public static Person NewPerson()
        {
            // Checking before the data portal call means an unauthorized caller gets a
            // SecurityException and no object is created.
            if (!CanAddObject())
            {
                throw new System.Security.SecurityException("用户未授权添加人员！");
            }
            // DataPortal_Create is marked RunLocal, so creation and the first rule check happen
            // where this call is made.
            return DataPortal.Create<Person>();
        }

        /// <summary>/// 工厂方法。从数据库删除指定的人员。/// </summary>
        /// <param name="id">人员ID。</param>
        public static void DeletePerson(int id)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("用户未授权删除人员！");
            // Deletes by id without loading the person first.
            DataPortal.Delete(new Criteria(id));
        }

        /// <summary>/// 工厂方法。从数据库查询指定的人员。/// </summary>
        /// <param name="id">人员ID。</param>
        /// <returns>人员对象。</returns>
        public static Person GetPerson(int id)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("用户未授权查看人员信息！");
            // DataPortal_Fetch throws ApplicationException when no person has this id.
            return DataPortal.Fetch<Person>(new Criteria(id));
        }

        /// <summary>/// 重载保存方法。实现以上定义的权限规则。参见 Save方法 /// </summary>
        /// <returns></returns>
        public override Person Save()
        {
            // A deleted object needs delete rights and a new one needs add rights, and every save,
            // new and deleted included, also needs edit rights; e.g. a user with only EditUser
            // fails the first check when saving a deleted person, but passes the other two checks
            // when saving a new one.
            if (IsDeleted && !CanDeleteObject())
            {
                throw new System.Security.SecurityException("用户未授权删除人员！");
            }
            if (IsNew && !CanAddObject())
            {
                throw new System.Security.SecurityException("用户未授权添加人员！");
            }
            if (!CanEditObject())
            {
                throw new System.Security.SecurityException("用户未授权编辑人员信息！");
            }
            return base.Save();
        }
        #endregion

        #region 创建/恢复/更改/删除

        /// <summary>/// 构造函数。不允许直接创建对象。/// </summary>
        private Person()
        {
            // Objects from DataPortal.Create keep this empty list; objects that are fetched swap
            // it for the loaded one.
            _assignments = PersonAssignments.NewPersonAssignments();
            _assignments.ListChanged += new System.ComponentModel.ListChangedEventHandler(ListChanged);
        }

        private void ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Any change in the assignment list raises an unknown-property change on the person,
            // so bound views refresh all of its properties.
            OnUnknownPropertyChanged();
        }

        
        /// <summary>/// 创建对象。/// </summary>
        [RunLocal()]
        protected override void DataPortal_Create()
        {
            // Running the rules at creation makes a new person start with broken rules for the
            // empty Name, WorkUnit, Duty and Birthday, so IsValid stays false until they are
            // filled.
            ValidationRules.CheckRules();
        }

        /// <summary> /// 从数据库读取人员信息。 /// </summary>
        private void DataPortal_Fetch(Criteria criteria)
        {
            // The loaded person's fields are copied one by one into this instance, which the data
            // portal then returns; a null result stops the fetch with ApplicationException.
            Person tmp = SingleCustomDataBaseHelp.FindPerson(criteria.Id);
            if (tmp == null) throw new ApplicationException("人员不存在！");
            _id = tmp.Id ;
            _name = tmp._name ;
            _age= tmp._age;
            _birthday = tmp._birthday;
            _code = tmp._code ;
            _sex = tmp._sex;
            _workunit = tmp._workunit ;
            _duty = tmp._duty;
            _isfanpin = tmp._isfanpin ;
            _timestamp = tmp._timestamp ;
            // This object takes over the loaded list and subscribes to it; the list made in the
            // constructor is dropped along with its subscription.
            _assignments = tmp._assignments;
            _assignments.ListChanged += new System.ComponentModel.ListChangedEventHandler(ListChanged);
        }

        /// <summary> /// 人员信息有效，将该数据插入数据库。 /// </summary> 
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            // The TransactionScope attribute puts the person insert and the child writes, which
            // open their own connections, in one ambient transaction, so if an assignment write
            // fails the person row is rolled back as well.
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_Persons_Insert";

                    cm.Parameters.AddWithValue("@Name", _name);
                    cm.Parameters.AddWithValue("@Code", _code);
                    cm.Parameters.AddWithValue("@Sex",_sex);
                    cm.Parameters.AddWithValue("@WorkUnit", _workunit);
                    cm.Parameters.AddWithValue("@Duty",_duty);
                    cm.Parameters.AddWithValue("@IsFanPin", _isfanpin);
                    // Reading Age here may first fill _birthday from _age; only the computed age
                    // is sent, never the birthday string.
                    cm.Parameters.AddWithValue("@Age", Age);

                    // The two output parameters carry back the id and row version that the
                    // database assigned.
                    SqlParameter outputId = new SqlParameter(
                        "@newId", SqlDbType.Int);
                    outputId.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(outputId);

                    SqlParameter outputTimestamp = new SqlParameter(
                        "@newLastChanged", SqlDbType.Timestamp);
                    outputTimestamp.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(outputTimestamp);

                    cm.ExecuteNonQuery();
                    // The id must be stored before the children save, because each assignment
                    // passes person.Id as its owner.
                    _id = (int)cm.Parameters[
                            "@newId"].Value;
                    _timestamp = (byte[])cm.Parameters[
                            "@newLastChanged"].Value;
                }
                // update child objects 
                _assignments.Update(this);
            }
        }

        /// <summary> /// 人员信息有效，将该数据更新到数据库中。 
        /// </summary> 
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();

                 // IsDirty includes the assignments, so this branch also runs when only children
                 // changed.
                 if (this.IsDirty)
                {
                    // only update if this object has changed
                    // directly 
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "prApp_Persons_Update";

                        cm.Parameters.AddWithValue("@id", _id);
                        cm.Parameters.AddWithValue("@Name", _name);
                        cm.Parameters.AddWithValue("@Code", _code);
                        cm.Parameters.AddWithValue("@Sex", _sex);
                        cm.Parameters.AddWithValue("@WorkUnit", _workunit);
                        cm.Parameters.AddWithValue("@Duty", _duty);
                        cm.Parameters.AddWithValue("@IsFanPin", _isfanpin);
                        cm.Parameters.AddWithValue("@Age", Age);
                        // Sends the row version held since the last fetch or save; storing the
                        // returned one means a second save in a row sends the latest version.
                        cm.Parameters.AddWithValue("@lastChanged", _timestamp);

                        SqlParameter outputTimestamp = new SqlParameter(
                            "@newLastChanged", SqlDbType.Timestamp);
                        outputTimestamp.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(outputTimestamp);
                        cm.ExecuteNonQuery();
                        _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }

                //update child objects
                 _assignments.Update(this);
            }
        }

        /// <summary> /// 从 本身进行删除。 /// </summary> 
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Reuses the criteria-based delete with this object's own id.
            DataPortal_Delete(new Criteria(_id));
        }

        /// <summary> /// 从数据库中删除该数据。 /// </summary> 
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Criteria criteria)
        {
            // Removes only the person row by stored procedure, inside the transaction the
            // attribute opens.
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();           
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_Persons_Delete";
                    cm.Parameters.AddWithValue("@id", criteria.Id);
                    cm.ExecuteNonQuery();
                }
            }
        }      
        #endregion


        /// <summary>
        /// 反序列化处理对象的方法，参见 领域对象的状态一节。
        /// </summary>
        /// <param name="context"></param>
        protected override void OnDeserialized(
            System.Runtime.Serialization.StreamingContext context)
        {
            // Subscribes again after deserialization, as the constructor and fetch do, so list
            // changes keep notifying this person after it crosses the data portal.
            _assignments.ListChanged += new System.ComponentModel.ListChangedEventHandler(ListChanged);
        }

        #region 条件类
        /// <summary>
        /// 条件类，使用int类型的人员ID作为查询条件。
        /// </summary>
        [Serializable()]
        private class Criteria
        {
            /// <summary>
            /// Serializable so it can carry the id across the data portal to DataPortal_Fetch or
            /// DataPortal_Delete.
            /// </summary>
            private int _id;                      
            public int Id
            {
                get { return _id; }
            }

            public Criteria(int id)
            {
                _id = id;
            }
        }
        #endregion

        #region 查询是否存在其他对象

        /// <summary>
        /// 指定的人员是否存在。
        /// </summary>
        /// <param name="id">参数人员ID。</param>
        /// <returns>true 存在 other false 不存在。</returns>
        public static bool Exists(string id)
        {
            // The id is taken as a string and sent unchanged as @id.
            return ExistsCommand.Exists(id);
        }
        /// <summary>/// 是否存在指定ID的人员。/// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
        {
            private string _id;
            private bool _exists;

            public bool PersonExists
            {
                get { return _exists; }
            }

            /// <summary>
            /// 指定的人员是否存在。
            /// </summary>
            /// <param name="id">参数人员ID</param>
            /// <returns>true 存在 , false 不存在</returns>
            public static bool Exists(string id)
            {
                ExistsCommand result;
                // The data portal runs DataPortal_Execute and returns a command object whose
                // _exists has been filled in; the result must be read from that returned instance,
                // not from the one passed in.
                result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(id));
                return result.PersonExists;
            }

            private ExistsCommand(string id)
            {
                _id = id;
            }

            //查询SQL
            protected override void DataPortal_Execute()
            {
                using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
                {
                    cn.Open();
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "prApp_perons_Exist";
                        cm.Parameters.AddWithValue("@id", _id);
                        int count = (int)cm.ExecuteScalar();
                        // Any positive count means found; e.g. 1 gives true and 0 gives false.
                        _exists = (count > 0);
                    }
                }
            }
        }
        #endregion
        #region 排序方法
        public int CompareTo(Object obj)
        {
            // Orders by Id ascending; a null argument fails when tmp.Id is read and a non-Person
            // fails the cast, and both errors are rethrown wrapped in a plain Exception with the
            // original as its inner exception.
            int flag = 0;
            try
            {
                Person tmp = (Person)obj;
                flag = this.Id.CompareTo(tmp.Id);
            }
            catch (Exception ex)
            {
                throw new Exception("比较异常", ex);
            } 
            return flag;
        }
        #endregion

    }
}
