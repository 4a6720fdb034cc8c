/*
 * Declares one method returning a string-to-string dictionary whose contents implementers decide.
 */
using System.Collections.Generic;

namespace BudgetCompile.Library.Standard
{
    public interface IFrame
    {
        System.Collections.Generic.Dictionary<string, string> GetBudgetFormatDetailStandardFrame();
    }
}
