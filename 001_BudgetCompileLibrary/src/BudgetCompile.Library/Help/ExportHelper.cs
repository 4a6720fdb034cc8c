/*
 * Picks the report template file name for a budget from its type and stage. JIALEI and JIALEI_QITA
 * budgets at the Approve stage get 88JLTemplet, and YILEI budgets get 88YTemplet. Everything else,
 * including JIALEI budgets at the Design stage, gets 88Templet. The extension is .xls when isexcel
 * is true and .doc otherwise.
 */
using System.Windows.Forms;
using BudgetCompile.Library;

namespace BudgetCompile.Library.Help
{
    public class ExportHelper
    {
        public static bool IsJIALEIApprove(ProjectBudget CurBudget)
        {
            return (CurBudget.TheType == ProjectBudget.BudgetType.JIALEI || CurBudget.TheType == ProjectBudget.BudgetType.JIALEI_QITA) && CurBudget.TheStage == ProjectBudget.BudgetStage.Approve;
        }

        public static bool IsJIALEIDesign(ProjectBudget CurBudget)
        {
            return (CurBudget.TheType == ProjectBudget.BudgetType.JIALEI || CurBudget.TheType == ProjectBudget.BudgetType.JIALEI_QITA) && CurBudget.TheStage == ProjectBudget.BudgetStage.Design;
        }

        public static bool IsYILEI(ProjectBudget CurBudget)
        {
            return CurBudget.TheType == ProjectBudget.BudgetType.YILEI;
        }

        public static string GetTemplateName(ProjectBudget CurBudget,bool isexcel)
        {
            string Templatename = "";
            if (IsJIALEIApprove(CurBudget))
            {
                // The name starts with a backslash so it can be appended directly to a directory
                // path; e.g. a YILEI budget exported to Excel gives "\88YTemplet.xls".
                Templatename = "\\88JLTemplet";
            }
            else if (IsJIALEIDesign(CurBudget))
            {
                Templatename = "\\88Templet";
            }
            else if (IsYILEI(CurBudget))
            {
                Templatename = "\\88YTemplet";
            }
            else
            {
                Templatename = "\\88Templet";
            }
            if (isexcel)
            {
                Templatename += ".xls";
            }
            else
            {
                Templatename += ".doc";
            }
           return Templatename;
        }
    }
}
