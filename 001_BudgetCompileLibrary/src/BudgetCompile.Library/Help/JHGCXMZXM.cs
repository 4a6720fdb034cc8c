/*
 * Stores a dot-separated Number with a Name and works out, from how many dot-separated segments
 * Number has, which of four levels the entry sits at and the prefix codes of the levels above it.
 * Every level check and prefix getter splits Number again on each call, so Number must be set
 * first: the parameterless constructor leaves it null, and splitting null throws.
 */
using System;

namespace BudgetCompile.Library.Help
{
    [Serializable]
    public class JHGCXMZXM
    {
        public JHGCXMZXM()
        {

        }
        public JHGCXMZXM(string num, string name)
        {
            Number = num;
            Name = name;
        }
        public string Number { get; set; }
        public string Name { get; set; }
        public string CDUnit { get; set; }// 常用职业名称，主要用于RY统计
        public string SSUnit { get; set; }// 主要探测工程-设施名称
        public string NameUnit
        {
            // Name "A" with CDUnit "m" gives "A(m)"; a null CDUnit gives "A()".
            get { return Name + "(" + CDUnit + ")"; }
        }
        /// <summary>
        /// 将编码结构分拆成数组
        /// </summary>
        /// <returns></returns>
        private string[] ClassNum()
        {
            return Number.Split('.');
        }
        /// <summary>
        /// 根据Number，具体表达式，返回是不是这个类型
        /// </summary>
        public bool IsZXM
        {
            get { return ClassNum().Length == 4; }
        }
        public bool IsXM
        {
            get { return ClassNum().Length == 3; }
        }
        public bool IsGC
        {
            get { return ClassNum().Length == 2; }
        }
        public bool IsJH
        {
            get { return ClassNum().Length == 1; }
        }
        /// <summary>
        /// 返回项目编码，如果是项目（项目以下都合并项目编码），找不到返回“”
        /// </summary>
        /// <returns></returns>
        public string GetXMNumber()
        {
            string[] s = ClassNum();
            if (s.Length == 4)
            {
                return s[0] + "." + s[1] + "." + s[2];
            }
            else if (s.Length == 3)
            {
                return Number;
            }
            return string.Empty;
        }
        /// <summary>
        /// 返回工程编码，如果是工程(工程以下都合并工程编码),找不到返回“”
        /// </summary>
        /// <returns></returns>
        public string GetGCNumber()
        {
            string[] s = ClassNum();
            if (s.Length == 4 || s.Length == 3)
            {
                return s[0] + "." + s[1];
            }
            else if (s.Length == 2)
            {
                return Number;
            }
            return string.Empty;
        }
        /// <summary>
        /// 返回计划编码，如果是计划(计划以下都合并计划编码),找不到返回“”
        /// </summary>
        /// <returns></returns>
        public string GetJHNumber()
        {
            string[] s = ClassNum();
            // Keeps only the first segment, so "1.2.3" gives "1".
            if (s.Length == 4 || s.Length == 3
                || s.Length == 2)
            {
                return s[0];
            }
            else if (s.Length == 1)
            {
                return Number;
            }
            return string.Empty;
        }
        /// <summary>
        /// 返回单参数的分级Level
        /// </summary>
        /// <returns></returns>
        public int GetNumClass()
        {
            string[] numClass = ClassNum();
            // An empty Number still yields 1, since splitting it gives one empty element.
            return numClass.Length;
        }


    }

}
