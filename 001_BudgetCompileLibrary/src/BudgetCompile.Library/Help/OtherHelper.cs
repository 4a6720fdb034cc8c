/*
 * Loads a list of JHGCXMZXM entries through ObjStore.LoadObj and caches it in a static field
 * shared by every instance, so once loaded, later calls return that list whatever path they pass.
 */
using System;
using System.Collections.Generic;

namespace BudgetCompile.Library.Help
{
    public class OtherHelper
    {
        private string GetNumstrFromTable(string item)
        {
            if (item.Substring(0, 1) == "'")//去除非数字
            {
                return item.Substring(1);
            }
            return item;
        }

        private static List<JHGCXMZXM> _jhgcxmzxms;
        public List<JHGCXMZXM> Jhgcxmzxms
        {
            get { return _jhgcxmzxms; }
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<JHGCXMZXM> GetData(string path)
        {
            try
            {

                if (_jhgcxmzxms == null)
                {
                    // If the loaded object is not such a list, the cast yields null and the next
                    // call loads again.
                    _jhgcxmzxms = ObjStore.LoadObj(path) as List<JHGCXMZXM>;
                }
                return _jhgcxmzxms;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
