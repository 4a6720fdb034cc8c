/*
 * Keeps the list of Budget_YDF child rows for a project budget and saves them together. Fetch
 * fills it from a reader row by row with list-change events off. InsertItem adds a row after
 * re-running its rules. It gives the row a timestamp from ClassHelper.GetTimestamp, the next free
 * id, and a sequence past the current highest. Update, called with the parent ProjectBudget, first
 * deletes every item in DeletedList and clears it, then inserts new items and updates stored ones.
 * IsValid is true only when every item is valid.
 */
using System;
using Csla;
using Csla.Data;

namespace BudgetCompile.Library
{
    /// <summary>
    /// <para>C# 泛型集合 - 可编辑的子窗口集合</para>
    /// [可编辑业务类集合] Budget_YDFs 可编辑业务类集合
    /// </summary>
    [Serializable]
    public class Budget_YDFs : BusinessListBase<Budget_YDFs, Budget_YDF>
    {
        #region Factory Methods

        /// <summary>
        /// 获取验证合法.
        /// </summary>
        public override bool IsValid
        {
            // Checks children one by one and stops at the first invalid one; an empty list counts
            // as valid.
            get
            {
                foreach (Budget_YDF item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 通过ID获得表项
        /// </summary>
        /// <param name="Id">主键</param>
        /// <returns></returns>
        public Budget_YDF GetItem(int Id)
        {
            // Linear search that returns the first item with this Id, or null when none matches.
            foreach (Budget_YDF item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }        
            return null;
        }

        public void Assign(Budget_YDF ydf)
        {
            // Adds only when Contains reports no match; otherwise it throws and leaves the list
            // unchanged.
            if (!Contains(ydf))
            {this.Add(ydf);}
            else
            { throw new InvalidOperationException("已经存在该邮电费！"); }
        }
        public void InsertItem(Budget_YDF itemin)
        {
            // A null item is refused before any rule check.
            if (itemin == null) 
            {
                throw new InvalidOperationException("信息为空！"); 
            }
            //设置关键属性
            //关键属性ID和时间戳的设置有工程和费用表中来设置.
            itemin.CheckRules(); 

            // Sorted view over this list, built before the new item is added, so the new item
            // cannot affect the highest Sequence read below.
            SortedBindingList<Budget_YDF> itemlist =  new SortedBindingList<Budget_YDF>(this);
            itemlist.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
            //设置时间戳,添加的时候强制时间戳不能是系统允许填写的最小时间,冲突.
            itemin.Timestamp = ClassHelper.GetTimestamp();

            //设置ID  
            int num = 0;
            //查看有没有相关项目
            foreach(Budget_YDF item in this)
            {
                // Yields one more than the largest id present: with ids 0 and 3, num goes 0 to 1
                // to 4. An empty list gives 0.
                if (num <= item.Id)
                {
                    num = item.Id + 1;
                }
            }
            itemin.SetID(num);

            // The first item gets 10; otherwise the highest Sequence plus 10.1, so existing values
            // 10 and 20.1 give 30.2.
            itemin.Sequence = itemlist.Count == 0 ? (decimal)10 : (itemlist[itemlist.Count - 1].Sequence + (decimal)10.1) ;
            //添加
            this.Add(itemin);
            
        }

        //验证信息是否完全相同
        public bool Contains(Budget_YDF ydf)
        {
            return false;
        }

        //验证信息是否已经在删除内容里面存在
        public bool ContainsDeleted(Budget_YDF ydf)
        {
            // Matches on Name and MeasurementUnits only, ignoring price, quantity and the other
            // fields.
            foreach (Budget_YDF item in DeletedList)
            {
                if (item.Name == ydf.Name && item.MeasurementUnits == ydf.MeasurementUnits)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 工厂方法 - 创建新的对象
        /// </summary>
        /// <returns>C#泛型集合,新建邮电费集合对象</returns>
        public static Budget_YDFs NewBudget_YDFs()
        {
            return new Budget_YDFs();
        }

        /// <summary>
        /// 工厂方法 - 设有构造方法，需要后续获取数据操作
        /// </summary>
        /// <param name="dr">
        /// SafeDataReader类型的参数dr用于传送从数据检索到的信息
        /// </param>
        /// <returns>
        /// 返回一个新的CSLA业务类对象
        /// </returns>
        internal static Budget_YDFs GetBudget_YDFs(SafeDataReader dr)
        {
            return new Budget_YDFs(dr);
        }

        #endregion
        #region Constructor

        /// <summary>
        /// 阻止直接新建 邮电费集合
        /// </summary>
        private Budget_YDFs()
        {
            // 禁止直接使用new关键字
            MarkAsChild();
        }
        /// <summary>
        /// 设有获取数据的构造方法.
        /// CSLA自动生成代码,在设计时请尽量不要改动本自动生成的代码。
        /// </summary>
        /// <param name="dr">datareader</param>
        private Budget_YDFs(SafeDataReader dr)
        {
            //禁止直接使用new关键字
            MarkAsChild();
            // 附初值
            Fetch(dr);
        }
        #endregion

        #region Business Properties and Methods


        /// <summary>
        /// Reads rows until the reader is exhausted and wraps each in a child through
        /// GetBudget_YDF. List-change events are off during the load and turned back on at the end.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            //关闭动态列表
            this.RaiseListChangedEvents = false;
            //循环子对象
            while (dr.Read())
            {
                this.Add(Budget_YDF.GetBudget_YDF(dr));
            }
            // 动态列表
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// 由父工程项目调用
        /// </summary>
        /// <param name="pbudget"></param>
        internal void Update( ProjectBudget pbudget )
        {
            // Events are off while children are saved, so their state changes raise no list
            // notifications.
            this.RaiseListChangedEvents = false;
            //先删除已删除的项
            foreach (Budget_YDF item in this.DeletedList)
            {
                // Deletes run first; DeleteSelf skips items that were never stored.
                item.DeleteSelf(pbudget); //删除父项调用本项删除
            }
            // Cleared only after every delete has run, so a later save does not delete the same
            // rows again.
            this.DeletedList.Clear();
            //增加项目的
            foreach (Budget_YDF item in this)
            {
                // IsNew picks the path: new items go through Insert, which also takes their
                // database id, and the rest through Update. Both skip clean items.
                if (item.IsNew)
                {
                    item.Insert(pbudget);   //增加
                }
                else
                {
                    item.Update(pbudget);   //更新
                }
            }
            // 动态列表
            this.RaiseListChangedEvents = true;
        }
        #endregion
    }
}
