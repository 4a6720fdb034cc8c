/*
 * Checks the CSLA-level rules of the business objects in memory, with no database involved. It
 * covers item validation rules that break and mend as properties change, a meeting-fee limit per
 * person-day, the read-only name-value lists of duties and subjects, and the role check in the
 * factory methods. Each fact builds its objects through the static New… factories, which is where
 * the role checks run.
 */
using System;
using System.Security;
using BudgetCompile.Library;
using BudgetCompile.Library.Authorization;
using Xunit;

namespace BudgetCompile.Tests
{
    /// <summary>
    /// The CSLA rules the business objects rest on: validation rules, name-value lists, role checks.
    /// </summary>
    public class CslaTests
    {
        /// <summary>
        /// IsValid follows each property set, so emptying the name breaks the item again without an
        /// explicit CheckRules call.
        /// </summary>
        [Fact]
        public void ItemRulesBreakAndMend()
        {
            var bgf = Budget_BGF.NewBudget_BGF();
            Assert.False(bgf.IsValid);              // 名称/计量单位 required, 数量/单价 at least 0.0001
            bgf.Name = "打印纸";
            bgf.MeasurementUnits = "包";
            bgf.Number = 10;
            Assert.False(bgf.IsValid);              // 单价 still 0
            bgf.Price = 25;
            Assert.True(bgf.IsValid);
            bgf.Name = "";
            Assert.False(bgf.IsValid);
        }

        [Fact]
        public void MeetingFeeStandardRule()
        {
            var hyf = Budget_HYF.NewBudget_HYF();
            hyf.HYMC = "设计评审会"; hyf.HYBYXSM = "评审"; hyf.HYZYNR = "审查设计";
            hyf.Days = 2; hyf.PersonNum = 10;
            hyf.ZSFZCBZ = 300; hyf.HSFZCBZ = 100;   // (300+100)*2*10/10000 = 0.8 万元, 400 元/人天
            // CheckRules is called after all fields are set and before IsValid is read; the first
            // case sits under the 450 limit and the second over it.
            hyf.CheckRules();
            Assert.True(hyf.IsValid);
            hyf.HSFZCBZ = 200;                      // 500 元/人天 > 450
            hyf.CheckRules();
            Assert.False(hyf.IsValid);
        }

        /// <summary>
        /// Duty lookups go both ways between name and code, and an unknown name or code gives null
        /// rather than an exception.
        /// </summary>
        [Fact]
        public void NameValueLists()
        {
            Assert.Equal("304", DutyList.GetCodeFromName("工程师"));
            Assert.Equal("高级工程师", DutyList.GetNameFromCode("205"));
            Assert.True(DutyList.CheckDuty("教授"));
            Assert.False(DutyList.CheckDuty("厨师"));
            Assert.Null(DutyList.GetCodeFromName("厨师"));
            Assert.Null(DutyList.GetNameFromCode("999"));

            Assert.Equal("网络设备", SubjectList.GetList().Value("0105"));
            // SingleGetList has its own text for a code, distinct from GetList's; here it ends
            // with a full-width colon.
            Assert.Equal("一般办公用品：", SubjectList.SingleGetList().Value("0110"));
            // The list is read-only, so Add throws NotSupportedException instead of growing it.
            Assert.Throws<NotSupportedException>(() => SubjectList.GetList().Add(new SubjectList.NameValuePair("9", "x")));
        }

        /// <summary>
        /// The ProjectBudget, SysUser and Person factories all refuse UnitUser, while EditUser is
        /// enough for a new Person.
        /// </summary>
        [Fact]
        public void FactoriesRefuseAPrincipalWithoutTheRole()
        {
            TestEnv.SignIn("UnitUser");
            var ex = Assert.Throws<SecurityException>(() => ProjectBudget.NewProjectBudget());
            Assert.Equal("用户没有权限添加项目预算！", ex.Message);
            Assert.Throws<SecurityException>(() => SysUser.NewSysUser());
            Assert.Throws<SecurityException>(() => Person.NewPerson());
            TestEnv.SignIn("EditUser");
            Assert.NotNull(Person.NewPerson());
        }
    }
}
