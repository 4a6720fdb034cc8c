/*
 * Supplies a fixed list that maps procurement subject codes to display names, built in memory with
 * no database access. Codes nest by prefix: two digits for a category, four for an item under it,
 * and six for a sub-item under its four-digit parent, so 011001 belongs to 0110, which belongs to
 * 01. GetList caches one instance, built through the data portal whose fetch calls SingleGetList1,
 * and InvalidateCache clears it. SingleGetList builds a new uncached instance on every call with
 * the same codes in the same order.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 采购项目清单
    /// </summary>
    [Serializable()]
    public class SubjectList : NameValueListBase<string, string>
    {
        /// <summary>
        /// One shared instance for the process, created on the first GetList call.
        /// </summary>
        private static SubjectList _list;

        /// <summary>
        /// 获取采购项目清单
        /// </summary>
        public static SubjectList GetList()
        {
            if (_list == null)
            {
                _list = new SubjectList();
                // The data portal creates a fresh instance and calls DataPortal_Fetch on it; the
                // criteria only carries the list type because there is nothing to query.
                _list = DataPortal.Fetch<SubjectList>(new Criteria(typeof(SubjectList)));
            }
            return _list;
        }

        /// <summary>
        /// Clearing the field makes the next GetList rebuild the list through the data portal.
        /// </summary>
        public static void InvalidateCache()
        {
            _list = null;
        }
        private SubjectList() { }

        /// <summary>
        /// Change events are off while the pairs are added, so bound controls are not notified once
        /// per pair.
        /// </summary>
        private void DataPortal_Fetch(Criteria criteria)
        {
            this.RaiseListChangedEvents = false;
            SingleGetList1();
            this.RaiseListChangedEvents = true;

        }
        /// <summary>
        /// Each call unlocks the list, appends the whole set of pairs and locks it again, so
        /// calling it on a filled list adds every pair again.
        /// </summary>
        public void SingleGetList1()
        {
            IsReadOnly = false;
            // Items keep insertion order, so each category comes before its items and each item
            // before its sub-items, e.g. 01, then 0101.
            Add(new Csla.NameValueListBase<string, string>.NameValuePair("01", "一、货物类"));
            Add(new Csla.NameValueListBase<string, string>.NameValuePair("0101", "台式计算机"));
            // The short NameValuePair name is the same nested type written out in full on the two
            // lines above.
            Add(new NameValuePair("0102", "便携式计算机"));
            Add(new NameValuePair("0103", "计算机通用软件"));
            Add(new NameValuePair("0104", "服务器"));
            Add(new NameValuePair("0105", "网络设备"));
            Add(new NameValuePair("0106", "程控交换机"));
            Add(new NameValuePair("0107", "复印机"));
            Add(new NameValuePair("0108", "印刷设备"));
            Add(new NameValuePair("0109", "多功能一体机"));
            Add(new NameValuePair("0110", "一般办公用品"));
            // Six-digit codes start with their four-digit parent, so 011001 to 011019 all belong
            // to 0110.
            Add(new NameValuePair("011001", "打印机"));
            Add(new NameValuePair("011002", "传真机"));
            Add(new NameValuePair("011003", "电话机"));
            Add(new NameValuePair("011004", "扫描仪"));
            Add(new NameValuePair("011005", "投影机"));
            Add(new NameValuePair("011006", "碎纸机"));
            Add(new NameValuePair("011007", "照相机"));
            Add(new NameValuePair("011008", "摄像机"));
            Add(new NameValuePair("011009", "电视机"));
            Add(new NameValuePair("011010", "电冰箱"));
            Add(new NameValuePair("011011", "复印纸"));
            Add(new NameValuePair("011012", "移动存储设备"));
            Add(new NameValuePair("011013", "DVD光盘"));
            Add(new NameValuePair("011014", "相纸"));
            Add(new NameValuePair("011015", "墨盒"));
            Add(new NameValuePair("011016", "激光硒鼓"));
            Add(new NameValuePair("011017", "彩色激光硒鼓"));
            Add(new NameValuePair("011018", "软件"));
            Add(new NameValuePair("011019", "粉盒"));
            // After the 0110 sub-items the four-digit codes resume at 0111, so readers of this
            // list cannot assume six-digit codes come last.
            Add(new NameValuePair("0111", "汽车"));
            Add(new NameValuePair("0112", "电梯"));
            Add(new NameValuePair("0113", "供暖锅炉"));
            Add(new NameValuePair("0114", "空调机"));
            Add(new NameValuePair("0115", "办公家具"));
            Add(new NameValuePair("0116", "建筑装饰材料"));
            Add(new NameValuePair("0117", "变配电设备"));
            Add(new NameValuePair("0118", "其他"));
            // The item codes are not contiguous: 0121 follows 0118 directly.
            Add(new NameValuePair("0121", "显微镜"));
            // The second category starts here with its single item 0201.
            Add(new NameValuePair("02", "二、工程类"));
            Add(new NameValuePair("0201", "统一组织的房屋（含宿舍）修缮、装修"));
            // The third category and its items 0301 to 0308 close the list.
            Add(new NameValuePair("03", "三、服务类"));
            Add(new NameValuePair("0301", "汽车维修"));
            Add(new NameValuePair("0302", "汽车保险"));
            Add(new NameValuePair("0303", "汽车加油"));
            Add(new NameValuePair("0304", "印刷项目"));
            Add(new NameValuePair("0305", "会议服务"));
            Add(new NameValuePair("0306", "工程监理"));
            Add(new NameValuePair("0307", "机关办公场所物业管理"));
            Add(new NameValuePair("0308", "其他服务"));
            // Locking again stops callers from changing the list after it is filled.
            IsReadOnly = true;
        }
        /// <summary>
        /// Builds a new list each call without the cache or the data portal and without turning off
        /// change events; callers each get their own copy.
        /// </summary>
        public static SubjectList SingleGetList()
        {
            var vs = new SubjectList();
            vs.IsReadOnly = false;
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("01", "一、货物类"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0101", "台式计算机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0102", "便携式计算机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0103", "计算机通用软件"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0104", "服务器"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0105", "网络设备"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0106", "程控交换机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0107", "复印机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0108", "印刷设备"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0109", "多功能一体机"));
            // The name here ends with a full-width colon, so it differs from the 0110 name that
            // GetList returns.
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0110", "一般办公用品："));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011001", "打印机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011002", "传真机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011003", "电话机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011004", "扫描仪"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011005", "投影机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011006", "碎纸机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011007", "照相机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011008", "摄像机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011009", "电视机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011010", "电冰箱"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011011", "复印纸"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011012", "移动存储设备"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011013", "DVD光盘"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011014", "相纸"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011015", "墨盒"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011016", "激光硒鼓"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011017", "彩色激光硒鼓"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011018", "软件"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("011019", "粉盒"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0111", "汽车"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0112", "电梯"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0113", "供暖锅炉"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0114", "空调机"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0115", "办公家具"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0116", "建筑装饰材料"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0117", "变配电设备"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0118", "其他"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0121", "显微镜"));
            // The categories stay in code order, 01, 02 and then 03, as in SingleGetList1.
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("02", "二、工程类"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0201", "统一组织的房屋（含宿舍）修缮、装修"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("03", "三、服务类"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0301", "汽车维修"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0302", "汽车保险"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0303", "汽车加油"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0304", "印刷项目"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0305", "会议服务"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0306", "工程监理"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0307", "机关办公场所物业管理"));
            vs.Add(new Csla.NameValueListBase<string, string>.NameValuePair("0308", "其他服务"));
            // The list is locked before it is returned, so callers cannot add to it.
            vs.IsReadOnly = true;
            return vs;
        }
    }
}
