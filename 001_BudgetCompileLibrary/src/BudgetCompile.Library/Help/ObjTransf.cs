/*
 * Turns an object into a string and back by running BinaryFormatter serialization through a
 * MemoryStream, with FileHelp converting between the stream and the string. A string from
 * GetObjBtyesFormatString is read back by LoadObjFromBinarystring with the same type. Both methods
 * wrap any failure in a plain Exception that carries only the inner message.
 */
using System;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 对象转换类(自动转换类型)
    /// </summary>
    public class ObjTransf
    {
        /// <summary>
        /// 解析压缩的内容[自动类型转换]
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static T LoadObjFromBinarystring<T>(string str)
        {
            T newobjresult;
            //(1)将字符串s写入MemoryStream流里面
            System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); //实例二进制序列化(实现了Iformatter接口)
            try
            {
                BudgetCenter.HelpTools.FileHelp filehelp = new BudgetCenter.HelpTools.FileHelp();
                System.IO.MemoryStream mappingstream = filehelp.StringToMemoryStream(str, true);
                // Rewinds the stream so Deserialize reads from the first byte, whatever position
                // StringToMemoryStream left it at.
                mappingstream.Position = 0;//恢复游标
                // The cast throws when the stored object is not a T, and that error is rethrown by
                // the catch below with its message only.
                newobjresult = (T)(bf.Deserialize(mappingstream));//将mappingstream通过二进制序列化，就可以得到形参.
                mappingstream.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("解压缩出错:" + ex.Message);
            }
            return newobjresult;
        }

        /// <summary>
        /// 将对象值转换为以流为内容的字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetObjBtyesFormatString<T>(T obj)
        {
            // A null object gives an empty string instead of a serialized form.
            if (obj == null)
            {
                return "";
            }
            System.IO.MemoryStream mappingstream = new System.IO.MemoryStream();
            System.Runtime.Serialization.IFormatter fmt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); //保存流
            try
            {
                //(1)先将流写入MemoryStream中(会有数据后移)
                fmt.Serialize(mappingstream, obj);//序列化到流
                //(2)读取字符串
                BudgetCenter.HelpTools.FileHelp filehelp = new BudgetCenter.HelpTools.FileHelp(); //恢复游标保存字符串
                string savetable_base64mapping_string = filehelp.StreamContentToString(mappingstream, true);
                mappingstream.Close();
                return savetable_base64mapping_string;
            }
            catch (Exception ex)
            {
                throw new Exception("压缩时出错:" + ex.Message);
            }
        }
    }
}
