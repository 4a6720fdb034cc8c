/*
 * Sends budget report exports to an Excel helper or a Word helper, chosen once in the constructor
 * by a flag. Each report method forwards to whichever helper was built; the Excel path also calls
 * GetReportFile after a successful report step.
 */
using System.Collections.Generic;

namespace BudgetCompile.Library.ExportDocument
{
    public class ExportExcelWordHelper
    {
        ExportExcelHelper _eeh;
        MSWordReportHelper _mwh;
        /// <summary>
        /// Set only in the constructor; it decides which helper field is created, and the other
        /// stays null.
        /// </summary>
        bool _isexcel;
        /// <summary>
        /// 导出成excel或word文件
        /// </summary>
        /// <param name="p"></param>
        /// <param name="ExcelTemplateFile"></param>
        /// <param name="excelpathname"></param>
        /// <param name="isexcel"></param>
        public ExportExcelWordHelper(ProjectBudget p, string ExcelTemplateFile, string excelpathname, bool isexcel)
        {
            _isexcel = isexcel;
            if (_isexcel)
            {
                _eeh = new ExportExcelHelper(p, ExcelTemplateFile, excelpathname);
            }
            else
            {
                _mwh = new MSWordReportHelper(p, ExcelTemplateFile, excelpathname);
            }

        }

        public bool GetFYGJHZsReport(Budget_FYGJHZs linetoshow, List<CostDirectory> CurCostDirectorys)
        {
            if (_isexcel)
            {
                // Because && short-circuits, GetReportFile is called only when the report step
                // returns true.
                return _eeh.GetFYGJHZsReport(linetoshow, CurCostDirectorys) && _eeh.GetReportFile();
            }
            else
            {
                return _mwh.GetFYGJHZsReport(linetoshow, CurCostDirectorys);
            }
        }
        public bool GetGZSDsReport(Budget_GZSDs linetoshow)
        {
            if (_isexcel)
            {
                return _eeh.GetGZSDsReport(linetoshow) && _eeh.GetReportFile();
            }
            else
            {
                // Unlike the Excel branch, no separate file step follows.
                return _mwh.GetGZSDsReport(linetoshow);
            }
        }




    }

}//namespace
