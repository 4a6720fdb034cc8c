/*
 * One helper checks an identity card number of 15 or 18 characters by its birth date and, for 18,
 * its weighted check character; two others format decimals for display, returning empty for zero.
 */
using System;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 字符串辅助类
    /// </summary>
    internal class StringHelper
    {
        /// <summary>
        /// 校验身份证号码(15位或18位)
        /// </summary>
        /// <param name="IDCard"></param>
        /// <returns></returns>
        public static bool CheckIDCard(string IDCard)
        {
            string checkcodestr = "1,0,X,9,8,7,6,5,4,3,2";
            string[] checkcodes = checkcodestr.Split(',');
            string weightstr = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2";
            string[] weights = weightstr.Split(',');
            int cardlength = IDCard.Length;
            int weightsum = 0;
            string body = "";

            if (cardlength != 15 && cardlength != 18)
            {
                return false;
            }

            if (cardlength == 18)
            {
                body = IDCard.Substring(0, 17);
            }
            else
            {
                //15位补全年份
                body = IDCard.Substring(0, 6) + "19" + IDCard.Substring(6, 9);
            }

            long bodynumber = 0;
            // A body that does not parse as a long is rejected before the date is read.
            if (!long.TryParse(body, out bodynumber))
            {
                return false;
            }

            // Positions 6–9 hold the year, 10–11 the month and 12–13 the day, e.g. "19900517"
            // there gives "1990-5-17".
            int year = Convert.ToInt32(body.Substring(6, 4));
            int month = Convert.ToInt32(body.Substring(10, 2));
            int day = Convert.ToInt32(body.Substring(12, 2));
            string birthdaystr = year.ToString() + "-" + month.ToString() + "-" + day.ToString();
            DateTime parsedbirthday;
            if (DateTime.TryParse(birthdaystr, out parsedbirthday))
            {
                DateTime birthday = DateTime.Parse(birthdaystr);
                if (birthday > DateTime.Now)
                {
                    return false;
                }
                // Rejects dates in the future and birth years more than 140 years before the
                // current year.
                int yearspan = birthday.Year - DateTime.Now.Year;
                if (yearspan < -140)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            if (month > 12 || day > 31)
            {
                return false;
            }

            //计算校验位
            for (int i = 0; i < 17; i++)
            {
                // Sums each of the 17 body digits times the weight at the same position.
                weightsum += int.Parse(body.Substring(i, 1)) * int.Parse(weights[i]);
            }
            // The sum modulo 11 picks the expected character, e.g. remainder 2 gives "X".
            string checkcode = checkcodes[weightsum % 11].ToString();
            body += checkcode;
            // Only 18-character input must end with exactly that character; 15-character input
            // carries none.
            if (cardlength == 18 && IDCard != body)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 数值转字符串(保留两位小数，整数去掉.00，零返回空)
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string GetStringOfNumber(decimal number)
        {
            if (number == 0)
            {
                return "";
            }
            // F2 rounds to two decimals, e.g. 3.456 gives "3.46"; 5 gives "5.00", trimmed to "5",
            // while 2.5 stays "2.50".
            string result = number.ToString("F2");
            if (result.EndsWith(".00"))
            {
                return result.Remove(result.Length - 3, 3);
            }
            return result;
        }

        /// <summary>
        /// 数值转字符串(去掉小数末尾的零，最多7位，零返回空)
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string GetStringOfNumber_trimZero(decimal number)
        {
            if (number == 0)
            {
                return "";
            }
            // A decimal keeps its scale, so 1.2500m prints as "1.2500".
            string result = number.ToString();
            int pointindex = result.IndexOf('.');
            if (pointindex > -1)
            {
                string intpart = result.Substring(0, pointindex);
                string decimalpart = result.Substring(pointindex + 1);
                int zerocount = 0;
                // Counts up to seven trailing zeros: "1.2500" becomes "1.25" and "3.000" loses all
                // three, leaving "3" below.
                while (zerocount < 7 && zerocount < decimalpart.Length && decimalpart[decimalpart.Length - 1 - zerocount] == '0')
                {
                    zerocount++;
                }
                if (zerocount > 0)
                {
                    decimalpart = decimalpart.Remove(decimalpart.Length - zerocount, zerocount);
                }
                if (decimalpart.Length == 0)
                {
                    result = intpart;
                }
                else
                {
                    result = intpart + "." + decimalpart;
                }
            }
            return result;
        }
    }
}
