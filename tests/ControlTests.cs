using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BudgetCompile.Control;
using BudgetCompile.Library.Map;
using Xunit;

namespace BudgetCompile.Tests
{
    // J20 (single-machine MapSheetList) and J21 (ProjectSheetControl with its LocusEffectsProvider).
    public class ControlTests
    {
        // Area coefficient table as the single-machine DB gives it (columns by index 0-16). MapSheetList keeps
        // the first table it is given (static), so every test uses this one.
        static readonly DataTable Dqtzxs = MakeTable();
        /// <summary>
        /// Builds the table from "name:type" pairs, where "i" means int, "d" means decimal and
        /// anything else means string. Columns are added in order, so their indexes are 0-16 as
        /// listed.
        /// </summary>
        static DataTable MakeTable()
        {
            var t = new DataTable();
            foreach (var c in new[] { "ID:i", "M_NUMBER:s", "MIANJI:d", "ZHOUCHANG:d", "AREANAME:s", "CLASS:d", "QUOTIETY:d", "COLOR:i",
                "WSP_JIDU_DU:i", "WSP_JIDU_FEN:i", "JINGDU_VALUE:i", "WSP_WEIDU_DU:i", "WSP_WEIDU_FEN:i", "WEIDU_VALUE:i", "MAPNAME:s", "PROVINCE:s", "BOROUGH:s" })
            {
                var p = c.Split(':');
                t.Columns.Add(p[0], p[1] == "i" ? typeof(int) : p[1] == "d" ? typeof(decimal) : typeof(string));
            }
            // id, SW corner in minutes east of 110°00' / north of 30°00', coefficient, landform class, colour.
            // A 3x3 grid of 15'x10' sheets (110°00'-110°45', 30°00'-30°30'); ids 2 and 3 share a cell; id 11 lies outside.
            object[][] s = {
                new object[] { 1, 0, 0, 1.0m, 1.5m, 1015 }, new object[] { 2, 15, 0, 1.1m, 2.0m, 1111 },
                new object[] { 3, 15, 0, 1.2m, 0m, 1212 }, new object[] { 4, 30, 0, 1.0m, 5.5m, 1313 },
                new object[] { 5, 0, 10, 2.0m, 4.0m, 1414 }, new object[] { 6, 15, 10, 1.3m, 3.0m, 1515 },
                new object[] { 7, 30, 10, 2.1m, 4.5m, 1616 }, new object[] { 8, 0, 20, 2.2m, 5.0m, 1717 },
                new object[] { 9, 15, 20, 2.3m, 5.0m, 1818 }, new object[] { 10, 30, 20, 2.4m, 5.0m, 1919 },
                new object[] { 11, 120, 0, 9.9m, 1.0m, 2020 } };
            foreach (var r in s)
            {
                // 6600 and 1800 are 110° and 30° in minutes, so each sheet's corner is held as
                // total minutes. For sheet 6, e = 6615 gives 110°15' (6615/60, 6615%60) and n =
                // 1810 gives 30°10'.
                int e = 6600 + (int)r[1], n = 1800 + (int)r[2];
                // r[4] goes to CLASS and r[3] to QUOTIETY, the reverse of their order in the rows.
                // MIANJI and ZHOUCHANG are 100+id and 40+id, so sheet 6 reads back 106 and 46.
                t.Rows.Add(r[0], "H49E00" + r[0], 100m + (int)r[0], 40m + (int)r[0], "区带" + r[0], r[4], r[3], r[5],
                    e / 60, e % 60, e, n / 60, n % 60, n, "图幅" + r[0], "省" + r[0], "县" + r[0]);
            }
            return t;
        }

        /// <summary>
        /// Clears the static cache first, so every call builds a new list from Dqtzxs instead of
        /// returning the previous one. The NotSame assert relies on this.
        /// </summary>
        static MapSheetList Sheets()
        {
            MapSheetList.InvalidateCache();
            return MapSheetList.GetMapSheetList(Dqtzxs, 110, 0, 30, 0, 110, 30, 30, 20);
        }

        /// <summary>
        /// A point at 110°jf', 30°wf'. Every test point lies in that degree, so only the minutes
        /// vary.
        /// </summary>
        static ProjectSheetControl.MapPoint P(int jf, int wf)
        {
            return new ProjectSheetControl.MapPoint { Jingdu_du = 110, Jingdu_fen = jf, Weidu_du = 30, Weidu_fen = wf };
        }

        /// <summary>
        /// A Manual start position is needed, or Show would move the form and its Bounds would not
        /// hold. The form is shown and pumped before the map and points are set.
        /// </summary>
        static ProjectSheetControl OnForm(Form form, MapSheetList maps, params ProjectSheetControl.MapPoint[] pts)
        {
            var c = new ProjectSheetControl();
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(10, 10, 400, 320);
            form.Controls.Add(c);
            form.Show();
            Application.DoEvents();
            c.Maplist = maps;
            c.Projectpoints = pts.ToList();
            return c;
        }

        /// <summary>
        /// Pumps messages on the test thread so the control's timer-driven work can run. It gives
        /// up after ms, leaving the caller's assert to report the failure.
        /// </summary>
        static void PumpUntil(Func<bool> done, int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        // The project triangle 110°10'/30°01', 110°37'/30°01', 110°22'/30°16'. Cells are 21x14 px (x capped at 21, y=14),
        // origin 46 px: vertices at (60,86), (97,86), (76,65). It covers the bottom row (cols 0,1,2) and the middle
        // cell; at the row line y=74 its edges are at x=69 and x=85, inside col 1 (67..88), so the middle-row
        // cols 0 and 2 and the top row stay out.
        static readonly ProjectSheetControl.MapPoint[] Triangle = { P(10, 1), P(37, 1), P(22, 16) };

        [Fact]
        public void MapSheetListSingleMachine()
        {
            var list = Sheets();
            // 14 is the ten sheets in the box plus four edge sheets in E, S, W, N order, which
            // indexes 10-13 check.
            Assert.Equal(14, list.Count); // ids 1-10 in the box, id 11 outside; then E, S, W, N
            var s6 = list.Single(m => m.Id == 6);
            Assert.Equal(new object[] { "H49E006", "图幅6", "区带6", "县6", "省6", 106m, 46m, 3.0m, 1.3m, 1515, 110, 15, 30, 10 },
                new object[] { s6.Number, s6.MapName, s6.ArearName, s6.Borough, s6.Province, s6.MianJi, s6.ZhouChang, s6.Class,
                    s6.Quotiety, s6.Color, s6.WSP_JINGDU_DU, s6.WSP_JINGDU_FEN, s6.WSP_WEIDU_DU, s6.WSP_WEIDU_FEN });
            Assert.Equal(30, list[10].WSP_JINGDU_FEN); // east-most sheets start at 110°30'
            Assert.Equal(0, list[11].WSP_WEIDU_FEN);   // south-most at 30°00'
            Assert.Equal(0, list[12].WSP_JINGDU_FEN);  // west-most at 110°00'
            Assert.Equal(20, list[13].WSP_WEIDU_FEN);  // north-most at 30°20'
            // The same arguments while the cache is live return the cached instance itself.
            Assert.Same(list, MapSheetList.GetMapSheetList(Dqtzxs, 110, 0, 30, 0, 110, 30, 30, 20));
            Assert.NotSame(list, Sheets());
            MapSheetList.InvalidateCache();
            // The cache is cleared first; otherwise the cached list would come back for any
            // arguments.
            Assert.Empty(MapSheetList.GetMapSheetList(Dqtzxs, 120, 0, 40, 0, 120, 30, 40, 20)); // a box with no sheet
        }

        [Fact]
        public void CalArearAndBeacon()
        {
            using (var form = new Form())
            {
                var c = OnForm(form, Sheets(), Triangle);
                c.Parentform = form;
                c.Start(false);
                c.CalArear();
                Assert.Equal(4, c.Num); // four cells; ids 2 and 3 share one
                Assert.Equal(new[] { 1.0m, 1.1m, 1.2m, 1.3m }, c.Arear_list.OrderBy(d => d));
                Assert.Equal(new[] { 1.5m, 2.0m, 3.0m }, c.Landform_list.OrderBy(d => d)); // classes 0 and 5.5 left out
                Image img = c.GetImage();
                Assert.NotNull(img);
                Assert.Equal(c.Size, img.Size);
                // Read from the returned bitmap, so the colour does not depend on what is on
                // screen.
                Assert.Equal(Color.FromArgb(162, 139, 199), ((Bitmap)img).GetPixel(50, 80)); // drawn, not read off the screen

                // beacon centred on the outline's bounds (60,65)-(97,86): centre (78,75), 64x64 form
                var beacons = form.OwnedForms.ToList();
                Assert.Single(beacons);
                Assert.True(beacons[0].Visible);
                Point mid = c.PointToScreen(new Point(78, 75));
                // The 64x64 form is centred by offsetting 32 px each way from the screen point of
                // (78,75).
                Assert.Equal(new Rectangle(mid.X - 32, mid.Y - 32, 64, 64), beacons[0].Bounds);
                // The 5000 ms limit is well above the 1000 ms the 25 frames take.
                PumpUntil(() => beacons[0].IsDisposed, 5000); // 25 frames of 40 ms
                Assert.True(beacons[0].IsDisposed);
            }
        }

        [Fact]
        public void PaintedImageAndLandformColours()
        {
            using (var form = new Form())
            {
                var c = OnForm(form, Sheets(), Triangle);
                c.Start();
                // Refresh paints synchronously, so Num and Arear_list are filled when it returns.
                c.Refresh(); // the Paint handler draws the grid, captures it and counts the covered cells
                Assert.Equal(4, c.Num);
                Assert.Equal(new[] { 1.0m, 1.1m, 1.2m, 1.3m }, c.Arear_list.OrderBy(d => d));
                var img = (Bitmap)c.GetImage();
                Assert.Equal(Color.FromArgb(162, 139, 199), img.GetPixel(50, 80)); // sheet 1, colour 1015 / 100 = 10
                Assert.Equal(Color.FromArgb(0, 0, 0), img.GetPixel(60, 86));       // outline at the first vertex
                c.LandFormColor = true;
                // The covering form has the same bounds as the control's form. A screen capture
                // would see this cover, not the map.
                using (var cover = new Form { StartPosition = FormStartPosition.Manual, Bounds = form.Bounds })
                {
                    cover.Show(); // another window over the control: the image is still the map
                    Application.DoEvents();
                    c.Refresh();
                }
                img = (Bitmap)c.GetImage();
                Assert.Equal(Color.FromArgb(0, 128, 0), img.GetPixel(50, 80));     // 1015 % 100 = 15: green
            }
        }

        [Fact]
        public void HoverAndLeave()
        {
            using (var form = new Form())
            {
                var c = OnForm(form, Sheets(), Triangle);
                c.Start();
                c.Refresh();
                // OnMouseMove and OnMouseLeave are protected on Control, so they are called
                // through reflection.
                Action<string, EventArgs> raise = (on, a) =>
                    typeof(System.Windows.Forms.Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { a });
                // Reads the screen pixel, not GetImage, because the hover highlight is checked on
                // the visible control.
                Func<Color> at5080 = () =>
                {
                    using (var b = new Bitmap(1, 1))
                    {
                        using (var g = Graphics.FromImage(b))
                            g.CopyFromScreen(c.PointToScreen(new Point(50, 80)), Point.Empty, new Size(1, 1));
                        return b.GetPixel(0, 0);
                    }
                };
                Color sheet1 = Color.FromArgb(162, 139, 199);
                // x = 40 is left of the 46 px origin, so no sheet is under the pointer.
                raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 40, 80, 0)); // margin left of sheet 1
                Assert.Equal(sheet1, at5080());
                raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 50, 80, 0)); // on sheet 1: highlighted
                Assert.NotEqual(sheet1, at5080());
                raise("OnMouseLeave", EventArgs.Empty);                                     // its own colour back
                Assert.Equal(sheet1, at5080());
            }
        }

        [Fact]
        public void LandformDefaultsWhenNoClassFits()
        {
            using (var form = new Form())
            {
                // only in the bottom-right cell (sheet 4, class 5.5 > 5): the nine default classes are offered
                var c = OnForm(form, Sheets(), P(33, 2), P(42, 2), P(40, 7));
                // CalArear is called without Start and still fills Num and the lists.
                c.CalArear();
                Assert.Equal(1, c.Num);
                Assert.Equal(new[] { 1.0m }, c.Arear_list);
                Assert.Equal(new[] { 1.0m, 1.5m, 2.0m, 2.5m, 3.0m, 3.5m, 4.0m, 4.5m, 5.0m }, c.Landform_list);
            }
        }

        [Fact]
        public void StartErrors()
        {
            TestEnv.CreateDatabases();
            MapSheetList.InvalidateCache();
            // Uses the server overload, which needs the databases TestEnv creates.
            var none = MapSheetList.GetMapSheetList(1, 0, 1, 0, 1, 0, 1, 0); // server list with no sheets
            using (var form = new Form())
            {
                var c = OnForm(form, none, Triangle);
                Assert.Equal("Maplist参数值不正确!", Assert.Throws<ArgumentException>(() => c.CalArear()).Message);

                c.Maplist = Sheets();
                // (100 - 92) / 3 rounds down to 2.
                c.Size = new Size(100, 100); // (100-46*2)/3 columns = 2 px per sheet < 5
                Assert.Equal("所绘制的图太大或屏幕的绘图区域太小，不能绘制!", Assert.Throws<ArgumentException>(() => c.Start()).Message);
                c.CalArear(); // off screen it draws on 10000 px: fits
                Assert.Equal(4, c.Num);
            }
        }
    }
}
