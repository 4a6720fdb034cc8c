/*
 * Keeps the cost-composition summary rows as an in-memory CSLA child list. NewOriginBudget_FYGJHZs
 * seeds one row per entry of the origin cost directory, AddNewBudget_FYGJHZs appends further rows,
 * and GetItem and GetFYGJHZ look rows up by Id or by code. Ids come from Getnewid and sort values
 * from GetSequenceFromCode. The reader-based factory, Fetch and Update do nothing with the
 * database.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

using Csla;
using Csla.Data;
using BudgetCompile.Library;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_FYGJHZs : BusinessListBase<Budget_FYGJHZs, Budget_FYGJHZ>
    {
        /// <summary>
        /// An empty list is valid; any invalid row makes the whole list invalid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_FYGJHZ item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }
        //要注意，其值对象为0,其实在此后的操作都要注意此点，因为0有实际含义的
        public Budget_FYGJHZ GetItem(int Id)
        {
            foreach (Budget_FYGJHZ fygjhz in this)
            {
                if (fygjhz.Id == Id)
                    return fygjhz;
            }
            return null;
        }
        public void Assign(Budget_FYGJHZ fygjhz)
        {
            if (!Contains(fygjhz))
                Add(fygjhz);
            else
                throw new InvalidOperationException("已经存在该办公费！");
        }
        public bool Contains(Budget_FYGJHZ fygjhz)
        {
            //费用构成汇总的数据组成是一个透明的不能更改的数据，因此不必作太多的验证
            return false;
        }

        /// <summary>
        /// Matches removed rows on both Name and Code.
        /// </summary>
        public bool ContainsDeleted(Budget_FYGJHZ fygjhz)
        {
            foreach (Budget_FYGJHZ item in this.DeletedList)
            {
                if (item.Name == fygjhz.Name && item.Code == fygjhz.Code)
                {
                    return true;
                }
            }
            return false;
        }
        #region 工厂方法
        //加载干净的该费用集合，自带的集合不执行加载操作，因此添加的费用集合不保存
        internal static Budget_FYGJHZs NewOriginBudget_FYGJHZs()
        {
            // Each CostDirectory entry becomes one row, in the returned order. Getnewid runs
            // before Add, so the rows get Ids 0, 1, 2 in that order.
            CostDirectoryHelp cdh = new CostDirectoryHelp();
            List<CostDirectory> dc = cdh.GetOriginCostDirectory();
            Budget_FYGJHZs bfgs = new Budget_FYGJHZs();
            Budget_FYGJHZ bf;
            foreach (CostDirectory cd in dc)
            {
                bf = Budget_FYGJHZ.NewBudget_FYGJHZ();
                bf.IsClassify = false;
                bf.Name = cd.Name;
                bf.Code = cd.Code;
                bf.Sequence = GetSequenceFromCode(cd.Code);
                bf.SetID(bfgs.Getnewid());

                bfgs.Add(bf);
            }
            return bfgs;
        }
        /// <summary>
        /// 增加新的费用
        /// </summary>
        /// <param name="fyname"></param>
        /// <param name="fycode"></param>
        public void AddNewBudget_FYGJHZs(string fyname, string fycode)
        {
            if (this == null)
                throw new ArgumentNullException("当前费用汇总表为空！");

            // fycode must not be null. The Code setter would turn null into an empty string, but
            // GetSequenceFromCode reads the Length of the original argument.
            Budget_FYGJHZ fygjhz = Budget_FYGJHZ.NewBudget_FYGJHZ();
            fygjhz.IsClassify = false;
            fygjhz.Name = fyname;
            fygjhz.Code = fycode;

            fygjhz.Sequence = GetSequenceFromCode(fycode);
            int newid = Getnewid();
            fygjhz.SetID(newid);
            Add(fygjhz);
        }
        /// <summary>
        /// 通过代码获取费用汇总构成对象
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public Budget_FYGJHZ GetFYGJHZ(string code)
        {
            // A null or empty code returns null without searching. Otherwise the first row whose
            // Code equals the argument exactly (ordinal, case-sensitive) is returned.
            if (String.IsNullOrEmpty(code))
                return null;
            foreach (Budget_FYGJHZ fygjhz in this)
            {
                if (fygjhz.Code.Equals(code))
                {
                    return fygjhz;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns one past the highest Id, or 0 when the list is empty; for example, Ids 0, 1 and
        /// 4 give 5.
        /// </summary>
        private int Getnewid()
        {
            int id = 0;
            foreach (Budget_FYGJHZ fygjhz in this)
            {
                if (id <= fygjhz.Id)
                {
                    id = fygjhz.Id+1;
                }
            }
            return id;
        }


        /// <summary>
        /// 通过代码获取排序码
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static decimal GetSequenceFromCode(string code)
        {
            // Codes of any other length get 0. For lengths 3, 9 and 15, the characters after the
            // first must parse as a number, or Convert.ToDecimal throws FormatException.
            decimal sequence = 0;
            //当编码为“D01”时排序码要乘到最大
            if (code.Length == 3)
            {
                // Example: "A05" gives 5 * 1000000 = 5000000.
                sequence = Convert.ToDecimal(code.Substring(1, 2));
                sequence = sequence * 1000000;
            }
            if (code.Length == 9)
            {
                // Example: "A05020304" gives 5020304, which sorts between "A05" (5000000) and
                // "A06" (6000000).
                sequence = Convert.ToDecimal(code.Substring(1, 8));
            }
            //当代码为15位时，取其后14位数字再缩小1000000倍作为排序码
            if (code.Length == 15)
            {
                // Example: "A05020304000012" gives 5020304000012 / 1000000 = 5020304.000012. That
                // sorts just after the nine-character code with the same first eight digits.
                sequence = Convert.ToDecimal(code.Substring(1, 14));
                sequence = sequence / 1000000;
            }
            return sequence;
        }

        /// <summary>
        /// Returns an empty list with no rows.
        /// </summary>
        internal static Budget_FYGJHZs NewNullBudget_FYGJHZs()
        {
            return new Budget_FYGJHZs();
        }

        internal static Budget_FYGJHZs GetBudget_FYGJHZs(SafeDataReader dr)
        {
            return new Budget_FYGJHZs(dr);
        }

        private Budget_FYGJHZs()
        {
            MarkAsChild();
        }

        /// <summary>
        /// Fetch reads nothing, so this yields an empty list and leaves the reader where it was.
        /// </summary>
        private Budget_FYGJHZs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        private void Fetch(SafeDataReader dr)
        {
        }
        #endregion
        #region 持续化动作. Insert, Update and Delete "self" (our own object) within our parent's context

        /// <summary>
        /// 更新费用明细成员
        /// </summary>
        /// <param name="pbudget"></param>
        internal void Update(ProjectBudget pbudget)
        {
            //不执行任何动作
        }

        #endregion
    }
}
