using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace BudgetCompile.Library
{
    public class CustomRichTextBoxHelper
    {
        public string load(Byte[] buff1)
        {
            try
            {
                if (buff1 == null || buff1.Length == 0)
                    return "";
                byte[] temp = (byte[])buff1;
                return System.Text.Encoding.UTF8.GetString(temp, 0, temp.Length);

            }
            catch (Exception ex)
            {
                throw new Exception("导入预算编制文档失败," + ex.Message);
            }


        }

        /// <summary>
        /// 将文档内容转换为字节数组以便存储
        /// </summary>
        public byte[] Save(string rtf)
        {
            try
            {
                byte[] temp = System.Text.Encoding.UTF8.GetBytes(rtf);



                return temp;

            }
            catch (Exception ex)
            {
                throw new Exception("保存预算编制文档失败," + ex.Message);
            }
        }

        /// <summary>
        /// 将纯文本转换为RTF后转换为字节数组
        /// </summary>
        /// <param name="rtf"></param>
        public byte[] SaveTxt(string rtf)
        {
            try
            {
                using (RichTextBox obj = new RichTextBox())
                {
                    obj.Text = rtf;
                    byte[] temp = System.Text.Encoding.UTF8.GetBytes(obj.Rtf);
                    return temp;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("保存预算编制文档失败," + ex.Message);
            }
        }

    }
}
