/*
 * Produces the multi-sheet budget workbook for a single ProjectBudget from an .xls template chosen
 * for that project. The constructor resolves the template path, loads it into one shared
 * HSSFWorkbook, and hands both project and workbook to an ExportExcel writer. Callers then invoke
 * any of the Get...Report methods, each of which picks a template sheet, lets ExportExcel fill it
 * with its list, and records the sheet name; an empty or null list makes a method return true
 * without touching the workbook. Finally GetReportFile or GetReportMemoryStream serializes the
 * workbook as it stands, so report methods must be called first.
 */
using Csla;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace BudgetCompile.Library.ExportDocument
{
    /// <summary>
    ///116 号文变革，2016/6/3 BudgetCompile.Library.ExportDocument.ExportExcelWordHelper使用下此文件。
    /// </summary>
    public class ExportExcelHelper
    {
        private ProjectBudget _prjbgt;
        private string _ExcelTemplateFileName;
        private HSSFWorkbook _hssfworkbook;
        private ExportExcel _exportexcel;
        private ISheet _sheet;
        private IFont _nfont;
        private int _reportIndex;
        private Dictionary<int, string> _reportIndexName;
        /// <summary>
        /// Names of sheets that a report method has filled, in call order; calling a method twice
        /// adds its name twice.
        /// </summary>
        private List<string> _Finishtemplatesheetnames;
        private object _linetoshow;
        private bool _dxfysheetisfirst = true;
        /// <summary>
        /// These sheet names must match the template's sheet names exactly as written, including
        /// the mix of full-width and ASCII parentheses; GetSheet throws for any name the template
        /// lacks.
        /// </summary>
        private string _AllFYsSheetName = "预工-1";
        private string _GZSDsSheetName = "预工-2";
        private string _FY1SheetName = "预工附表1（人员）";
        private string _FY2SheetName = "预工附表2（办公）";
        private string _FY3SheetName = "预工附表3(印刷)";
        private string _FY4SheetName = "预工附表4(水电暖)";
        private string _FY5SheetName = "预工附表5（邮电）";
        private string _FY6SheetName = "预工附表6(交通)";
        private string _FY7SheetName = "预工附表7（差旅）";
        private string _FY8SheetName = "预工附表8（会议）";
        private string _FY9SheetName = "预工附表9（材料）";
        private string _FY10SheetName = "预工附表10(劳务)";
        private string _FY11SheetName = "预工附表11(外协）";
        private string _FY12SheetName = "预工附表12（设备）";
        private string _FY13SheetName = "预工附表13(维修)";
        private string _FY14SheetName = "预工附表14（其他）";
        private string _FY14oneSheetName = "预工附表14附表(出国)";
        private string _FY15SheetName = "预工附表15（采购）";
        /// <summary>
        /// Full output file path including file name, checked non-empty in the constructor and used
        /// by GetReportFile.
        /// </summary>
        private string _excelpathname = string.Empty;

        /// <summary>
        /// 导出项目通用excel
        /// 116号文环境的ExportExcelWordHelper对应的ExceHelper
        /// </summary>
        /// <param name="p">项目</param>
        /// <param name="ExcelTemplateFile">通用模板存放目录</param>
        /// <param name="excelpathname">存放excel文件,包含存放文件名字(规定文件名称,带有年份的文件名)，存放目录</param>
        public ExportExcelHelper(ProjectBudget p, string ExcelTemplateFile, string excelpathname)
        {
            // A null project or empty template directory is rejected first, and the project is
            // stored before the output path is checked.
            if (p == null || string.IsNullOrEmpty(ExcelTemplateFile))
            {
                throw new ArgumentException("项目信息或模板目录为空!");
            }
            _prjbgt = p;
            if (string.IsNullOrEmpty(excelpathname))
            {
                throw new ArgumentException("报表目录为空！");
            }
            _excelpathname = excelpathname;

            // Leading backslashes are trimmed because Path.Combine returns its second argument
            // alone when that argument is rooted: Combine(@"C:\tpl", @"\a.xls") gives @"\a.xls",
            // while after trimming it gives @"C:\tpl\a.xls".
            _ExcelTemplateFileName = System.IO.Path.Combine(ExcelTemplateFile, Help.ExportHelper.GetTemplateName(_prjbgt, true).TrimStart('\\'));
            // Unlike the directory, the resolved template file must exist, or an ArgumentException
            // naming the full path is thrown.
            if (!System.IO.File.Exists(_ExcelTemplateFileName))
            {
                throw new System.ArgumentException(_ExcelTemplateFileName + ",没有此文件！");
            }

            InitializeWorkbook();
            _Finishtemplatesheetnames = new List<string>();
            _reportIndexName = new Dictionary<int, string>();
            // The writer is built last so it sees the loaded workbook.
            _exportexcel = new ExportExcel(_prjbgt, _hssfworkbook);
        }

        private void InitializeWorkbook()
        {
            try
            {
                if (string.IsNullOrEmpty(_ExcelTemplateFileName))
                {
                    throw new System.ArgumentException("模板目录或模板文件名为空!");
                }
                string filepathname = _ExcelTemplateFileName;
                // Read-only open: the template file itself is never modified.
                FileStream file = new FileStream(filepathname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                this._hssfworkbook = new HSSFWorkbook(file);
            }
            catch (System.IO.FileNotFoundException nofile)
            {
                // Only FileNotFoundException is caught, and it is rethrown; other I/O or format
                // errors from HSSFWorkbook propagate as they are.
                throw nofile;
            }

            if (this._hssfworkbook == null)
            {
                throw new System.IO.FileNotFoundException("找不到模板文件!");
            }
            // Document and summary properties are replaced, not merged with those in the template.
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();

            dsi.Company = "示例单位";
            this._hssfworkbook.DocumentSummaryInformation = dsi;
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "地质矿产调查评价项目";
            this._hssfworkbook.SummaryInformation = si;
        }

        private void DeleteNullTemplateAndOrderSheet()
        {
        }
        /// <summary>
        /// 读取报表
        /// </summary>
        /// <returns></returns>
        public MemoryStream GetReportMemoryStream()
        {
            try
            {
                DeleteNullTemplateAndOrderSheet();
                MemoryStream ms = new MemoryStream();
                if (this._hssfworkbook == null)
                {
                    throw new System.ArgumentException("未生成报表!");
                }

                this._hssfworkbook.Write(ms);

                // The caller receives the stream and is responsible for disposing it.
                return ms;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Writes the workbook to the output path given at construction, creating or truncating
        /// that file; the using block closes the stream even when Write fails. Any exception is
        /// rethrown as NotImplementedException carrying the original message.
        /// </summary>
        public bool GetReportFile()
        {
            try
            {
                using (FileStream fs = new FileStream(_excelpathname, FileMode.Create))
                {
                    this._hssfworkbook.Write(fs);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new NotImplementedException("未能输出报表" + ex.Message);
            }
        }

        private void Sheetsort(string sheetname)
        {
        }

        /// <summary>
        /// Fills the overall summary sheet. It needs both the project's own FYGJHZs collection and
        /// the passed rows to be non-empty; if either is null or empty it returns true and leaves
        /// the sheet as in the template. The cost-directory list is passed through to ExportExcel
        /// unchanged.
        /// </summary>
        public bool GetFYGJHZsReport(Budget_FYGJHZs linetoshow, List<CostDirectory> CurCostDirectorys)
        {
            if (_prjbgt.FYGJHZs == null || _prjbgt.FYGJHZs.Count == 0)
            {
                return true;
            }
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            // The emptiness checks come first, so an empty input returns true before the workbook
            // is even checked.
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _AllFYsSheetName;
            // GetSheet throws if the template lacks 预工-1, so such a template fails here rather
            // than being skipped.
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetBudget_FYGJHZExcelReport(ref sheet, linetoshow, CurCostDirectorys);
            Sheetsort(sheetname);

            // The name is recorded only after ExportExcel has returned, so a sheet whose fill
            // threw is not listed.
            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        /// <summary>
        /// Same pattern as GetFYGJHZsReport, gated on the project's GZSDs collection and the passed
        /// rows, targeting sheet 预工-2.
        /// </summary>
        public bool GetGZSDsReport(Budget_GZSDs linetoshow)
        {
            if (_prjbgt.GZSDs == null || _prjbgt.GZSDs.Count == 0)
            {
                return true;
            }
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _GZSDsSheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetBudget_GZSDsExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }

        /// <summary>
        /// Same pattern again, gated on the project's RYFs collection and filling the personnel
        /// sheet.
        /// </summary>
        public bool GetRYFsReport(Budget_RYFs linetoshow)
        {
            if (_prjbgt.RYFs == null || _prjbgt.RYFs.Count == 0)
            {
                return true;
            }
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY1SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetRYFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }

        /// <summary>
        /// Generic entry for the cost tables that share one layout. The target sheet is not fixed
        /// but derived from the runtime type of the first row, so one method can fill the office,
        /// printing, utilities, postal, transport and other sheets; for example a list of
        /// Budget_HYF rows goes to 预工附表8（会议）. The ishavedetails flag is forwarded to ExportExcel.
        /// </summary>
        public bool GetFYsReport<T>(SortedBindingList<T> linetoshow, bool ishavedetails)
            where T : Csla.BusinessBase<T>, ICGSBGTBase, ICGSBGTBaseForExcel
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }

            // A row type with no mapping yields an empty name, which GetSheet rejects with
            // ArgumentException.
            string sheetname = GetSheetName<T>(linetoshow);
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetFYsExcelReport<T>(ref sheet, linetoshow, ishavedetails);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        /// <summary>
        /// The typed methods from here on differ from one another only in their fixed sheet and
        /// ExportExcel call; unlike the three above, they check only the passed list, not a project
        /// collection.
        /// </summary>
        public bool GetCHLFsReport(Budget_CHLFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY7SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetCHLFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }

        /// <summary>
        /// Meeting-cost rows go to 预工附表8（会议）, the same sheet GetFYsReport picks for Budget_HYF.
        /// </summary>
        public bool GetHYFsReport(Budget_HYFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY8SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetHYFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetLWFsReport(Budget_LWFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY10SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetLWFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetWTYWFsReport(Budget_WTYWFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY11SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetWTYWFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetSBGZFsReport(Budget_SBGZFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY12SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetSBGZFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetWXFsReport(Budget_WXFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY13SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetWXFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetQTFsReport(Budget_QTFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY14SheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetQTFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetCGFsReport(Budget_CGFs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            // Budget_CGF rows go to the sheet 预工附表14附表(出国), matching the Budget_CGF case in
            // GetSheetName.
            string sheetname = _FY14oneSheetName;
            ISheet sheet = GetSheet(sheetname);
            _exportexcel.GetCGFExcelReport(ref sheet, linetoshow);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }
        public bool GetZFCGsReport(Budget_ZFCGs linetoshow)
        {
            if (linetoshow == null || linetoshow.Count == 0)
            {
                return true;
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _FY15SheetName;
            ISheet sheet = GetSheet(sheetname);
            // Unlike GetFYsReport, this call passes the flag as a fixed false rather than taking
            // it from the caller.
            _exportexcel.GetZFCGExcelReport(ref sheet, linetoshow, false);
            Sheetsort(sheetname);

            _Finishtemplatesheetnames.Add(sheetname);
            return true;
        }

        /// <summary>
        /// Maps the runtime type name of the first row to a template sheet name; only the first
        /// element is inspected, so a list is assumed to hold one row type.
        /// </summary>
        private string GetSheetName<T>(SortedBindingList<T> linetoshow)
            where T : Csla.BusinessBase<T>, ICGSBGTBase, ICGSBGTBaseForExcel
        {
            string sheetname = "";
            System.Type t = null;
            // The loop exits after one item; an empty list would leave t null and make t.Name
            // throw, which is why GetFYsReport returns before calling this on an empty list.
            foreach (T item in linetoshow)
            {
                t = item.GetType();
                break;
            }


            // The name is the bare class name without namespace, compared case-sensitively by the
            // switch; unlisted names fall to the default empty string.
            switch (t.Name.Trim())
            {
                case "Budget_BGF":
                    sheetname = _FY2SheetName;
                    break;
                case "Budget_YSF":
                    sheetname = _FY3SheetName;
                    break;
                case "Budget_SDF":
                    sheetname = _FY4SheetName;
                    break;
                case "Budget_YDF":
                    sheetname = _FY5SheetName;
                    break; ;
                case "Budget_JTF":
                    sheetname = _FY6SheetName;
                    break; ;
                case "Budget_CHLF":
                    sheetname = _FY7SheetName;
                    break; ;
                case "Budget_HYF":
                    sheetname = _FY8SheetName;
                    break;
                case "Budget_CLF":
                    sheetname = _FY9SheetName;
                    break;
                case "Budget_LWF":
                    sheetname = _FY10SheetName;
                    break;
                case "Budget_WTYWF":
                    sheetname = _FY11SheetName;
                    break;
                case "Budget_SBGZF":
                    sheetname = _FY12SheetName;
                    break;
                case "Budget_WXF":
                    sheetname = _FY13SheetName;
                    break;
                case "Budget_QTF":
                    sheetname = _FY14SheetName;
                    break;
                case "Budget_CGF":
                    sheetname = _FY14oneSheetName;
                    break;
                case "Budget_ZFCG":
                    sheetname = _FY15SheetName;
                    break;
                default:
                    sheetname = "";
                    break;
            }

            if (t.Name.Equals("Budget_BGF"))
            {
                sheetname = _FY2SheetName;
            }
            return sheetname;
        }

        /// <summary>
        /// Looks a sheet up by name in the loaded workbook, with three failure modes: an empty name
        /// and a missing workbook throw ArgumentException (the latter with no message), and a name
        /// the template lacks throws NotImplementedException naming the sheet.
        /// </summary>
        private ISheet GetSheet(string sheetname)
        {
            if (string.IsNullOrEmpty(sheetname))
            {
                throw new ArgumentException("表名为空!");
            }
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException();
            }
            ISheet sheet = _hssfworkbook.GetSheet(sheetname);
            if (sheet == null)
            {
                throw new NotImplementedException("未找到" + sheetname + "模板!");
            }
            return sheet;
        }





    }//end class
}
