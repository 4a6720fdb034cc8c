/*
 * Runs the budget, people and standards classes against the SQLite databases that
 * TestEnv.CreateDatabases prepares. Budgets with every kind of expense item are saved, fetched and
 * compared field by field, and land budgets are edited and deleted. The people facts cover users
 * with roles and projects, and persons assigned to projects. The standards facts read work ways,
 * land types, eco classes and map sheets from rows added with TestEnv.Exec. Each fact first
 * creates the databases and signs in with the roles it needs, because the factories and Save check
 * roles. The readers of standards cache their results, so facts invalidate the caches before
 * reading and again at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using BudgetCompile.Library;
using BudgetCompile.Library.Authorization;
using BudgetCompile.Library.Map;
using BudgetCompile.Library.Standard;
using BudgetCompile.Library.Standard.Land;
using Mono.Data.Sqlite;
using Xunit;
using BT = BudgetCompile.Library.ProjectBudget.BudgetType;

namespace BudgetCompile.Tests
{
    /// <summary>J1/J2: a project budget and its expense tables through NewProjectBudget, Save, GetProjectBudget.</summary>
    public class DatabaseBudgetTests
    {
        // a value the code writes but never reads back
        internal static object Scalar(string sql)
        {
            // Opens a connection of its own to BudgetCompile.db. ExecuteScalar returns the first
            // column of the first row, or null when there is none, and SQLite counts come back as
            // long, hence 0L below.
            using (var cn = new SqliteConnection("Data Source=" + Path.Combine(TestEnv.Dir, "BudgetCompile.db")))
            {
                cn.Open();
                using (var cm = cn.CreateCommand()) { cm.CommandText = sql; return cm.ExecuteScalar(); }
            }
        }

        // the fetched object has the (distinct) values set on the saved one
        private static void Same(object saved, object back, string props)
        {
            // Each space-separated name is looked up on each object's own type, so a misspelt name
            // gives a null PropertyInfo and a NullReferenceException rather than a failed
            // assertion. Assert.Equal compares list and dictionary properties item by item.
            foreach (var p in props.Split(' '))
                Assert.Equal(saved.GetType().GetProperty(p).GetValue(saved), back.GetType().GetProperty(p).GetValue(back));
        }

        [Fact]
        public void AllTablesRoundTrip()
        {
            // Administrator can both add and save the budget.
            TestEnv.CreateDatabases();
            TestEnv.SignIn("Administrator");
            var pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = "pj"; pb.ProjectCode = "P1"; pb.UnitLongName = "unit"; pb.TheYear = 2013;
            pb.TheType = BT.JIALEI_QITA; pb.GDJZ_Dgree = 6m; pb.Version = "2012"; pb.Land_ProjecttypeCode = "T1";
            // Each point is longitude then latitude in degrees, minutes and seconds, and the four
            // points make the polygon stored in Location.
            pb.GeoInfo = new List<string> { "110°30'0\",30°0'0\"", "111°0'0\",30°0'0\"", "111°0'0\",31°0'0\"", "110°30'0\",31°0'0\"" };
            pb.ArearDgrees = new List<decimal> { 1.1m, 1.3m }; pb.LandformDgrees = new List<decimal> { 2m, 3m };
            pb.CompilePerson = "c"; pb.CheckPerson = "k"; pb.Description = "d"; pb.Remark = "r"; pb.LY_SQ_CZBK = 11m; pb.LY_PF_QTZJ_JJY = 12m; pb.RYF_ALL = 21m; pb.CGF_ALL = 24m; pb.ThisyearBudget = 31.5m; pb.AllyearBudget = 62.25m;
            // This is set although this budget type loses it on Save, so the fetch can show it
            // gone.
            pb.Land_LevelConditions = new Dictionary<int, int> { { 1, 2 } };

            var gz = Budget_GZSD.NewBudget_GZSD();
            // The empty value in Condition has to come back empty, which Same checks along with
            // the other fields.
            gz.Code = "G1"; gz.Name = "gz"; gz.Condition = new Dictionary<string, string> { { "复杂", "中等" }, { "x", "" } };
            gz.ArearDegree = 1.2m; gz.BudgetStandard = 150.5m; gz.SysBudgetStandard = 140m; gz.Reason = "a"; gz.GZL_MeasurementUnits = "km2";
            gz.GZL_All = 300m; gz.GZL_ThisYear = 100m; gz.IsCooperation = true; gz.GDJZ_Base = true; gz.Remark = "b"; gz.ConditionDescription = "c"; gz.ReportName = "d"; pb.GZSDs.InsertItem(gz);
            var ryf = Budget_RYF.NewBudget_RYF();
            ryf.Name = "n"; ryf.WorkUnit = "u"; ryf.Duty = "d"; ryf.Age = 40; ryf.WorkEffect = "e"; ryf.WorkTime = 6m; ryf.RYFZCBZ = 8000m;
            ryf.ZCBZ = 3000m; ryf.JBGZ = 1m; ryf.JTBT = 2m; ryf.JJ = 3m; ryf.SHBZJF = 4m; ryf.Remark = "r"; ryf.Classify = "F05"; pb.RYFs.InsertItem(ryf);
            var ryf2 = Budget_RYF.NewBudget_RYF(); // a second person of this budget, no Persons row
            ryf2.Name = "m"; ryf2.WorkUnit = "v"; ryf2.Duty = "e"; ryf2.Age = 30; ryf2.WorkEffect = "f"; ryf2.WorkTime = 2m; pb.RYFs.InsertItem(ryf2);
            var bgf = Budget_BGF.NewBudget_BGF(); bgf.Name = "纸"; bgf.MeasurementUnits = "箱"; bgf.Price = 120m; bgf.Number = 5m; bgf.Remark = "r"; bgf.Classify = "F10"; pb.BGFs.InsertItem(bgf);
            var ysf = Budget_YSF.NewBudget_YSF(); ysf.Name = "n"; ysf.MeasurementUnits = "u"; ysf.Price = 200m; ysf.Number = 7m; pb.YSFs.InsertItem(ysf);
            var sdf = Budget_SDF.NewBudget_SDF(); sdf.Name = "n"; sdf.MeasurementUnits = "u"; sdf.EcoClassId = "e"; sdf.Price = 1.5m; sdf.Number = 900m; pb.SDFs.InsertItem(sdf);
            var ydf = Budget_YDF.NewBudget_YDF(); ydf.Name = "n"; ydf.MeasurementUnits = "u"; ydf.Price = 100m; ydf.Number = 12m; pb.YDFs.InsertItem(ydf);
            var jtf = Budget_JTF.NewBudget_JTF(); jtf.Name = "n"; jtf.MeasurementUnits = "u"; jtf.Price = 500m; jtf.Number = 20m; pb.JTFs.InsertItem(jtf);
            var chlf = Budget_CHLF.NewBudget_CHLF(); chlf.CCLC = "a"; chlf.CCBYXSM = "b"; chlf.CCZYNR = "c"; chlf.Days = 5; chlf.PersonNum = 3;
            chlf.CSJJTF = 1000m; chlf.ZSFZCBZ = 300m; chlf.HSFZCBZ = 100m; chlf.GZFZCBZ = 80m; chlf.Other = 50m; pb.CHLFs.InsertItem(chlf);
            var hyf = Budget_HYF.NewBudget_HYF(); hyf.HYMC = "a"; hyf.HYBYXSM = "b"; hyf.HYZYNR = "c"; hyf.Days = 2; hyf.PersonNum = 20;
            // (200 + 100) × 2 days × 20 persons / 10000 = 1.2, and the four extras 0.1 + 0.11 +
            // 0.12 + 0.13 add 0.46, giving 1.66. That is 16600 over 40 person-days, or 415 per
            // person-day.
            hyf.ZSFZCBZ = 200m; hyf.HSFZCBZ = 100m; hyf.JTF = 0.1m; hyf.CDZJ = 0.11m; hyf.ZLF = 0.12m; hyf.Other = 0.13m; pb.HYFs.InsertItem(hyf);   // 1.66 万元, 415 元/人天 (at most 450)
            var pxf = Budget_PXF.NewBudget_PXF(); pxf.PXMC = "a"; pxf.PXBYXSM = "b"; pxf.PXZYNR = "c"; pxf.Days = 3; pxf.PersonNum = 10;
            // PXF goes in through Assign rather than InsertItem, and the Sequence of 10 set here
            // is compared after the fetch.
            pxf.ZSFZCBZ = 180m; pxf.HSFZCBZ = 90m; pxf.JTF = 14m; pxf.CDZJ = 15m; pxf.ZLF = 16m; pxf.Other = 17m; pxf.Sequence = 10m; pb.PXFs.Assign(pxf);
            var clf = Budget_CLF.NewBudget_CLF(); clf.Name = "n"; clf.MeasurementUnits = "u"; clf.EcoClassId = "e"; clf.Price = 35m; clf.Number = 400m; pb.CLFs.InsertItem(clf);
            var lwf = Budget_LWF.NewBudget_LWF(); lwf.Name = "n"; lwf.FWNR = "f"; lwf.ZCYQ = "z"; lwf.MeasurementUnits = "u"; lwf.Price = 1000m; lwf.Number = 5m; pb.LWFs.InsertItem(lwf);
            var wt = Budget_WTYWF.NewBudget_WTYWF(); wt.Name = "n"; wt.WTYWNR = "a"; wt.WTYWCDDW = "b"; wt.MeasurementUnits = "u"; wt.Price = 90m; wt.WXGZL = 300m; pb.WTYWFs.InsertItem(wt);
            var sb = Budget_SBGZF.NewBudget_SBGZF(); sb.Name = "n"; sb.SBXH = "a"; sb.CD = "b"; sb.ZYJSXNZB = "c"; sb.SBBYXSM = "d"; sb.SBSYJH = "e";
            sb.EcoClassId = "f"; sb.Price = 50000m; sb.Number = 2.5m; sb.SYSJ = 12m; sb.NZJL = 10m; pb.SBGZFs.InsertItem(sb);
            var qtf = Budget_QTF.NewBudget_QTF(); qtf.Name = "n"; qtf.ZCBYXSM = "a"; qtf.ZYNRJCSYJ = "b"; qtf.MeasurementUnits = "u"; qtf.EcoClassId = "e"; qtf.Price = 800m; qtf.GZL = 15m; pb.QTFs.InsertItem(qtf);
            var cgf = Budget_CGF.NewBudget_CGF(); cgf.CCLC = "a"; cgf.CCBYXSM = "b"; cgf.CCZYNR = "c"; cgf.Days = 7; cgf.PersonNum = 2;
            cgf.CSJJTF = 12000m; cgf.ZSFZCBZ = 900m; cgf.HSFZCBZ = 400m; cgf.GZFZCBZ = 100m; cgf.Other = 60m; pb.CGFs.InsertItem(cgf);
            var wxf = Budget_WXF.NewBudget_WXF(); wxf.WXXM = "a"; wxf.WXBYXSM = "b"; wxf.ZYJSYQ = "c"; wxf.WXGZJH = "d"; wxf.Price = 3000m; wxf.Number = 2m; pb.WXFs.InsertItem(wxf);
            var zf = Budget_ZFCG.NewBudget_ZFCG(); zf.NameCode = "A02"; zf.MeasurementUnits = "u"; zf.Price = 6000m; zf.Number = 4m; zf.CZBK = 2.4m; zf.YSWZJ = 0.1m; zf.QTZJ = 0.2m; zf.SBXH = "x"; zf.CD = "y"; zf.ZYJSXNZB = "z"; pb.ZFCGs.InsertItem(zf);
            // This is assigned only so the Save can be seen dropping it.
            var land = Budget_Land_NewWorkWay.NewBudget_Land_NewWorkWay(); land.WorkWayName = "n"; land.MeasurementUnits = "u"; land.Standard = 30m; land.Description = "d"; pb.Land_NewWorkWays.Assign(land);

            // Save returns the stored object, so pb is replaced. The old reference would still
            // hold the dropped lists.
            pb = pb.Save();
            // a JIALEI budget keeps its GZSDs but loses land work ways and level conditions (ClearUnusedData)
            Assert.Empty(pb.Land_NewWorkWays);
            Assert.True(ProjectBudget.Exists(pb.Id));
            // Location: the WKT polygon of the four points in degrees, closed by the first point
            Assert.Equal("POLYGON((110.5 30,111 30,111 31,110.5 31,110.5 30))", Scalar("SELECT Location FROM ProjectBudget WHERE Id = '" + pb.Id + "'"));

            // A fresh fetch, compared property by property with the budget as saved.
            var b = ProjectBudget.GetProjectBudget(pb.Id);
            Same(pb, b, "Id ProjectName ProjectCode UnitLongName TheYear TheType GDJZ_Dgree Version Land_ProjecttypeCode CompilePerson CheckPerson Description Remark"
                + " LY_SQ_CZBK LY_PF_QTZJ_JJY RYF_ALL CGF_ALL ThisyearBudget AllyearBudget GeoInfo ArearDgrees LandformDgrees");
            Assert.Empty(b.Land_LevelConditions);
            Assert.Empty(b.Land_NewWorkWays);
            var g = Assert.Single(b.GZSDs);
            Same(gz, g, "Code Name Condition ArearDegree BudgetStandard SysBudgetStandard Reason GZL_MeasurementUnits GZL_All GZL_ThisYear IsCooperation GDJZ_Base Remark ConditionDescription ReportName");
            // RYF: each row keeps the person it was saved with
            Assert.Equal(2, b.RYFs.Count);
            // RYF rows come back in insertion order, and each keeps its own name, unit, duty and
            // age.
            Same(ryf, b.RYFs[0], "Name Code WorkUnit Duty IsFanPin Age WorkEffect WorkTime RYFZCBZ ZCBZ JBGZ JTBT JJ SHBZJF Remark Classify Sequnce");
            Same(ryf2, b.RYFs[1], "Name Code WorkUnit Duty IsFanPin Age WorkEffect WorkTime");
            Same(bgf, Assert.Single(b.BGFs), "Name MeasurementUnits Price Number Remark Classify Sequence");
            Assert.Equal(0.06m, b.BGFs[0].Budget);   // 120 * 5 / 10000
            Same(ysf, Assert.Single(b.YSFs), "Name MeasurementUnits Price Number");
            Same(sdf, Assert.Single(b.SDFs), "Name MeasurementUnits EcoClassId Price Number");
            Same(ydf, Assert.Single(b.YDFs), "Name MeasurementUnits Price Number");
            Same(jtf, Assert.Single(b.JTFs), "Name MeasurementUnits Price Number");
            Same(chlf, Assert.Single(b.CHLFs), "CCLC CCBYXSM CCZYNR Days PersonNum CSJJTF ZSFZCBZ HSFZCBZ GZFZCBZ Other");
            Same(hyf, Assert.Single(b.HYFs), "HYMC HYBYXSM HYZYNR Days PersonNum ZSFZCBZ HSFZCBZ JTF CDZJ ZLF Other");
            Same(pxf, Assert.Single(b.PXFs), "PXMC PXBYXSM PXZYNR Days PersonNum ZSFZCBZ HSFZCBZ JTF CDZJ ZLF Other Sequence");
            Same(clf, Assert.Single(b.CLFs), "Name MeasurementUnits EcoClassId Price Number");
            Same(lwf, Assert.Single(b.LWFs), "Name FWNR ZCYQ MeasurementUnits Price Number");
            Same(wt, Assert.Single(b.WTYWFs), "Name WTYWNR WTYWCDDW MeasurementUnits Price WXGZL");
            Same(sb, Assert.Single(b.SBGZFs), "Name SBXH CD ZYJSXNZB SBBYXSM SBSYJH EcoClassId Price Number SYSJ NZJL");
            Same(qtf, Assert.Single(b.QTFs), "Name ZCBYXSM ZYNRJCSYJ MeasurementUnits EcoClassId Price GZL");
            // Assigning a cloned Timestamp with the same bytes leaves IsDirty false, so the
            // property compares content, not the array reference.
            b.CGFs[0].Timestamp = (byte[])b.CGFs[0].Timestamp.Clone(); // the same bytes are no change
            b.CLFs[0].Timestamp = (byte[])b.CLFs[0].Timestamp.Clone();
            Assert.False(b.CGFs[0].IsDirty || b.CLFs[0].IsDirty);
            Same(cgf, Assert.Single(b.CGFs), "CCLC CCBYXSM CCZYNR Days PersonNum CSJJTF ZSFZCBZ HSFZCBZ GZFZCBZ Other");
            Same(wxf, Assert.Single(b.WXFs), "WXXM WXBYXSM ZYJSYQ WXGZJH Price Number");
            // ZFCG: Budget is the sum of the three fund sources; number and price come back, so the item stays valid
            Same(zf, Assert.Single(b.ZFCGs), "NameCode MeasurementUnits Number Price SBXH CD ZYJSXNZB CZBK YSWZJ QTZJ");
            // 2.4 + 0.1 + 0.2 = 2.7, the sum of CZBK, YSWZJ and QTZJ.
            Assert.Equal(2.7m, b.ZFCGs[0].Budget);
            Assert.True(b.ZFCGs[0].IsValid);
            // b is saved without keeping the return value, and the change is checked through a new
            // fetch.
            b.RYFs[1].WorkTime = 3m;
            b.Save(); // the fetched budget saves again
            var r2 = ProjectBudget.GetProjectBudget(pb.Id).RYFs[1];
            Assert.Equal(new object[] { "m", 3m }, new object[] { r2.Name, r2.WorkTime });
        }

        [Fact]
        public void LandBudgetEditRemoveDelete()
        {
            TestEnv.CreateDatabases();
            // Adding a budget needs AddProjUser, and every Save also needs EditUser.
            TestEnv.SignIn("AddProjUser", "EditUser");
            var pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = "land"; pb.UnitLongName = "u"; pb.TheType = BT.LAND;
            pb.Land_BudgetLevel = "L2"; pb.Land_Gzl_All = 500m; pb.Land_Gzl_ThisYear = 200m;
            pb.Land_LevelConditions = new Dictionary<int, int> { { 1, 2 }, { 3, 4 } };
            var gz = Budget_GZSD.NewBudget_GZSD(); gz.Name = "n"; gz.BudgetStandard = 10m; pb.GZSDs.InsertItem(gz);
            // Two items of 10 × 3 each. One is removed and the other repriced later, so both kinds
            // of change can be checked.
            foreach (var n in new[] { "a", "b" })
            {
                var bgf = Budget_BGF.NewBudget_BGF(); bgf.Name = n; bgf.MeasurementUnits = "u"; bgf.Price = 10m; bgf.Number = 3m;
                pb.BGFs.InsertItem(bgf);
            }
            var land = Budget_Land_NewWorkWay.NewBudget_Land_NewWorkWay(); land.WorkWayName = "n"; land.MeasurementUnits = "u"; land.Standard = 30m; land.Description = "d"; pb.Land_NewWorkWays.Assign(land);
            pb = pb.Save();
            // a LAND budget keeps its new work ways and level conditions but loses the GZSDs
            Assert.Empty(pb.GZSDs);

            var b = ProjectBudget.GetProjectBudget(pb.Id);
            Assert.Empty(b.GZSDs);
            Same(pb, b, "TheType Land_BudgetLevel Land_Gzl_All Land_Gzl_ThisYear");
            // Both level-condition pairs come back intact.
            Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 3, 4 } }, b.Land_LevelConditions);
            var w = Assert.Single(b.Land_NewWorkWays);
            Same(land, w, "WorkWayName MeasurementUnits Standard Description");
            // InsertItem numbers the sequence 10, then the last one + 10.1
            Assert.Equal(new[] { "a", "b" }, b.BGFs.Select(x => x.Name));
            Assert.Equal(new[] { 10m, 20.1m }, b.BGFs.Select(x => x.Sequence));

            // One Save carries several kinds of change at once: a budget field, an edited child, a
            // removed child, an edited land work way and a new YSF row.
            b.ProjectName = "land2"; b.BGFs[0].Price = 500m; b.BGFs.Remove(b.BGFs[1]); w.Standard = 45m;
            var ysf = Budget_YSF.NewBudget_YSF(); ysf.Name = "y"; ysf.MeasurementUnits = "u"; ysf.Price = 8m; ysf.Number = 50m;
            b.YSFs.InsertItem(ysf);
            b.Save();
            var c = ProjectBudget.GetProjectBudget(pb.Id);
            Assert.Equal("land2", c.ProjectName);
            var kept = Assert.Single(c.BGFs);
            // 0.15 = 500 × 3 / 10000, the new price times the unchanged number.
            Assert.Equal(new object[] { "a", 500m, 0.15m }, new object[] { kept.Name, kept.Price, kept.Budget });
            Assert.Equal(45m, Assert.Single(c.Land_NewWorkWays).Standard);
            Assert.Equal("y", Assert.Single(c.YSFs).Name);

            // DeleteProjUser alone may delete.
            TestEnv.SignIn("DeleteProjUser");
            ProjectBudget.DeleteProjectBudget(pb.Id);
            Assert.False(ProjectBudget.Exists(pb.Id));
            // Once the budget is deleted, a fetch throws ArgumentException with the not-found
            // message. None of the child tables keep rows for its id.
            Assert.Equal("项目预算不存在！", Assert.Throws<ArgumentException>(() => ProjectBudget.GetProjectBudget(pb.Id)).Message);
            foreach (var t in new[] { "Budget_BGFs", "Budget_YSFs", "Budget_Land_NewWorkWays" })
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM " + t + " WHERE PBudgetId = '" + pb.Id + "'"));
        }

        [Fact]
        public void RolesGuardBudget()
        {
            TestEnv.CreateDatabases();
            // EditUser together with DeleteProjUser still may not create a budget.
            TestEnv.SignIn("EditUser", "DeleteProjUser");
            Assert.Equal("用户没有权限添加项目预算！", Assert.Throws<SecurityException>(() => ProjectBudget.NewProjectBudget()).Message);
            TestEnv.SignIn("AddProjUser");
            var pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = "p"; pb.UnitLongName = "u";
            // adding needs AddProjUser, and every Save needs EditUser as well
            Assert.Equal("用户没有权限更新项目预算！", Assert.Throws<SecurityException>(() => pb.Save()).Message);
            TestEnv.SignIn("EditUser");
            // For a new budget Save asks for AddProjUser as well, so EditUser alone is refused
            // with the add message.
            Assert.Equal("用户没有权限添加项目预算！", Assert.Throws<SecurityException>(() => pb.Save()).Message);
            TestEnv.SignIn("AddProjUser", "EditUser");
            // a 甲类 budget (the default type) needs at least four coordinates, area and landform coefficients
            Assert.False(pb.IsValid);
            // Save on an invalid budget throws CSLA's ValidationException.
            Assert.Throws<Csla.Validation.ValidationException>(() => pb.Save());
            // Switched to YILEI, the same budget saves without coordinates or coefficients.
            pb.TheType = BT.YILEI;
            pb = pb.Save();
            // AddProjUser with EditUser may not delete, and the budget stays.
            Assert.Equal("用户没有权限删除项目预算！", Assert.Throws<SecurityException>(() => ProjectBudget.DeleteProjectBudget(pb.Id)).Message);
            Assert.True(ProjectBudget.Exists(pb.Id));
        }
    }

    /// <summary>J16 users, roles and projects; J13 persons and their project assignments (人员费).</summary>
    public class DatabasePeopleTests
    {
        /// <summary>
        /// YILEI lets the budget save without coordinates, area or landform lists. The returned
        /// object carries the stored Id.
        /// </summary>
        private static ProjectBudget SavedBudget(string name)
        {
            var pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = name; pb.UnitLongName = "u-" + name; pb.TheYear = 2014; pb.TheType = BT.YILEI;
            return pb.Save();
        }

        [Fact]
        public void SysUserWithRolesAndProjects()
        {
            TestEnv.CreateDatabases();
            TestEnv.SignIn("Administrator");
            var pb = SavedBudget("auth");
            // A new random name on each run, so Exists and the final delete concern only this
            // user.
            string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var u = SysUser.NewSysUser();
            u.UserName = name; u.TrueName = "li"; u.UnitName = "u"; u.PassWord = "pw"; u.UnitCode = "U1"; u.Remark = "rm";
            u.Roles = new List<string> { "EditUser", "AddProjUser" };
            u.Projects.AssignTo(pb.Id);
            // A project can be assigned to a user only once; a second AssignTo throws
            // InvalidOperationException.
            Assert.Equal("该子项目已经添加中！", Assert.Throws<InvalidOperationException>(() => u.Projects.AssignTo(pb.Id)).Message);
            u.Save();
            Assert.True(SysUser.Exists(name));

            var f = SysUser.GetSysUser(name);
            Assert.Equal(new[] { name, "li", "pw", "u", "U1", "rm" }, new[] { f.UserName, f.TrueName, f.PassWord, f.UnitName, f.UnitCode, f.Remark });
            // Roles come back in no fixed order, so they are sorted before comparing.
            Assert.Equal(new[] { "AddProjUser", "EditUser" }, f.Roles.OrderBy(x => x));
            var p = Assert.Single(f.Projects);
            // The project entry brings in the budget's name, unit and year.
            Assert.Equal(new object[] { pb.Id, "auth", "u-auth", 2014 }, new object[] { p.PBudgetId, p.PBudgetName, p.UnitName, p.TheYear });

            // Roles is replaced whole, not merged, and a project is removed by its budget id. The
            // refetch shows only UnitUser and no projects.
            f.TrueName = "li2"; f.UnitName = "u2"; f.Roles = new List<string> { "UnitUser" }; f.Projects.Remove(pb.Id);
            f.Save();
            Assert.False(f.IsDirty); // the saved roles are the new original ones
            var g = SysUser.GetSysUser(name);
            Assert.Equal("li2", g.TrueName);
            Assert.Equal("u2", g.UnitName);
            Assert.Equal(new[] { "UnitUser" }, g.Roles);
            Assert.Empty(g.Projects);

            // only Administrator adds, reads, edits and deletes users; AssignUser may list them
            TestEnv.SignIn("AssignUser", "EditUser");
            Assert.Equal("用户未授权添加系统用户！", Assert.Throws<SecurityException>(() => SysUser.NewSysUser()).Message);
            Assert.Equal("用户未授权删除系统用户！", Assert.Throws<SecurityException>(() => SysUser.DeleteSysUser(name)).Message);
            Assert.Equal("用户未授权查看系统用户信息！", Assert.Throws<SecurityException>(() => SysUser.GetSysUser(name)).Message);
            // Editing a user also needs Administrator, so saving a changed password is refused.
            g.PassWord = "pw2";
            Assert.Equal("用户未授权编辑系统用户信息！", Assert.Throws<SecurityException>(() => g.Save()).Message);
            // AssignUser may list users, which EditUser alone may not.
            Assert.Contains(UserList.GetUserList(), x => x.UserName == name && x.TrueName == "li2");
            TestEnv.SignIn("EditUser");
            Assert.Equal("用户没有对用户授权权限！", Assert.Throws<SecurityException>(() => UserList.GetUserList()).Message);
            TestEnv.SignIn("Administrator");
            // Administrator removes the user, and Exists turns false.
            SysUser.DeleteSysUser(name);
            Assert.False(SysUser.Exists(name));
        }

        [Fact]
        public void PersonAssignmentsAndWorkTime()
        {
            TestEnv.CreateDatabases();
            TestEnv.SignIn("Administrator");
            var a = SavedBudget("A");
            // lifts the person ids above the small per-project person numbers (RYFs.InsertItem) of other budgets
            TestEnv.Exec("BudgetCompile", "INSERT OR IGNORE INTO Persons (Id, Name) VALUES (1000000, 'seed')");
            // Name, unit and duty are set first, so only the birthday decides validity.
            var person = Person.NewPerson();
            person.Name = "wang"; person.WorkUnit = "unit"; person.Duty = "eng";
            person.Birthday = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
            Assert.False(person.IsValid);   // a birthday in the future is refused
            person.Birthday = "1975-06-01";
            Assert.True(person.IsValid);
            person.Assignments.AssignTo(a.Id);
            // A budget can be assigned to a person only once.
            Assert.Equal("人员已经添加到本项目中！", Assert.Throws<InvalidOperationException>(() => person.Assignments.AssignTo(a.Id)).Message);
            // Assignments is indexed by budget id, and the fields set here become that project's
            // RYF row.
            var pa = person.Assignments[a.Id];
            pa.WorkEffect = "field"; pa.WorkTime = 3m; pa.ZCBZ = 2000m; pa.RYFZCBZ = 5000m;
            person = person.Save();
            Assert.True(Person.Exists(person.Id.ToString()));
            // Exists takes the id as text, and an id 1000 higher is not stored.
            Assert.False(Person.Exists((person.Id + 1000).ToString()));

            // the assignment is the project's 人员费 row, with the person's data joined in
            var r = Assert.Single(ProjectBudget.GetProjectBudget(a.Id).RYFs);
            // PersonWorkTime adds the person's work time over every project. With only one project
            // it equals this WorkTime of 3.
            Assert.Equal(new object[] { person.Id, "wang", "unit", "eng", "field", 3m, 2000m, 5000m, 3m },
                new object[] { r.PersonId, r.Name, r.WorkUnit, r.Duty, r.WorkEffect, r.WorkTime, r.ZCBZ, r.RYFZCBZ, r.PersonWorkTime });
            // the fetched row is valid (the age comes with the person) and is updated, not inserted again, on the next Save
            var fa = ProjectBudget.GetProjectBudget(a.Id);
            Assert.Equal(person.Age, fa.RYFs[0].Age);
            fa.RYFs[0].Remark = "again";
            fa.Save();
            Assert.Equal("again", ProjectBudget.GetProjectBudget(a.Id).RYFs[0].Remark);

            // the same person in a second project: each Save reads back the work time over both projects
            var b = ProjectBudget.NewProjectBudget();
            b.ProjectName = "B"; b.UnitLongName = "u"; b.TheType = BT.YILEI;
            // The new RYF is tied to the existing person by SetID after InsertItem. Assign with
            // the same id then finds the person already in the list.
            var ryf = Budget_RYF.NewBudget_RYF();
            ryf.Name = "wang"; ryf.WorkUnit = "unit"; ryf.Duty = "eng"; ryf.Age = 38; ryf.WorkEffect = "office"; ryf.WorkTime = 2m;
            b.RYFs.InsertItem(ryf);
            ryf.SetID(person.Id);
            Assert.Equal("人员已经在此项目中存在了！", Assert.Throws<InvalidOperationException>(() => b.RYFs.Assign(person.Id)).Message);
            b = b.Save();
            Assert.Equal(5m, b.RYFs[0].PersonWorkTime);   // 3 + 2
            b.RYFs[0].WorkTime = 4m;
            b = b.Save();
            Assert.Equal(7m, b.RYFs[0].PersonWorkTime);   // 3 + 4

            // editing and removing the assignment through the person
            person.Assignments[a.Id].WorkTime = 6m;
            person = person.Save();
            Assert.Equal(10m, Assert.Single(ProjectBudget.GetProjectBudget(b.Id).RYFs).PersonWorkTime);
            // Removing the assignment deletes A's RYF row, and only B's 4 is left.
            person.Assignments.Remove(a.Id);
            person.Save();
            Assert.Empty(ProjectBudget.GetProjectBudget(a.Id).RYFs);
            Assert.Equal(4m, Assert.Single(ProjectBudget.GetProjectBudget(b.Id).RYFs).PersonWorkTime);

            // AddProjUser alone may not add a person.
            TestEnv.SignIn("AddProjUser");
            Assert.Equal("用户未授权添加人员！", Assert.Throws<SecurityException>(() => Person.NewPerson()).Message);
        }
    }

    /// <summary>J17-J20: standards, eco classes and map sheets read from rows the test inserts.</summary>
    public class DatabaseStandardTests
    {
        [Fact]
        public void WorkWaysWithConditionsAndStandard()
        {
            TestEnv.CreateDatabases();
            // Rows with ids from 9101 go into BudgetStandard_2012. They are two work ways, two
            // base conditions and one added condition for the first work way, and standard rows
            // under both table names.
            TestEnv.Exec("BudgetStandard_2012", @"
INSERT INTO WorkWay VALUES (9101, 'DBT-1', '地质填图', 'r', 'DBT_TT', 'km2', 'm', 0, 0, 1, 'lb'), (9102, 'DBT-2', 'other', 'r2', 'DBT_QT', 'x', '', 1, 1, 0, '');
INSERT INTO BaseCondition VALUES (91011, 9101, 'FZCD', 'a', 's', 10, 0, 1, '', '', 1, '', 0, 1), (91012, 9101, 'BLC', 'b', 'd', 8, 2, 2, 'S', 'E', 2, 'km', 2.5, 0);
INSERT INTO AddedCondition VALUES (91013, 9101, 'hi', 1, 'HB', '>', 3000, 500, '+', 0.1, 1, 'g', 1, 0);
INSERT INTO StandardRows (TableName, Condition, Standard, Remark) VALUES ('DBT_TT', 'c1', 100, ''), ('DBT_TT', 'c2', 150, ''), ('DBT_QT', 'x', 1, '');");
            // Both caches are dropped before reading so the new rows are seen.
            WorkWay.InvalidateCache();
            WorkWayList.InvalidateCache();

            var list = WorkWayList.GetWorkWayList("2012");
            Assert.Equal("2012", list.Version);
            var info = Assert.Single(list, x => x.Id == 9101);
            Assert.Equal(new[] { "DBT-1", "地质填图", "km2" }, new[] { info.Code, info.Name, info.Measurementunits });
            // The frame maps each work way code to its name and carries the list's version.
            var frame = GetStandardFrame.GetBudgetFormatDetailStandardFrame(list);
            Assert.Equal("2012", frame.StandardVersion);
            Assert.Equal("other", frame.Frame["DBT-2"]);

            var w = WorkWay.GetWorkWay("2012", 9101);
            // The 0 and 1 columns come back as false and true for Onlybase, IsOther and GDJZ_Base.
            Assert.Equal(new object[] { 9101, "DBT-1", "地质填图", "r", "DBT_TT", "km2", "m", false, false, true, "lb", "2012" },
                new object[] { w.Id, w.Code, w.Name, w.ReportName, w.Tablename, w.Measurementunits, w.Remark, w.Onlybase, w.IsOther, w.GDJZ_Base, w.Lb, w.Version });
            Assert.Equal(new[] { "FZCD", "BLC" }, w.Baseconditions.Select(x => x.FieldName));
            var bc = w.Baseconditions[1];
            Assert.Equal(new object[] { 91012, "b", "d", 8, 2, BaseCondition.EditMode.InputNum, "S", "E", "km", 2.5m, false },
                new object[] { bc.Id, bc.FieldAlias, bc.FieldType, bc.FieldLength, bc.FieldDigits, bc.Editmode, bc.StartField, bc.EndField, bc.MeasurementUnits, bc.DefaultValue, bc.IsReprotAsWorkWay });
            var ac = Assert.Single(w.Addedconditions);
            Assert.Equal(new object[] { "hi", AddedCondition.ConditionType.MEIJIANSHAOZENGJIA, "HB", ">", 3000m, 500m, "+", 0.1m, "g", true, false },
                new object[] { ac.ConditionName, ac.Type, ac.BaseFieldName, ac.BaseFieldShip, ac.BaseFieldValue, ac.Step, ac.ResultShip, ac.ResultValue, ac.GroupName, ac.IsPrint, ac.IsHuChi });
            var rows = w.Standard.Tables[0].Rows;
            // Standard holds only the rows whose TableName matches the work way's Tablename, so
            // the DBT_QT row is left out.
            Assert.Equal(new[] { "c1|100", "c2|150" }, rows.Cast<System.Data.DataRow>().Select(x => x["Condition"] + "|" + Convert.ToDecimal(x["Standard"])));
            // a work way computed another way (IsOther) has no standard table
            Assert.Null(WorkWay.GetWorkWay("2012", 9102).Standard);

            // both are cached until InvalidateCache
            TestEnv.Exec("BudgetStandard_2012", "UPDATE WorkWay SET Name = 'renamed' WHERE ID = 9101");
            Assert.Same(w, WorkWay.GetWorkWay("2012", 9101));
            Assert.Same(list, WorkWayList.GetWorkWayList("2012"));
            WorkWay.InvalidateCache();
            WorkWayList.InvalidateCache();
            Assert.Equal("renamed", WorkWay.GetWorkWay("2012", 9101).Name);
            // The caches are dropped again so no later fact reads the renamed entry.
            WorkWay.InvalidateCache();
            WorkWayList.InvalidateCache();
        }

        [Fact]
        public void LandProjectTypes()
        {
            TestEnv.CreateDatabases();
            // The land rows go into BudgetStandard under code DBT-L1, and both caches are dropped
            // before reading.
            TestEnv.Exec("BudgetStandard", @"
INSERT INTO Land_ProjectType VALUES (9201, 'DBT-L1', '土地整理', 'ha');
INSERT INTO Land_Standard VALUES (92011, 'DBT-L1', 'W1', 'a', 'L1', 120.5), (92012, 'DBT-L1', 'W2', 'b', 'L2', 80);
INSERT INTO Land_BudgetLevelCondition VALUES (92013, 'DBT-L1', 'terrain', 0.4, 'c1', 'c2', 'c3', '', 'c5');");
            ProjectTypeList.InvalidateCache();
            ProjectType.InvalidateCache();
            var info = Assert.Single(ProjectTypeList.GetProjectTypeList(), x => x.Id == 9201);
            Assert.Equal(new[] { "DBT-L1", "土地整理" }, new[] { info.Code, info.Name });

            var t = ProjectType.GetProjectType("DBT-L1");
            Assert.Equal(new object[] { 9201, "DBT-L1", "土地整理", "ha" }, new object[] { t.Id, t.Code, t.Name, t.Measurementunits });
            // InvariantCulture keeps the decimal point in 120.5 whatever the thread culture.
            Assert.Equal(new[] { "92011 W1 a L1 120.5", "92012 W2 b L2 80" },
                t.Standards.Select(x => string.Join(" ", x.Id, x.WorkwayCode, x.WorkwayName, x.BudgetLevel, x.Standard.ToString(System.Globalization.CultureInfo.InvariantCulture))));
            var lc = Assert.Single(t.LevelConditions);
            // An empty condition text comes back as an empty string, not null.
            Assert.Equal(new object[] { 92013, "terrain", 0.4m, "c1", "c2", "c3", "", "c5" },
                new object[] { lc.Id, lc.Name, lc.Weight, lc.ConditionOne, lc.ConditionTwo, lc.ConditionThree, lc.ConditionFour, lc.ConditionFive });
            // GetProjectType caches by code, so a second call returns the same object.
            Assert.Same(t, ProjectType.GetProjectType("DBT-L1"));
            ProjectTypeList.InvalidateCache();
            ProjectType.InvalidateCache();
        }

        [Fact]
        public void EcoClasses()
        {
            TestEnv.CreateDatabases();
            // Two eco classes are added and the cache dropped so they are read.
            TestEnv.Exec("BudgetCompile", "INSERT INTO EcoClasses VALUES ('DBT01', '办公费'), ('DBT02', '专用材料费');");
            EcoClassList.InvalidateCache();
            var list = EcoClassList.GetList();
            // Value looks up a name by its code.
            Assert.Equal("专用材料费", list.Value("DBT02"));
            Assert.Equal("办公费", list.Value("DBT01"));
            Assert.Same(list, EcoClassList.GetList());
            EcoClassList.InvalidateCache();
        }

        [Fact]
        public void MapSheetsFromServer()
        {
            TestEnv.CreateDatabases();
            // a 3 x 2 grid of 15' sheets, south-west corners at 87°15'..87°45' E and 43°30'..43°45' N, and one sheet north of the box
            TestEnv.Exec("BudgetStandard", @"
INSERT INTO ArearDgrees VALUES (9301, 'K45E001001', 500.5, 90.2, '甲区', 2, 1.1, 255, 87, 15, 43, 30, '一号', '新疆', '昌吉'),
 (9302, 'N2', 1, 1, 'a', 2, 1.2, 1, 87, 30, 43, 30, 'm', 'p', 'b'), (9303, 'N3', 1, 1, 'a', 3, 1.3, 2, 87, 45, 43, 30, 'm', 'p', 'b'),
 (9304, 'N4', 1, 1, 'a', 3, 1.4, 3, 87, 15, 43, 45, 'm', 'p', 'b'), (9305, 'N5', 1, 1, 'a', 3, 1.5, 4, 87, 30, 43, 45, 'm', 'p', 'b'),
 (9306, 'N6', 1, 1, 'a', 3, 1.6, 5, 87, 45, 43, 45, 'm', 'p', 'b'), (9307, 'N7', 1, 1, 'a', 3, 1.7, 6, 87, 15, 44, 0, 'm', 'p', 'b');");
            MapSheetList.InvalidateCache();
            // The arguments are the south-west corner, 87°15' E and 43°30' N, and the north-east
            // corner, 87°45' E and 43°45' N, each given as degrees then minutes.
            var list = MapSheetList.GetMapSheetList(87, 15, 43, 30, 87, 45, 43, 45);
            // the six sheets inside, then the east (max lon), south (min lat), west (min lon) and north (max lat) edge sheets
            Assert.Equal(new[] { 9301, 9302, 9303, 9304, 9305, 9306, 9303, 9301, 9301, 9304 }, list.Select(x => x.Id));
            var s = list[0];
            // Columns come back typed: Class 2 as a decimal and Color 255 as an int.
            Assert.Equal(new object[] { 500.5m, 90.2m, "一号", "K45E001001", 2m, 1.1m, 255, "甲区", "昌吉", "新疆", 87, 15, 43, 30 },
                new object[] { s.MianJi, s.ZhouChang, s.MapName, s.Number, s.Class, s.Quotiety, s.Color, s.ArearName, s.Borough, s.Province, s.WSP_JINGDU_DU, s.WSP_JINGDU_FEN, s.WSP_WEIDU_DU, s.WSP_WEIDU_FEN });
            // The same arguments return the cached list itself.
            Assert.Same(list, MapSheetList.GetMapSheetList(87, 15, 43, 30, 87, 45, 43, 45));
            MapSheetList.InvalidateCache();
        }
    }
}
