/*
 * Turns a work way list into a StandardFrame that maps each work way code to its name and carries
 * the list's version.
 */
using System;
using Csla;
using Csla.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace BudgetCompile.Library.Standard
{
    public class GetStandardFrame
    {
        public static StandardFrame GetBudgetFormatDetailStandardFrame(WorkWayList wwl)
        {
            if (wwl == null || wwl.Count == 0)
            {
                throw new ArgumentNullException("标准框架参数为空！");
            }

            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach(WorkWayInfo w in wwl)
            {
                // Dictionary.Add throws if two work ways share a code.
                d.Add(w.Code, w.Name);
            }

            return new StandardFrame(d, wwl.Version);
        }
    }
}
