using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BudgetCompile.Tests
{
    /// <summary>
    /// What the tests share: fresh databases made from the shipped scripts (the connection strings of
    /// App.config name files in the test directory), the caller's principal, and closing message boxes.
    /// </summary>
    public static class TestEnv
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        private static bool _created;

        public static string Templates { get { return Path.Combine(Dir, "Templates"); } }

        /// <summary>Creates BudgetCompile.db, Security.db, BudgetStandard.db and BudgetStandard_2012.db once per run.</summary>
        public static void CreateDatabases()
        {
            // This runs before the early return so that every call, not only the first, makes
            // relative database paths resolve in the test directory.
            Directory.SetCurrentDirectory(Dir);
            if (_created) return;
            foreach (var db in new[] { "BudgetCompile", "Security", "BudgetStandard", "BudgetStandard_2012" })
            {
                string file = Path.Combine(Dir, db + ".db");
                // A file left by an earlier run is removed, so the script always runs on an empty
                // database.
                File.Delete(file);
                // Both BudgetStandard databases are built from the same script.
                string script = db.StartsWith("BudgetStandard") ? "BudgetStandard" : db;
                Exec(db, File.ReadAllText(Path.Combine(Dir, "Database", script + ".sql")));
            }
            // This is set only after all four scripts ran; if one throws, the next call rebuilds
            // every database.
            _created = true;
        }

        /// <summary>Runs SQL on one of the test databases (reference rows that the code only reads).</summary>
        public static void Exec(string db, string sql)
        {
            using (var cn = new SqliteConnection("Data Source=" + Path.Combine(Dir, db + ".db")))
            {
                cn.Open();
                using (var cm = cn.CreateCommand())
                {
                    cm.CommandText = sql;
                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Signing in belongs to the host program: the tests set the principal with the roles a job needs.</summary>
        public static void SignIn(params string[] roles)
        {
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("tester"), roles);
        }

        /// <summary>Runs a call that shows message boxes, closes each box it opens and returns the texts shown.</summary>
        public static T CloseMessageBoxes<T>(Func<T> call, List<string> shown)
        {
            // Ticks come only while this thread pumps messages, as the modal loop of an open box
            // does.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The list is copied first, because closing a form changes Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    // For a form without a msgbox_text field, its title is recorded instead.
                    shown.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    f.Close();
                }
            };
            timer.Start();
            // The timer is stopped even when the call throws, so it never closes forms of a later
            // test.
            try { return call(); }
            finally { timer.Stop(); timer.Dispose(); }
        }
    }
}
