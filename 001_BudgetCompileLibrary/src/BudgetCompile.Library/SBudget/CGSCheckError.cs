/*
 * Defines the texts of the budget checks. CGSCheckError carries one message as three strings, and
 * CGSCheckAllError has one read-only property per check that builds such a message. The
 * consistency checks between forms leave the reference empty, while the limit checks name the
 * rule's source document. The properties are instance members, so callers need a CGSCheckAllError
 * object to read them.
 */
using BudgetCenter.HelpTools;

namespace BudgetCompile.Library
{
    public class CGSCheckError
    {
        /// <summary>
        /// Despite its name, Total holds the form, or pair of forms, that the check concerns (such
        /// as 预工-1表), not a sum.
        /// </summary>
        public string Total;
        public string Remark;
        public string ReferenceDocuments;

        /// <summary>
        /// The arguments are stored exactly as given, with no checks.
        /// </summary>
        public CGSCheckError(string total, string remark,string refdoc)
        {
            this.Total = total;
            this.Remark = remark;
            this.ReferenceDocuments = refdoc;
        }
    }
    public class CGSCheckAllError
    {
        /// <summary>
        /// Each getter builds a new CGSCheckError on every read, so changing the fields of a
        /// returned object does not affect later reads.
        /// </summary>
        public CGSCheckError SRZCALL { get { return new CGSCheckError("预工-1表", "收入合计总预算和支出合计总预算不一致！", ""); } }
        public CGSCheckError SRZCThisYear { get { return new CGSCheckError("预工-1表", "收入合计本年预算和支出合计本年预算不一致！", ""); } }
        public CGSCheckError GZSDALL { get { return new CGSCheckError("预工-1表与预工-2表", "预工-1表支出总预算与预工-2合计总预算不一致！", ""); } }
        public CGSCheckError GZSDThisYear { get { return new CGSCheckError("预工-1表与预工-2表", "预工-1表支出本年预算与预工-2合计本年预算不一致！", ""); } }
        /// <summary>
        /// RYF40, RYF35 and RYF30 share a form and a reference and differ only in the budget tier
        /// in their text: up to 50, over 50 up to 100, and over 100 万元, with limits of 40%, 35% and
        /// 30%.
        /// </summary>
        public CGSCheckError RYF40 { get { return new CGSCheckError("人员费表", "年度预算≤50万元，人员费额度不超过扣除委托业务的项目年度预算的40%", "中地调函〔2010〕88号文、预算标准2010、2015年度地质调查项目预算审查专家工作手册"); } }
        public CGSCheckError RYF35 { get { return new CGSCheckError("人员费表", "50万元<年度预算≤100万元，人员费额度不超过扣除委托业务的项目年度预算的35%", "中地调函〔2010〕88号文、预算标准2010、2015年度地质调查项目预算审查专家工作手册"); } }
        public CGSCheckError RYF30 { get { return new CGSCheckError("人员费表", "年度预算>100万元，人员费额度不超过扣除委托业务的项目年度预算的30%", "中地调函〔2010〕88号文、预算标准2010、2015年度地质调查项目预算审查专家工作手册"); } }
        public CGSCheckError HYF { get { return new CGSCheckError("会议费表", "会议费不超过项目年度预算的30%", "中地调函〔2010〕88号文"); } }
        public CGSCheckError WTYWF { get { return new CGSCheckError("委托业务费表", "委托业务费一般不应超过项目年度预算的30%", "预算标准2010"); } }
        public CGSCheckError SBGZFsingle { get { return new CGSCheckError("设备使用与购置费表", "设备购置费中设备单台价格<=30万元", "中地调函〔2010〕88号文"); } }
        public CGSCheckError SBGZFZJFNotTogether { get { return new CGSCheckError("设备使用与购置费表", "设备购置费和折旧费不能同时编制", "中地调函〔2010〕88号文"); } }
        public CGSCheckError SBGZAllThis { get { return new CGSCheckError("预工-2表", "设备购置费本年预算不能超过总预算", ""); } }
        public CGSCheckError SBGZJiaYiLei { get { return new CGSCheckError("预工-1表与预工-2表", "设备购置总预算在预工-1表与预工-2表不一致", ""); } }
        public CGSCheckError SBGZF { get { return new CGSCheckError("设备使用与购置费表", "设备购置费总额不超过项目年度预算10%", "中地调函〔2010〕88号文"); } }
        public CGSCheckError ZDF { get { return new CGSCheckError("其他费用表", "招待费控制在扣除委托业务费后项目年度预算的1%以内", "中地调函〔2010〕88号文、中地调函〔2011〕317号文"); } }
        public CGSCheckError BKYJF { get { return new CGSCheckError("其他费用表", "不可预见费对于计划实施较大数量钻探、坑探工程的项目，按照工程预算总额的10%编制", "中地调函〔2010〕88号文、中地调函〔2011〕317号文"); } }
        public CGSCheckError AQSYF { get { return new CGSCheckError("其他费用表", "安全使用费按地质勘查项目年度预算的2%提取", "《企业安全生产费用提取和使用管理办法》(财企[2012]16号)"); } }
        public CGSCheckError AQSCF { get { return new CGSCheckError("其他费用表", "安全生产费用不得超过项目年度预算总额（扣除委托业务费后）的2%。无野外工作任务的项目不得列支安全生产费用。","中地调函〔2013〕28号"); } }
        public CGSCheckError GJF { get { return new CGSCheckError("其他费用表", "管理费不超过项目预算经费的5%", "预算标准2010"); } }
    }
}
