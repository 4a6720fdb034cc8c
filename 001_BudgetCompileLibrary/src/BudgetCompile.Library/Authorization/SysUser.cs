/*
 * Editable CSLA business object for one system user. It loads the user row and role list from the
 * security database and the user's project links from the budget database, then saves them back
 * inside a transaction scope. The static factory methods and Save check Administrator membership
 * before calling the data portal, which runs the private DataPortal_ methods. Role edits are
 * tracked by comparing _roles with the _roles_yuanshi snapshot taken after each fetch or save. The
 * child UserProjects list forwards its ListChanged events so the parent reports changes, and
 * Exists uses a separate command object to test whether a user name is taken.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Security.Principal;
using System.Runtime.Serialization;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using BudgetCompile.Library.Authorization;
namespace BudgetCompile.Library.Authorization
{
    /// <summary>
    /// 系统用户信息
    /// </summary>
    [Serializable]
    public class SysUser : BusinessBase<SysUser>
    {
        #region 业务属性和方法
        /// <summary>
        /// Fields start as empty strings, and the setters turn null into empty, so the values are
        /// not null when set through the properties.
        /// </summary>
        private string _username = string.Empty;
        private string _truename = string.Empty;
        private string _unitname = string.Empty;
        private string _unitcode = string.Empty;
        private string _password = string.Empty;
        private string _remark = string.Empty;
        /// <summary>
        /// Current role names. The getter returns this list itself, so callers can add or remove
        /// roles without going through the setter.
        /// </summary>
        private List<string> _roles = new List<string>();
        /// <summary>
        /// Copy of the role list as last loaded or saved. IsDirty compares _roles with it position
        /// by position to catch role edits made directly on the list.
        /// </summary>
        private List<string> _roles_yuanshi = new List<string>();

        /// <summary>
        /// Marks UserName as the primary key and identity field for data-binding tools.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public string UserName
        {
            get
            {
                // CanReadProperty(true) throws when the property's authorization rules deny
                // reading; AddAuthorizationRules adds none for this class.
                CanReadProperty(true);
                return _username;
            }
            set
            {
                CanWriteProperty(true);
                // Null is stored as an empty string, and PropertyHasChanged runs only on a real
                // change, so assigning the same value does not mark the object dirty. The other
                // string properties follow the same pattern.
                if (value == null) value = string.Empty;
                if (_username != value)
                {
                    _username = value;
                    PropertyHasChanged();
                }
            }
        }

        public string PassWord
        {
            get
            {
                CanReadProperty(true);
                return _password;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_password != value)
                {
                    _password = value;
                    PropertyHasChanged();
                }
            }
        }

        public string TrueName
        {
            get
            {
                CanReadProperty(true);
                return _truename;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_truename != value)
                {
                    _truename = value;
                    PropertyHasChanged();
                }
            }
        }

        public string UnitName
        {
            get
            {
                CanReadProperty(true);
                return _unitname;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_unitname != value)
                {
                    _unitname = value;
                    PropertyHasChanged();
                }
            }
        }

        public string UnitCode
        {
            get
            {
                CanReadProperty(true);
                return _unitcode;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (_unitcode != value)
                {
                    _unitcode = value;
                    PropertyHasChanged();
                }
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
                if (value == null) value = string.Empty;
                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }

        public List<string> Roles
        {
            get
            {
                CanReadProperty(true);
                return _roles;
            }
            set
            {
                CanWriteProperty(true);
                // Assigning null gives an empty list. The check compares list references, so a
                // different list with the same contents counts as a change, while edits to the
                // current list never call PropertyHasChanged.
                if (value == null) value = new List<string>();
                if (_roles != value)
                {
                    _roles = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Child list of project links. It is created empty in the constructor and replaced on
        /// fetch, so it is not null after construction.
        /// </summary>
        private UserProjects _projects;
        public UserProjects Projects
        {
            get { return _projects; }
        }

        public override bool IsValid
        {
            get
            {
                // The object is valid only if its own required-field rules pass and every child
                // project link is valid.
                return base.IsValid && _projects.IsValid;
            }
        }

        public override bool IsDirty
        {
            get
            {
                // Roles are compared with _roles_yuanshi in order. A different count, or a
                // different name at any index, makes the object dirty even when base.IsDirty is
                // false. For example, ["A","B"] against a snapshot of ["B","A"] is dirty because
                // index 0 differs.
                if (_roles.Count == _roles_yuanshi.Count)
                {
                    for (int i = 0; i < _roles.Count; i++)
                    {
                        if (_roles[i] != (_roles_yuanshi[i])) return true;
                    }
                }
                else return true;
                // With the roles unchanged, dirtiness comes from the scalar properties or from the
                // project list.
                return base.IsDirty || _projects.IsDirty;
            }
        }

        /// <summary>
        /// The user name is the identity value CSLA uses for this object.
        /// </summary>
        protected override object GetIdValue()
        {
            return _username;
        }

        protected override void AddBusinessRules()
        {
            // Only UserName, TrueName and UnitName are required; UnitCode, PassWord and Remark may
            // stay empty.
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("UserName", "用户名称 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("TrueName", "真实姓名 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("UnitName", "单位名称 不能为空！"));
        }

        protected override void AddAuthorizationRules()
        {
        }

        #region 权限定义

        /// <summary>
        /// Unlike SysAuthorization.CanAuthorization, these four checks accept only Administrator.
        /// An AssignUser member can therefore list users through UserList but cannot fetch, add,
        /// edit or delete a SysUser.
        /// </summary>
        public static bool CanAddObject()
        {
            bool result = false;
            //实现权限检查代码
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        public static bool CanGetObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        public static bool CanDeleteObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        public static bool CanEditObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        #endregion

        #endregion

        #region 工厂方法
        /// <summary>
        /// The add permission is checked first. The data portal then runs DataPortal_Create, which
        /// only evaluates the rules, so a new user starts with its required fields broken.
        /// </summary>
        public static SysUser NewSysUser()
        {
            if (!CanAddObject())
                throw new System.Security.SecurityException("用户未授权添加系统用户！");
            return Csla.DataPortal.Create<SysUser>();
        }

        public static void DeleteSysUser(string username)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("用户未授权删除系统用户！");
            // Deletes by name without fetching the object first; the portal passes the Criteria to
            // DataPortal_Delete.
            Csla.DataPortal.Delete(new Criteria(username));
        }

        public static SysUser GetSysUser(string username)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("用户未授权查看系统用户信息！");

            return Csla.DataPortal.Fetch<SysUser>(new Criteria(username));
        }

        /// <summary>
        /// There is no role check here: any caller can load the record matching the current
        /// identity name. If no row matches, the fields keep their empty defaults.
        /// </summary>
        public static SysUser GetCurrentUser()
        {
            string username = ApplicationContext.User.Identity.Name;
            return Csla.DataPortal.Fetch<SysUser>(new Criteria(username));
        }

        /// <summary>
        /// Deleted objects need the delete permission and new objects need the add permission. Edit
        /// permission is then required for every save, so a save always needs CanEditObject as
        /// well.
        /// </summary>
        public override SysUser Save()
        {
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("用户未授权删除系统用户！");
            if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("用户未授权添加系统用户！");
            if (!CanEditObject())
                throw new System.Security.SecurityException("用户未授权编辑系统用户信息！");

            return base.Save();
        }

        /// <summary>
        /// Serializable so it can pass through the data portal to the fetch and delete methods.
        /// </summary>
        [Serializable]
        private class Criteria
        {
            private string _username;
            public string UserName
            {
                get { return _username; }
            }
            public Criteria(string username)
            {
                _username = username;
            }
        }

        #endregion

        #region 数据访问

        /// <summary>
        /// RunLocal keeps creation on the client because no database access is needed. CheckRules
        /// marks the empty required fields as broken.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Private, so instances come only from the factory methods or the data portal. Subscribing
        /// to the child list makes any change in it raise OnUnknownPropertyChanged on this user.
        /// </summary>
        private SysUser()
        {
            _projects = UserProjects.NewUserProjects();
            _projects.ListChanged += new ListChangedEventHandler(ListChanged);
        }

        void ListChanged(object sender, ListChangedEventArgs e)
        {
            OnUnknownPropertyChanged();
        }
        /// <summary>
        /// Reads from two databases in order: first the user row and roles from the security
        /// connection, then the project links from the budget connection.
        /// </summary>
        private void DataPortal_Fetch(Criteria criteria)
        {
            using (SqlConnection cn = new SqlConnection(Database.SecurityConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_User_Select";
                    cm.Parameters.AddWithValue("@UserName", criteria.UserName);
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        // prApp_User_Select returns the user as the first result set and the role
                        // names as the second. If there is no user row, the fields keep their
                        // empty defaults.
                        if (dr.Read())
                        {
                            _username = dr.GetString("UserName");
                            _truename = dr.GetString("TrueName");
                            _password = dr.GetString("Password");
                            _unitname = dr.GetString("UnitName");
                            _unitcode = dr.GetString("UnitCode");
                            _remark = dr.GetString("Remark");
                        }
                        dr.NextResult();
                        while (dr.Read())
                            _roles.Add(dr.GetString("Role"));
                        // The snapshot is taken after all roles are read, so the role comparison
                        // does not report a freshly fetched user as dirty.
                        _roles_yuanshi = new List<string>(_roles);
                    }
                }
            }
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_UserProjects_Select";
                    cm.Parameters.AddWithValue("@UserName", criteria.UserName);
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        // The handler is removed from the empty list created in the constructor
                        // before that list is replaced, then attached to the fetched list so
                        // change forwarding continues.
                        _projects.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _projects = UserProjects.GetUserProjects(dr);
                        _projects.ListChanged += new ListChangedEventHandler(ListChanged);
                    }
                }
            }
        }

        /// <summary>
        /// TransactionScope lets the security-database writes and the project writes on the budget
        /// connection commit or roll back together.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            using (SqlConnection cn = new SqlConnection(Database.SecurityConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_User_Insert";
                    cm.Parameters.AddWithValue("@UserName", _username);
                    cm.Parameters.AddWithValue("@TrueName", _truename);
                    cm.Parameters.AddWithValue("@Password", _password);
                    cm.Parameters.AddWithValue("@UnitCode", _unitcode);
                    cm.Parameters.AddWithValue("@UnitName", _unitname);
                    cm.Parameters.AddWithValue("@Remark", _remark);
                    cm.ExecuteNonQuery();

                    // The same command is reused for every role, so its parameters are cleared and
                    // added again for each one. There is one prApp_Roles_Insert call per role.
                    cm.CommandText = "prApp_Roles_Insert";
                    foreach (var item in _roles)
                    {
                        cm.Parameters.Clear();
                        cm.Parameters.AddWithValue("@UserName", _username);
                        cm.Parameters.AddWithValue("@Role", item);
                        cm.ExecuteNonQuery();
                    }
                }
                // Project links are written after the user row. The role snapshot is then
                // refreshed so IsDirty stops reporting the saved role changes.
                _projects.Update(this);
                _roles_yuanshi = new List<string>(_roles);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            using (SqlConnection cn = new SqlConnection(Database.SecurityConnection))
            {
                cn.Open();
                // IsDirty also covers project changes, so the user row and roles are rewritten
                // whenever anything changed, even when only the project list did.
                if (IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "prApp_User_Update";
                        cm.Parameters.AddWithValue("@UserName", _username);
                        cm.Parameters.AddWithValue("@TrueName", _truename);
                        cm.Parameters.AddWithValue("@Password", _password);
                        cm.Parameters.AddWithValue("@UnitCode", _unitcode);
                        cm.Parameters.AddWithValue("@UnitName", _unitname);
                        cm.Parameters.AddWithValue("@Remark", _remark);
                        cm.ExecuteNonQuery();

                        // Roles are replaced as a whole: all of the user's roles are deleted, then
                        // each current role is inserted again, so removed roles need no separate
                        // tracking.
                        cm.CommandText = "prApp_Roles_Delete";
                        cm.Parameters.Clear();
                        cm.Parameters.AddWithValue("@UserName", _username);
                        cm.ExecuteNonQuery();

                        cm.CommandText = "prApp_Roles_Insert";
                        foreach (var item in _roles)
                        {
                            cm.Parameters.Clear();
                            cm.Parameters.AddWithValue("@UserName", _username);
                            cm.Parameters.AddWithValue("@Role", item);
                            cm.ExecuteNonQuery();
                        }
                    }
                }
                // Projects are saved even when the user part was clean; links that are not dirty
                // return without touching the database.
                _projects.Update(this);
                _roles_yuanshi = new List<string>(_roles);
            }
        }

        /// <summary>
        /// Deleting a fetched object reuses the criteria-based delete with the current user name.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            DataPortal_Delete(new Criteria(_username));
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Criteria criteria)
        {
            using (SqlConnection cn = new SqlConnection(Database.SecurityConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_User_Delete";
                    cm.Parameters.AddWithValue("@UserName", criteria.UserName);
                    cm.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region 添加事件到deserilizedContext

        /// <summary>
        /// Subscribes again after deserialization, for example when the object comes back from the
        /// data portal, so changes in the child list again reach OnUnknownPropertyChanged.
        /// </summary>
        protected override void OnDeserialized(StreamingContext context)
        {
            _projects.ListChanged += new ListChangedEventHandler(ListChanged);
        }

        #endregion

        #region isExists

        /// <summary>
        /// Needs no permission; the lookup runs as ExistsCommand through the data portal.
        /// </summary>
        public static bool Exists(string username)
        {
            return ExistsCommand.Exists(username);
        }

        #region 查询条件类

        /// <summary>
        /// Command object run by DataPortal.Execute. The user name travels to the data portal,
        /// DataPortal_Execute sets _exists, and the returned instance carries the result back.
        /// </summary>
        [Serializable]
        private class ExistsCommand : CommandBase
        {
            private string _id;
            private bool _exists;

            public bool UserExists
            {
                get { return _exists; }
            }
            public static bool Exists(string username)
            {
                ExistsCommand result =
                  DataPortal.Execute<ExistsCommand>(new ExistsCommand(username));
                return result.UserExists;
            }
            private ExistsCommand(string username)
            {
                _id = username;
            }

            protected override void DataPortal_Execute()
            {
                using (SqlConnection cn = new SqlConnection(Database.SecurityConnection))
                {
                    cn.Open();
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "prApp_User_Exist";
                        cm.Parameters.AddWithValue("@UserName", _id);
                        // prApp_User_Exist returns a count, and any value above zero means the
                        // name exists: 1 gives true, 0 gives false.
                        int count = (int)cm.ExecuteScalar();
                        _exists = (count > 0);
                    }
                }
            }
        }
        #endregion
        #endregion

    }

}
