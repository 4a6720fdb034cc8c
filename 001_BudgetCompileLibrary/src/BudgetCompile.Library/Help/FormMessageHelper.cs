/*
 * Returns fixed Chinese prompt texts asking the user to select a single list item, or a single
 * detail row, to copy.
 */
namespace BudgetCompile.Library.Help
{
     public class FormMessageHelper
     {
         /// <summary>
         /// 消息提示:只能选择一个项目
         /// </summary>
         /// <returns></returns>
         public static string ErrorOnlySingle()
         {
             return "请从列表中选择一个要复制的项";
         }

         public static string ErrorOnlyDetail()
         {
             return "请从列表中选择一条明细进行复制";
         }
     }
}
