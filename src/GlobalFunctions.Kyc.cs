using System;
using System.Data;
using System.Globalization;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>The value as text, "" for a database null.</summary>
        public static string GetDatabaseValue(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>The value as text, cut to at most maxLength characters.</summary>
        public static string GetDatabaseValue(object value, int maxLength)
        {
            string text = GetDatabaseValue(value);
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        /// <summary>The date in the given format, "" for a database null.</summary>
        public static string GetDatabaseValue(object value, string format)
        {
            return GetDatabaseValue(value) == "" ? "" : Convert.ToDateTime(value).ToString(format);
        }

        /// <summary>The description of the code in that static list, cut to maxLength.</summary>
        public static string GetDatabaseValue(object value, int maxLength, StaticDataType type)
        {
            return GetDatabaseValue(GetStaticCodeDesc(GetDatabaseValue(value), string.Empty, type), maxLength);
        }

        /// <summary>
        /// Up to length characters from the 0-based start; "" when start is past the end.
        /// </summary>
        public static string Mid(string text, int start, int length)
        {
            if (text == null || start >= text.Length)
            {
                return "";
            }
            return text.Substring(start, Math.Min(length, text.Length - start));
        }

        /// <summary>The whole number in the text, 0 when it holds none.</summary>
        public static int StringtoInt(string text)
        {
            decimal number;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? (int)number : 0;
        }

        /// <summary>The description (DES) of a code in the KYC_CODES list of that TYPE, or "".</summary>
        public static string getcodeName(string type, string code)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT DES FROM KYC_CODES WHERE TYPE=:PTYPE AND CODE=:PCODE";
            AddParameter(cmd, "PTYPE", type);
            AddParameter(cmd, "PCODE", code);
            DataTable dt = GetDataTable(cmd);
            return dt.Rows.Count != 0 ? dt.Rows[0]["DES"].ToString() : "";
        }

        /// <summary>
        /// The description of a code in a static list. The static lists have no parent codes, so
        /// pcode does not narrow the search.
        /// </summary>
        public static string GetStaticCodeDesc(string code, string pcode, StaticDataType type)
        {
            return getcodeName(((int)type).ToString(), code);
        }

        /// <summary>The numeric (UCC) state code of a KYC state code, "" when the state is unknown.</summary>
        public static string getStateMSTNCode(string kycStateCode)
        {
            DataRow state = GetState("STATE_CODE=:PSTATE", kycStateCode);
            return state == null ? "" : state["UCC_STATE_CODE"].ToString();
        }

        /// <summary>
        /// The UCC state code of a state name. The state master keys its codes by state, so the
        /// city does not change it.
        /// </summary>
        public static string GetUCCStateCode(string city, string stateName)
        {
            DataRow state = GetState("UPPER(STATE_NAME)=UPPER(:PSTATE)", stateName);
            return state == null ? "" : state["UCC_STATE_CODE"].ToString();
        }

        /// <summary>"stamp~gst": the stamp duty and GST codes of a state name, "~" when unknown.</summary>
        public static string GetStampAndGSTStateCode(string stateName)
        {
            DataRow state = GetState("UPPER(STATE_NAME)=UPPER(:PSTATE)", stateName);
            return state == null ? "~" : state["STAMP_STATE_CODE"] + "~" + state["GST_STATE_CODE"];
        }

        private static DataRow GetState(string condition, string value)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT * FROM STATEMST WHERE " + condition;
            AddParameter(cmd, "PSTATE", value);
            DataTable dt = GetDataTable(cmd);
            return dt.Rows.Count != 0 ? dt.Rows[0] : null;
        }

        /// <summary>Inserts or updates the client's USERDEF row: trading channels, settlement, Aadhaar consent.</summary>
        public static void updateUSERDEF(string clientCode, string ibt, string nowOffline, string now, string odin,
                                         string mobile, string offline, string settlement, string aadharConsent)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT CLIENTCODE FROM USERDEF WHERE CLIENTCODE=:PCLIENTCODE";
            AddParameter(cmd, "PCLIENTCODE", clientCode);
            bool exists = GetDataTable(cmd).Rows.Count != 0;

            cmd = CreateCommand();
            cmd.CommandText = exists
                ? "UPDATE USERDEF SET TRD_IBT=:PTRD_IBT,TRD_NOWOFFLINE=:PTRD_NOWOFFLINE,TRD_NOW=:PTRD_NOW,TRD_ODIN=:PTRD_ODIN,TRD_MOBILE=:PTRD_MOBILE," +
                  "TRD_OFFLINE=:PTRD_OFFLINE,SETTLEMENT=:PSETTLEMENT,AADHAR_CONSENT=:PAADHAR_CONSENT WHERE CLIENTCODE=:PCLIENTCODE"
                : "INSERT INTO USERDEF (CLIENTCODE,TRD_IBT,TRD_NOWOFFLINE,TRD_NOW,TRD_ODIN,TRD_MOBILE,TRD_OFFLINE,SETTLEMENT,AADHAR_CONSENT) " +
                  "VALUES (:PCLIENTCODE,:PTRD_IBT,:PTRD_NOWOFFLINE,:PTRD_NOW,:PTRD_ODIN,:PTRD_MOBILE,:PTRD_OFFLINE,:PSETTLEMENT,:PAADHAR_CONSENT)";
            AddParameter(cmd, "PCLIENTCODE", clientCode);
            AddParameter(cmd, "PTRD_IBT", ibt);
            AddParameter(cmd, "PTRD_NOWOFFLINE", nowOffline);
            AddParameter(cmd, "PTRD_NOW", now);
            AddParameter(cmd, "PTRD_ODIN", odin);
            AddParameter(cmd, "PTRD_MOBILE", mobile);
            AddParameter(cmd, "PTRD_OFFLINE", offline);
            AddParameter(cmd, "PSETTLEMENT", settlement);
            AddParameter(cmd, "PAADHAR_CONSENT", aadharConsent);
            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Adds the client's party-fixes row for the exchange, with the firm's F&amp;O defaults
        /// from ACCOUNTFIX, when the client has none for it yet.
        /// </summary>
        public static void updatePARTYMSTFIXES(string clientCode, string exchange)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT PAR_CODE FROM PARTYMSTFIXES WHERE PAR_CODE=:PPAR_CODE AND EXCHANGE=:PEXCHANGE";
            AddParameter(cmd, "PPAR_CODE", clientCode);
            AddParameter(cmd, "PEXCHANGE", exchange);
            if (GetDataTable(cmd).Rows.Count != 0)
            {
                return;
            }

            cmd.CommandText = "INSERT INTO PARTYMSTFIXES (PAR_CODE,EXCHANGE,BROKUPTODEC,STAMPDUTYAPPLIED,MARGINAPPLIED,TURNTAX) " +
                              "SELECT :PPAR_CODE,:PEXCHANGE,NVL(FOBROKUPTODEC,9),FOSTAMP,MARGINAPPLIED,FOTURNTAX FROM ACCOUNTFIX";
            ExecuteNonQuery(cmd);
        }

        public static void updateEquityBrokrage(string clientCode, int intradayRate, int intradayMin, int deliveryRate, int deliveryMin)
        {
            SetBrokerage(clientCode, "EQ", "INTRADAY", intradayRate, intradayMin, null);
            SetBrokerage(clientCode, "EQ", "DELIVERY", deliveryRate, deliveryMin, null);
        }

        public static void updateEquityDerivativeBrokrage(string clientCode, int futureRate, int futureMin, int futureLot,
                                                          int optionRate, int optionMin, int optionLot,
                                                          int commodityFutureRate, int commodityFutureMin, int commodityFutureLot,
                                                          int commodityOptionRate, int commodityOptionMin, int commodityOptionLot)
        {
            SetBrokerage(clientCode, "EQFO", "FUT", futureRate, futureMin, futureLot);
            SetBrokerage(clientCode, "EQFO", "OPT", optionRate, optionMin, optionLot);
            SetBrokerage(clientCode, "COMM", "FUT", commodityFutureRate, commodityFutureMin, commodityFutureLot);
            SetBrokerage(clientCode, "COMM", "OPT", commodityOptionRate, commodityOptionMin, commodityOptionLot);
        }

        public static void updateCurrencyBrokrage(string clientCode, int futureRate, int futureMin, int futureLot,
                                                  int optionRate, int optionMin, int optionLot)
        {
            SetBrokerage(clientCode, "CURR", "FUT", futureRate, futureMin, futureLot);
            SetBrokerage(clientCode, "CURR", "OPT", optionRate, optionMin, optionLot);
        }

        /// <summary>Replaces the client's rate of that segment and kind.</summary>
        private static void SetBrokerage(string clientCode, string segment, string kind, int rate, int minimum, int? lot)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "DELETE FROM CLIENTBROKERAGE WHERE CLIENTCODE=:PCLIENTCODE AND SEGMENT=:PSEGMENT AND KIND=:PKIND";
            AddParameter(cmd, "PCLIENTCODE", clientCode);
            AddParameter(cmd, "PSEGMENT", segment);
            AddParameter(cmd, "PKIND", kind);
            ExecuteNonQuery(cmd);

            cmd.CommandText = "INSERT INTO CLIENTBROKERAGE (CLIENTCODE,SEGMENT,KIND,RATE,MINIMUM,LOT) VALUES (:PCLIENTCODE,:PSEGMENT,:PKIND,:PRATE,:PMINIMUM,:PLOT)";
            AddParameter(cmd, "PRATE", rate);
            AddParameter(cmd, "PMINIMUM", minimum);
            AddParameter(cmd, "PLOT", lot);
            ExecuteNonQuery(cmd);
        }

        /// <summary>Stamps today's date as the transfer date on the registration's rows of that segment.</summary>
        public static void updatesegmentDate(string regNo, string segment)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "UPDATE KYC_CLIENT_SEGMENTS SET TRANSFER_DATE=TRUNC(SYSDATE) WHERE REG_NO=:PREG_NO AND SEGMENT=:PSEGMENT";
            AddParameter(cmd, "PREG_NO", regNo);
            AddParameter(cmd, "PSEGMENT", segment);
            ExecuteNonQuery(cmd);
        }
    }
}
