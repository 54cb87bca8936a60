/*
 * Two static database helpers that build commands with CreateCommand and AddParameter:
 * getOldEmailId reads email change history from the master log tables, and UpdateBankPriCurrency
 * copies a client's bank row from CURR.BANKDETAILS into the CURR.CUPARTYMST party record.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ionic.Zip;
using System.Security.Cryptography;

namespace Utility
{
    public partial class GlobalFunctions
    {

        /// <summary>
        /// Returns the OLD_VALUE of the final row read, because the loop overwrites the variable
        /// each time; with no ORDER BY, which row comes last is up to the database. Returns an
        /// empty string when nothing matches.
        /// </summary>
        public static string getOldEmailId(string Reg)
        {
            string oldEmailId = string.Empty;
            IDbCommand cmdScr = null;
            DataTable dt = null;
            cmdScr = CreateCommand();
            // The inequality keeps only log entries where the email actually changed; in SQL, rows
            // with a NULL old or new value also fail this test.
            cmdScr.CommandText = "SELECT B.OLD_VALUE FROM MASTER_LOG A,MASTER_LOG_DETAIL B  WHERE A.LOG_TABLE_NAME ='KYC_MASTER' AND COL_NAME='EMAIL'  AND  B.LOG_ID=A.LOG_ID and A.CLIENT_CODE=:PREG AND B.OLD_VALUE !=B.NEW_VALUE";
            AddParameter(cmdScr, "PREG", Reg);
            dt = GetDataTable(cmdScr);
            if (dt.Rows.Count != 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    oldEmailId = dr["OLD_VALUE"].ToString();
                }
            }
            return oldEmailId;
        }
               

        /// <summary>
        /// Only the bank row with SLNO '1' is copied; if the client has none, the method returns
        /// without updating anything.
        /// </summary>
        public static void UpdateBankPriCurrency(string Ccode)
        {
            IDbCommand cmdScr = null;
            DataTable dt = null;
            cmdScr = CreateCommand();
            cmdScr.CommandText = "SELECT * FROM CURR.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND SLNO='1'";
            AddParameter(cmdScr, "PCLIENTCODE", Ccode);
            dt = GetDataTable(cmdScr);
            if (dt.Rows.Count != 0)
            {
                DataRow drTemp = dt.Rows[0];

                cmdScr = null;
                cmdScr = CreateCommand();
                cmdScr.CommandText = "update CURR.CUPARTYMST set BANKNAME1=:PBANKNAME1,BANKADD11=:PBANKADD11,BANKADD12=:PBANKADD12,BANKACNO1=:PBANKACNO1,MICRNO=:PMICRNO,IFSCCODE=:PIFSCCODE where PAR_CODE=:PPAR_CODE";
                AddParameter(cmdScr, "PBANKADD11", GetDatabaseValue(drTemp["BANKADD1"], 70));
                AddParameter(cmdScr, "PBANKADD12", GetDatabaseValue(drTemp["BANKADD2"], 70));
                AddParameter(cmdScr, "PBANKACNO1", GetDatabaseValue(drTemp["BANKACNO"], 26));
                AddParameter(cmdScr, "PMICRNO", GetDatabaseValue(drTemp["MICRNO"], 10));
                // The source column is spelled IFCCODE, while the target column is IFSCCODE.
                AddParameter(cmdScr, "PIFSCCODE", GetDatabaseValue(drTemp["IFCCODE"], 12));
                AddParameter(cmdScr, "PBANKNAME1", GetDatabaseValue(drTemp["BANKNAME"], 70));
                AddParameter(cmdScr, "PPAR_CODE", Ccode);
                ExecuteNonQuery(cmdScr);
            }

        }
    }
}
