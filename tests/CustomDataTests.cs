/*
 * Exercises the single-machine custom database of persons and materials that
 * SingleCustomDataBaseHelp keeps in static state and in one file. The facts cover adding, finding,
 * editing and deleting entries, importing rows from tables, saving and loading the file, exporting
 * and importing it, filtering lists by name or pinyin initials, and role checks. Because that
 * state is static, each fact starts and ends with Reset. The constructor also points the private
 * file path at DbFile before anything is stored. Person, CustomMaterial and their list classes
 * read and write the same store, so they see whatever the helper holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using BudgetCompile.Library;
using Xunit;

namespace BudgetCompile.Tests
{
    /// <summary>J13 (local part), J14, J15: the single-machine custom database of persons and materials.</summary>
    public class CustomDataTests : IDisposable
    {
        // The product keeps its file in Application.StartupPath, which under `dotnet test` is the SDK's shared
        // TestHostNetFramework folder: the tests point the private path at this run's own folder, then put it back.
        private static readonly FieldInfo PathField = typeof(SingleCustomDataBaseHelp).GetField("SingleDataBasePath", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// DbFile sits in TestEnv.Dir and is reused by every fact. _dir is a fresh temp folder per
        /// instance, used for export files and deleted with its contents in Dispose.
        /// </summary>
        private static readonly string DbFile = Path.Combine(TestEnv.Dir, "SingleDataBase.cgsdb");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "customdata-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is read when the instance is built, before the constructor body overwrites the
        /// field, so Dispose can put back the path the product had set.
        /// </summary>
        private readonly object _oldPath = PathField.GetValue(null);

        /// <summary>
        /// xUnit builds a new instance for each fact, so this runs before every one. The assertion
        /// pins the default path before it is overwritten. EditUser is signed in because the Person
        /// and CustomMaterial factories refuse UnitUser.
        /// </summary>
        public CustomDataTests()
        {
            Assert.Equal(Path.Combine(Application.StartupPath, "SingleDataBase.cgsdb"), _oldPath);
            PathField.SetValue(null, DbFile);
            Directory.CreateDirectory(_dir);
            TestEnv.SignIn("EditUser");
            Reset();
        }

        /// <summary>
        /// Runs after each fact. Reset deletes DbFile whatever path the field holds at that moment,
        /// since one fact points it at a missing folder. The field is then restored and the export
        /// folder is deleted recursively.
        /// </summary>
        public void Dispose()
        {
            Reset();
            PathField.SetValue(null, _oldPath);
            Directory.Delete(_dir, true);
        }

        /// <summary>The helper keeps static state: with no file, Load() starts an empty database.</summary>
        private static void Reset()
        {
            // File.Delete does nothing when the file is missing, so this works on a first run too.
            // Load must follow it, so that the static lists are rebuilt empty instead of keeping
            // the last fact's entries.
            File.Delete(DbFile);
            SingleCustomDataBaseHelp.Load();
        }

        /// <summary>
        /// The helper gives the person the next id. The object returned is the one added, so its Id
        /// and later property changes show in the store.
        /// </summary>
        private static Person AddPerson(string name, string birthday = "1980-05-06", string duty = "304")
        {
            var p = Person.NewPerson();
            p.Name = name; p.Birthday = birthday; p.WorkUnit = "地调院"; p.Duty = duty;
            SingleCustomDataBaseHelp.AddPerson(p);
            return p;
        }

        /// <summary>
        /// Same pattern for a material. Ids count from 0 and continue from the highest one in use.
        /// </summary>
        private static CustomMaterial AddMaterial(string name, string classify = "1.原材料", decimal price = 120.5m)
        {
            var m = CustomMaterial.NewCustomMaterial();
            m.Name = name; m.Classify = classify; m.MeasurementUnits = "个"; m.Price = price;
            SingleCustomDataBaseHelp.AddCustomMaterial(m);
            return m;
        }

        /// <summary>
        /// Every column is typed string, and each string[] becomes one row filled cell by cell in
        /// column order; that is the shape savePersons and saveMaterials read.
        /// </summary>
        private static DataTable Table(string[] columns, params string[][] rows)
        {
            var dt = new DataTable();
            foreach (var c in columns) dt.Columns.Add(c, typeof(string));
            foreach (var r in rows) dt.Rows.Add(r);
            return dt;
        }

        /// <summary>
        /// These sort the names so that a comparison ignores list order. Facts that check order
        /// compare the raw list instead.
        /// </summary>
        private static string[] Names(IEnumerable<PersonInfo> list) { return list.Select(i => i.Name).OrderBy(n => n).ToArray(); }
        private static string[] Names(IEnumerable<CustomMaterialInfo> list) { return list.Select(i => i.Name).OrderBy(n => n).ToArray(); }

        [Fact]
        public void PersonFetchAndListFromLocalDb()
        {
            AddPerson("张三");
            var lisi = AddPerson("李四", "1975-01-01", "205");
            // An assignment points at a saved ProjectBudget, so the shared databases are created
            // and Administrator signs in to add and save one.
            TestEnv.CreateDatabases();
            TestEnv.SignIn("Administrator");
            var pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = "A"; pb.UnitLongName = "u"; pb.TheType = ProjectBudget.BudgetType.YILEI;
            lisi.Assignments.AssignTo(pb.Save().Id);
            TestEnv.SignIn(); // reading is open to every caller
            // GetPerson reads the local store by id and comes back with the assignment made above.
            // An unknown id such as 5 throws ApplicationException with the not-found message.
            var back = Person.GetPerson(lisi.Id);
            Assert.Equal(1, back.Id);
            Assert.Single(back.Assignments);
            Assert.Equal("人员不存在！", Assert.Throws<ApplicationException>(() => Person.GetPerson(5)).Message);
            // Assert.Throws<Exception> matches the exact type. So CompareTo with a non-Person
            // argument throws a plain Exception that wraps the InvalidCastException.
            Assert.IsType<InvalidCastException>(Assert.Throws<Exception>(() => back.CompareTo("李四")).InnerException);
            Assert.Equal(new object[] { "李四", "1975-01-01", "地调院", "205" }, new object[] { back.Name, back.Birthday, back.WorkUnit, back.Duty });
            // The list keeps the order of adding here, so it is compared unsorted, and the ids are
            // 0 and 1 in that order.
            var list = PersonList.GetPersonList();
            Assert.Equal(new[] { "张三", "李四" }, list.Select(i => i.Name).ToArray());
            Assert.Equal(new[] { 0, 1 }, list.Select(i => i.Id).ToArray());
        }

        [Fact]
        public void MaterialFetchAndListFromLocalDb()
        {
            AddMaterial("钻头");
            // Saving through CustomMaterial also stores the material in the helper, and it gets id
            // 1 after 钻头's 0.
            var m = CustomMaterial.NewCustomMaterial();
            m.Name = "套管"; m.Classify = "2.专用管材"; m.MeasurementUnits = "个"; m.Price = 35.5m;
            Assert.Equal(1, m.Save().Id);
            // Exists takes the id as text.
            Assert.True(CustomMaterial.Exists("1"));
            var back = CustomMaterial.GetCustomMaterial(1);
            Assert.Equal(new object[] { "套管", "2.专用管材", "个", 35.5m }, new object[] { back.Name, back.Classify, back.MeasurementUnits, back.Price });
            Assert.IsType<InvalidCastException>(Assert.Throws<Exception>(() => back.CompareTo("套管")).InnerException);
            // Editing a fetched material and saving it replaces the stored price, as the fresh
            // fetch shows.
            back.Price = 40m;
            back.Save();
            Assert.Equal(40m, CustomMaterial.GetCustomMaterial(1).Price);
            var list = CustomMaterialList.GetCustomMaterialList();
            Assert.Equal(new[] { "钻头", "套管" }, list.Select(i => i.Name).ToArray());
            Assert.Equal("2.专用管材", list[1].Classify);
            // Deleting needs more than EditUser. Afterwards Exists is false, a fetch throws the
            // not-found message, and the list holds only the other material.
            TestEnv.SignIn("Administrator");
            CustomMaterial.DeleteCustomMaterial(1);
            Assert.False(CustomMaterial.Exists("1"));
            Assert.Equal("材料不存在！", Assert.Throws<ApplicationException>(() => CustomMaterial.GetCustomMaterial(1)).Message);
            Assert.Equal(new[] { "钻头" }, Names(CustomMaterialList.GetCustomMaterialList()));
        }

        [Fact]
        public void SaveThenLoadGivesTheDatabaseBack()
        {
            var p = AddPerson("张三");
            p.Code = "110101198005060011"; p.Sex = "女"; p.IsFanPin = true;
            AddMaterial("钻头");
            // Any add sets IsNeedSave. A successful Save returns true, writes DbFile and clears
            // the flag.
            Assert.True(SingleCustomDataBaseHelp.IsNeedSave);
            Assert.True(SingleCustomDataBaseHelp.Save());
            Assert.False(SingleCustomDataBaseHelp.IsNeedSave);
            Assert.True(File.Exists(DbFile));

            // Load replaces the in-memory store with the file's contents, so anything added since
            // the last Save is gone.
            AddPerson("未保存");
            SingleCustomDataBaseHelp.Load(); // the unsaved person is dropped
            var ps = SingleCustomDataBaseHelp.GetSingleCustomPersons();
            Assert.Single(ps);
            // The fields set on p after AddPerson are saved as well, because p is the object held
            // in the store.
            Assert.Equal(new object[] { "张三", "1980-05-06", "地调院", "304", "110101198005060011", "女", true },
                new object[] { ps[0].Name, ps[0].Birthday, ps[0].WorkUnit, ps[0].Duty, ps[0].Code, ps[0].Sex, ps[0].IsFanPin });
            var ms = SingleCustomDataBaseHelp.GetSingleCustomMaterials();
            Assert.Single(ms);
            Assert.Equal(new object[] { "钻头", "1.原材料", "个", 120.5m }, new object[] { ms[0].Name, ms[0].Classify, ms[0].MeasurementUnits, ms[0].Price });

            File.WriteAllText(DbFile, "not a database"); // an unreadable file is reported, not taken as no database
            // Load throws a plain Exception whose message starts with the load-failure text.
            Assert.StartsWith("加载自定义库失败,", Assert.Throws<Exception>(() => SingleCustomDataBaseHelp.Load()).Message);
        }

        [Fact]
        public void AddFindModifyDelete()
        {
            // On an empty store FindPerson returns null rather than throwing.
            Assert.Null(SingleCustomDataBaseHelp.FindPerson(0));
            AddPerson("甲"); var b = AddPerson("乙"); AddPerson("丙");
            // DelPerson returns true only when the person is present. The same object a second
            // time gives false, and so does null.
            Assert.True(SingleCustomDataBaseHelp.DelPerson(b));
            Assert.Equal(3, AddPerson("丁").Id); // ids 0,2 left: next is max+1, not the count
            Assert.False(SingleCustomDataBaseHelp.DelPerson(b));
            Assert.False(SingleCustomDataBaseHelp.DelPerson(null));

            // ModifyPerson finds the stored person by the id given through SetID and copies every
            // field across. Id 1 left with 乙, so the second call finds nothing and returns false.
            var edit = Person.NewPerson();
            edit.SetID(2); edit.Name = "丙二"; edit.Birthday = "1990-02-03"; edit.WorkUnit = "局"; edit.Duty = "701"; edit.Code = "X"; edit.Sex = "女"; edit.IsFanPin = true;
            Assert.True(SingleCustomDataBaseHelp.ModifyPerson(edit));
            var c = SingleCustomDataBaseHelp.FindPerson(2);
            Assert.Equal(new object[] { "丙二", "1990-02-03", "局", "701", "X", "女", true }, new object[] { c.Name, c.Birthday, c.WorkUnit, c.Duty, c.Code, c.Sex, c.IsFanPin });
            edit.SetID(1);
            Assert.False(SingleCustomDataBaseHelp.ModifyPerson(edit));
            // The store now holds 甲 with id 0, 丙二 with id 2 and 丁 with id 3.
            Assert.Equal(new[] { "丁", "丙二", "甲" }, Names(PersonList.GetPersonList()));

            // Materials follow the same rules: B takes id 1, FindCustomMaterial(1) is null once B
            // is deleted, and D gets 2 + 1 = 3.
            AddMaterial("A"); var m = AddMaterial("B"); AddMaterial("C");
            Assert.True(SingleCustomDataBaseHelp.DelCustomMaterial(m));
            Assert.Null(SingleCustomDataBaseHelp.FindCustomMaterial(1));
            Assert.Equal(3, AddMaterial("D").Id);
            var medit = CustomMaterial.NewCustomMaterial();
            // Sequence and EcoClassId are copied too, beyond the fields AddMaterial sets.
            medit.SetID(2); medit.Name = "C2"; medit.Classify = "6.其它"; medit.MeasurementUnits = "箱"; medit.Price = 9m; medit.Sequence = 4m; medit.EcoClassId = "310";
            Assert.True(SingleCustomDataBaseHelp.ModifyCustomMaterial(medit));
            var mc = SingleCustomDataBaseHelp.FindCustomMaterial(2);
            Assert.Equal(new object[] { "C2", "6.其它", "箱", 9m, 4m, "310" }, new object[] { mc.Name, mc.Classify, mc.MeasurementUnits, mc.Price, mc.Sequence, mc.EcoClassId });
            // m still carries the deleted id 1, so both ModifyCustomMaterial and DelCustomMaterial
            // find nothing and return false.
            Assert.False(SingleCustomDataBaseHelp.ModifyCustomMaterial(m));
            Assert.False(SingleCustomDataBaseHelp.DelCustomMaterial(m));
        }

        [Fact]
        public void SavePersonsTakesOnlyValidRows()
        {
            // A table with the right header and no rows stores nothing and returns 0.
            Assert.Equal(0, SingleCustomDataBaseHelp.savePersons(Table(new[] { "Name", "Birthday", "Unit", "Duty" })));
            var dt = Table(new[] { "Name", "Birthday", "Unit", "Duty" },
                new[] { "王五", "1980-05-06", "地调院", "工程师" },
                new[] { "钱七", "1990-01-01", "地调院", "组长" },          // duty not in DutyList
                new[] { "孙八", "", "地调院", "工程师" },                  // empty cell
                new[] { "周九", "不是日期", "地调院", "工程师" },          // birthday rule
                new[] { "吴十", DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"), "地调院", "工程师" }, // born in the future
                new[] { "赵六", "1975-01-01", "中心", "高级工程师" });
            // The return value counts the stored rows. Each stored row is removed from dt, so what
            // is left is exactly the rejected rows in their first order.
            Assert.Equal(2, SingleCustomDataBaseHelp.savePersons(dt));
            Assert.Equal(new[] { "钱七", "孙八", "周九", "吴十" }, dt.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());
            // stored with the duty code, exported with the duty name again
            Assert.Equal(new[] { "205", "304" }, SingleCustomDataBaseHelp.GetSingleCustomPersons().Select(p => p.Duty).OrderBy(d => d).ToArray());
            var rows = SingleCustomDataBaseHelp.ExportPersonToTable().Rows.Cast<DataRow>()
                .Select(r => string.Join("|", r.ItemArray)).OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "王五|1980-05-06|地调院|工程师", "赵六|1975-01-01|中心|高级工程师" }, rows);

            // With no Duty column, reading a row fails. savePersons rethrows that failure as a
            // plain Exception with the header message and the IndexOutOfRangeException as
            // InnerException.
            var ex = Assert.Throws<Exception>(() => SingleCustomDataBaseHelp.savePersons(Table(new[] { "Name", "Birthday", "Unit" }, new[] { "甲", "1980-01-01", "局" })));
            Assert.Equal("表头不符合,操作失败!", ex.Message);
            Assert.IsType<IndexOutOfRangeException>(ex.InnerException);
        }

        [Fact]
        public void SaveMaterialsNeedsAClfClassify()
        {
            // Price is the one column not kept as text. It arrives here as a string, and
            // ExportMaterialToTable gives it back in a decimal column.
            var dt = Table(new[] { "Classify", "Name", "Units", "Price" },
                new[] { "2.专用管材", "套管", "米", "35.5" },
                new[] { "钻探材料", "岩芯箱", "个", "20" },   // not a class of GetCLFName()
                new[] { "1.原材料", "", "个", "1" },          // empty name
                new[] { "6.其它", "标本袋", "个", "abc" });   // unreadable price is taken as 0
            Assert.Equal(2, SingleCustomDataBaseHelp.saveMaterials(dt));
            // As with persons, stored rows leave dt and rejected ones stay; here they are shown by
            // their Name cells.
            Assert.Equal(new[] { "岩芯箱", "" }, dt.Rows.Cast<DataRow>().Select(r => (string)r[1]).ToArray());
            var back = SingleCustomDataBaseHelp.ExportMaterialToTable();
            Assert.Equal(typeof(decimal), back.Columns["Price"].DataType);
            var rows = back.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).OrderBy(s => s).ToArray();
            // The unreadable price comes back as 0, so that row was stored rather than rejected.
            Assert.Equal(new[] { "2.专用管材|套管|米|35.5", "6.其它|标本袋|个|0" }, rows);
        }

        [Fact]
        public void ListFiltersByNameOrPinyinInitials()
        {
            // An empty store gives an empty list with RaiseListChangedEvents switched on.
            Assert.Empty(PersonList.GetPersonList());
            Assert.True(PersonList.GetPersonList().RaiseListChangedEvents);
            Assert.Empty(CustomMaterialList.GetCustomMaterialList("z"));
            AddPerson("张三"); AddPerson("李四");
            Assert.Equal(new[] { "张三" }, Names(PersonList.GetPersonList("zs")));   // initials ZS, any case
            Assert.Equal(new[] { "李四" }, Names(PersonList.GetPersonList("四")));   // part of the name
            // An empty filter returns every entry, and a text found in no name returns none.
            Assert.Equal(new[] { "张三", "李四" }.OrderBy(n => n), Names(PersonList.GetPersonList("")));
            Assert.Empty(PersonList.GetPersonList("王"));
            AddMaterial("钻头"); AddMaterial("套管");
            Assert.Equal(new[] { "钻头" }, Names(CustomMaterialList.GetCustomMaterialList("ZT")));
            Assert.Equal(new[] { "套管" }, Names(CustomMaterialList.GetCustomMaterialList("管")));
            // ZG takes Z from one name and G from the other. Letters from different names do not
            // combine, so nothing matches.
            Assert.Empty(CustomMaterialList.GetCustomMaterialList("ZG"));
        }

        [Fact]
        public void AgeFollowsBirthday()
        {
            // Age counts whole years. A birthday one day short of 30 years back gives 29, because
            // this year's birthday is still to come, and a text that is not a date gives 0.
            var p = Person.NewPerson();
            p.Birthday = DateTime.Today.AddYears(-30).ToString("yyyy-MM-dd");
            Assert.Equal(30, p.Age);
            p.Birthday = DateTime.Today.AddYears(-30).AddDays(1).ToString("yyyy-MM-dd"); // birthday not reached yet
            Assert.Equal(29, p.Age);
            p.Birthday = "不是日期";
            Assert.Equal(0, p.Age);
            // a stored person without birthday gets one from its age (0) when the database is loaded
            AddPerson("老数据", "");
            SingleCustomDataBaseHelp.Save();
            SingleCustomDataBaseHelp.Load();
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), SingleCustomDataBaseHelp.GetSingleCustomPersons()[0].Birthday);
        }

        [Fact]
        public void ExportThenImportPartsOfTheDatabase()
        {
            // The export goes to the per-instance folder. The second argument of GetDataBase picks
            // what the import replaces: 1 the persons, 2 the materials, 0 both.
            string file = Path.Combine(_dir, "export.cgsdb");
            var shown = new List<string>();
            AddPerson("张三"); AddMaterial("钻头");
            Assert.True(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.ExportDataBase(file), shown));
            Assert.Equal(new[] { "导出自定义库成功!" }, shown);

            // After Reset only a local material exists. Import mode 1 brings 张三 in and leaves the
            // material alone.
            Reset(); AddMaterial("本地材料");
            shown.Clear();
            Assert.True(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(file, 1), shown));
            Assert.Equal(new[] { "导入自定义库成功!" }, shown);
            SingleCustomDataBaseHelp.Load(); // the import was saved to the local file
            Assert.Equal(new[] { "张三" }, Names(PersonList.GetPersonList()));
            Assert.Equal(new[] { "本地材料" }, Names(CustomMaterialList.GetCustomMaterialList()));

            Assert.True(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(file, 2), shown));
            Assert.Equal(new[] { "钻头" }, Names(CustomMaterialList.GetCustomMaterialList()));

            // Mode 0 drops both local entries and puts the file's in their place; nothing is
            // merged.
            Reset(); AddPerson("本地人员"); AddMaterial("本地材料");
            Assert.True(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(file, 0), shown));
            Assert.Equal(new[] { "张三" }, Names(PersonList.GetPersonList()));
            Assert.Equal(new[] { "钻头" }, Names(CustomMaterialList.GetCustomMaterialList()));
        }

        [Fact]
        public void ImportRefusesMissingOrEmptyFiles()
        {
            string empty = Path.Combine(_dir, "empty.cgsdb");
            var shown = new List<string>();
            // Exporting an empty store still succeeds and gives a file to import from.
            Assert.True(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.ExportDataBase(empty), shown));
            AddPerson("本地人员"); AddMaterial("本地材料");
            shown.Clear();
            // Mode 1 refuses a file with no persons and mode 2 one with no materials, and a
            // missing file is reported as damaged. shown is not cleared between the calls, so the
            // three messages come in call order, and the local entries stay untouched.
            Assert.False(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(empty, 1), shown));
            Assert.False(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(empty, 2), shown));
            Assert.False(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(Path.Combine(_dir, "none.cgsdb"), 0), shown));
            Assert.Equal(new[] { "自定义人员数据库为空！", "自定义材料数据库为空！", "文件损坏，无法导入自定义数据库！" }, shown);
            Assert.Equal(new[] { "本地人员" }, Names(PersonList.GetPersonList()));
            Assert.Equal(new[] { "本地材料" }, Names(CustomMaterialList.GetCustomMaterialList()));

            // a file that is not an encrypted database, and an export into a missing folder, fail with a box that gives the cause
            string junk = Path.Combine(_dir, "junk.cgsdb");
            File.WriteAllText(junk, "not a database");
            shown.Clear();
            // A plain text file fails with the import-failure text plus a cause. An export into a
            // folder that does not exist fails with that folder's path in its message.
            Assert.False(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(junk, 0), shown));
            Assert.False(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.ExportDataBase(Path.Combine(_dir, "no", "x.cgsdb")), shown));
            Assert.Equal(2, shown.Count);
            Assert.True(shown[0].StartsWith("导入自定义库失败!") && shown[0] != "导入自定义库失败!");
            Assert.True(shown[1].StartsWith("导出自定义库失败!") && shown[1].Contains(Path.Combine(_dir, "no")));

            // the local file cannot be written: the import says so and fails, and the database stays to be saved
            PathField.SetValue(null, Path.Combine(_dir, "no", "SingleDataBase.cgsdb"));
            shown.Clear();
            Assert.False(TestEnv.CloseMessageBoxes(() => SingleCustomDataBaseHelp.GetDataBase(empty, 0), shown));
            Assert.Equal(new[] { "导入自定义库失败!" }, shown);
            Assert.False(SingleCustomDataBaseHelp.Save());
            Assert.True(SingleCustomDataBaseHelp.IsNeedSave);
        }

        [Fact]
        public void RolesGuardPersonsAndMaterials()
        {
            // m2 is built while EditUser is signed in, so the refusal below comes from Save, not
            // from the factory.
            var m = CustomMaterial.NewCustomMaterial();
            m.Name = "钻头";
            var m2 = CustomMaterial.NewCustomMaterial();
            Assert.False(m.Save().IsNew); // EditUser may save (the DataPortal bodies store nothing)
            TestEnv.SignIn("UnitUser");
            Assert.Equal("用户未授权添加人员！", Assert.Throws<SecurityException>(() => Person.NewPerson()).Message);
            Assert.Equal("用户未授权添加人员！", Assert.Throws<SecurityException>(() => CustomMaterial.NewCustomMaterial()).Message);
            Assert.Equal("用户未授权添加人员！", Assert.Throws<SecurityException>(() => m2.Save()).Message);
            TestEnv.SignIn("EditUser");
            // EditUser alone may add and save but not delete, for persons and materials alike.
            Assert.Equal("用户未授权删除人员！", Assert.Throws<SecurityException>(() => Person.DeletePerson(0)).Message);
            Assert.Equal("用户未授权删除人员！", Assert.Throws<SecurityException>(() => CustomMaterial.DeleteCustomMaterial(0)).Message);
            TestEnv.SignIn("UnitUser", "EditUser");
            CustomMaterial.DeleteCustomMaterial(0); // both roles together may delete
            TestEnv.SignIn("Administrator");
            // Administrator passes the Person factory.
            Assert.NotNull(Person.NewPerson());
        }
    }
}
