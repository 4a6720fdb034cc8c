using System;
using System.Collections.Generic;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 单机自定义库(自定义人员、自定义材料)，由SingleCustomDataBaseHelp保存到本地文件
    /// </summary>
    [Serializable]
    public class SingleCustomDataBase
    {
        /// <summary>
        /// 自定义人员
        /// </summary>
        public List<Person> Persons { get; set; }

        /// <summary>
        /// 自定义材料
        /// </summary>
        public List<CustomMaterial> Materials { get; set; }
    }
}
