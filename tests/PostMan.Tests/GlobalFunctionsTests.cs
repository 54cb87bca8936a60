/*
 * Tests the static calls of GlobalFunctions. Each fact inserts rows with Insert, makes the call,
 * and reads the affected tables back with Query through the Rows helper. The constructor empties
 * every table in KycTables, so each fact starts from empty tables and builds only what it needs.
 * MakeRegistration supplies the full registration that both TransferToCapital facts copy into the
 * back-office tables. For those facts, the number ClosingMessageBoxes returns around the call is
 * asserted as well.
 */
using System;
using System.Data;
using System.Linq;
using Utility;
using Xunit;
using static PostMan.Tests.Db;

namespace PostMan.Tests
{
    /// <summary>The public calls of GlobalFunctions, on data made in the stand-in database.</summary>
    public class GlobalFunctionsTests
    {
        /// <summary>
        /// Lists every table any fact here writes or reads, and all of them are emptied before each
        /// fact. A table a new fact uses must be added here, or rows left by an earlier fact can
        /// change its counts, such as the zero-row checks in the second transfer fact.
        /// </summary>
        private static readonly string[] KycTables =
        {
            "KYC_MASTER", "KYC_CODES", "KYC_CLIENT_SEGMENTS", "KYC_REG", "KYC_AUTH_SIGNATORY", "KYC_AADHAR_CONSENT",
            "KYC_NOMINEEMASTER", "KDC_MASTER", "STATEMST", "ACCOUNTFIX", "PARTYMST", "PARTY_SEGMENT", "PERSONAL_DETAIL",
            "NOMINEE_DETAIL", "BANKDETAILS", "CLIENTDETAIL", "STAXFILE", "SUBCLIENT", "USERDEF", "PARTYMSTFIXES",
            "CLIENTBROKERAGE", "MASTER_LOG", "MASTER_LOG_DETAIL", "CURR.BANKDETAILS", "CURR.CUPARTYMST"
        };

        /// <summary>
        /// xUnit builds a new instance for every fact, so this constructor runs before each one.
        /// </summary>
        public GlobalFunctionsTests()
        {
            Clear(KycTables);
        }

        /// <summary>
        /// Returns the rows of table whose key column equals value, sorted by order. Table, key and
        /// order are pasted into the SQL text, while value is passed as a parameter. The default
        /// order "1" sorts by the first column, which gives multi-row results a fixed order for the
        /// sequence asserts.
        /// </summary>
        private static DataTable Rows(string table, string key, string value, string order = "1")
        {
            return Query("SELECT * FROM " + table + " WHERE " + key + "=:PKEY ORDER BY " + order, P("KEY", value));
        }

        /// <summary>A KYC registration R100 of client KYC100 with all that TransferToCapital reads.</summary>
        private static void MakeRegistration()
        {
            // Each row holds a parent segment, an exchange code and a description. The loop below
            // stores each one in KYC_CODES type 01, with PCODE set to the segment.
            string[,] exchanges =
            {
                { "01", "01", "NSE" }, { "01", "02", "BSE" }, { "01", "03", "MCX-EQ" }, { "01", "04", "NSE-MF" }, { "01", "05", "BSE-MF" },
                { "02", "01", "NSE-F&O" }, { "02", "02", "BSE-F&O" }, { "02", "04", "NSE-COM" }, { "02", "05", "BSE-COM" },
                { "03", "01", "NSE-CURR" }, { "03", "02", "BSE-CURR" }, { "03", "03", "MSEI-CURR" }, { "03", "04", "US-DX" },
                { "04", "01", "MCX-COM" }, { "04", "02", "NCDEX-COM" }
            };
            // Segment rows have no PCODE, which tells them apart from the exchange rows of the
            // same type 01.
            foreach (string segment in new[] { "01", "02", "03", "04" })
            {
                Insert("KYC_CODES", new { TYPE = "01", CODE = segment, DES = "SEGMENT " + segment });
            }
            for (int i = 0; i < exchanges.GetLength(0); i++)
            {
                Insert("KYC_CODES", new { TYPE = "01", CODE = exchanges[i, 1], PCODE = exchanges[i, 0], DES = exchanges[i, 2] });
            }
            // The codes match the CSTATE, CCOUNTRY, CATEGORY, BANK_ACTYPE and signatory STATUS
            // values used below. Their descriptions are what the transfer writes out, such as
            // Savings and Current in BANKDETAILS and Director in ROC_CONTDESG.
            Insert("KYC_CODES", new { TYPE = "11", CODE = "27", DES = "Maharashtra" });
            Insert("KYC_CODES", new { TYPE = "12", CODE = "1", DES = "India" });
            Insert("KYC_CODES", new { TYPE = "13", CODE = "01", DES = "Individual" });
            Insert("KYC_CODES", new { TYPE = "19", CODE = "01", DES = "Savings" });
            Insert("KYC_CODES", new { TYPE = "19", CODE = "02", DES = "Current" });
            Insert("KYC_CODES", new { TYPE = "27", CODE = "01", DES = "Director" });
            // Matched through CSTATE 27. Its UCC, stamp and GST codes come back in the party's
            // state columns.
            Insert("STATEMST", new { STATE_CODE = "27", STATE_NAME = "MAHARASHTRA", UCC_STATE_CODE = "09", STAMP_STATE_CODE = "MH", GST_STATE_CODE = "27" });
            // These settings surface in the party rows: FOBROKUPTODEC 2 in BROKUPTODEC and in each
            // PARTYMSTFIXES row, CAPBROKUPTODEC 4, FOSTAMP in STAMPDUTYAPPLIED, and MINDELVBROK 25
            // in CAPMINDELVBROK.
            Insert("ACCOUNTFIX", new { FOBROKUPTODEC = 2, CAPBROKUPTODEC = 4, CAPTURNTAX = 0.5m, FOSTAMP = "Y", MARGINAPPLIED = "Y", FOTURNTAX = 0.2m, MINDELVBROK = 25 });

            // The three-word client name is split into first, middle and last names. The second
            // bank address runs past 40 characters, so it has to be cut into pieces. The BROK_
            // columns and the two lot sizes feed CLIENTBROKERAGE.
            Insert("KYC_MASTER", new
            {
                REG_NO = "R100", CLIENT_CODE = "KYC100", SEGMENT_TYPE = "01", CLIENTNAME = "RAVI KUMAR SHARMA", PAN = "ABCPS1234K",
                AADHAR = "123412341234", BRANCH_CODE = "BR1", RMBA_CODE = "RM1", CATEGORY = "01", GENDER = "01", MARRITAL_STATUS = "02",
                NATIONALITY = "01", DOB = new DateTime(1980, 6, 15), CADD = "12 MG ROAD", CADD3 = "NEAR PARK", CADD4 = "ANDHERI",
                CCITY = "MUMBAI", CPIN = "400001", CSTATE = "27", CCOUNTRY = "1", PADD = "5 HILL ROAD", PCITY = "PUNE", PPIN = "411001",
                PSTATE = "27", MOBILE = "9800000001", EMAIL = "ravi@example.com", ANNUAL_INCOME = "03", OCCUPATION = "02",
                RUNNING_AC = "Y", TRD_ODIN = "Y", BANK_NAME1 = "HDFC BANK", BANK_ADDRESS1 = "FORT BRANCH, MUMBAI", BANKCITY1 = "MUMBAI",
                BANKSTATE1 = "MAHARASHTRA", BANK_ACNO1 = "111", BANK_ACTYPE1 = "01", BANK_MICR1 = "400240001", BANK_IFSC1 = "HDFC0000001",
                BANK_NAME2 = "SBI", BANK_ADDRESS2 = "PUNE CAMP BRANCH AND ITS VERY LONG ADDRESS LINE", BANK_ACNO2 = "222",
                BANK_ACTYPE2 = "02", BANK_MICR2 = "411002002", BANK_IFSC2 = "SBIN0000002",
                DPID1 = "12010600", DP_BEN_ID1 = "1201060000000001", DP_TYPE1 = "01", DPID2 = "IN300001", DP_BEN_ID2 = "10000001", DP_TYPE2 = "02",
                BROK_EQNN_FIX = 3, BROK_EQNN_MIN = 1, BROK_EQDL_FIX = 30, BROK_EQDL_MIN = 10, BROK_FOFUT_FIX = 2, EQTYFURLOT = 50,
                BROK_CDFUT_FIX = 5, CURRYLOT = 1000, BROK_COMOPT_PER = 7,
                ENTRYDATETIME = new DateTime(2026, 12, 1, 10, 30, 0), MACHINEIP = "10.0.0.5", ADD_USERID = "KYCUSER"
            });
            // Six exchange choices, one of them with status N, which is the only one given no
            // ACTIVE_DATE.
            foreach (var s in new[] { new { SEGMENT = "01", EXCH = "01", EXCH_STATUS = "Y" }, new { SEGMENT = "01", EXCH = "02", EXCH_STATUS = "Y" },
                                      new { SEGMENT = "02", EXCH = "01", EXCH_STATUS = "Y" }, new { SEGMENT = "02", EXCH = "02", EXCH_STATUS = "N" },
                                      new { SEGMENT = "03", EXCH = "02", EXCH_STATUS = "Y" }, new { SEGMENT = "04", EXCH = "01", EXCH_STATUS = "Y" } })
            {
                // The object cast lets the conditional use null as its other branch.
                Insert("KYC_CLIENT_SEGMENTS", new { REG_NO = "R100", s.SEGMENT, s.EXCH, s.EXCH_STATUS, ACTIVE_DATE = s.EXCH_STATUS == "Y" ? (object)new DateTime(2026, 12, 2) : null });
            }
            // The 40 share comes back as RMSHARE in every CLIENTDETAIL row.
            Insert("KYC_REG", new { REG_NO = "R100", RM_BACODE = "RM1", RM_BACODE_PER = 40, INTRO_CODE = "IN1", INTRO_CODE_PER = 10 });
            // Two signatories give ROC_CONTPERSON, ROC_CONTPERSON2 and an NO_DR of 2.
            Insert("KYC_AUTH_SIGNATORY", new { REG_NO = "R100", STATUS = "01", NAME = "ANIL MEHTA", PAN = "AAAPM1111A", DIN = "D1", AADHAR = "111122223333" });
            Insert("KYC_AUTH_SIGNATORY", new { REG_NO = "R100", STATUS = "01", NAME = "SUNIL SHAH", PAN = "AAAPS2222B", DIN = "D2", AADHAR = "444455556666" });
            // With this row present, USERDEF is expected to carry AADHAR_CONSENT Y.
            Insert("KYC_AADHAR_CONSENT", new { REG_NO = "R100" });
            // Matched through KYC_PAN rather than REG_NO. The second and third comma parts of the
            // address land in NOM_ADD2 and NOM_ADD3. The guardian's city and state come from the
            // last two parts, past the empty one.
            Insert("KYC_NOMINEEMASTER", new
            {
                KYC_PAN = "ABCPS1234K", NOM_NAME = "SITA DEVI SHARMA", NOM_RELATIONS = "DAUGHTER", NOM_DOB = new DateTime(2012, 3, 4),
                NOM_ADDRESS = "5 HILL ROAD,KOTHRUD,NEAR TEMPLE,EXTRA", NOM_CITY = "PUNE", NOM_STATE = "MAHARASHTRA", NOM_PIN = "411001",
                GRDN_NAME = "MOHAN LAL", GRDN_RELATION = "FATHER", GRDN_ADDRESS = "7 LAKE ROAD,BANER,,PUNE,MAHARASHTRA", GRDN_PIN = "411045"
            });
        }

        [Fact]
        public void TransferToCapitalCopiesTheRegistrationIntoTheBackOffice()
        {
            MakeRegistration();

            // The transfer must return true, and zero is expected from ClosingMessageBoxes.
            int boxes = ClosingMessageBoxes(() => Assert.True(GlobalFunctions.TransferToCapital("KYC100", "01", "R100")));

            Assert.Equal(0, boxes);
            DataRow party = Rows("PARTYMST", "PAR_CODE", "KYC100").Rows.Cast<DataRow>().Single();
            // The last name keeps a trailing space, so the assert pins the exact split.
            Assert.Equal(new object[] { "RAVI", "KUMAR", "SHARMA " }, new[] { party["FIRSTNAME"], party["MIDDLENAME"], party["LASTNAME"] });
            Assert.Equal("11100000010000010000000", party["ACTIVEFLAG"]);
            // Worked: UCC_STATE_CODE "09" is written as "09" to UCCCITYSTATE but as "9" to
            // PER_UCCSTATECODE, so only one of the two columns keeps the leading zero.
            Assert.Equal(new object[] { "MAHARASHTRA", "INDIA", "27", "9", "09", "MH", "27" },
                         new[] { party["STATE"], party["COUNTRY"], party["UCCSTATECODE"], party["PER_UCCSTATECODE"], party["UCCCITYSTATE"], party["STATECODE"], party["GSTSTATECODE"] });
            // The income code 03 is copied as text into GROSS_INCOME, while its bounds come back
            // as decimals.
            Assert.Equal(new object[] { 500000m, 1000000m, "03" }, new[] { party["MIN_INCOME"], party["MAX_INCOME"], party["GROSS_INCOME"] });
            Assert.Equal(new object[] { "Male", "Married", "Indian", "Individual", "OnLine", "Y", "N", "Y" },
                         new[] { party["GENDER"], party["MARITAL_STATUS"], party["NATIONALITY"], party["UCICATG"], party["TRADING_MODE"], party["CASH"], party["EQ_DERIVATIVES"], party["CURR_DERIVATIVES"] });
            Assert.Equal(new DateTime(1980, 6, 15), party["DOB"]);
            // CADD3 and CADD4 are joined with one space into PAR_ADD3. BANKCITY1 and BANKSTATE1
            // make BANKADD12 the same way.
            Assert.Equal("NEAR PARK ANDHERI", party["PAR_ADD3"]);
            Assert.Equal("MUMBAI MAHARASHTRA", party["BANKADD12"]);
            Assert.Equal(new object[] { "ANIL MEHTA", "Director", "Maharashtra", "SUNIL SHAH", 2m },
                         new[] { party["ROC_CONTPERSON"], party["ROC_CONTDESG"], party["ROC_AUTH"], party["ROC_CONTPERSON2"], party["NO_DR"] });
            // Numeric columns read back as decimal, hence the m suffixes.
            Assert.Equal(new object[] { 2m, 4m, "Y", 25m, "DAILY" },
                         new[] { party["BROKUPTODEC"], party["CAPBROKUPTODEC"], party["STAMPDUTYAPPLIED"], party["CAPMINDELVBROK"], party["SETTLE_AC"] });

            // Sorted by EXCH, five rows come from the six choices. The choice with status N is
            // still written, and it holds the only N flag.
            Assert.Equal(new[] { "BFO N", "BSE Y", "BSE-SX Y", "NFO Y", "NSE Y" },
                         Rows("PARTY_SEGMENT", "PARTY_CD", "KYC100", "EXCH").Rows.Cast<DataRow>().Select(r => r["EXCH"] + " " + r["UCC_FLAG"]));
            DataRow personal = Rows("PERSONAL_DETAIL", "CODE", "KYC100").Rows[0];
            // NSEDATE takes the ACTIVE_DATE of its exchange choice, while BSEFODATE stays null.
            Assert.Equal(new DateTime(2026, 12, 2), personal["NSEDATE"]);
            Assert.Equal(DBNull.Value, personal["BSEFODATE"]);

            DataRow nominee = Rows("NOMINEE_DETAIL", "CODE", "KYC100").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "SITA", DBNull.Value, "SHARMA DEVI", "KOTHRUD", "NEAR TEMPLE", new DateTime(2012, 3, 4) },
                         new[] { nominee["NOM_FNAME"], nominee["NOM_MNAME"], nominee["NOM_LNAME"], nominee["NOM_ADD2"], nominee["NOM_ADD3"], nominee["NOM_DOB"] });
            Assert.Equal(new object[] { "MOHAN", "LAL", "PUNE", "MAHARASHTRA" },
                         new[] { nominee["NOM_GUR_FNAME"], nominee["NOM_GUR_LNAME"], nominee["NOM_GUR_CITY"], nominee["NOM_GUR_STATE"] });

            // Sorted by SLNO. Account types 01 and 02 become Savings and Current through the
            // KYC_CODES type 19 rows.
            DataTable banks = Rows("BANKDETAILS", "CLIENTCODE", "KYC100", "SLNO");
            Assert.Equal(new[] { "1 111 HDFC BANK Savings HDFC0000001", "2 222 SBI Current SBIN0000002" },
                         banks.Rows.Cast<DataRow>().Select(r => string.Join(" ", r["SLNO"], r["BANKACNO"], r["BANKNAME"], r["AC_TYPE"], r["IFCCODE"])));
            // Worked: the second bank address is cut every 20 characters with spaces kept, giving
            // two 20-character pieces and a 7-character rest.
            Assert.Equal(new object[] { "PUNE CAMP BRANCH AND", " ITS VERY LONG ADDRE", "SS LINE" }, new[] { banks.Rows[1]["BANKADD1"], banks.Rows[1]["BANKADD2"], banks.Rows[1]["BANKADD3"] });

            DataTable details = Rows("CLIENTDETAIL", "CLIENTCODE", "KYC100", "EXCHANGE");
            Assert.Equal(new[] { "CURR RM1 40", "EQ RM1 40" }, details.Rows.Cast<DataRow>().Select(r => r["EXCHANGE"] + " " + r["RMCODE"] + " " + r["RMSHARE"]));
            // Each CLIENTDETAIL row gets its own CONTROLNO.
            Assert.NotEqual(details.Rows[0]["CONTROLNO"], details.Rows[1]["CONTROLNO"]);
            Assert.Equal(new[] { "B", "M", "N" }, Rows("STAXFILE", "CLIENTCD", "KYC100", "STATION").Rows.Cast<DataRow>().Select(r => r["STATION"]));
            // Sorted by DPACNO as text. DP_TYPE 01 and 02 map to the two depository names.
            Assert.Equal(new[] { "10000001 NSDL", "1201060000000001 CDSL" },
                         Rows("SUBCLIENT", "CLIENTCD", "KYC100", "DPACNO").Rows.Cast<DataRow>().Select(r => r["DPACNO"] + " " + r["DPTYPE"]));

            DataRow userdef = Rows("USERDEF", "CLIENTCODE", "KYC100").Rows.Cast<DataRow>().Single();
            // TRD_ODIN copies through and the unset TRD_IBT stays null. SETTLEMENT is Monthly,
            // while PARTYMST has SETTLE_AC DAILY.
            Assert.Equal(new object[] { "Y", DBNull.Value, "Monthly", "Y" }, new[] { userdef["TRD_ODIN"], userdef["TRD_IBT"], userdef["SETTLEMENT"], userdef["AADHAR_CONSENT"] });
            Assert.Equal(new[] { "BFO 2", "MFO 2", "NFO 2" },
                         Rows("PARTYMSTFIXES", "PAR_CODE", "KYC100", "EXCHANGE").Rows.Cast<DataRow>().Select(r => r["EXCHANGE"] + " " + r["BROKUPTODEC"]));
            // Worked: EQ DELIVERY takes BROK_EQDL_FIX 30 and BROK_EQDL_MIN 10. Its null LOT joins
            // as empty text, leaving the trailing space. Rates the registration leaves unset come
            // back as 0.
            Assert.Equal(new[] { "COMM FUT 0 0 0", "COMM OPT 7 0 0", "CURR FUT 5 0 1000", "CURR OPT 0 0 0", "EQ DELIVERY 30 10 ", "EQ INTRADAY 3 1 ", "EQFO FUT 2 0 50", "EQFO OPT 0 0 0" },
                         Rows("CLIENTBROKERAGE", "CLIENTCODE", "KYC100", "SEGMENT, KIND").Rows.Cast<DataRow>()
                             .Select(r => string.Join(" ", r["SEGMENT"], r["KIND"], r["RATE"], r["MINIMUM"], r["LOT"])));
            // Worked: sorted by segment and exchange, the first two choices get today's
            // TRANSFER_DATE and the third stays null. DateTime.Today assumes the run does not
            // cross midnight.
            Assert.Equal(new object[] { DateTime.Today, DateTime.Today, DBNull.Value },
                         Rows("KYC_CLIENT_SEGMENTS", "REG_NO", "R100", "SEGMENT, EXCH").Rows.Cast<DataRow>().Take(3).Select(r => r["TRANSFER_DATE"]));
        }

        [Fact]
        public void TransferToCapitalOfAnUnknownOrAlreadyTransferredClientWritesNothing()
        {
            MakeRegistration();

            // An unknown client code makes the call return false with one counted box, and no
            // party is written.
            Assert.Equal(1, ClosingMessageBoxes(() => Assert.False(GlobalFunctions.TransferToCapital("NOSUCH", "01", "R100"))));
            Assert.Equal(0, Query("SELECT * FROM PARTYMST").Rows.Count);

            // With a PARTYMST row already present, the call still returns true with one box. It
            // leaves the existing name and writes no bank or segment rows.
            Insert("PARTYMST", new { PAR_CODE = "KYC100", PAR_NAME = "EARLIER" });
            Assert.Equal(1, ClosingMessageBoxes(() => Assert.True(GlobalFunctions.TransferToCapital("KYC100", "01", "R100"))));
            Assert.Equal("EARLIER", Rows("PARTYMST", "PAR_CODE", "KYC100").Rows.Cast<DataRow>().Single()["PAR_NAME"]);
            Assert.Equal(0, Query("SELECT * FROM BANKDETAILS").Rows.Count + Query("SELECT * FROM PARTY_SEGMENT").Rows.Count);
        }

        [Fact]
        public void GetPanReadsKycOrKdcRegistrations()
        {
            Insert("KYC_MASTER", new { REG_NO = "R1", PAN = "AAAPK1111K" });
            Insert("KDC_MASTER", new { REG_NO = "R1", PAN = "AAAPD2222D" });

            // The second argument picks KYC_MASTER or KDC_MASTER for the same REG_NO.
            Assert.Equal("AAAPK1111K", GlobalFunctions.GetPan("R1", "KYC"));
            Assert.Equal("AAAPD2222D", GlobalFunctions.GetPan("R1", "KDC"));
            // An empty or unknown registration gives an empty string, not null.
            Assert.Equal("", GlobalFunctions.GetPan("", "KYC"));
            Assert.Equal("", GlobalFunctions.GetPan("R2", "KYC"));
        }

        [Fact]
        public void GetConvertBrokKeepsTheRate()
        {
            // Rate text comes back unchanged, and empty stays empty.
            Assert.Equal("0.05", GlobalFunctions.getConvertBrok("0.05"));
            Assert.Equal("", GlobalFunctions.getConvertBrok(""));
        }

        [Fact]
        public void GetOldEmailIdReadsTheEmailChangeLog()
        {
            // LOG_ID links the header to its detail rows. Only the EMAIL detail's OLD_VALUE is
            // returned, and the MOBILE row is passed over. A client with no log gives an empty
            // string.
            Insert("MASTER_LOG", new { LOG_ID = 1, LOG_TABLE_NAME = "KYC_MASTER", CLIENT_CODE = "R100" });
            Insert("MASTER_LOG_DETAIL", new { LOG_ID = 1, COL_NAME = "EMAIL", OLD_VALUE = "old@example.com", NEW_VALUE = "new@example.com" });
            Insert("MASTER_LOG_DETAIL", new { LOG_ID = 1, COL_NAME = "MOBILE", OLD_VALUE = "1", NEW_VALUE = "2" });

            Assert.Equal("old@example.com", GlobalFunctions.getOldEmailId("R100"));
            Assert.Equal("", GlobalFunctions.getOldEmailId("R200"));
        }

        [Fact]
        public void UpdateBankPriCurrencyCopiesThePrimaryBank()
        {
            Insert("CURR.CUPARTYMST", new { PAR_CODE = "C1", BANKNAME1 = "OLD" });
            Insert("CURR.BANKDETAILS", new { CLIENTCODE = "C1", SLNO = "2", BANKNAME = "SECOND", BANKACNO = "2" });
            // SLNO 1 is inserted after SLNO 2, so the pick must rest on SLNO, not on insertion
            // order.
            Insert("CURR.BANKDETAILS", new { CLIENTCODE = "C1", SLNO = "1", BANKNAME = "PRIMARY", BANKADD1 = "FORT", BANKACNO = "1", MICRNO = "400240001", IFCCODE = "HDFC0000001" });

            GlobalFunctions.UpdateBankPriCurrency("C1");

            DataRow party = Rows("CURR.CUPARTYMST", "PAR_CODE", "C1").Rows[0];
            // BANKADD12 stays null because the primary row has only one address line.
            Assert.Equal(new object[] { "PRIMARY", "FORT", DBNull.Value, "1", "400240001", "HDFC0000001" },
                         new[] { party["BANKNAME1"], party["BANKADD11"], party["BANKADD12"], party["BANKACNO1"], party["MICRNO"], party["IFSCCODE"] });
        }
    }
}
