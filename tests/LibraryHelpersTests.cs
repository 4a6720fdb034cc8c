/*
 * Checks the library's helpers against exact expected outputs. Only the object store test uses
 * temporary files, and it deletes them at the end. Several tests check that a failing load or save
 * leaves the file free to be written again, and that each converter's output reads back to its
 * input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using BudgetCompile.Library;
using BudgetCompile.Library.Help;
using Xunit;

namespace BudgetCompile.Tests
{
    /// <summary>
    /// The library's small jobs: object files, object strings, coordinates, rich text, template choice.
    /// </summary>
    public class LibraryHelpersTests
    {
        [Fact]
        public void EncryptedObjectStoreAndPlanCodeTable()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            var codes = new List<JHGCXMZXM> { new JHGCXMZXM("12", "基础地质调查"), new JHGCXMZXM("12.3.4.5", "区域地质调查") { CDUnit = "地质" } };
            ObjStore.SaveObj(file, codes);
            // Reading the file as UTF-16 text and not finding the name shows the stored form is
            // not plain text.
            Assert.DoesNotContain("区域地质调查", File.ReadAllText(file, Encoding.Unicode));   // encrypted
            // A missing file gives null, not an exception.
            Assert.Null(ObjStore.LoadObj(file + ".none"));
            // a file that is no stored object, or an object that cannot be stored: the call fails and the file can be saved again
            string junk = file + ".junk";
            File.WriteAllText(junk, "not a stored object");
            Assert.ThrowsAny<Exception>(() => new OtherHelper().GetData(junk));
            Assert.ThrowsAny<Exception>(() => ObjStore.LoadObj1(junk));
            // Saving over the junk file right after the failed loads shows neither load kept it
            // open.
            ObjStore.SaveObj(junk, codes);
            // Stopwatch is not serializable, so the save throws. The next save to the same path
            // then proves the file was released.
            Assert.Throws<SerializationException>(() => ObjStore.SaveObj(file, new System.Diagnostics.Stopwatch()));
            ObjStore.SaveObj(file, codes);
            File.Delete(junk);

            List<JHGCXMZXM> back = new OtherHelper().GetData(file);
            Assert.Equal(2, back.Count);
            JHGCXMZXM zxm = back[1];
            // The kind follows the number of dot-separated parts: four parts count as the last
            // kind, one part as the first.
            Assert.True(zxm.IsZXM && !zxm.IsXM && back[0].IsJH);
            Assert.Equal("12.3.4", zxm.GetXMNumber());
            Assert.Equal("12.3", zxm.GetGCNumber());
            Assert.Equal("12", zxm.GetJHNumber());
            // A code with a single part has no such prefix and gives the empty string.
            Assert.Equal(string.Empty, back[0].GetXMNumber());
            // The unit is appended in parentheses after the name.
            Assert.Equal("区域地质调查(地质)", zxm.NameUnit);
            File.Delete(file);
        }

        [Fact]
        public void ObjectToZippedStringAndBack()
        {
            var table = new DataTable("DQTZXS");
            table.Columns.Add("JINGDU_VALUE", typeof(decimal));
            table.Rows.Add(116.25m);
            string text = ObjTransf.GetObjBtyesFormatString(table);
            // This throws FormatException unless the result is valid base64.
            Convert.FromBase64String(text);
            DataTable back = ObjTransf.LoadObjFromBinarystring<DataTable>(text);
            Assert.Equal(116.25m, back.Rows[0][0]);
        }

        [Fact]
        public void LocationPolygonFromDegreesMinutesSeconds()
        {
            var geo = new List<string> { "116°30'0\",39°54'0\"", "117°0'36\",39°54'0\"", "117°0'36\",40°15'0\"" };
            // Degrees, minutes and seconds become decimal degrees: 30' is 0.5, 36" is 0.01, 54' is
            // 0.9 and 15' is 0.25. The ring is closed by repeating the first point.
            Assert.Equal("POLYGON((116.5 39.9,117.01 39.9,117.01 40.25,116.5 39.9))", GeoTransf.GetLocation(geo));
        }

        [Fact]
        public void DescriptionTextToBytesAndBack()
        {
            var helper = new CustomRichTextBoxHelper();
            Assert.Equal("项目概况", helper.load(helper.Save("项目概况")));
            // Null input gives an empty string.
            Assert.Equal("", helper.load(null));
            // SaveTxt output loads back as RTF markup rather than as the original plain text.
            Assert.StartsWith("{\\rtf", helper.load(helper.SaveTxt("project")));
        }

        [Fact]
        public void IdCardNumbers()
        {
            Assert.True(CheckDataHelper.CheckIDCard("110101198005060015"));
            // The digits are identical except the last, so only the check digit makes this number
            // fail.
            Assert.False(CheckDataHelper.CheckIDCard("110101198005060011")); // check digit
            // Every digit passes the format, so only the calendar check of month and day can
            // reject it.
            Assert.False(CheckDataHelper.CheckIDCard("11010119800230001X")); // 2月30日
        }

        [Fact]
        public void TemplateChosenByTypeAndStage()
        {
            // The sign-in comes before a budget is created.
            TestEnv.SignIn("Administrator");
            var pb = ProjectBudget.NewProjectBudget();
            pb.TheType = ProjectBudget.BudgetType.JIALEI_JICHU;
            pb.TheStage = ProjectBudget.BudgetStage.Approve;
            Assert.Equal("\\88JLTemplet.xls", ExportHelper.GetTemplateName(pb, true));
            pb.TheStage = ProjectBudget.BudgetStage.Design;
            // With the flag false, a .doc template is chosen where the other cases give .xls, and
            // the name changes with both stage and type.
            Assert.Equal("\\88Templet.doc", ExportHelper.GetTemplateName(pb, false));
            pb.TheType = ProjectBudget.BudgetType.YILEI;
            Assert.Equal("\\88YTemplet.xls", ExportHelper.GetTemplateName(pb, true));
        }
    }
}
