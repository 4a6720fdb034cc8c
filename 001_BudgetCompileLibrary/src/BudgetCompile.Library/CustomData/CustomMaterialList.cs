/*
 * Builds a read-only list of CustomMaterialInfo items through the CSLA DataPortal, either every
 * material or only those matching a name search text. Each factory method passes its own criteria
 * class, and the DataPortal picks the private DataPortal_Fetch overload that takes that type. Both
 * overloads read the full list from SingleCustomDataBaseHelp, and the filtered one keeps only the
 * items that CustomDataHelper.IsSearchResult accepts for the item's name.
 */
using System;
using Csla;
using BudgetCompile.Library.Help;
using System.Collections.Generic;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 自定义材料列表(只读列表).
    /// </summary>
    [Serializable]
    public class CustomMaterialList : ReadOnlyListBase<CustomMaterialList, CustomMaterialInfo>
    {
        #region 工厂方法

        /// <summary>
        /// 取得自定义材料列表，列表包括所有自定义材料.
        /// </summary>
        /// <returns>自定义材料(只读)列表.</returns>
        public static CustomMaterialList GetCustomMaterialList()
        {
            return DataPortal.Fetch<CustomMaterialList>(new Criteria());
        }

        /// <summary>
        /// 取得自定义材料列表，列表包括满足查询条件的自定义材料
        /// </summary>
        /// <returns>自定义材料(只读)列表.</returns>
        public static CustomMaterialList GetCustomMaterialList(string unitlongname)
        {
            // The argument is used only as the name search text in FilteredCriteria.
            return DataPortal.Fetch<CustomMaterialList>(new FilteredCriteria(unitlongname));
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数（只能由工厂方法或序列化调用）
        /// </summary>
        private CustomMaterialList()
        {
        }
        #endregion

        #region 数据访问

        /// <summary>
        /// 加载所有自定义材料.
        /// </summary>
        private void DataPortal_Fetch(Criteria criteria)
        {
            // Events are turned off while filling, so bound controls are not notified of each
            // single Add.
            this.RaiseListChangedEvents = false;

            List<CustomMaterialInfo> singleList = SingleCustomDataBaseHelp.GetCustomMaterialList();
            // With no data the method returns at once, and the list stays empty.
            if (singleList == null || singleList.Count == 0)
                return;
            // ReadOnlyListBase refuses Add while IsReadOnly is true, so it is lifted for the fill
            // and set back afterwards.
            IsReadOnly = false;
            foreach (CustomMaterialInfo info in singleList)
                Add(info);
            IsReadOnly = true;

            this.RaiseListChangedEvents = true; //允许产生更改

        }

        /// <summary>
        /// 加载自定义材料.包含查询条件
        /// </summary>
        private void DataPortal_Fetch(FilteredCriteria criteria)
        {
            this.RaiseListChangedEvents = false;

            // Filtering happens in memory after every material is loaded, so the work grows with
            // the full list rather than with the result.
            List<CustomMaterialInfo> singleList = SingleCustomDataBaseHelp.GetCustomMaterialList();
            if (singleList == null || singleList.Count == 0)
                return;

            IsReadOnly = false;
            foreach (CustomMaterialInfo info in singleList)
                if (CustomDataHelper.IsSearchResult(info.Name, criteria.Name))
                   this.Add(info);
            IsReadOnly          = true;

            this.RaiseListChangedEvents = true; //允许产生更改

        }

        #endregion

        #region Nested Criteria Class

        /// <summary>
        /// Criteria object for retrieving CustomMaterialList
        /// objects.
        /// </summary>
        [Serializable()]
        private class Criteria
        {
            #region  构造函数
            /// <summary>
            /// 构造函数(只能由工厂方法或者序列化调用)
            /// </summary>
            public Criteria()
            {

            }
            #endregion
        }


        [Serializable()]
        private class FilteredCriteria
        {
            #region  字段\属性
            private string _name;
            public string Name
            {
                get { return _name; }
            }
            #endregion

            #region  构造函数
            /// <summary>
            /// 构造函数(只能由工厂方法或者序列化调用)
            /// </summary>
            public FilteredCriteria(string name)
            {
                _name = name;
            }
            #endregion
        }
        #endregion
    }
}
