/*
 * Saves any serializable object graph to a file encrypted with Rijndael, and reads it back. Both
 * save methods and both load methods get the same key and IV by MD5-hashing the two constant
 * strings, so a file written by either save method can be read by either load method. SaveObj and
 * LoadObj stream BinaryFormatter data straight through a CryptoStream. SaveObj1 first builds the
 * serialized bytes in a MemoryStream and then encrypts them. LoadObj1 decrypts the whole file into
 * memory and then deserializes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace BudgetCompile.Library
{
    [Serializable]
    public class ObjStore
    {
        /// <summary>
        /// MD5 turns each constant into 16 bytes. That gives a 128-bit key, and an IV whose length
        /// matches Rijndael's default 128-bit block size. Changing either string makes every file
        /// written before the change unreadable.
        /// </summary>
        private const string keyStr = "PLACEHOLDER_KEY";
        private const string ivStr = "PLACEHOLDER_IV";
        /// <summary>
        /// 加密保存对象
        /// </summary>
        /// <param name="uFilename"></param>
        /// <param name="uTarget"></param>
        public static void SaveObj(string uFilename, object uTarget)
        {
            //加密处理
            Rijndael rijndael = Rijndael.Create();
            MD5 mD5 = MD5.Create();
            byte[] key = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(keyStr));
            byte[] iv = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(ivStr));
            using (FileStream f1 = new FileStream(uFilename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Closing this CryptoStream writes the final padded block, so the file is not
                // complete until cs.Close runs.
                CryptoStream cs = new CryptoStream(f1, rijndael.CreateEncryptor(key, iv), CryptoStreamMode.Write);
                IFormatter b = new BinaryFormatter();
                b.Serialize(cs, uTarget);
                cs.Close();
                f1.Close();
            }
        }
        /// <summary>
        /// 解密加载对象
        /// </summary>
        /// <param name="uFilename"></param>
        /// <returns></returns>
        public static object LoadObj(string uFilename)
        {
            // A missing file returns null instead of throwing. LoadObj1 has no such check, so
            // there the FileStream constructor throws instead.
            if (File.Exists(uFilename) == false)
            {
                return null;
            }
            IFormatter b = new BinaryFormatter();
            //解密
            Rijndael rijndael = Rijndael.Create();
            MD5 mD5 = MD5.Create();
            byte[] key = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(keyStr));
            byte[] iv = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(ivStr));
            using (FileStream f1 = new FileStream(uFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                CryptoStream cs = new CryptoStream(f1, rijndael.CreateDecryptor(key, iv), CryptoStreamMode.Read);
                object s = null;
                // Deserialize pulls bytes through the decryptor as it needs them, so the decrypted
                // data is never held in memory as a whole.
                s = b.Deserialize(cs);
                cs.Close();
                f1.Close();
                return s;
            }
        }



        public static void SaveObj1(string uFilename, object uTarget)
        {
            IFormatter b = new BinaryFormatter();
            // The whole serialized form is built in memory first, so a serialization error is
            // thrown before the target file is created or truncated.
            MemoryStream memoryStream = new MemoryStream();
            b.Serialize(memoryStream, uTarget);
            //加密处理
            Rijndael rijndael = Rijndael.Create();
            MD5 mD5 = MD5.Create();
            byte[] key = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(keyStr));
            byte[] iv = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(ivStr));
            FileStream f1 = new FileStream(uFilename, FileMode.Create, FileAccess.Write, FileShare.None);
            CryptoStream cs = new CryptoStream(f1, rijndael.CreateEncryptor(key, iv), CryptoStreamMode.Write);
            byte[] bytes = memoryStream.ToArray();
            cs.Write(bytes, 0, bytes.Length);
            cs.Close();
            f1.Close();
            memoryStream.Close();
        }
        public static object LoadObj1(string uFilename) 
        {
            IFormatter b = new BinaryFormatter();
            //解密
            Rijndael rijndael = Rijndael.Create();
            MD5 mD5 = MD5.Create();
            byte[] key = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(keyStr));
            byte[] iv = mD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(ivStr));
            using (FileStream f1 = new FileStream(uFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                CryptoStream cs = new CryptoStream(f1, rijndael.CreateDecryptor(key, iv), CryptoStreamMode.Read);
                MemoryStream memoryStream = new MemoryStream();
                // All decrypted bytes are copied out, and Position is reset to 0, so that
                // Deserialize starts reading at the first byte.
                cs.CopyTo(memoryStream);
                memoryStream.Position = 0;
                object s = null;
                s = b.Deserialize(memoryStream);
                cs.Close();
                f1.Close();
                memoryStream.Close();
                return s;
            }
        }
    }
}
