/*
 * Provides two static helpers. GetPan picks a master table by TYPE, binds RegNo as a parameter and
 * reads PAN from the first result row. getConvertBrok parses brokerage text as a number and
 * returns the text.
 */
using RestSharp;
using System;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Looks up the PAN for a registration number, returning an empty string when RegNo is
        /// empty or no registration matches.
        /// </summary>
        public static string GetPan(string RegNo, string TYPE)
        {
            string PAN = "";
            if (RegNo != "")
            {
                IDbCommand cmd = CreateCommand();
                // Any TYPE other than exactly "KYC", including null or different casing, queries
                // KDC_MASTER.
                if (TYPE == "KYC")
                {
                    cmd.CommandText = "SELECT PAN FROM KYC_MASTER WHERE REG_NO=:PREG_NO";
                }
                else
                {
                    cmd.CommandText = "SELECT PAN FROM KDC_MASTER WHERE REG_NO=:PREG_NO";
                }
                // The parameter name matches the :PREG_NO placeholder in both queries.
                AddParameter(cmd, "PREG_NO", RegNo);
                DataTable dt = GetDataTable(cmd);
                // Only the first row is read; with none, the PAN stays empty.
                if (dt.Rows.Count != 0)
                {
                    PAN = dt.Rows[0]["PAN"].ToString();
                }
            }
            return PAN;
        }
        public static string getConvertBrok(string data)
        {
            string brok = "";
            if (data != "")
            {
                double splbrok = System.Convert.ToDouble(data);
                string rate = splbrok.ToString();
                string[] words = rate.Split('.');
                int spl = 0;
                // Split yields at least one word, and the first iteration returns data unchanged,
                // so "12.5" comes back as "12.5".
                foreach (string word in words)
                {
                    spl = 1 + spl;
                    if (spl == 1)
                    {
                        brok = data;
                        return brok;
                    }
                    if (spl == 2)
                    {
                        brok = "." + word;
                    }
                }
            }
            return brok;
        }
    }
}
