/*
 * Supplies the fixed cost-item catalogue and helpers that build numbered views over it. The three
 * factory methods return fresh lists: the full three-level tree, the group-level list alone, and a
 * summary tree that adds an editable closing item to most groups. All three keep parents before
 * children in ascending code order. GetFrame and GetComboBoxFrame filter a list to one code
 * prefix, sort it, and label editable items through GetCostDirectoryNum, resetting the counter at
 * ZDFcode. GetFYCode maps an editable item from one list into another, and creates a new sibling
 * code through CostDirectory.GetNewCode when the target list has no item of that name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BudgetCompile.Library
{
    /// <summary>
    /// Each code constant is a fixed string. A second-level code is nine characters long and starts
    /// with its three-character group code, as SDFSF starts with SDNcode.
    /// </summary>
    public class CostDirectoryHelp
    {
        /// <summary>
        /// 招待费的代码
        /// </summary>
        public static string ZDFcode { get { return "F70100200"; } }
        /// <summary>
        /// 土地及青苗补偿费的代码
        /// </summary>
        public static string TDQMBCFcode { get { return "F70100100"; } }
        /// <summary>
        /// 设备购置费的代码
        /// </summary>
        public static string SBGZFcode { get { return "F60100100"; } }

        /// <summary>
        /// 设备购置折旧费的代码
        /// </summary>
        public static string SBGZZJFcode { get { return "F60100200"; } }

        /// <summary>
        /// 专用设备租赁费的代码
        /// </summary>
        public static string ZYSBZLFcode { get { return "F60100300"; } }

        /// <summary>
        /// 劳动保护费的代码
        /// </summary>
        public static string LDBHFcode { get { return "F70100300"; } }
        /// <summary>
        /// 出国费的代码
        /// </summary>
        public static string CGFcode { get { return "F70100500"; } }
        /// <summary>
        /// 水电暖费的代码
        /// </summary>
        public static string SDNcode { get { return "F20"; } }

        /// <summary>
        /// 水费
        /// </summary>
        public static string SDFSF { get { return "F20100100"; } }
        /// <summary>
        /// 电费
        /// </summary>
        public static string SDFDF { get { return "F20100200"; } }
        /// <summary>
        /// 暖费
        /// </summary>
        public static string SDFNF { get { return "F20100300"; } }
        /// <summary>
        /// 印刷品费(其它印刷压缩同其它)
        /// </summary>
        public static string QTYSFcode { get { return "F15100200"; } }

        /// <summary>
        /// 协作研究费
        /// </summary>
        public static string DelegateXZYJFcode { get { return "F55100100"; } }

        /// <summary>
        /// 测试费
        /// </summary>
        public static string DelegateCSFcode { get { return "F55100200"; } }

        /// <summary>
        /// 施工费
        /// </summary>
        public static string DelegateSGFcode { get { return "F55100300"; } }
        /// <summary>
        /// 专用软件购置费
        /// </summary>
        public static string ZYRJGZCode { get { return "F60100400"; } }

        /// <summary>
        /// Same value as the fifth material item, "5.专用燃料费", in the catalogues below.
        /// </summary>
        public static string CLF5code { get { return "F45100500"; } }
        /// <summary>
        /// 材料费中的分类
        /// </summary>
        /// <returns></returns>
        private static List<string> _clf;
        /// <summary>
        /// The list is built on the first call and cached in _clf, so every caller gets the same
        /// instance and any change made to it shows in later calls. The first five names match the
        /// F45 children, and the sixth matches the summary list's closing "其它" item.
        /// </summary>
        public static List<string> GetCLFName()
        {
            if (_clf == null)
            {
                _clf = new List<string>();
                _clf.Add("1.原材料");
                _clf.Add("2.专用管材");
                _clf.Add("3.低值易耗品");
                _clf.Add("4.技术资料");
                _clf.Add("5.专用燃料费");
                _clf.Add("6.其它");
            }
            return _clf;
        }

        //生成费用汇总列表

        public List<CostDirectory> GetOriginCostDirectory()
        {
            // Returns a new list on every call, so callers may change it freely. Entries are in
            // ascending code order, which the Sort in GetFrame keeps and the FindLast in GetFYCode
            // relies on. A child's code extends its parent's code by six digits, and each state
            // name carries the item's level (One, Two, Three).
            return new List<CostDirectory> {
                                new CostDirectory("一、人员费", "F05", "人·年", CostDtyState.OneOnlyRead),
                                new CostDirectory("二、办公费", "F10", "人·月", CostDtyState.OneOnlyRead),
                                new CostDirectory("三、印刷费", "F15", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.报告印刷", "F15100100", "份", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.其他印刷", "F15100200", "人·月", CostDtyState.TwoOnlyRead),
                                new CostDirectory("四、水电暖费", "F20", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("1.水费", "F20100100", "吨", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.电费", "F20100200", "度", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.供暖费", "F20100300", "人·平方米", CostDtyState.TwoOnlyRead),
                                new CostDirectory("五、邮电费", "F25", "人·月", CostDtyState.OneOnlyRead),
                                new CostDirectory("六、交通费", "F30", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.租用费", "F30100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.燃料费", "F30100200", "吨", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.维修费", "F30100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.过路过桥费", "F30100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.保险费", "F30100500", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("6.安全奖励费", "F30100600", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("七、差旅费", "F35", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("八、会议费", "F40", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.设计审查", "F40100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.成果验收", "F40100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("九、专用材料和燃料费","F45","",CostDtyState.OneNextAddOR),
                                new CostDirectory("1.原材料","F45100100","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.专用管材","F45100200","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.低值易耗品","F45100300","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.技术资料","F45100400","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.专用燃料费","F45100500","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("十、咨询劳务费", "F50", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.设计审查", "F50100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.成果验收", "F50100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.临时聘用人员", "F50100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.野外雇工", "F50100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("十一、委托业务费", "F55", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.协作研究费", "F55100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.测试费", "F55100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.施工费", "F55100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.加工费", "F55100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.软件研制费", "F55100500", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("十二、设备使用和购置费", "F60", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.专用设备购置", "F60100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.专用设备折旧", "F60100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.专用设备租赁", "F60100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.专用软件购置", "F60100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("十三、维修费", "F65", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("十四、其他费用", "F70", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.土地及青苗补偿费", "F70100100", "", CostDtyState.TwoNextAddOR),
                                new CostDirectory("(1)临时性土地占用", "F70100100100100", "", CostDtyState.ThreeOnlyRead),
                                new CostDirectory("(2)青苗树木赔偿", "F70100100100200", "", CostDtyState.ThreeOnlyRead),
                                new CostDirectory("(3)临时性设施拆建", "F70100100100300", "", CostDtyState.ThreeOnlyRead),
                                new CostDirectory("2.招待费", "F70100200", "%", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.劳动保护费", "F70100300", "人·年", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.人身意外伤害险", "F70100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.出国费", "F70100500", "", CostDtyState.TwoOnlyRead),

        };
        }

        //简易条件费用框架新添加功能
        public List<CostDirectory> GetOriginEasyCostDirectory()
        {
            // Holds only the fourteen three-character group codes. GetFrame on any of these codes
            // finds no descendants in this list and falls back to the group item itself.
            return new List<CostDirectory> {
                                new CostDirectory("一、人员费", "F05", "人·年", CostDtyState.OneOnlyRead),
                                new CostDirectory("二、办公费", "F10", "人·月", CostDtyState.OneOnlyRead),
                                new CostDirectory("三、印刷费", "F15", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("四、水电暖费", "F20", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("五、邮电费", "F25", "人·月", CostDtyState.OneOnlyRead),
                                new CostDirectory("六、交通费", "F30", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("七、差旅费", "F35", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("八、会议费", "F40", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("九、专用材料和燃料费","F45","",CostDtyState.OneNextAddOR),
                                new CostDirectory("十、咨询劳务费", "F50", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("十一、委托业务费", "F55", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("十二、设备使用和购置费", "F60", "", CostDtyState.OneNextAddOR),      
                                new CostDirectory("十三、维修费", "F65", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("十四、其他费用", "F70", "", CostDtyState.OneNextAddOR),
        };
        }

        //生成费用汇总历史列表（多项目汇总时没有其他印刷费的选项）
        public List<CostDirectory> GetOriginHZCostDirectory()
        {
            // Same tree as GetOriginCostDirectory, plus an editable TwoThisDelEdit or
            // ThreeThisDelEdit item that closes the children of F15, F30, F40, F45, F50, F55, F60,
            // F70 and F70100100. Its code is the last sibling's code plus one, as GetNewCode
            // computes it, e.g. F15100200 to F15100201.
            return new List<CostDirectory> {
                                new CostDirectory("一、人员费", "F05", "人·年", CostDtyState.OneOnlyRead),
                                new CostDirectory("二、办公费", "F10", "人·月", CostDtyState.OneOnlyRead),
                                new CostDirectory("三、印刷费", "F15", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.报告印刷", "F15100100", "份", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.其他印刷", "F15100200", "人·月", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.其它", "F15100201", "", CostDtyState.TwoThisDelEdit),
                                new CostDirectory("四、水电暖费", "F20", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("1.水费", "F20100100", "吨", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.电费", "F20100200", "度", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.供暖费", "F20100300", "人·平方米", CostDtyState.TwoOnlyRead),
                                new CostDirectory("五、邮电费", "F25", "人·月", CostDtyState.OneOnlyRead),
                                new CostDirectory("六、交通费", "F30", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.租用费", "F30100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.燃料费", "F30100200", "吨", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.维修费", "F30100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.过路过桥费", "F30100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.保险费", "F30100500", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("6.安全奖励费", "F30100600", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("7.其它", "F30100601", "", CostDtyState.TwoThisDelEdit),
                                new CostDirectory("七、差旅费", "F35", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("八、会议费", "F40", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.设计审查", "F40100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.成果验收", "F40100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.其它", "F40100201", "",  CostDtyState.TwoThisDelEdit),
                                new CostDirectory("九、专用材料和燃料费","F45","", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.原材料","F45100100","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.专用管材","F45100200","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.低值易耗品","F45100300","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.技术资料","F45100400","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.专用燃料费","F45100500","", CostDtyState.TwoOnlyRead),
                                new CostDirectory("6.其它","F45100501","", CostDtyState.TwoThisDelEdit),
                                new CostDirectory("十、咨询劳务费", "F50", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.设计审查", "F50100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.成果验收", "F50100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.临时聘用人员", "F50100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.野外雇工", "F50100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.其它","F50100401","",CostDtyState.TwoThisDelEdit),
                                new CostDirectory("十一、委托业务费", "F55", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.协作研究费", "F55100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.测试费", "F55100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.施工费", "F55100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.加工费", "F55100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.软件研制费", "F55100500", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("6.其它","F55100501","",CostDtyState.TwoThisDelEdit),
                                new CostDirectory("十二、设备使用和购置费", "F60", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.专用设备购置", "F60100100", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("2.专用设备折旧", "F60100200", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.专用设备租赁", "F60100300", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.专用软件购置", "F60100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.其它","F60100401","",CostDtyState.TwoThisDelEdit),
                                new CostDirectory("十三、维修费", "F65", "", CostDtyState.OneOnlyRead),
                                new CostDirectory("十四、其他费用", "F70", "", CostDtyState.OneNextAddOR),
                                new CostDirectory("1.土地及青苗补偿费", "F70100100", "", CostDtyState.TwoNextAddOR),
                                new CostDirectory("(1)临时性土地占用", "F70100100100100", "", CostDtyState.ThreeOnlyRead),
                                new CostDirectory("(2)青苗树木赔偿", "F70100100100200", "", CostDtyState.ThreeOnlyRead),
                                new CostDirectory("(3)临时性设施拆建", "F70100100100300", "", CostDtyState.ThreeOnlyRead),
                                new CostDirectory("(4)其它","F70100100100301","",CostDtyState.ThreeThisDelEdit),
                                new CostDirectory("2.招待费", "F70100200", "%", CostDtyState.TwoOnlyRead),
                                new CostDirectory("3.劳动保护费", "F70100300", "人·年", CostDtyState.TwoOnlyRead),
                                new CostDirectory("4.人身意外伤害险", "F70100400", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("5.出国费", "F70100500", "", CostDtyState.TwoOnlyRead),
                                new CostDirectory("6.其它","F70100501","",CostDtyState.TwoThisDelEdit)
        };
        }
        /// <summary>
        /// 判断代码属于委托业务费、设备使用和购置费或出国费
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsJiaLeiLiXiangFeiYong(string code)
        {
            // The two group codes taken from Budget_WTYWF and Budget_SBGZF are matched by prefix,
            // so their sub-items count as well; CGFcode must match exactly. A null code throws
            // NullReferenceException.
            if (code.StartsWith(Budget_WTYWF.FYCode) || code.StartsWith(Budget_SBGZF.FYCode) || code.Equals(CGFcode))
                return true;
            return false;
        }

        
        //得到拼接后的文本
        public static string GetCostDirectoryNum(CostDirectory curCostDirectory, int num)
        {
            // Only the two …ThisDelEdit states get a number; every other item keeps its stored
            // name. With num 7, a TwoThisDelEdit item named "其它" becomes "7.其它" and a
            // ThreeThisDelEdit item becomes "(7)其它".
            string numberedName=curCostDirectory.Name;
            //如果当前的费用为的第几个，并且需要修改，那么需要加上1.变为相应的数值
            if (curCostDirectory.State == CostDtyState.TwoThisDelEdit)
            {
                numberedName = num + "." + curCostDirectory.Name;
            }
            if (curCostDirectory.State == CostDtyState.ThreeThisDelEdit)
            {
                numberedName = "(" + num + ")"+curCostDirectory.Name;
            }
            return numberedName;
        }
        /// <summary>
        /// //得到代码前缀相同的费用项
        /// 这种可以获取到相应的用户自定义项目
        /// </summary>
        /// <param name="allCostDirectorys"></param>
        /// <param name="curcode"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetFrame(List<CostDirectory> allCostDirectorys, string curcode)
        {
            if (allCostDirectorys == null || allCostDirectorys.Count == 0)
                throw new ArgumentNullException("费用列表为空！");
            if (string.IsNullOrEmpty(curcode))
                throw new ArgumentNullException("费用代码为空！");
            Dictionary<string, string> FuJiaFYGJNow = new Dictionary<string, string>();
            int num = 0;
            // Length > 3 drops three-character group codes. For curcode "F70" the group row itself
            // is left out, while every second- and third-level descendant stays; for a
            // nine-character curcode the item itself is kept. Sort uses CostDirectory.CompareTo,
            // which puts each third-level item right after its parent.
            List<CostDirectory> jhzCDs = allCostDirectorys.FindAll(cdt => cdt.Code.StartsWith(curcode) && cdt.Code.Length > 3);
            jhzCDs.Sort();
            foreach (CostDirectory cdirectory in jhzCDs)
            {
                // num counts every descendant in code order, third-level items included, so a
                // second-level item that follows a third-level block would otherwise get too high
                // a number.
                num += 1;
                string numberedName = cdirectory.Name;
                if (cdirectory.Code.Equals(ZDFcode))
                {
                    // In the F70 group of the summary list, F70100100 takes 1 and its four
                    // children push num to 5, so ZDFcode would get 6. Forcing 2 makes the next
                    // second-level items 3, 4 and 5, and labels the closing editable item "6.".
                    num = 2;
                }
                // A third-level editable item is passed num - 1 to discount its parent's count.
                // Under F70 in the summary list, "F70100100100301" arrives with num 5 and is
                // labelled "(4)".
                numberedName = GetCostDirectoryNum(cdirectory, cdirectory.State == CostDtyState.ThreeThisDelEdit ? (num - 1) : num);
                // Dictionary.Add throws ArgumentException if two items share a code.
                FuJiaFYGJNow.Add(cdirectory.Code, numberedName);
            }
            // When nothing matched, for instance for a group with no children, the map falls back
            // to items whose code equals curcode exactly, with their names unnumbered. The result
            // can still be empty if no such item exists.
            if (FuJiaFYGJNow.Count == 0)
            {
                foreach (var newitem in allCostDirectorys.FindAll(cdt => cdt.Code.Equals(curcode)))
                {
                    FuJiaFYGJNow.Add(newitem.Code, newitem.Name);
                }
            }

            return FuJiaFYGJNow;

        }
        public List<CostDirectory> GetComboBoxFrame(List<CostDirectory> allCostDirectorys, string curcode)
        {
            if (allCostDirectorys == null || allCostDirectorys.Count == 0)
                throw new ArgumentNullException("费用列表为空！");
            if (string.IsNullOrEmpty(curcode))
                throw new ArgumentNullException("费用代码为空！");
            // Builds the same numbered view as GetFrame, but as a list of clones, so writing the
            // numbered label into Name leaves allCostDirectorys untouched.
            List<CostDirectory> FuJiaFYGJNow = new List<CostDirectory>();
            int num = 0;
            List<CostDirectory> jhzCDs = allCostDirectorys.FindAll(cdt => cdt.Code.StartsWith(curcode) && cdt.Code.Length > 3);
            jhzCDs.Sort();
            foreach (CostDirectory cdirectory in jhzCDs)
            {
                num += 1;
                CostDirectory tcd = cdirectory.Clone();
                if (cdirectory.Code.Equals(ZDFcode))
                {
                    num = 2;
                }
                tcd.Name = GetCostDirectoryNum(cdirectory, cdirectory.State == CostDtyState.ThreeThisDelEdit ? (num - 1) : num);
                // ZDFcode, CGFcode and TDQMBCFcode are dropped only after numbering, so they still
                // advance num and later labels keep the numbers they would have in GetFrame. The
                // third-level children of TDQMBCFcode are still listed.
                if (tcd.Code.Equals(ZDFcode)||tcd.Code.Equals(CGFcode)||tcd.Code.Equals(TDQMBCFcode))
                {
                    continue;
                }

                FuJiaFYGJNow.Add(tcd);

            }
            // This fallback also runs when every match was skipped above. Unlike the main path, it
            // adds at most one item and adds the source object itself, not a clone.
            if (FuJiaFYGJNow == null || FuJiaFYGJNow.Count == 0)
            {
                CostDirectory tcd = allCostDirectorys.Find(cdt => cdt.Code.Equals(curcode));
                if (tcd != null)
                {
                    FuJiaFYGJNow.Add(tcd);
                }

            }
            return FuJiaFYGJNow;

        }

        /// <summary>
        /// 得到插入时候的code，如果界面是用户自定义的就特殊处理
        /// </summary>
        /// <param name="outcode"></param>
        /// <param name="nowoutcode"></param>
        /// <param name="Nowcostdirectorys"></param>
        /// <param name="Outcostdirectorys"></param>
        /// <param name="pb"></param>
        /// <returns></returns>
        public static void GetFYCode(string outcode, out string nowoutcode, List<CostDirectory> Nowcostdirectorys,List<CostDirectory> Outcostdirectorys, ProjectBudget pb)
        {
            // nowoutcode stays empty unless the item found in Outcostdirectorys has one of the two
            // …ThisDelEdit states. If outcode is absent, Find returns null and the state check
            // throws NullReferenceException.
            nowoutcode = "";
            //得到用户自定义的费用项目
            CostDirectory OutCostDirectory = Outcostdirectorys.Find(cdt => cdt.Code.Equals(outcode));
            //找到相应的费代码进行赋值添加即可，得出相应的code；
            if (OutCostDirectory.State == CostDtyState.TwoThisDelEdit || OutCostDirectory.State == CostDtyState.ThreeThisDelEdit)
            {
                int cdelength = OutCostDirectory.Code.Length;
                // Takes the parent prefix: the group code for a nine-character item, and the first
                // nine characters for any other length, e.g. F70100100 for F70100100100301.
                string cxcode = cdelength == 9 ? OutCostDirectory.Code.Substring(0, 3) : OutCostDirectory.Code.Substring(0, 9);
                // If the target list already has an item with the same name under that prefix, its
                // code is reused and nothing new is created.
                CostDirectory ncd = Nowcostdirectorys.Find(cdt => cdt.Name.Equals(OutCostDirectory.Name) && cdt.Code.StartsWith(cxcode));
                if (ncd == null)
                {
                    // FindLast takes the last sibling of equal length in list order, so it is the
                    // highest only while siblings stay in ascending order. For example, with
                    // F30100100 to F30100600 present, the new code is F30100601. With no sibling
                    // at all, tcostdir is null and reading its Code throws NullReferenceException.
                    CostDirectory tcostdir = Nowcostdirectorys.FindLast(cdt => cdt.Code.StartsWith(cxcode) && cdt.Code.Length == cdelength);
                    // Cloned so the item in Outcostdirectorys keeps its own code.
                    OutCostDirectory = OutCostDirectory.Clone();
                    OutCostDirectory.GetNewCode(tcostdir.Code);
                    // The new item goes at the end of the whole list, not beside its siblings. A
                    // later FindLast for the same prefix still returns it, and a later call with
                    // the same name reuses its code.
                    Nowcostdirectorys.Add(OutCostDirectory);
                    // Passes the new name and code to the project's FYGJHZs; pb must be non-null
                    // on this path.
                    pb.FYGJHZs.AddNewBudget_FYGJHZs(OutCostDirectory.Name, OutCostDirectory.Code);
                    nowoutcode = OutCostDirectory.Code;
                    return;
                }
                nowoutcode = ncd.Code;
            }
        }
    }
}
