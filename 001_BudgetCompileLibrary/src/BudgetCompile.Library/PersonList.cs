/*
 * Builds a read-only list of people through CSLA's data portal, holding either every person or
 * only those whose name matches a filter. Each factory method hands a criteria object to
 * DataPortal.Fetch, which runs the DataPortal_Fetch overload that takes that criteria type. Both
 * overloads load the full list from SingleCustomDataBaseHelp. To add the items, they clear
 * IsReadOnly and then set it back.
 */
using System;
using System.Collections.Generic;
using Csla;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 人员列表
    /// </summary>
    [Serializable]
    public class PersonList : ReadOnlyListBase<PersonList, PersonInfo>
    {
        #region Factory Methods

        public static PersonList GetPersonList()
        {
            return DataPortal.Fetch<PersonList>(new Criteria());
        }
        /// <summary>
        /// 按名称筛选返回
        /// </summary>
        /// <param name="unitlongname"></param>
        /// <returns></returns>
        public static PersonList GetPersonList(string unitlongname)
        {
            return DataPortal.Fetch<PersonList>(new FilteredCriteria(unitlongname));
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so instances come only from the factory methods through the data portal.
        /// </summary>
        private PersonList()
        { }

        #endregion

        #region Data Access

        // 用此方法通过 criteria 对象得到数据填充对象

        /// <summary>
        /// 得到数据
        /// </summary>
        /// <param name="criteria">请求参数</param>
        private void DataPortal_Fetch(Criteria criteria)
        {
            // Stops list-changed notifications while items are added one at a time; both exits
            // turn them back on.
            this.RaiseListChangedEvents = false;
            List<PersonInfo> itemList = SingleCustomDataBaseHelp.GetPersonList();
            // A null or empty source gives an empty list, and events are turned back on before
            // returning.
            if (itemList == null || itemList.Count == 0)
            {
                this.RaiseListChangedEvents = true;
                return;
            }
            // IsReadOnly is cleared because the list must be writable for Add; it is set back
            // afterward so callers cannot change the list.
            this.IsReadOnly = false;
            foreach (PersonInfo item in itemList)
            {
                this.Add(item);
            }
            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }
        /// <summary>
        /// 筛选得到数据
        /// </summary>
        /// <param name="criteria"></param>
        private void DataPortal_Fetch(FilteredCriteria criteria)
        {
            List<PersonInfo> itemList = SingleCustomDataBaseHelp.GetPersonList();
            try
            {
                if (itemList == null || itemList.Count == 0) return;
                this.IsReadOnly = false;
                foreach (PersonInfo item in itemList)
                {
                    // The full list is fetched and then filtered in memory; an item is added only
                    // when IsSearchResult accepts its Name for the criteria name.
                    if (BudgetCompile.Library.Help.CustomDataHelper.IsSearchResult(item.Name, criteria.Name))
                        this.Add(item);
                }
                this.IsReadOnly = true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region Csla请求参数

        [Serializable]
        private class Criteria
        {
            public Criteria()
            { }
        }

        /// <summary>
        /// Carries the name filter to the data portal; it is Serializable so it can pass through
        /// the portal.
        /// </summary>
        [Serializable]
        private class FilteredCriteria
        {
            private string _name;

            public string Name
            {
                get { return _name; }
            }

            public FilteredCriteria(string name)
            {
                _name = name;
            }
        }

        #endregion
    }
}
