/*
 * Looks up connection strings by name in the application configuration each time one is asked for,
 * without caching. A name that is missing from the configuration makes the ConnectionStrings
 * indexer return null, so reading ConnectionString then throws a NullReferenceException. The
 * standard-database lookup builds its name from a version, and the single-version flag is fixed
 * rather than configured.
 */
using System.Configuration;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 存储数据库连接字符串
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// 用户数据库的连接字符串.
        /// </summary>
        public static string BudgetCompileConnection
        {
            get
            {
                return System.Configuration.ConfigurationManager.ConnectionStrings["BudgetCompile"].ConnectionString;
            }
        }
        /// <summary>
        /// 内置的某个工程数据库连接字符串
        /// </summary>
        public static string SecurityConnection
        {
            get
            {
                return System.Configuration.ConfigurationManager.ConnectionStrings["Security"].ConnectionString;
            }
        }

        /// <summary>
        /// 某个定额数据库的连接字符串
        /// </summary>
        /// <param name="vertion">定额版本</param>
        public static string BudgetStandardConnection(string vertion)
        {
            // The name is "BudgetStandard_" plus the version, so version "v1" reads the
            // "BudgetStandard_v1" entry; a null version gives "BudgetStandard_".
            return System.Configuration.ConfigurationManager.ConnectionStrings["BudgetStandard_" + vertion].ConnectionString;
        }

        /// <summary>
        /// 默认的定额数据库连接字符串
        /// </summary>
        public static string DefaultBudgetStandardConnection
        {
            get
            {
                return System.Configuration.ConfigurationManager.ConnectionStrings["BudgetStandard"].ConnectionString;
            }
        }
         

        /// <summary>
        /// 单机版本为TRUE
        /// </summary>
        public static bool IsSingleConnection
        {
            get 
            { 
                // Always true; configuration is not consulted.
                return true;
            }
        }
    }
}
