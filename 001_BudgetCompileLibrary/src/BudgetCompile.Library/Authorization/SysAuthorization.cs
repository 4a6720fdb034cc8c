/*
 * Checks whether the current CSLA user may manage user authorizations: the result is true for
 * members of the AssignUser or Administrator role, and false otherwise.
 */
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;
namespace BudgetCompile.Library.Authorization
{
    /// <summary>
    /// 系统权限维护
    /// </summary>
    public class SysAuthorization
    {
        public static bool CanAuthorization()
        {
            bool result = false;
            //实现权限检查代码
            if (ApplicationContext.User.IsInRole("AssignUser"))
            {
                result = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }
    }

}
