/*
 * Static checks for person and material data: birthdays and ages are computed against the current
 * clock, ID card checks go to StringHelper, and material classes are checked against the name list
 * from CostDirectoryHelp.
 */
using System;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 数据校验辅助类
    /// </summary>
    public class CheckDataHelper
    {
        /// <summary>
        /// 由年龄得到生日(当前日期减去年龄)
        /// </summary>
        public static string GetStringFromIntAge(int age)
        {
            // AddYears keeps the month and day, except that 29 February becomes 28 February in a
            // non-leap year; a negative age gives a future date.
            return DateTime.Now.AddYears(-age).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 由生日得到周岁年龄，生日格式不正确时为0
        /// </summary>
        public static int GetAge(string birthday)
        {
            if (!CheckBirthday(birthday))
                return 0;
            DateTime day = DateTime.Parse(birthday);
            int age = DateTime.Now.Year - day.Year;
            // Example: born in month 12 and checked in month 6 ten years later gives 10 minus 1,
            // which is 9.
            if (DateTime.Now < day.AddYears(age))
                age--;
            return age;
        }

        /// <summary>
        /// 校验生日：日期格式正确且不晚于今天
        /// </summary>
        public static bool CheckBirthday(string birthday)
        {
            DateTime day;
            return DateTime.TryParse(birthday, out day) && day <= DateTime.Now;
        }

        /// <summary>
        /// 校验身份证号码(15位或18位)
        /// </summary>
        public static bool CheckIDCard(string idcard)
        {
            return StringHelper.CheckIDCard(idcard);
        }

        /// <summary>
        /// 校验自定义材料的类别(专用材料费的分类)
        /// </summary>
        public static bool CheckCustomMaterialClassify(string classify)
        {
            return CostDirectoryHelp.GetCLFName().Contains(classify);
        }
    }
}
