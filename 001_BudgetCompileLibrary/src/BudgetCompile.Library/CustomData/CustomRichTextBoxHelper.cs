/*
 * Converts budget document text to and from UTF-8 byte arrays for storage. SaveTxt first wraps
 * plain text in RTF using a Windows Forms RichTextBox. Any failure is rethrown as a general
 * Exception that keeps only the original message.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace BudgetCompile.Library
{
    public class CustomRichTextBoxHelper
    {
        public string load(Byte[] buffer)
        {
            try
            {
                // Null or empty input returns an empty string instead of an error.
                if (buffer == null || buffer.Length == 0)
                    return "";
                return System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);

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
                // A null string makes GetBytes throw, and the catch turns that into the general
                // save error.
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
                // Assigning Text and then reading Rtf makes the control produce RTF markup; the
                // using block disposes the control afterwards.
                using (RichTextBox obj = new RichTextBox())
                {
                    obj.Text = rtf;
                    return System.Text.Encoding.UTF8.GetBytes(obj.Rtf);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("保存预算编制文档失败," + ex.Message);
            }
        }

    }
}
