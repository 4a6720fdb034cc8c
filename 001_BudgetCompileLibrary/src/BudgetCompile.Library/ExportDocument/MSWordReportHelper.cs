/*
 * Produces one Word report for a project budget. The constructor checks its arguments, resolves
 * the template path and starts a hidden Word instance. It then creates a new document from the
 * template and hands Word and the document to MSWordReport. GetFYGJHZsReport and GetGZSDsReport
 * each fill one template table through MSWordReport, save the document to the report path, and
 * then close it and quit Word in a finally block, so an instance serves a single report call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Word = Microsoft.Office.Interop.Word;

namespace BudgetCompile.Library.ExportDocument
{
    /// <summary>
    /// 导出项目通用word（ExportExcelHelper的word版本），BudgetCompile.Library.ExportDocument.ExportExcelWordHelper使用此文件。
    /// 通过Word打开模板，由MSWordReport填写模板中的表格，再保存到报表文件。
    /// </summary>
    public class MSWordReportHelper
    {
        private ProjectBudget _prjbgt;
        private string _WordTemplateFileName;
        private Word._Application _wordApp;
        private Word._Document _wordDoc;
        private MSWordReport _msword;
        /// <summary>
        /// Word tables are numbered from 1: GetFYGJHZsReport fills the first table of the template
        /// and GetGZSDsReport the second.
        /// </summary>
        private int _FYGJHZsTableIndex = 1;
        private int _GZSDsTableIndex = 2;
        private string _wordpathname = string.Empty;

        /// <summary>
        /// 导出项目通用word
        /// </summary>
        /// <param name="p">项目</param>
        /// <param name="WordTemplateFile">通用模板存放目录</param>
        /// <param name="wordpathname">存放word文件,包含存放文件名字，存放目录</param>
        public MSWordReportHelper(ProjectBudget p, string WordTemplateFile, string wordpathname)
        {
            if (p == null || string.IsNullOrEmpty(WordTemplateFile))
            {
                throw new ArgumentException("项目信息或模板目录为空!");
            }
            _prjbgt = p;
            if (string.IsNullOrEmpty(wordpathname))
            {
                throw new ArgumentException("报表目录为空！");
            }
            _wordpathname = wordpathname;

            // 模板名以"\"开头，拼接时去掉以便在各系统上使用
            _WordTemplateFileName = Path.Combine(WordTemplateFile, Help.ExportHelper.GetTemplateName(_prjbgt, false).TrimStart('\\'));
            // This check runs before Word is started, so a missing template fails without
            // launching a Word process.
            if (!File.Exists(_WordTemplateFileName))
            {
                throw new ArgumentException(_WordTemplateFileName + ",没有此文件！");
            }

            // The document must exist first, because MSWordReport is built over the running Word
            // application and this document.
            InitializeDocument();
            _msword = new MSWordReport(_prjbgt, _wordApp, _wordDoc);
        }

        private void InitializeDocument()
        {
            _wordApp = new Word.ApplicationClass();
            _wordApp.Visible = false;
            object template = _WordTemplateFileName;
            // Documents.Add with a template opens a new, unsaved document based on it, leaving the
            // template file unchanged; only SaveAs writes the result, to the report path.
            _wordDoc = _wordApp.Documents.Add(ref template);
            if (_wordDoc == null)
            {
                throw new FileNotFoundException("找不到模板文件!");
            }
        }

        /// <summary>
        /// 保存报表
        /// </summary>
        private bool GetReportFile()
        {
            try
            {
                object filename = _wordpathname;
                _wordDoc.SaveAs(ref filename);
                return true;
            }
            catch (Exception ex)
            {
                // Callers see any save failure as NotImplementedException carrying the original
                // message, not as the COM exception.
                throw new NotImplementedException("未能输出报表" + ex.Message);
            }
        }

        /// <summary>
        /// 关闭文档并退出word
        /// </summary>
        private void Quit()
        {
            object savechanges = false;
            object missing = System.Reflection.Missing.Value;
            // Closing with savechanges false discards changes without prompting; after a
            // successful SaveAs nothing is lost.
            _wordDoc.Close(ref savechanges);
            _wordApp.Quit(ref missing);
        }

        /// <summary>
        /// 输出经费预算总表，保存报表，退出word
        /// </summary>
        public bool GetFYGJHZsReport(Budget_FYGJHZs linetoshow, List<CostDirectory> CurCostDirectorys)
        {
            try
            {
                // The table is filled only when the project has rows of this kind and there are
                // rows to show; otherwise the template table is saved unchanged.
                if (_prjbgt.FYGJHZs != null && _prjbgt.FYGJHZs.Count > 0 && linetoshow != null && linetoshow.Count > 0)
                {
                    Word.Table table = GetTable(_FYGJHZsTableIndex);
                    _msword.GetBudget_FYGJHZExcelReport(ref table, linetoshow, CurCostDirectorys);
                }
                return GetReportFile();
            }
            finally
            {
                // This runs whether filling or saving throws, so the hidden Word process is ended,
                // and any exception still propagates afterwards.
                Quit();
            }
        }

        /// <summary>
        /// 输出工作手段表，保存报表，退出word
        /// </summary>
        public bool GetGZSDsReport(Budget_GZSDs linetoshow)
        {
            try
            {
                if (_prjbgt.GZSDs != null && _prjbgt.GZSDs.Count > 0 && linetoshow != null && linetoshow.Count > 0)
                {
                    Word.Table table = GetTable(_GZSDsTableIndex);
                    _msword.GetBudget_GZSDsExcelReport(ref table, linetoshow);
                }
                return GetReportFile();
            }
            finally
            {
                Quit();
            }
        }

        private Word.Table GetTable(int tableindex)
        {
            if (_wordDoc == null)
            {
                throw new ArgumentException("word数据为空!");
            }
            Word.Table table = _wordDoc.Tables[tableindex];
            if (table == null)
            {
                throw new NotImplementedException("未找到第" + tableindex + "个表格模板!");
            }
            return table;
        }
    }//end class
}
