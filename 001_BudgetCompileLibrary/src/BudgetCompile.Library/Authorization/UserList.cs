/*
 * Read-only list of all users, for use by whoever may manage authorizations. GetUserList requires
 * SysAuthorization.CanAuthorization, then the data portal runs DataPortal_Fetch, which calls the
 * GetAllUser procedure and turns each row into a UserInfo.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using BudgetCompile.Library;
using BudgetCompile.Library.Authorization;
namespace BudgetCompile.Library.Authorization
{
    /// <summary>
    /// 用户列表
    /// </summary>
    [Serializable]
    public class UserList : ReadOnlyListBase<UserList, UserInfo>
    {
        #region 工厂方法
        public static UserList GetUserList()
        {
            if (!SysAuthorization.CanAuthorization())
                throw new System.Security.SecurityException("用户没有对用户授权权限！");
            return Csla.DataPortal.Fetch<UserList>(new Criteria());
        }
        #endregion

        #region 数据访问
        private UserList() { }

        [Serializable()]
        private class Criteria
        {
            public Criteria() { }
        }

        private void DataPortal_Fetch(Criteria criteria)
        {
            // List-changed events are switched off during loading so bindings do not react to
            // every Add, and are switched back on at the end.
            RaiseListChangedEvents = false;
            using (SqlConnection cn = new SqlConnection(Database.SecurityConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.CommandText = "GetAllUser";
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        // The list is unlocked only for loading, because Add would fail on a
                        // read-only list; it is locked again afterwards.
                        IsReadOnly = false;
                        while (dr.Read())
                        {
                            // Columns are read by position (0 user name, 1 real name, 2 unit name)
                            // in the order the UserInfo constructor takes them.
                            UserInfo user = new UserInfo(dr.GetString(0), dr.GetString(1), dr.GetString(2));
                            Add(user);
                        }
                        IsReadOnly = true;
                    }
                }
            }
            RaiseListChangedEvents = true;
        }
        #endregion

    }
}
