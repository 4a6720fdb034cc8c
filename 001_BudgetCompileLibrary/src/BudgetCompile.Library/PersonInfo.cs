/*
 * Read-only summary of a person with id, name, work unit and work time, taken as they stand from
 * the internal constructor; no data is fetched here. ToString returns the name, so lists that show
 * the object display that name.
 */
using System;
using System.Data.SqlClient; 
using Csla;
using Csla.Data;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 人员信息类，实现人员基本信息的获取操作。
    /// </summary>
    [Serializable()]
    public class PersonInfo : ReadOnlyBase<PersonInfo>
    {
        #region 数据库属性
        private int _id = 0;
        /// <summary> /// 人员编码。 /// </summary>
        public int Id
        {
            get { return _id; }
        }
        private string _name;
        /// <summary> /// 名称。 /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }
        private string _workunit;
        /// <summary> /// 单位。 /// </summary>
        public string WorkUnit
        {
            get
            {
                return _workunit;
            }
        }
        private decimal _worktime;
        /// <summary> /// 工时。 /// </summary>
        public decimal WorkTime
        {
            get
            {
                return _worktime;
            }
        }
        #endregion
        protected override object GetIdValue()
        {
            return _id;
        }
        public override string ToString()
        {
            // Returns null for an instance built with a null name.
            return _name;
        }
        private PersonInfo()
        { }
        internal PersonInfo(int id,string name,string workunit,decimal worktime)
        {
            _id = id;
            _name = name;
            _workunit = workunit;
            _worktime = worktime;
        }
    }

}
