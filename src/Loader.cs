using System.Data;
using System.IO;
using System.Linq;

namespace Utility
{
    /// <summary>
    /// Loads the comma-separated upload files into their tables. Each upload replaces what the
    /// table held; every line, the header included, becomes a row.
    /// </summary>
    public static class Loader
    {
        public static void FileLoading(string path)
        {
            Load(path, "HOLDING_APIRECORD", "WDATE", "MPAN", "MDEMATACC", "MTYPE", "UCC", "CNAME", "CPAN", "ISIN",
                 "SECURITY_COMM_TYPE", "NCOMMODITIES", "UTYPE", "PLEDGE_BALQTY", "FREE_BALQTY", "TOTAL");
        }

        public static void FileBankLoading(string path)
        {
            Load(path, "EODBALANCE_UPLOAD", "BANCKACNO", "IFSC", "AC_TYPE", "DAY1", "DAY2", "DAY3", "DAY4", "DAY5", "DAY6");
        }

        private static void Load(string path, string table, params string[] columns)
        {
            string[] lines = File.ReadAllLines(path);

            IDbCommand cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "DELETE FROM " + table;
            GlobalFunctions.ExecuteNonQuery(cmd);

            // One command serves every line: AddParameter gives the same names new values.
            cmd.CommandText = "INSERT INTO " + table + " (" + string.Join(",", columns) + ") VALUES (" +
                              string.Join(",", columns.Select(c => ":P" + c)) + ")";
            foreach (string line in lines.Where(l => l.Trim() != ""))
            {
                string[] fields = line.Split(',');
                for (int i = 0; i < columns.Length; i++)
                {
                    GlobalFunctions.AddParameter(cmd, "P" + columns[i], i < fields.Length ? fields[i].Trim() : null);
                }
                GlobalFunctions.ExecuteNonQuery(cmd);
            }
        }
    }
}
