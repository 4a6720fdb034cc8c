/*
 * Holds one budget cost item: its display name, hierarchical code, measurement unit and
 * CostDtyState marker. Items compare by code string, so sorting a list puts each parent right
 * before its children. GetNewCode derives the next sibling code from an existing code. Clone gives
 * a separate copy that can be renamed or recoded without touching the source item.
 */
using System;

namespace BudgetCompile.Library
{
    [Serializable]
    public class CostDirectory : IComparable
    {
        private string _name = string.Empty;
        private string _code = string.Empty;
        private string _measurementunits = string.Empty;
        private CostDtyState _state;

        #region live_member

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Measurementunits
        {
            get { return _measurementunits; }
            set { _measurementunits = value; }
        }

        public CostDtyState State
        {
            get { return _state; }
            set { _state = value; }
        }

        #endregion live_member

        #region live_construstor

        /// <summary>
        /// Only this constructor checks its arguments; the parameterless constructor and Clone
        /// accept any name and code, including empty ones.
        /// </summary>
        public CostDirectory(string name, string code, string measurementunits = "", CostDtyState state = CostDtyState.None)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("费用项目名称为空");
            }

            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException("费用项目代码为空");
            }
            _name = name;
            _code = code;
            _measurementunits = measurementunits;
            _state = state;
        }

        public CostDirectory()
        {
        }

        #endregion live_construstor
        
        #region
        //根据原有费用最新代码，来的方法
        public void GetNewCode(string oldcode)
        {
            // A code has 3 characters at group level, 9 at the second level and 15 at the third,
            // and its last six digits are the sibling number. For example "F30100600" reads
            // 100600, adds 1 and becomes "F30100601", and "F70100100100300" becomes
            // "F70100100100301". Any other length throws, non-digits make Convert.ToInt32 throw,
            // and a null oldcode throws NullReferenceException.
            if (oldcode.Length == 9)
            {
                int num=Convert.ToInt32(oldcode.Substring(3, 6));
                num += 1;
                Code = oldcode.Substring(0, 3) + num.ToString("D6");
            }
            else if (oldcode.Length == 15)
            {
                int num = Convert.ToInt32(oldcode.Substring(9, 6));
                num += 1;
                Code = oldcode.Substring(0, 9) + num.ToString("D6");
            }
            else
            {
                throw new ArgumentOutOfRangeException("费用编码不正常！");
            }
        }
        /// <summary>
        /// Recomputed from the current code on every read; nothing is cached.
        /// </summary>
        public decimal Sequence { get { return Budget_FYGJHZs.GetSequenceFromCode(_code); } }

        #endregion

        #region IComparable 成员

        public int CompareTo(object obj)
        {
            int retcom = 0;
            try
            {
                // Orders by Code using string comparison. A non-CostDirectory argument fails the
                // cast and null fails when Code is read; both errors are rethrown wrapped in a
                // plain Exception.
                CostDirectory yobj = (CostDirectory)obj;
                retcom=Code.CompareTo(yobj.Code);
            }
            catch (Exception ex)
            {
                throw new Exception("比较异常", ex);
            }
            return retcom;
        }

        #endregion

        #region
        /// <summary>
        /// 进行克隆
        /// </summary>
        /// <returns></returns>
        public CostDirectory Clone()
        {
            // The copy is built through the parameterless constructor, so it skips validation.
            // Reassigning the copy's properties leaves the original unchanged.
            return new CostDirectory() { Name = _name, Code = _code, Measurementunits = _measurementunits, State = _state };
        }

        #endregion
    }
}
