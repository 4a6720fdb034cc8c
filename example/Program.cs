/*
 * Runs the budget library once as a console program. It first rebuilds three SQLite databases from
 * scripts beside the executable. It then saves a new project budget, reloads it by Id and prints
 * its name and two sums. Next it fills the Excel report from the Templates folder. Finally it
 * hosts the map-sheet control in a form that saves its picture and closes itself. Main returns 0
 * after that form ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using BudgetCompile.Control;
using BudgetCompile.Library;
using BudgetCompile.Library.Help;
using BudgetCompile.Library.Map;
using Csla;
using Mono.Data.Sqlite;

namespace BudgetCompile.Example
{
    /// <summary>
    /// Creates the databases, saves and fetches a budget, prints its totals, writes the Excel report
    /// to the path given on the command line and the map-sheet image beside it.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that calls
        /// Application.Run.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The report path is resolved before the working directory changes. A relative
            // argument therefore points into the caller's directory, not the program folder.
            string report = Path.GetFullPath(args.Length > 0 ? args[0] : "budget.xls");
            Directory.CreateDirectory(Path.GetDirectoryName(report));
            // The connection strings use bare file names, so this step makes every ".db" file land
            // in the program folder.
            Directory.SetCurrentDirectory(dir);
            foreach (string db in new[] { "BudgetCompile", "Security", "BudgetStandard" })
            {
                // Each database is removed and rebuilt from Database/<name>.sql on every run.
                // File.Delete does not throw when the file is missing, so the first run also
                // works.
                File.Delete(db + ".db");
                using (var cn = new SqliteConnection("Data Source=" + db + ".db"))
                using (var cm = cn.CreateCommand())
                {
                    cn.Open();
                    cm.CommandText = File.ReadAllText(Path.Combine(dir, "Database", db + ".sql"));
                    cm.ExecuteNonQuery();
                }
            }
            // signing in belongs to the host program
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("example"), new[] { "Administrator" });

            ProjectBudget pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = "示例区域地质调查";
            pb.UnitLongName = "示例单位";
            pb.TheYear = 2026;
            pb.TheType = ProjectBudget.BudgetType.YILEI;
            Budget_BGF bgf = Budget_BGF.NewBudget_BGF();
            bgf.Name = "打印纸"; bgf.MeasurementUnits = "包"; bgf.Price = 25; bgf.Number = 40; bgf.Classify = "F10";
            pb.BGFs.InsertItem(bgf);
            Budget_LWF lwf = Budget_LWF.NewBudget_LWF();
            lwf.Name = "专家咨询"; lwf.FWNR = "设计评审"; lwf.ZCYQ = "高级工程师"; lwf.Price = 1500; lwf.Number = 6; lwf.Classify = "F50";
            pb.LWFs.InsertItem(lwf);
            // Save returns the saved object, and pb is replaced with it. The Id read next comes
            // from that returned object.
            pb = pb.Save();

            // The budget is fetched again from the database, so the printed figures are the stored
            // ones rather than the in-memory ones.
            ProjectBudget back = ProjectBudget.GetProjectBudget(pb.Id);
            Console.WriteLine("项目: {0} ({1})", back.ProjectName, back.UnitLongName);
            Console.WriteLine("办公费: {0} 万元", LPBgtSumHelp.GetSumBGF(back.BGFs));
            Console.WriteLine("咨询劳务费: {0} 万元", LPBgtSumHelp.GetSumLWF(back.LWFs));

            var excel = new BudgetCompile.Library.ExportDocument.ExportExcelHelper(back, Path.Combine(dir, "Templates"), report);
            excel.GetFYsReport(new SortedBindingList<Budget_BGF>(back.BGFs), false);
            excel.GetLWFsReport(back.LWFs);
            // GetReportFile is called last, after both sheets have been filled.
            excel.GetReportFile();
            Console.WriteLine("报表: " + report);

            string image = Path.ChangeExtension(report, ".png");
            ShowMap(image);
            Console.WriteLine("图幅: " + image);
            return 0;
        }

        /// <summary>
        /// Shows ProjectSheetControl over nine 15'x10' sheets and a project polygon, writes the image it draws.
        /// </summary>
        private static void ShowMap(string image)
        {
            var table = new DataTable();
            // Each entry is "column:type", where i gives int, d gives decimal, and anything else
            // gives string.
            foreach (var c in new[] { "ID:i", "NUMBER:s", "MIANJI:d", "ZHOUCHANG:d", "AREARNAME:s", "CLASS:d", "QUOTIETY:d", "COLOR:i",
                "WSP_JINGDU_DU:i", "WSP_JINGDU_FEN:i", "JINGDU_VALUE:i", "WSP_WEIDU_DU:i", "WSP_WEIDU_FEN:i", "WEIDU_VALUE:i", "MAPNAME:s", "PROVINCE:s", "BOROUGH:s" })
            {
                string[] nt = c.Split(':');
                table.Columns.Add(nt[0], nt[1] == "i" ? typeof(int) : nt[1] == "d" ? typeof(decimal) : typeof(string));
            }
            int id = 1;
            // Builds a 3×3 grid of sheets. Longitude minutes are i*15 (0, 15, 30) and latitude
            // minutes are j*10 (0, 10, 20). For i=1, JINGDU_VALUE is 116*60+15 = 6975. Arguments
            // are evaluated left to right, so the first row uses id 1 throughout (J50E001, COLOR
            // 101, 图幅1) before id++ moves it to 2.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    table.Rows.Add(id, "J50E00" + id, 400m, 80m, "示例地区", 1m + i, 1.1m + j / 10m, 100 + id,
                        116, i * 15, 116 * 60 + i * 15, 40, j * 10, 40 * 60 + j * 10, "图幅" + id++, "示例省", "示例县");
            MapSheetList maps = MapSheetList.GetMapSheetList(table, 116, 0, 40, 0, 116, 30, 40, 20);

            var control = new ProjectSheetControl { Dock = DockStyle.Fill, Maplist = maps };
            // The four corners run around a rectangle from 116°10' to 116°35' and from 40°05' to
            // 40°25'. With 15'×10' sheets, it overlaps all nine grid cells.
            control.Projectpoints = new List<ProjectSheetControl.MapPoint>
            {
                new ProjectSheetControl.MapPoint { Jingdu_du = 116, Jingdu_fen = 10, Weidu_du = 40, Weidu_fen = 5 },
                new ProjectSheetControl.MapPoint { Jingdu_du = 116, Jingdu_fen = 35, Weidu_du = 40, Weidu_fen = 5 },
                new ProjectSheetControl.MapPoint { Jingdu_du = 116, Jingdu_fen = 35, Weidu_du = 40, Weidu_fen = 25 },
                new ProjectSheetControl.MapPoint { Jingdu_du = 116, Jingdu_fen = 10, Weidu_du = 40, Weidu_fen = 25 },
            };
            var form = new Form { Text = "图幅", Width = 640, Height = 480 };
            form.Controls.Add(control);
            control.Parentform = form;
            // The drawing work is deferred to Shown, so the window and the docked control already
            // exist at their real size when the image is taken.
            form.Shown += delegate
            {
                control.Start();
                control.Refresh();
                control.CalArear();
                control.GetImage().Save(image, ImageFormat.Png);
                Console.WriteLine("项目所占图幅数: {0}, 地区调整系数: {1}", control.Num, string.Join(", ", control.Arear_list));
                // A Windows Forms timer ticks on the UI thread, so closing the form from Tick is
                // allowed. Closing ends Application.Run, and Main then returns.
                var close = new System.Windows.Forms.Timer { Interval = 1500 };
                close.Tick += delegate { close.Stop(); form.Close(); };
                close.Start();
            };
            Application.Run(form);
        }
    }
}
