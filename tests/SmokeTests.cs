using System;
using BudgetCompile.Library;
using Xunit;

namespace BudgetCompile.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void SaveAndFetchBudget()
        {
            TestEnv.CreateDatabases();
            TestEnv.SignIn("Administrator");
            var pb = ProjectBudget.NewProjectBudget();
            pb.ProjectName = "测试项目"; pb.UnitLongName = "示例单位";
            var lwf = Budget_LWF.NewBudget_LWF();
            lwf.Name = "专家咨询"; lwf.FWNR = "评审"; lwf.Price = 1000; lwf.Number = 5; lwf.Classify = "F50";
            pb.LWFs.InsertItem(lwf);
            pb = pb.Save();
            var back = ProjectBudget.GetProjectBudget(pb.Id);
            Assert.Equal("测试项目", back.ProjectName);
            Assert.Equal(0.5m, back.LWFs[0].Budget);
        }
    }
}
