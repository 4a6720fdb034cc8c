/*
 * Pairs a code-to-name dictionary with a standard version string.
 */
using System;
using Csla;
using Csla.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace BudgetCompile.Library.Standard
{
    public class StandardFrame
    {
        public Dictionary<string,string> Frame
        {
            get;
            set;
        }

        public string StandardVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves Frame and StandardVersion null; only the second constructor checks its inputs.
        /// </summary>
        public StandardFrame() { }

        public StandardFrame(Dictionary<string, string> frame, string standardversion) 
        {

            // Rejects a null or empty dictionary, and a null or empty version, with
            // ArgumentNullException.
            if (frame == null || frame.Count == 0) { throw new ArgumentNullException("标准框架为空"); }
            if (string.IsNullOrEmpty(standardversion)) { throw new ArgumentNullException("标准版本为空"); }

            Frame = frame;
            StandardVersion = standardversion;
        }
    }
}
