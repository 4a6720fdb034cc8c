/*
 * Thin static wrapper over ObjStore for saving objects to local files and loading them back; the
 * isbuffer flag chooses between ObjStore.SaveObj1 and ObjStore.SaveObj.
 */
using System;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 本地文件保存、加载对象(加密保存见ObjStore)
    /// </summary>
    public class SaveLoadObj
    {
        /// <summary>
        /// 加载对象，文件不存在时返回null
        /// </summary>
        public static object LoadObjFromLocal(string filepath)
        {
            return ObjStore.LoadObj(filepath);
        }

        /// <summary>
        /// 保存对象
        /// </summary>
        public static bool SaveObjToLocal(object obj, string filepath, bool isbuffer)
        {
            if (isbuffer)
                ObjStore.SaveObj1(filepath, obj);
            else
                ObjStore.SaveObj(filepath, obj);
            // Returns true whenever the chosen ObjStore call finishes without throwing.
            return true;
        }
    }
}
