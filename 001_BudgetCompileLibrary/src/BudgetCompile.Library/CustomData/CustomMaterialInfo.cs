/*
 * Holds one custom material entry (id, name and type) as a read-only CSLA object, for list binding
 * and drop-downs. The values are set once through the internal constructor and are then exposed
 * only through getters. The id is handed to the CSLA base as the object's identity, and the name
 * is what the entry shows as text.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using BudgetCompile.Library.Help;
namespace BudgetCompile.Library
{
    /// <summary>
    /// 自定义材料列表(只读信息对象)
    /// 用于列表绑定与下拉框操作
    /// </summary>
    [Serializable()]
    public class CustomMaterialInfo : ReadOnlyBase<CustomMaterialInfo>
    {

        /// <summary>
        ///自定义材料_ID
        /// </summary>
        private int _id;
        public int Id
        {
            get { return _id; }
        }


        /// <summary>
        /// 自定义材料_名称
        /// </summary>
        private string _name;

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 自定义材料_类型
        /// </summary>
        private string _classify;

        public string Classify
        {
            get { return _classify; }
        }

        /// <summary>
        /// Gives the CSLA base class the id as this object's identity value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        public override string ToString()
        {
            // A list or drop-down bound without a display member shows the material name; if the
            // name is null, this returns null.
            return _name;
        }
        #region  构造函数

        private CustomMaterialInfo()
        {

        }

        /// <summary>
        /// 由编号、名称和类型创建自定义材料信息对象.
        /// </summary>
        /// <param name="id">自定义材料编号</param>
        /// <param name="name">自定义材料名称</param>
        /// <param name="classify">自定义材料类型</param>
        internal CustomMaterialInfo(int id ,string  name,string classify)
        {
            // The values are stored as given, with no checks, so a null name or type is kept.
            _id = id;
            _name = name;
            _classify = classify;          
        }
        #endregion
    }
}
