/*
 * Exports one project summary table into the sheet 项目汇总 of an .xls template. There are two
 * constructors, one taking the cost summary table and one the wage summary table; each stores only
 * its own table and leaves the other field null. Both load the template into one HSSFWorkbook and
 * give it to an ExportExcel writer. The caller then calls the report method that matches the
 * constructor used, GetFYGJHZsReport or GetGZSDHZsReport, and finally GetReportFile to save;
 * calling the mismatched method finds its table null and returns true without writing.
 */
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
    public class ExportProjectHZExcelHelper
    {
        /// <summary>
        /// Set only by the first constructor; null when the object was built with the wage table.
        /// </summary>
        private DataSetFYHZ.DataTableFYHZDataTable _prjbgt;
        /// <summary>
        /// Set only by the second constructor.
        /// </summary>
        private DataSetFYHZ.DataTableGZSDHZDataTable _prjbgtGZSD;
        private string _ExcelTemplateFileName;
        private HSSFWorkbook _hssfworkbook;
        private ExportExcel _exportexcel;
        private ISheet _sheet;
        private IFont _nfont;
        private int _reportIndex;
        private Dictionary<int, string> _reportIndexName;
        private List<string> _Finishtemplatesheetnames;
        private object _linetoshow;
        private bool _dxfysheetisfirst = true;
        /// <summary>
        /// Both report methods write to this same sheet, so one instance produces one kind of
        /// summary.
        /// </summary>
        private string _AllFYsSheetName = "项目汇总";
        private string _excelpathname = string.Empty;

        /// <summary>
        /// 导出项目汇总excel
        /// </summary>
        /// <param name="p">项目</param>
        /// <param name="ExcelTemplateFile">通用模板存放目录</param>
        /// <param name="excelpathname">存放excel文件,包含存放文件名字(规定文件名称,带有年份的文件名)，存放目录</param>
        public ExportProjectHZExcelHelper(DataSetFYHZ.DataTableFYHZDataTable p, string ExcelTemplateFile, string excelpathname)
        {
            // Here the argument is a full template file path, not a directory, and it must exist
            // on disk.
            if (p == null || string.IsNullOrEmpty(ExcelTemplateFile))
            {
                throw new System.ArgumentException("项目信息或模板目录为空!");
            }
            _prjbgt = p;
            if (!System.IO.File.Exists(ExcelTemplateFile))
            {
                throw new System.ArgumentException(ExcelTemplateFile + ",没有此文件！");
            }
            if (string.IsNullOrEmpty(excelpathname))
            {
                throw new System.ArgumentException("报表目录为空！");
            }
            _excelpathname = excelpathname;

            _ExcelTemplateFileName = ExcelTemplateFile;
            InitializeWorkbook();
            _Finishtemplatesheetnames = new List<string>();
            _reportIndexName = new Dictionary<int, string>();
            _exportexcel = new ExportExcel(_hssfworkbook);
        }
        /// <summary>
        /// 工资身底
        /// </summary>
        /// <param name="p"></param>
        /// <param name="ExcelTemplateFile"></param>
        /// <param name="excelpathname"></param>
        public ExportProjectHZExcelHelper(DataSetFYHZ.DataTableGZSDHZDataTable p, string ExcelTemplateFile, string excelpathname)
        {
            if (p == null || string.IsNullOrEmpty(ExcelTemplateFile))
            {
                throw new System.ArgumentException("项目信息或模板目录为空!");
            }
            _prjbgtGZSD = p;
            if (!System.IO.File.Exists(ExcelTemplateFile))
            {
                throw new System.ArgumentException(ExcelTemplateFile + ",没有此文件！");
            }
            if (string.IsNullOrEmpty(excelpathname))
            {
                throw new System.ArgumentException("报表目录为空！");
            }
            _excelpathname = excelpathname;

            _ExcelTemplateFileName = ExcelTemplateFile;
            // Identical setup to the first constructor apart from which table is stored.
            InitializeWorkbook();
            _Finishtemplatesheetnames = new List<string>();
            _reportIndexName = new Dictionary<int, string>();
            _exportexcel = new ExportExcel(_hssfworkbook);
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
                // Opened read-only; the template file stays unchanged and all edits stay in memory
                // until GetReportFile.
                FileStream file = new FileStream(filepathname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                this._hssfworkbook = new HSSFWorkbook(file);
            }
            catch (System.IO.FileNotFoundException nofile)
            {
                throw nofile;
            }

            if (this._hssfworkbook == null)
            {
                throw new System.IO.FileNotFoundException("找不到模板文件!");
            }
            // Template document properties are replaced by fresh ones.
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();

            dsi.Company = "示例单位";
            this._hssfworkbook.DocumentSummaryInformation = dsi;
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "地质矿产调查评价项目";
            this._hssfworkbook.SummaryInformation = si;
        }

        public bool GetReportFile()
        {
            try
            {
                // FileMode.Create creates or truncates the output file; the using block closes it
                // even if Write throws, and any error is rethrown as NotImplementedException with
                // the original message.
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

        /// <summary>
        /// An empty name or missing workbook throws ArgumentException; a name absent from the
        /// template throws NotImplementedException.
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

        public bool GetFYGJHZsReport()
        {
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _AllFYsSheetName;
            // The sheet is fetched before the data check, so a template without 项目汇总 throws even
            // when there are no rows to write.
            ISheet sheet = GetSheet(sheetname);
            // A null table, e.g. after the wage-table constructor, or an empty one returns true
            // and leaves the template sheet untouched.
            if (_prjbgt == null || _prjbgt.Count == 0)
            {
                return true;
            }
            _exportexcel.GetProFYHZExcelReport(ref sheet, _prjbgt);
            return true;
        }
        public bool GetGZSDHZsReport()
        {
            if (this._hssfworkbook == null)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            string sheetname = _AllFYsSheetName;
            ISheet sheet = GetSheet(sheetname);
            // Mirrors GetFYGJHZsReport: a null table after the cost-table constructor returns true
            // without writing.
            if (_prjbgtGZSD == null || _prjbgtGZSD.Count == 0)
            {
                return true;
            }
            // ExportExcel receives the sheet by ref and fills it from the wage summary rows.
            _exportexcel.GetProGZSDHZExcelReport(ref sheet, _prjbgtGZSD);
            return true;
        }
    }//end class
}
