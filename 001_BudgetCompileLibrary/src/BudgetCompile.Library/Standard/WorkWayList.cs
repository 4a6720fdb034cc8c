/*
 * Loads every work-mode summary row for one standard version into a read-only list and caches that
 * list in one static field. GetWorkWayList reuses the cache only when its version matches the
 * request, so asking for a different version replaces it. GetAllWorkWayLists installs a list from
 * outside and InvalidateCache clears it.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;

namespace BudgetCompile.Library.Standard
{
    /// <summary>
    /// 工作模式列表
    /// </summary>
    [Serializable()]
    public class WorkWayList : ReadOnlyListBase<WorkWayList, WorkWayInfo>
    {
        private string _version;

        public string Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Holds one list for one version at a time, shared by every caller.
        /// </summary>
        private static WorkWayList _list;

        public static WorkWayList GetWorkWayList(string version)
        {
            if (_list == null || _list.Version != version)
            {
                _list = DataPortal.Fetch<WorkWayList>(new Criteria(version));
                // The fetch does not record the version, so it is set here; without it the cached
                // version would stay null and every call would query again.
                _list._version = version;
            }
            return _list;
        }

        /// <summary>
        /// 获取所有工作模式列表（一次性获取）
        /// </summary>
        public static void GetAllWorkWayLists(WorkWayList list)
        {
            // The installed list keeps its own version, so a later request for another version
            // replaces it.
            _list = list;
        }

        public static void InvalidateCache()
        {
            _list = null;
        }

        private WorkWayList() { }

        private void DataPortal_Fetch(Criteria criteria)
        {
            // Events are turned off while rows are added and back on at the end, so bound controls
            // are not notified once per row.
            this.RaiseListChangedEvents = false;

            using (SqlConnection cn = new SqlConnection(Database.BudgetStandardConnection(criteria.Version)))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.CommandText = "prApp_workway_Select";
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        // The list is unlocked only so Add can run and is locked again once the
                        // reader is exhausted.
                        IsReadOnly = false;
                        while (dr.Read())
                        {
                            WorkWayInfo work = new WorkWayInfo(dr);
                            this.Add(work);
                        }
                        IsReadOnly = true;
                    }
                }
            }
            this.RaiseListChangedEvents = true;
        }
        [System.Serializable()]
        private class Criteria
        {
            /// <summary>
            /// 标准版本
            /// </summary>
            public string Version
            {
                get { return _version; }
            }

            private string _version = string.Empty;

            public Criteria(string version)
            {
                _version = version;
            }
        }
    }
}
