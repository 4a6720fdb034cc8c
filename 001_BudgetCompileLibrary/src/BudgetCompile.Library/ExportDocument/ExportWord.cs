/*
 * Writes the budget compilation notes of a ProjectBudget to a Word .docx file using NPOI's XWPF
 * model. All content goes into a single paragraph as a sequence of runs: a bold title, then five
 * bold indented headings, each followed by a plain run with the matching project text field. Every
 * run ends with a carriage return, so each heading and text block starts on its own line.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using XWPF = NPOI.XWPF.UserModel;

namespace BudgetCompile.Library.ExportDocument
{
    public class ExportWord
    {
        /// <summary>
        /// 编制说明
        /// </summary>
        /// <param name="prjbgt"></param>
        /// <param name="path"></param>
        public static void GetBudgetCompileDoc(ProjectBudget prjbgt,string path)
        {
            // A null project returns silently, so no file is created and the caller gets no error.
            if (prjbgt == null)
            {
                return;
            }
            
            try
            {
                XWPF.XWPFDocument Document = new XWPF.XWPFDocument();
                // Only one paragraph is created; the line breaks come from AddCarriageReturn, not
                // from separate paragraphs.
                XWPF.XWPFParagraph para = Document.CreateParagraph();
                XWPF.XWPFRun run1 = para.CreateRun();
                run1.FontFamily = "宋体";
                run1.FontSize = 14;
                run1.IsBold = true;
                run1.SetText("一、项目编制说明");
                run1.AddCarriageReturn();

                XWPF.XWPFRun run2 = para.CreateRun();
                run2.FontFamily = "宋体";
                run2.FontSize = 14;
                run2.IsBold = true;
                // Headings are indented with four leading spaces in the text rather than by
                // paragraph formatting.
                run2.SetText("    (一)项目概况");
                run2.AddCarriageReturn();

                XWPF.XWPFRun run3 = para.CreateRun();
                run3.FontFamily = "宋体";
                run3.FontSize = 14;
                // The project field text is placed as is, in 14-point 宋体 without bold.
                run3.SetText(prjbgt.DOC1_XMGK);
                run3.AddCarriageReturn();

                XWPF.XWPFRun run4 = para.CreateRun();
                run4.FontFamily = "宋体";
                run4.FontSize = 14;
                run4.IsBold = true;
                run4.SetText("    (二)预算编制依据");
                run4.AddCarriageReturn();

                XWPF.XWPFRun run5 = para.CreateRun();
                run5.FontFamily = "宋体";
                run5.FontSize = 14;
                run5.SetText(prjbgt.DOC2_YSBZYJ);
                run5.AddCarriageReturn();

                XWPF.XWPFRun run6 = para.CreateRun();
                run6.FontFamily = "宋体";
                run6.FontSize = 14;
                run6.IsBold = true;
                run6.SetText("    (三)采用的费用标准和测算依据");
                run6.AddCarriageReturn();

                XWPF.XWPFRun run7 = para.CreateRun();
                run7.FontFamily = "宋体";
                run7.FontSize = 14;
                run7.SetText(prjbgt.DOC3_FYBJ_CSYJ);
                run7.AddCarriageReturn();

                XWPF.XWPFRun run8 = para.CreateRun();
                run8.FontFamily = "宋体";
                run8.FontSize = 14;
                run8.IsBold = true;
                run8.SetText("    (四)项目预算的合理性及可靠性分析");
                run8.AddCarriageReturn();

                XWPF.XWPFRun run9 = para.CreateRun();
                run9.FontFamily = "宋体";
                run9.FontSize = 14;
                run9.SetText(prjbgt.DOC4_HLX_KKXFX);
                run9.AddCarriageReturn();

                XWPF.XWPFRun run10 = para.CreateRun();
                run10.FontFamily = "宋体";
                run10.FontSize = 14;
                run10.IsBold = true;
                run10.SetText("    (五)需要说明的问题");
                run10.AddCarriageReturn();

                XWPF.XWPFRun run11 = para.CreateRun();
                run11.FontFamily = "宋体";
                run11.FontSize = 14;
                run11.SetText(prjbgt.DOC5_XYSMWT);
                run11.AddCarriageReturn();




                // FileMode.Create creates the file or overwrites an existing one; the using block
                // closes it after writing.
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    Document.Write(fs);
                }
                
            }
            catch (Exception ex)
            {
                // Any failure, including an unwritable path, is rethrown as
                // NotImplementedException with the original exception kept as InnerException.
                throw new NotImplementedException(ex.Message, ex);
            }
        }
    }
}//end class
