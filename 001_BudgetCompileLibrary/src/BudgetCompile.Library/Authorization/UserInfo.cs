/*
 * Read-only summary of a user (user name, real name and unit name) that UserList builds from each
 * fetched row. The values are set once through the internal constructor and exposed only through
 * getters. The user name serves as both the identity value and the ToString text.
 */
using System;
using Csla;
using Csla.Data;
namespace BudgetCompile.Library.Authorization
{
    /// <summary>
    /// 用户信息
    /// </summary>
    [Serializable]
    public class UserInfo : ReadOnlyBase<UserInfo>
    {
        #region 业务属性和方法

        private string _username = string.Empty;
        private string _truename = string.Empty;
        private string _unitname = string.Empty;

        public string UserName
        {
            get { return _username; }
        }

        public string TrueName
        {
            get { return _truename; }
        }

        public string UnitName
        {
            get { return _unitname; }
        }

        protected override object GetIdValue()
        {
            return _username;
        }

        public override string ToString()
        {
            return _username;
        }
        #endregion

        #region 构造函数
        private UserInfo() { }

        internal UserInfo(string username, string truename, string unitname)
        {
            _username = username;
            _truename = truename;
            _unitname = unitname;
        }
        #endregion
    }

}
