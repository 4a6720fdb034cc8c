/*
 * Derives delegation defaults for a Budget_GZSD work item from its code and its technical
 * condition dictionary. It yields the classify code for the delegation fee, the text describing
 * the delegated business content, and the automatic layout way IDs. Condition values may hold two
 * parts joined by a '?' character. The formatter drops that separator, while the layout checks
 * read only the part before it. GetAutoWorkWayID combines the private code and condition tests,
 * and two public switches read whether automatic delegation and GZSD handling are enabled in the
 * application configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    ///  费用自动关联
    /// </summary>
    public class AutomationHelper
    {
        public static string GetDelegateClassifyFromGZSDcode(string code)
        {
            // A null or empty code gives an empty string instead of a classify code.
            if (string.IsNullOrEmpty(code))
            {
                return "";
            }
            string Delegatecode = "";
            // Only the first three characters decide. A code starting with G11 maps to
            // DelegateCSFcode, and any other non-empty code maps to DelegateSGFcode; e.g.
            // "G110203" gives the CSF code and "G0301" the SGF code.
            if (code.Substring(0, 3).Equals("G11"))
            {
                Delegatecode = CostDirectoryHelp.DelegateCSFcode;
            }
            else
            {
                Delegatecode = CostDirectoryHelp.DelegateSGFcode;
            }
            return Delegatecode;
        }

        /// <summary>
        /// 委托业务内容
        /// </summary>
        /// <returns></returns>
        public static string GetDelegateWTYWNRFromGZSD(Budget_GZSD gzsd)
        {
            // A missing item, or one with no conditions, returns an empty string, so no 技术条件
            // prefix is produced in that case.
            if (gzsd == null || gzsd.Condition == null || gzsd.Condition.Count == 0)
            {
                return "";
            }
            string content = "";
            // When the conditions contain the key ID试验项目, the prebuilt ConditionDescription is
            // used as it stands instead of formatting the dictionary.
            if (gzsd.Condition.ContainsKey("ID试验项目"))
            {
                content = gzsd.ConditionDescription;
            }
            else
            {
                // Passing true makes the formatter join entries with ',' rather than '/'.
                content = GetDHTechConditions(gzsd.Condition, true);
            }
            content += "。";
            // The regional adjustment factor is appended only when GDJZ_Base is true and IsOther
            // is false.
            string fanwei = (gzsd.GDJZ_Base && !gzsd.IsOther ? "地区调整系数：" + gzsd.ArearDegree.ToString() + "。" : "");
            // Example: conditions {网度: "50*20?m"} without the ID key and with GDJZ_Base false give
            // "技术条件：网度：50*20m。".
            content = "技术条件：" + content + fanwei;
            return content;
        }

        /// <summary>
        /// 格式化显示技术条件内容
        /// </summary>
        /// <param name="conditions">技术条件集合</param>
        /// <param name="newLine">内容是否分行</param>
        private static string GetDHTechConditions(Dictionary<string, string> conditions, bool newLine)
        {
            // Builds "key：value" entries in the dictionary's enumeration order. They are joined by
            // ',' when newLine is true and by '/' otherwise; the flag only picks the joiner and
            // inserts no line breaks.
            string seperator = "?";
            string ConditionResultValue = string.Empty;
            foreach (KeyValuePair<string, string> conditionspair in conditions)
            {
                string keyValue = conditionspair.Value;
                string keyValue1 = "";
                // Only the first '?' is treated as a separator, and the parts on both sides are
                // concatenated again below. The output is therefore the value with that one
                // character removed: "50*20?m" becomes "50*20m", while "a?b?c" becomes "ab?c".
                int index = conditionspair.Value.IndexOf(seperator);

                if (index > -1)
                {
                    keyValue =conditionspair.Value.Substring(0,index);
                    keyValue1 = conditionspair.Value.Substring(index + 1,conditionspair.Value.Length-index-1);
                }

                if (newLine)
                {
                    // A key whose value is empty, or is only "?", is written alone without the
                    // '：'.
                    if (string.IsNullOrEmpty(keyValue + keyValue1))
                    {
                        ConditionResultValue += conditionspair.Key + ",";
                    }
                    else
                    {
                        ConditionResultValue += conditionspair.Key + "：" + keyValue + keyValue1 + ",";
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(keyValue + keyValue1))
                    {
                        ConditionResultValue += conditionspair.Key + "/";
                    }
                    else
                    {
                        ConditionResultValue += conditionspair.Key + "：" + keyValue + keyValue1 + "/";
                    }
                }
            }
            // Every entry adds one trailing separator, so the last character is removed. An empty
            // dictionary yields an empty string.
            if (!string.IsNullOrEmpty(ConditionResultValue))
                return ConditionResultValue.Remove(ConditionResultValue.Length - 1, 1);
            else
                return "";
        }

        #region 自动获取测网/测试方式/布设方式

        /// <summary>
        /// After trimming, the comparison is exact and case-sensitive. Only the setting value
        /// "True" enables the feature, so "true" or "1" give false.
        /// </summary>
        public static bool GetNowIsDelegateAuto()
        {
            return ConfigurationManager.AppSettings["IsAutoDelegate"].Trim().Equals("True");
        }

        /// <summary>
        /// Same rule as GetNowIsDelegateAuto, applied to the IsAutoGZSD setting.
        /// </summary>
        public static bool GetNowIsGZSDAuto()
        {
            return ConfigurationManager.AppSettings["IsAutoGZSD"].Trim().Equals("True");
        }

        /// <summary>
        /// 是否有测网布设
        /// </summary>
        /// <param name="gzsd"></param>
        /// <returns></returns>
        private static bool IsHaveCeWangBuShe(Budget_GZSD gzsd)
        {
            if (gzsd == null)
            {
                return false;
            }

            string gzsdcode = gzsd.Code;

            // Codes outside the G03 and G04 groups are rejected early. Inside those groups only
            // the exact codes listed below qualify, and short codes such as G0405 must match as
            // whole strings.
            if (gzsdcode.Substring(0, 3) != "G03" && gzsdcode.Substring(0, 3) != "G04")
            {
                return false;
            }

            switch (gzsdcode)
            {
                case "G030101":
                case "G030202":
                case "G030301":
                case "G030303":
                case "G030312":
                case "G030501":
                case "G030503":
                case "G030505":
                case "G030507":
                case "G040101":
                case "G040201":
                case "G0405":
                case "G0406":
                    {

                        // Looks for the 网度 condition, whose value must contain a '?' so that
                        // splitting gives at least two parts. Only the part before the first '?'
                        // is compared with the listed grid sizes. For example, "100*20?m" returns
                        // true, while "100*20" with no separator lets the loop finish and the
                        // method return false.
                        foreach (KeyValuePair<string, string> gzConPair in gzsd.Condition)
                        {
                            if (gzConPair.Key.Equals("网度"))
                            {
                                string[] wangduvalue = gzConPair.Value.Split(new char[] { '?' });
                                if (wangduvalue != null && wangduvalue.Length > 1)
                                {
                                    switch (wangduvalue[0])
                                    {
                                        case "250*50":
                                        case "100*40":
                                        case "100*20":
                                        case "50*20":
                                        case "50*10":
                                        case "20*10":
                                        case "10*5":
                                            return true;
                                        default:
                                            return false;
                                    }
                                }
                            }
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// 是否有剖面布设
        /// </summary>
        /// <param name="gzsd"></param>
        /// <returns></returns>
        private static bool IsHavePouMianBuShe(Budget_GZSD gzsd)
        {
            if (gzsd == null)
            {
                return false;
            }

            string gzsdcode = gzsd.Code;

            // Same early rejection as the 测网 test: only G03 and G04 codes go on to the exact-code
            // switch.
            if (gzsdcode.Substring(0, 3) != "G03" && gzsdcode.Substring(0, 3) != "G04")
            {
                return false;
            }
            switch (gzsdcode)
            {
                case "G030102":
                case "G030203":
                case "G030302":
                case "G030304":
                case "G030306":
                case "G030307":
                case "G030309":
                case "G030310":
                case "G030311":
                case "G030502":
                case "G030504":
                case "G030506":
                case "G030508":
                case "G040102":
                case "G040202":
                    {
                        foreach (KeyValuePair<string, string> gzConPair in gzsd.Condition)
                        {
                            if (gzConPair.Key.Equals("点距"))
                            {
                                // Reads the 点距 condition and parses the part before the first '?'
                                // (or the whole value) with Convert.ToInt32. A non-numeric value
                                // therefore throws a FormatException instead of returning false.
                                string[] pointdis = gzConPair.Value.Split(new char[] { '?' });
                                int dis = Convert.ToInt32(pointdis[0].ToString());
                                // Only spacings of 10, 20 or 40 give true. For example, "20?m"
                                // returns true, while "5?m" moves on to the next condition and
                                // ends in false.
                                switch (dis)
                                {
                                    case 10:
                                    case 20:
                                    case 40:
                                        {
                                            return true;
                                        }
                                    default:
                                        {
                                            continue;
                                        }
                                }
                            }
                        }
                        break;
                    }
            }
            return false;
        }

        private static bool IsZanTanKengTan(Budget_GZSD gzsd)
        {
            if (gzsd == null)
            {
                return false;
            }

            string gzsdcode = gzsd.Code;

            // True only for the exact codes listed under the G07 and G08 groups; the prefix test
            // rejects other groups before the switch.
            if (gzsdcode.Substring(0, 3) != "G07" && gzsdcode.Substring(0, 3) != "G08")
            {
                return false;
            }

            switch (gzsdcode)
            {
                case "G070101":
                case "G070102":
                case "G070103":
                case "G070104":
                case "G070201":
                case "G070301":
                case "G0704":
                case "G0801":
                    {
                        return true;
                    }
            }
            return false;
        }

        private static bool IsCaoTanQianJing(Budget_GZSD gzsd)
        {
            if (gzsd == null)
            {
                return false;
            }

            string gzsdcode = gzsd.Code;

            // True only for the exact codes listed under the G09 and G10 groups; other codes
            // return false.
            if (gzsdcode.Substring(0, 3) != "G09" && gzsdcode.Substring(0, 3) != "G10")
            {
                return false;
            }

            switch (gzsdcode)
            {
                case "G0901":
                case "G0902":
                case "G0903":
                case "G1001":
                    {
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// 自动获取布设方式
        /// </summary>
        /// <param name="gzsd"></param>
        /// <returns></returns>
        public static List<int> GetAutoWorkWayID(Budget_GZSD gzsd)
        {
            List<int> wayids = new List<int>();
            // The 测网 test is checked before the 剖面 test, so an item meeting both gets only ID 96,
            // and the list never holds more than one ID.
            if (IsHaveCeWangBuShe(gzsd))
            {
                wayids.Add(96);
                return wayids;
            }
            else if (IsHavePouMianBuShe(gzsd))
            {
                wayids.Add(97);
                return wayids;
            }
            // When neither test holds, the method returns null rather than an empty list, so
            // callers have to check for null.
            return null; ;
        }

        #endregion
    }
}
