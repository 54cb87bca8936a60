/*
 * Test helpers that reach the database through GlobalFunctions' own command, parameter and query
 * calls, plus a timer that closes forms while an action runs. Exec, Query and Insert all build
 * their commands through Command, which prefixes each key with P so that it matches the ":P" names
 * in the SQL. The assembly attribute turns off xUnit's parallel runs, so tests that clear and fill
 * the same tables never overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PostMan.Tests
{
    /// <summary>Test data through the program's own data layer, on the stand-in database.</summary>
    internal static class Db
    {
        public static void Clear(params string[] tables)
        {
            foreach (string table in tables)
            {
                Exec("DELETE FROM " + table);
            }
        }

        public static void Insert(string table, object row)
        {
            var columns = row.GetType().GetProperties();
            // For example, Insert("T", new { A = 1, B = "x" }) runs "INSERT INTO T (A,B) VALUES
            // (:PA,:PB)" with PA bound to 1 and PB bound to "x".
            Exec("INSERT INTO " + table + " (" + string.Join(",", columns.Select(c => c.Name)) + ") VALUES (" +
                 string.Join(",", columns.Select(c => ":P" + c.Name)) + ")",
                 columns.Select(c => new KeyValuePair<string, object>(c.Name, c.GetValue(row))).ToArray());
        }

        public static void Exec(string sql, params KeyValuePair<string, object>[] values)
        {
            GlobalFunctions.ExecuteNonQuery(Command(sql, values));
        }

        public static DataTable Query(string sql, params KeyValuePair<string, object>[] values)
        {
            return GlobalFunctions.GetDataTable(Command(sql, values));
        }

        public static KeyValuePair<string, object> P(string name, object value)
        {
            return new KeyValuePair<string, object>(name, value);
        }

        private static IDbCommand Command(string sql, KeyValuePair<string, object>[] values)
        {
            IDbCommand cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = sql;
            foreach (var v in values)
            {
                // Callers give names without the P, so P("CODE", 5) binds :PCODE; the SQL must
                // spell each bind name with the prefix.
                GlobalFunctions.AddParameter(cmd, "P" + v.Key, v.Value);
            }
            return cmd;
        }

        /// <summary>Runs the action, closing every message box it opens; returns how many it closed.</summary>
        public static int ClosingMessageBoxes(Action action, Form keep = null)
        {
            int closed = 0;
            // This is the Windows Forms timer, whose Tick runs through the UI message loop, so it
            // fires only while the action pumps messages, for example inside a modal dialog.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot first, because closing a form removes it from
                    // OpenForms during the loop; each open form except keep is closed and counted.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != keep).ToList())
                    {
                        box.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
            }
            // The count adds up the forms closed over every tick that ran while the action was in
            // progress.
            return closed;
        }
    }
}
