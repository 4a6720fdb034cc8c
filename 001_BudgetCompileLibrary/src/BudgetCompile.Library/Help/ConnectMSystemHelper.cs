/*
 * Assigns a ProjectBudget's expense detail items to the external MIS system's accounting subjects,
 * which are held as "code name" strings in instance fields. GetDefaultMSCode fills
 * InterfaceClassify only where it is still empty. It picks the subject from the item's collection
 * and, for some collections, from the item's Classify code. IsCanConnect checks the transport,
 * meeting, labour, equipment, other-expense and procurement collections. It throws on the first
 * item still lacking a subject, so it either returns true or throws.
 */
using System;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 链接MIS系统帮助类
    /// </summary>
    public class ConnectMSystemHelper
    {
        #region 科目String

        /// <summary>
        /// Each subject string is the MIS subject code, a space and the subject name, and the whole
        /// string is what gets stored in InterfaceClassify.
        /// </summary>
        string codeBGF = "30201 办公费";
        string codeYSF = "30202 印刷费";

        string codeSDF1 = "30205 水费";
        string codeSDF2 = "30206 电费";
        string codeSDF3 = "30208 取暖费";

        string codeYDF = "30207 邮电费";

        string codeJTF1 = "30231 公务用车运行维护费";
        string codeJTF2 = "30239 其他交通工具运行维护";

        string codeCHLF = "30211 差旅费";

        string codeCLF1 = "30218 专用材料费";
        string codeCLF2 = "30225 专用燃料费";

        string codeWTYWF = "30227 委托业务费";
        string codeWXF = "30213 维修(护)费";
        string codeZDF = "30217 公务招待费";

        string codeCGF = "30212 因公出国（境）费用";

        string codeZLF = "30214 租赁费";

        string codeBGSBGZ = "31002 办公设备购置";
        #endregion

        public void GetDefaultMSCode(ProjectBudget pb)
        {
            if (pb == null)
            {
                // A null project is rejected with an exception before any collection is read.
                throw new ArgumentNullException("项目为空!");
            }

            if (pb.BGFs != null && pb.BGFs.Count > 0)
            {
                foreach (Budget_BGF bgf in pb.BGFs)
                {
                    // Existing subjects are kept, and only items with a null or empty
                    // InterfaceClassify receive the default. Running the method again leaves
                    // already set values unchanged.
                    if (string.IsNullOrEmpty(bgf.InterfaceClassify))
                    {
                        bgf.InterfaceClassify = this.codeBGF;
                    }
                }
            }

            foreach (Budget_YSF ysf in pb.YSFs)
            {
                if (string.IsNullOrEmpty(ysf.InterfaceClassify))
                {
                    ysf.InterfaceClassify = this.codeYSF;
                }
            }
            foreach (Budget_SDF sdf in pb.SDFs)
            {
                if (string.IsNullOrEmpty(sdf.InterfaceClassify))
                {
                    // Water, electricity and heating items are told apart by Classify. An item
                    // with any other Classify keeps an empty subject.
                    if (sdf.Classify.Equals(CostDirectoryHelp.SDFSF))
	                    {
                        sdf.InterfaceClassify = this.codeSDF1;
	                    }
                    else if (sdf.Classify.Equals(CostDirectoryHelp.SDFDF))
	                    {
                        sdf.InterfaceClassify = this.codeSDF2;
	                    }
                    else if (sdf.Classify.Equals(CostDirectoryHelp.SDFNF))
	                    {
                        sdf.InterfaceClassify = this.codeSDF3;
	                    }
                }
            }
            foreach (Budget_YDF ydf in pb.YDFs)
            {
                if (string.IsNullOrEmpty(ydf.InterfaceClassify))
                {
                    ydf.InterfaceClassify = this.codeYDF;
                }
            }
            foreach (Budget_CHLF chlf in pb.CHLFs)
            {
                if (string.IsNullOrEmpty(chlf.InterfaceClassify))
                {
                    chlf.InterfaceClassify = this.codeCHLF;
                }
            }
            foreach (Budget_CLF clf in pb.CLFs)
            {
                if (string.IsNullOrEmpty(clf.InterfaceClassify))
                {
                    // Only the CLF5code category goes to 专用燃料费, and every other material category
                    // defaults to 专用材料费.
                    if (clf.Classify.Equals(CostDirectoryHelp.CLF5code))
                    {
                        clf.InterfaceClassify = this.codeCLF2;
                    }
                    else
                    {
                        clf.InterfaceClassify = this.codeCLF1;
                    }
                }
            }
            foreach (Budget_WTYWF wtywf in pb.WTYWFs)
            {
                if (string.IsNullOrEmpty(wtywf.InterfaceClassify))
                {
                    wtywf.InterfaceClassify = this.codeWTYWF;
                }
            }
            foreach (Budget_SBGZF sbgzf in pb.SBGZFs)
            {
                if (string.IsNullOrEmpty(sbgzf.InterfaceClassify))
                {
                    // ZYSBZLFcode items get 租赁费 and ZYRJGZCode items get 办公设备购置. Equipment items
                    // in any other category stay empty, and IsCanConnect later rejects them.
                    if (sbgzf.Classify.Equals(CostDirectoryHelp.ZYSBZLFcode))
                    {
                        sbgzf.InterfaceClassify = this.codeZLF;
                    }
                    if (sbgzf.Classify.Equals(CostDirectoryHelp.ZYRJGZCode))
                    {
                        sbgzf.InterfaceClassify = this.codeBGSBGZ;
                    }
                }
            }
            foreach (Budget_WXF wxf in pb.WXFs)
            {
                if (string.IsNullOrEmpty(wxf.InterfaceClassify))
                {
                    wxf.InterfaceClassify = this.codeWXF;
                }
            }
            foreach (Budget_CGF cgf in pb.CGFs)
            {
                // Only items whose Classify equals CGFcode receive the 因公出国（境）费用 subject.
                if (string.IsNullOrEmpty(cgf.InterfaceClassify) && cgf.Classify.Equals(CostDirectoryHelp.CGFcode))
                {
                    cgf.InterfaceClassify = this.codeCGF;
                } 
            }
        }

        public bool IsCanConnect(ProjectBudget pb)
        {
            if (pb == null)
            {
                throw new ArgumentNullException("项目信息为空!");
            }

            // Collections are checked in this fixed order. The first empty subject throws an
            // exception naming the table and the item, so each call reports just one problem.
            foreach (Budget_JTF jtf in pb.JTFs)
            {
                if (string.IsNullOrEmpty(jtf.InterfaceClassify))
                {
                    throw new Exception("交通费预算明细表中"+jtf.Name+"的对接科目为空!");
                }
            }

            foreach (Budget_HYF hyf in pb.HYFs)
            {
                if (string.IsNullOrEmpty(hyf.InterfaceClassify))
                {
                    throw new Exception("会议费预算明细表中" + hyf.HYMC + "的对接科目为空!"); ;
                }
            }

            foreach (Budget_LWF lwf in pb.LWFs)
            {
                if (string.IsNullOrEmpty(lwf.InterfaceClassify))
                {
                    throw new Exception("咨询劳务费预算明细表中" + lwf.Name + "的对接科目为空!"); ;
                }
            }

            foreach (Budget_SBGZF sbgzf in pb.SBGZFs)
            {
                if (string.IsNullOrEmpty(sbgzf.InterfaceClassify))
                {
                    throw new Exception("设备购置费预算明细表中" + sbgzf.Name + "的对接科目为空!"); ;
                }
            }

            foreach (Budget_QTF qtf in pb.QTFs)
            {
                // Other-expense items whose Classify equals CGFcode are allowed to keep an empty
                // subject.
                if (!qtf.Classify.Equals(CostDirectoryHelp.CGFcode) && string.IsNullOrEmpty(qtf.InterfaceClassify))
                {
                    throw new Exception("其他费用预算明细表中" + qtf.Name + "的对接科目为空!"); ;
                }
            }

            foreach (Budget_ZFCG zfcg in pb.ZFCGs)
            {
                if (string.IsNullOrEmpty(zfcg.InterfaceClassify))
                {
                    throw new Exception("政府采购预算明细表中" + zfcg.Name + "的对接品目（项目）为空!"); ;
                }
            }
            // This line is reached only when every checked item has a subject; failures always
            // come out as exceptions.
            return true;
        }
    }
}
