/*
 * Copies one client's KYC registration into the back-office party tables. It reads the KYC master
 * row and the client's exchange segments first, then stops with a message if the party code
 * already exists in PARTYMST; otherwise it inserts the party and goes on to fill corporate
 * signatory, segment, user-defined, personal, nominee, bank, client-detail, tax, brokerage and
 * demat rows. Values worked out early, such as the segment flags, the first KYC row drKyc and the
 * segment table dt, are reused much later, so the order of the steps matters. Statements are built
 * with CreateCommand and AddParameter and run through GetDataTable or ExecuteNonQuery. Some steps
 * are handed to helpers such as updateUSERDEF, updatePARTYMSTFIXES, the brokerage updaters and
 * updatesegmentDate.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using RestSharp;
using Newtonsoft.Json;
using System.IO.Compression;
namespace Utility
{
    public partial class GlobalFunctions
    {       
        #region Linkuol



        /// <summary>
        /// Returns false only when no KYC_MASTER row matches the client code, segment type and
        /// registration number together. It returns true in two cases: when the party already
        /// exists in PARTYMST, in which case nothing is written, and when the whole transfer has
        /// run to the end. Nothing in the method catches exceptions, so a failing statement or a
        /// failing Convert.ToInt32 call propagates straight to the caller.
        /// </summary>
        public static bool TransferToCapital(string ClientCode, string scode, string RegNo)
        {

            // Becomes true only on the insert path below, because the other path returns at once.
            // The later bank, client-detail, service-tax and ACCOUNTFIX steps are all gated on
            // this flag.
            bool newParty = false;

            IDbCommand cmd = null;
            // The lookup needs all three keys to match. Only the first returned row is kept, as
            // drKyc, and it supplies nearly every column of the new party.
            cmd = CreateCommand();
            cmd.CommandText = "SELECT * FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE AND REG_NO=:PREG_NO";
            AddParameter(cmd, "PCLIENTCODE", ClientCode.Trim());
            AddParameter(cmd, "PREG_NO", RegNo);

            AddParameter(cmd, "STYPE", scode);
            DataTable dtkyc = GetDataTable(cmd);
           
            // Built up as a positional string of 0 and 1 characters in the fixed order of the loop
            // below. Some codes also add padding zeros. The finished string is stored as
            // PARTYMST.ACTIVEFLAG.
            string activeflag = string.Empty;

            if (dtkyc.Rows.Count <= 0)
            {
                // A modal message box is shown, so this method is meant to run where a UI is
                // available. Returning false tells the caller that no back-office row was touched.
                MessageBox.Show("Client Code " + ClientCode + " Not Found in KYC Master");
                return false;
            }

            // drKyc feeds almost every parameter of the PARTYMST insert. Near the end it is
            // replaced by a row from a second KYC_MASTER query that holds only brokerage columns.
            DataRow drKyc = dtkyc.Rows[0];

            cmd = CreateCommand();
            // Every segment and exchange pair defined in KYC_CODES type '01' (a parent code joined
            // to its child codes) is outer-joined to the client's segments with EXCH_STATUS 'Y'.
            // Each defined pair therefore yields a row even when the client lacks it. ACTIVE_FLAG
            // is 1 when the joined ACTIVE_DATE is present and 0 otherwise. Rows are sorted
            // numerically by segment and then by exchange.
            cmd.CommandText = "SELECT B.SEG_CODE,B.SEG_DES,B.EXCH_CODE,B.EXCH_DES,A.ACTIVE_DATE,DECODE(A.ACTIVE_DATE,NULL,0,1) ACTIVE_FLAG FROM "
                              + "  (SELECT SEGMENT||EXCH CODE,ACTIVE_DATE FROM   KYC_CLIENT_SEGMENTS WHERE REG_NO = :PREG_NO AND EXCH_STATUS='Y' ) A,"
                              + "  (SELECT  A.CODE||B.CODE CODE,  A.CODE SEG_CODE,A.DES SEG_DES,  B.CODE EXCH_CODE,B.DES EXCH_DES   FROM KYC_CODES A,KYC_CODES B WHERE   A.TYPE = '01' AND A.PCODE IS NULL  AND A.TYPE=B.TYPE AND A.CODE=B.PCODE) B   WHERE  A.CODE(+) = B.CODE   " +
                              " ORDER BY TO_NUMBER(B.SEG_CODE),TO_NUMBER(B.EXCH_CODE)";

            string cashtrade = string.Empty;
            string equitytrade = string.Empty;
            string curencytrade = string.Empty;

            // The registration number comes from the KYC row rather than from the RegNo argument.
            // The two are equal here, because the first query already filtered on RegNo.
            AddParameter(cmd, "PREG_NO", GetDatabaseValue(drKyc["REG_NO"]));

            // dt is kept until near the end of the method. It drives the activeflag string now and
            // the PERSONAL_DETAIL date parameters later on.
            DataTable dt = GetDataTable(cmd);

            //0101 NSE-CM(CASH) 
            //0102 BSE-CM 
            //0201 NSE-F&O 
            //0202 BSE-F&O
            //0401 MCX-COM 
            //0402 NCDEX-COM 
            //0301 NSE-CURR               
            //0302 BSE-CURR                
            //0303 MSEI-CURR              
            //0403 ICEX       
            //0404 NMCE
            //0304 US-DX  
            //0103 MCX-EQ               
            //0104 NSE-MF                
            //0105 BSE-MF 
            //0204 NSE-COM                 
            //0205 BSE-COM
            //0501 NSEL
            //0502 ACE
            for (int i = 1; i <= 22; i++)
            {
                // The outer counter fixes the order in which codes are appended, whatever the row
                // order in dt. For each i the whole table is scanned, and only the row whose code
                // matches that i's branch adds anything. Values of i with no branch (4 to 7, 9, 12
                // and 19) append nothing, and codes with no branch, such as 0203 or 0403, never
                // reach the string.
                foreach (DataRow dr in dt.Rows)
                {
                    // Each code is the concatenation SEG_CODE + EXCH_CODE; segment 02 with
                    // exchange 01, for example, gives 0201. A code that has no row in dt adds no
                    // character, which shifts every later position one place left.
                    if (i == 1 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0101")
                    {
                        // The NSE-CM flag only marks a position in the string; unlike BSE-CM it
                        // sets none of the trade markers.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 2 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0102")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                        if (dr["ACTIVE_FLAG"].ToString() == "1")
                        {
                            // cashtrade, equitytrade and curencytrade become "Y" only when the
                            // BSE-CM, BSE-F&O or BSE-CURR row is active. They later drive the
                            // CASH, EQ_DERIVATIVES and CURR_DERIVATIVES flags.
                            cashtrade = "Y";
                        }

                    }
                    else if (i == 3 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0201")
                    {
                        // 0201 adds its flag followed by four literal zeros, so it takes up five
                        // positions. With every handled code present the string is 23 characters
                        // long. Worked example: if only 0101 and 0202 are active, the 1s fall at
                        // positions 1 and 8 and the other 21 characters are 0.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString() + "0000";
                    }
                    else if (i == 8 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0202")
                    {
                        // BSE-F&O adds its flag plus one padding zero, taking two positions. An
                        // active row also sets equitytrade.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString() + "0";
                        if (dr["ACTIVE_FLAG"].ToString() == "1")
                        {
                            equitytrade = "Y";
                        }

                    }
                    else if (i == 10 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0401")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 11 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0402")
                    {
                        // NCDEX-COM adds its flag plus one padding zero.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString() + "0";
                    }
                    else if (i == 13 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0301")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 14 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0303")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 15 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0304")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 16 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0302")
                    {
                        // The 0302 row sets curencytrade when it is active. Later, in the
                        // PERSONAL_DETAIL step, the same code supplies BSESXDATE.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                        if (dr["ACTIVE_FLAG"].ToString() == "1")
                        {
                            curencytrade = "Y";
                        }

                    }
                    else if (i == 17 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0103")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 18 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0105")
                    {
                        // 0105 adds its flag plus one padding zero.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString() + "0";
                    }

                    else if (i == 20 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0104")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                    else if (i == 21 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0205")
                    {
                        // 0205 adds its flag plus one padding zero. The last branch, 0204, adds a
                        // single character.
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString() + "0";
                    }
                    else if (i == 22 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0204")
                    {
                        activeflag = activeflag + dr["ACTIVE_FLAG"].ToString();
                    }
                }

            }


            cmd = CreateCommand();
            // NVL supplies 9 and 4 only when the columns are null. The table still needs at least
            // one row, because Rows[0] is read when the brokerage-decimal parameters are bound. If
            // there are several rows, only the first is used.
            cmd.CommandText = "SELECT NVL(FOBROKUPTODEC,9) FOBROKUPTODEC ,NVL(CAPBROKUPTODEC,4) CAPBROKUPTODEC FROM ACCOUNTFIX";
            DataTable dtAccFixes = GetDataTable(cmd);

            cmd = null;
            cmd = CreateCommand();
            // Only whether any PARTYMST row exists for this code matters here. The contents of the
            // row are never read.
            cmd.CommandText = "SELECT * FROM PARTYMST WHERE PAR_CODE = :PPAR_CODE ";
            AddParameter(cmd, "PPAR_CODE", ClientCode);
            DataTable dtB = GetDataTable(cmd);

            string sqlquery = string.Empty;
            // The INSERT is prepared only for a party code not yet in PARTYMST. newParty is set
            // only on this path, because the other branch returns. So every later "if (newParty)"
            // block runs whenever execution gets past here.
            if (dtB.Rows.Count <= 0)
            {
                newParty = true;
                // One statement fills the whole new PARTYMST row. Date placeholders go through
                // TO_DATE with the DD-MM-YYYY mask, so GlobalVariable.DateFormat has to produce
                // that layout. INTRODATE is today's date truncated to midnight, and GROUPCODE and
                // GROUPLEVEL1 are fixed literals. Every :P placeholder gets its value from the
                // AddParameter calls below before the single ExecuteNonQuery.
                sqlquery = "INSERT INTO PARTYMST  (    " +
                           "ITAXNO,PAR_NAME,PAR_CODE,PAR_ADD1,PAR_ADD2,PAR_ADD3,PAR_ADD4,CITY,PINCODE,STATE,COUNTRY,    " +
                           "ALTNAME,FATHER_NAME,GENDER,MARITAL_STATUS,DOB,MAIDEN_NAME,NATIONALITY,MOTHER_NAME,    " +
                           "CIN,MOBILENO,MOBILENOS,STDCODE,PHNOS,EMAILNO,MIN_INCOME,MAX_INCOME,GROSS_INCOME,GROSS_INCOMEDATE,    " +
                           "NET_WORTH,NET_WORTHDATE,OCCUPATION_CD,TRADING_MODE,BENFCODE,CLIENT_LOGIN_MODE,    " +
                           "BANKNAME1,BANKADD11,BANKADD12,BANKACNO1,MICRNO,IFSCCODE,CONTRACT,LOA_NAME,LOA_MOBILE,LOA_PAN,    " +
                           "INTRODATE,GROUPCODE,GROUPLEVEL1,ACTIVEFLAG,UCCSTATECODE,UCCCITYSTATE,STATECODE,GSTSTATECODE,    " +
                           "UCICATG,FIRSTNAME,MIDDLENAME,LASTNAME,BRANCHIND,INTROBY,RMCODE,	" +
                           "PAR_ADD11,PAR_ADD21,PAR_ADD31,PAR_ADD41,PER_CITY,PER_PINCODE,CP_FLAG,PER_UCCSTATECODE,BUSINESSDATE,PEP_AFF,  " +
                           "AINI_FLAG,NOMIEE,LOA_RELATION,EMUL_NAME,EMUL_FLAG,EMUL_RELATION,EMUL_DATE,FATCA_FLAG,SHORTNM, " +
                           "POAFLAG,POASECDATE,POA_MARGIN,CASH,EQ_DERIVATIVES,SLB,CURR_DERIVATIVES,DEBT,  " +
                           "BROKUPTODEC,BROKUPTODEC_CAP,DPCODE,DPACCOUNTNO,DPTYPE,INTRODRMCODE,PENPER,DEMCHARGES) VALUES  (    " +
                           ":PITAXNO,:PPAR_NAME,:PPAR_CODE,:PPAR_ADD1,:PPAR_ADD2,:PPAR_ADD3,:PPAR_ADD4,:PCITY,:PPINCODE,:PSTATE,:PCOUNTRY,    " +
                           ":PALTNAME,:PFATHER_NAME,:PGENDER,:PMARITAL_STATUS,TO_DATE(:PDOB,'DD-MM-YYYY'),:PMAIDEN_NAME,:PNATIONALITY,:PMOTHER_NAME,    " +
                           ":PCIN,:PMOBILENO,:PMOBILENOS,:PSTDCODE,:PPHNOS,:PEMAILNO,:PMIN_INCOME,:PMAX_INCOME,:PGROSS_INCOME,TO_DATE(:PGROSS_INCOMEDATE,'DD-MM-YYYY'),   " +
                           ":PNET_WORTH,TO_DATE(:PNET_WORTHDATE,'DD-MM-YYYY'),:POCCUPATION_CD,:PTRADING_MODE,:PBENFCODE,:PCLIENT_LOGIN_MODE,    " +
                           ":PBANKNAME1,:PBANKADD11,:PBANKADD12,:PBANKACNO1,:PMICRNO,:PIFSCCODE,:PCONTRACT,:PLOA_NAME,:PLOA_MOBILE,:PLOA_PAN,   " +
                           "trunc(SYSDATE),'Sundry Debtors/Creditors','Sundry Debtors/Creditors',:PACTIVEFLAG,:PUCCSTATECODE,:PUCCCITYSTATE,    " +
                           ":PSTATECODE,:PGSTSTATECODE,:PUCICATG,:PFIRSTNAME,:PMIDDLENAME,:PLASTNAME,:PBRANCHIND,:PINTROBY,:PRMCODE, " +
                           ":PPAR_ADD11,:PPAR_ADD21,:PPAR_ADD31,:PPAR_ADD41,:PPER_CITY,:PPER_PINCODE,:PCP_FLAG,:PPER_UCCSTATECODE,TO_DATE(:PBUSINESSDATE,'DD-MM-YYYY'),:PPEP_AFF, " +
                           ":PAINI_FLAG,:PNOMIEE,:PLOA_RELATION,:PEMUL_NAME,:PEMUL_FLAG,:PEMUL_RELATION,TO_DATE(:PEMUL_DATE,'DD-MM-YYYY'),:PFATCA_FLAG,:PSHORTNM, " +
                           ":PPOAFLAG,TO_DATE(:PPOASECDATE,'DD-MM-YYYY'),:PPOA_MARGIN,:PCASH,:PEQ_DERIVATIVES,:PSLB,:PCURR_DERIVATIVES,:PDEBT, " +
                           ":PBROKUPTODEC,:PBROKUPTODEC_CAP,:PDPCODE,:PDPACCOUNTNO,:PDPTYPE,:PINTRODRMCODE,:PPENPER,:PDEMCHARGES)";
            }
            else
            {
                // An existing party is left untouched. The method returns true right after the
                // message and skips every later step, including the segment, nominee, brokerage
                // and demat updates.
                MessageBox.Show("Code Already Found in Backoffice");
                return true;
            }


            // cmdPC gathers the insert parameters over the next few hundred lines. It runs once,
            // after PINTRODRMCODE has been added.
            IDbCommand cmdPC = CreateCommand();
            cmdPC.CommandText = sqlquery;


            string brpfirstname = "";
            string brpmiddlename = "";
            string brplastname = "";

            // The trimmed client name is split on single spaces. Word 1 is the first name and word
            // 2 the middle name. Each word after that is put in front of the last name with a
            // trailing space, so "A B C D" gives first A, middle B and last "D C ". Consecutive
            // spaces produce empty words that still count.
            string brpfullname = drKyc["CLIENTNAME"].ToString().Trim();
            string[] brpwords = brpfullname.Split(' ');
            int brpwordno = 0;
            foreach (string brpword in brpwords)
            {
                brpwordno = 1 + brpwordno;
                if (brpwordno == 1)
                {
                    brpfirstname = brpword;
                }
                if (brpwordno == 2)
                {
                    brpmiddlename = brpword;
                }
                if (brpwordno > 2)
                {
                    brplastname = brpword + " " + brplastname;
                }

            }

            // With exactly two words, the second word moves from middle to last name, so "A B"
            // gives first A and last B. With a single word, middle and last both stay empty.
            if (brplastname == "")
            {
                brplastname = brpmiddlename;
                brpmiddlename = "";
            }

            // The three segment parameters are Y or N, depending only on whether the matching
            // marker was set in the segment loop. For example, an active 0102 row gives PCASH Y.
            if (cashtrade != "")
            {
                AddParameter(cmdPC, "PCASH", "Y");
            }
            else
            {
                AddParameter(cmdPC, "PCASH", "N");
            }

            if (equitytrade != "")
            {
                AddParameter(cmdPC, "PEQ_DERIVATIVES", "Y");
            }
            else
            {
                AddParameter(cmdPC, "PEQ_DERIVATIVES", "N");
            }

            if (curencytrade != "")
            {
                AddParameter(cmdPC, "PCURR_DERIVATIVES", "Y");
            }
            else
            {
                AddParameter(cmdPC, "PCURR_DERIVATIVES", "N");
            }

            // Each KYC value goes through GetDatabaseValue with a numeric argument for its column.
            // Other overloads of the same helper, taking a date format or a StaticDataType, are
            // used further down.
            AddParameter(cmdPC, "PITAXNO", GetDatabaseValue(drKyc["PAN"], 11));
            AddParameter(cmdPC, "PFIRSTNAME", GetDatabaseValue(brpfirstname, 101));
            AddParameter(cmdPC, "PMIDDLENAME", GetDatabaseValue(brpmiddlename, 101));
            AddParameter(cmdPC, "PLASTNAME", GetDatabaseValue(brplastname, 101));
            // PAR_NAME holds the full client name, trimmed after GetDatabaseValue, alongside the
            // first, middle and last parts split above.
            AddParameter(cmdPC, "PPAR_NAME", GetDatabaseValue(drKyc["CLIENTNAME"], 101).Trim());
            AddParameter(cmdPC, "PPAR_CODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 13));
            // The KYC branch code fills both BRANCHIND and INTROBY, and the RMBA code fills
            // RMCODE.
            AddParameter(cmdPC, "PBRANCHIND", GetDatabaseValue(drKyc["BRANCH_CODE"], 21));
            AddParameter(cmdPC, "PINTROBY", GetDatabaseValue(drKyc["BRANCH_CODE"], 21));
            AddParameter(cmdPC, "PRMCODE", GetDatabaseValue(drKyc["RMBA_CODE"], 21));
            AddParameter(cmdPC, "PPAR_CODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 13));
            AddParameter(cmdPC, "PPAR_ADD1", GetDatabaseValue(drKyc["CADD"], 46));
            AddParameter(cmdPC, "PPAR_ADD2", GetDatabaseValue(drKyc["CADD2"], 46));
            string cadd34 = drKyc["CADD3"].ToString() + " " + drKyc["CADD4"].ToString();

            AddParameter(cmdPC, "PPAR_ADD3", cadd34);
            AddParameter(cmdPC, "PPAR_ADD4", " ");

            // The PADD columns fill the permanent address (PAR_ADD11 to PAR_ADD41) in the same
            // way. The permanent city, pin code and the ADD_SAME flag follow.
            AddParameter(cmdPC, "PPAR_ADD11", GetDatabaseValue(drKyc["PADD"], 36));
            AddParameter(cmdPC, "PPAR_ADD21", GetDatabaseValue(drKyc["PADD2"], 36));
            string padd34 = drKyc["PADD3"].ToString() + " " + drKyc["PADD4"].ToString();

            AddParameter(cmdPC, "PPAR_ADD31", padd34);
            AddParameter(cmdPC, "PPAR_ADD41", " ");

            AddParameter(cmdPC, "PPER_CITY", GetDatabaseValue(drKyc["PCITY"], 26));
            AddParameter(cmdPC, "PPER_PINCODE", GetDatabaseValue(drKyc["PPIN"], 21));
            AddParameter(cmdPC, "PCP_FLAG", GetDatabaseValue(drKyc["ADD_SAME"], 3));


            string perstatecd = string.Empty;
            // The code looked up for the permanent state is turned into an int and back into a
            // string, which drops leading zeros: a result of "07" is stored as "7". An empty or
            // non-numeric result makes Convert.ToInt32 throw FormatException.
            perstatecd = getStateMSTNCode(drKyc["PSTATE"].ToString());


            int perstateno = Convert.ToInt32(perstatecd);
            string pers = perstateno.ToString();
            AddParameter(cmdPC, "PPER_UCCSTATECODE", pers);

            AddParameter(cmdPC, "PCITY", GetDatabaseValue(drKyc["CCITY"], 21));
            AddParameter(cmdPC, "PPINCODE", GetDatabaseValue(drKyc["CPIN"], 8));
            // State and country use the StaticDataType overloads and are upper-cased. The PSTATE
            // value bound here is read back from cmdPC before PSTATECODE is bound, so it has to be
            // added first.
            AddParameter(cmdPC, "PSTATE", GetDatabaseValue(drKyc["CSTATE"], 36, StaticDataType.State).ToUpper());
            AddParameter(cmdPC, "PCOUNTRY", GetDatabaseValue(drKyc["CCOUNTRY"], 36, StaticDataType.Country).ToUpper());

            
            // FATCA_FLAG comes from the KYC column FATKA_DECL.
            AddParameter(cmdPC, "PFATCA_FLAG", GetDatabaseValue(drKyc["FATKA_DECL"], 2));
            // SHORTNM repeats the client code, trimmed, and BENFCODE is bound as an empty string.
            AddParameter(cmdPC, "PSHORTNM", GetDatabaseValue(drKyc["CLIENT_CODE"], 13).Trim());
            AddParameter(cmdPC, "PBENFCODE", "");

            // DP code and beneficiary id come only from the first depository slot here. Both slots
            // are used later, when SUBCLIENT is filled.
            AddParameter(cmdPC, "PDPCODE", GetDatabaseValue(drKyc["DPID1"], 13).Trim());
            AddParameter(cmdPC, "PDPACCOUNTNO", GetDatabaseValue(drKyc["DP_BEN_ID1"], 13).Trim());
            // PENPER and DEMCHARGES are the same literal values for every new party, not values
            // taken from KYC.
            AddParameter(cmdPC, "PPENPER", "18");
            AddParameter(cmdPC, "PDEMCHARGES", "10");
            // DP_TYPE1 "01" gives CDSL, "02" gives NSDL and an empty value gives an empty string;
            // any other value leaves dptype null. From here on, dptype is reused as a scratch
            // variable for many unrelated fields.
            string dptype = null;
            if (drKyc["DP_TYPE1"].ToString() == "01")
            {
                dptype = "CDSL";
            }
            if (drKyc["DP_TYPE1"].ToString() == "02")
            {
                dptype = "NSDL";
            }
            if (drKyc["DP_TYPE1"].ToString() == "")
            {
                dptype = "";
            }
            AddParameter(cmdPC, "PDPTYPE", dptype);


            // PPOAFLAG is N on both branches. A non-null POAID only adds the KYC entry date as
            // POASECDATE and "POA" as POA_MARGIN; without one the date is DBNull and the margin is
            // empty.
            if (drKyc["POAID"] != DBNull.Value)
            {
                AddParameter(cmdPC, "PPOAFLAG", "N");
                dptype = GetDatabaseValue(drKyc["ENTRYDATETIME"], GlobalVariable.DateFormat);
                AddParameter(cmdPC, "PPOASECDATE", dptype);
                AddParameter(cmdPC, "PPOA_MARGIN", "POA");
            }
            else
            {
                AddParameter(cmdPC, "PPOAFLAG", "N");
                AddParameter(cmdPC, "PPOASECDATE", DBNull.Value);
                AddParameter(cmdPC, "PPOA_MARGIN", "");
            }


            string locrel = "";
            // Relation codes go through Convert.ToInt32 and back to a string, which strips leading
            // zeros: "05" becomes "5". DBNull leaves an empty string, and a non-numeric value
            // throws. EMUL_REL and OCCUPATION below are handled the same way.
            if (drKyc["LOA_RELATION"] != DBNull.Value)
            {
                int val1 = Convert.ToInt32(drKyc["LOA_RELATION"]);
                locrel = val1.ToString();
            }

            AddParameter(cmdPC, "PLOA_RELATION", locrel, System.Data.DbType.String);


            AddParameter(cmdPC, "PEMUL_NAME", GetDatabaseValue(drKyc["EMUL_NAME"], 51));
            AddParameter(cmdPC, "PEMUL_FLAG", GetDatabaseValue(drKyc["EMUL_FLAG"], 51));
            string emurel = "";
            if (drKyc["EMUL_REL"] != DBNull.Value)
            {
                int val1 = Convert.ToInt32(drKyc["EMUL_REL"]);
                emurel = val1.ToString();
            }

            AddParameter(cmdPC, "PEMUL_RELATION", emurel, System.Data.DbType.String);

            // ALTNAME is filled from the KYC cheque-print name.
            AddParameter(cmdPC, "PALTNAME", GetDatabaseValue(drKyc["CHQ_PRINT_NAME"], 51));
            AddParameter(cmdPC, "PFATHER_NAME", GetDatabaseValue(drKyc["FATHER_NAME"], 51));
            // Gender codes 01, 02 and 03 become Male, Female and Unisex. Any other value,
            // including an empty one, is stored as GetDatabaseValue returned it.
            dptype = GetDatabaseValue(drKyc["GENDER"], 5);
            if (dptype == "01")
            {
                dptype = "Male";
            }
            else if (dptype == "02")
            {
                dptype = "Female";
            }
            else if (dptype == "03")
            {
                dptype = "Unisex";
            }



            AddParameter(cmdPC, "PGENDER", dptype);

            // Marital codes 01 to 04 become Single, Married, Widow and Divorce. Other values pass
            // through unchanged.
            dptype = GetDatabaseValue(drKyc["MARRITAL_STATUS"], 6);
            if (dptype == "01")
            {
                dptype = "Single";
            }
            else if (dptype == "02")
            {
                dptype = "Married";
            }
            else if (dptype == "03")
            {
                dptype = "Widow";
            }
            else if (dptype == "04")
            {
                dptype = "Divorce";
            }


            AddParameter(cmdPC, "PMARITAL_STATUS", dptype);

            // AINI_FLAG records which financial figures are present. Income only gives 1 and net
            // worth only gives 2. Both give 3, because the last check overrides the first two.
            // Neither leaves the flag empty.
            dptype = "";
            if (drKyc["ANNUAL_INCOME"].ToString() != "")
            {
                dptype = "1";
            }
            else if (drKyc["NET_WORTH"].ToString() != "")
            {
                dptype = "2";
            }
            if (drKyc["ANNUAL_INCOME"].ToString() != "" && drKyc["NET_WORTH"].ToString() != "")
            {
                dptype = "3";
            }

            AddParameter(cmdPC, "PAINI_FLAG", dptype);

            // DOB falls back to DOI when it is empty, so a row without a birth date still gets a
            // date. BUSINESSDATE below uses DOC with the same DOI fallback.
            dptype = GetDatabaseValue(drKyc["DOB"], GlobalVariable.DateFormat);
            if (string.IsNullOrEmpty(dptype))
            {
                dptype = GetDatabaseValue(drKyc["DOI"], GlobalVariable.DateFormat);
            }
            AddParameter(cmdPC, "PDOB", dptype);
            dptype = GetDatabaseValue(drKyc["DOC"], GlobalVariable.DateFormat);
            if (string.IsNullOrEmpty(dptype))
            {
                dptype = GetDatabaseValue(drKyc["DOI"], GlobalVariable.DateFormat);
            }
            AddParameter(cmdPC, "PBUSINESSDATE", dptype);
            dptype = GetDatabaseValue(drKyc["EMUL_DATE"], GlobalVariable.DateFormat);
            AddParameter(cmdPC, "PEMUL_DATE", dptype);
            AddParameter(cmdPC, "PMAIDEN_NAME", GetDatabaseValue(drKyc["MAIDEN_NAME"], 101));

            // Empty nationality stays empty, "01" becomes Indian and every other code becomes
            // Other.
            dptype = GetDatabaseValue(drKyc["NATIONALITY"], 11);
            if (string.IsNullOrEmpty(dptype))
            {
                AddParameter(cmdPC, "PNATIONALITY", dptype);
            }
            else if (dptype == "01")
            {
                AddParameter(cmdPC, "PNATIONALITY", "Indian");
            }
            else
            {
                AddParameter(cmdPC, "PNATIONALITY", "Other");
            }

            cmd = null;
            cmd = CreateCommand();
            // Nominees are found by the client's PAN, not by registration number. Only the first
            // returned row is used, both here and later when NOMINEE_DETAIL is written.
            cmd.CommandText = "SELECT * FROM SYSADM.KYC_NOMINEEMASTER WHERE KYC_PAN=:PKYC_PAN";
            AddParameter(cmd, "PKYC_PAN", drKyc["PAN"].ToString());
            DataTable dtnominee = GetDataTable(cmd);

            if (dtnominee.Rows.Count > 0)
            {
                // NOMIEE takes the first nominee's name, or a single space when no nominee row
                // exists.
                AddParameter(cmdPC, "PNOMIEE", GetDatabaseValue(dtnominee.Rows[0]["NOM_NAME"], 21));
            }
            else
            {
                AddParameter(cmdPC, "PNOMIEE", " ");
            }

            AddParameter(cmdPC, "PMOTHER_NAME", GetDatabaseValue(drKyc["MOTHER_NAME"], 101));
            AddParameter(cmdPC, "PCIN", GetDatabaseValue(drKyc["CIN"], 22));
            // MOBILE2 fills MOBILENO, while MOBILE fills MOBILENOS.
            AddParameter(cmdPC, "PMOBILENO", GetDatabaseValue(drKyc["MOBILE2"], 21));
            AddParameter(cmdPC, "PMOBILENOS", GetDatabaseValue(drKyc["MOBILE"], 21));
            // Phone numbers and STD code depend on which numbers exist. With both PHONENO and
            // MOBILE2, PHNOS is "PHONENO,MOBILE2", and STD is ISDSTD or the literal default. With
            // only MOBILE2, PHNOS is that number and STD is the default. With only PHONENO, PHNOS
            // is that number and STD is ISDSTD or the default.
            string phonenos = "";
            if (drKyc["MOBILE2"].ToString() != "")
            {
                if (drKyc["PHONENO"].ToString() != "")
                {
                    phonenos = drKyc["PHONENO"].ToString() + "," + drKyc["MOBILE2"].ToString();
                    if (drKyc["ISDSTD"].ToString() != "")
                    {
                        AddParameter(cmdPC, "PSTDCODE", GetDatabaseValue(drKyc["ISDSTD"], 16));
                    }
                    else
                    {
                        AddParameter(cmdPC, "PSTDCODE", "091");
                    }
                }
                else
                {
                    phonenos = drKyc["MOBILE2"].ToString();
                    AddParameter(cmdPC, "PSTDCODE", "091");
                }
            }
            else
            {
                if (drKyc["PHONENO"].ToString() != "")
                {
                    phonenos = drKyc["PHONENO"].ToString();
                    if (drKyc["ISDSTD"].ToString() != "")
                    {
                        AddParameter(cmdPC, "PSTDCODE", GetDatabaseValue(drKyc["ISDSTD"], 16));
                    }
                    else
                    {
                        AddParameter(cmdPC, "PSTDCODE", "091");
                    }
                }
                else
                {
                    // When neither phone number is present, PHNOS stays empty and STDCODE takes
                    // ISDSTD as it is, with no default applied.
                    AddParameter(cmdPC, "PSTDCODE", GetDatabaseValue(drKyc["ISDSTD"], 16));
                }
            }


            AddParameter(cmdPC, "PPHNOS", phonenos);
            AddParameter(cmdPC, "PEMAILNO", GetDatabaseValue(drKyc["EMAIL"], 151));
            // SLB and DEBT are always N for a new party.
            AddParameter(cmdPC, "PSLB", "N");
            AddParameter(cmdPC, "PDEBT", "N");

            dptype = null;
            // The income code decides three fields. An empty code binds empty values to all three.
            // Codes 01 to 05 map to fixed bands: 02, for example, gives minimum 100000, maximum
            // 500000 and GROSS_INCOME "02".
            dptype = GetDatabaseValue(drKyc["ANNUAL_INCOME"], 11);
            if (string.IsNullOrEmpty(dptype))
            {
                AddParameter(cmdPC, "PMIN_INCOME", dptype);
                AddParameter(cmdPC, "PMAX_INCOME", dptype);
                AddParameter(cmdPC, "PGROSS_INCOME", dptype);
            }
            else if (dptype == "01")
            {
                AddParameter(cmdPC, "PMIN_INCOME", 0);
                AddParameter(cmdPC, "PMAX_INCOME", 100000);
                AddParameter(cmdPC, "PGROSS_INCOME", "01");
            }
            else if (dptype == "02")
            {
                AddParameter(cmdPC, "PMIN_INCOME", 100000);
                AddParameter(cmdPC, "PMAX_INCOME", 500000);
                AddParameter(cmdPC, "PGROSS_INCOME", "02");
            }
            else if (dptype == "03")
            {
                AddParameter(cmdPC, "PMIN_INCOME", 500000);
                AddParameter(cmdPC, "PMAX_INCOME", 1000000);
                AddParameter(cmdPC, "PGROSS_INCOME", "03");
            }
            else if (dptype == "04")
            {
                AddParameter(cmdPC, "PMIN_INCOME", 1000000);
                AddParameter(cmdPC, "PMAX_INCOME", 2500000);
                AddParameter(cmdPC, "PGROSS_INCOME", "04");
            }
            else if (dptype == "05")
            {
                AddParameter(cmdPC, "PMIN_INCOME", 2500000);
                AddParameter(cmdPC, "PMAX_INCOME", 10000000);
                AddParameter(cmdPC, "PGROSS_INCOME", "05");
            }
            else
            {
                // Any non-empty code other than 01 to 05 falls into the top band, with bounds
                // 10000000 and 999999999 and code "06".
                AddParameter(cmdPC, "PMIN_INCOME", 10000000);
                AddParameter(cmdPC, "PMAX_INCOME", 999999999);
                AddParameter(cmdPC, "PGROSS_INCOME", "06");
            }


            // GROSS_INCOMEDATE is the same fixed calendar date for every party, not a KYC value.
            // Net worth and its as-on date do come from KYC.
            AddParameter(cmdPC, "PGROSS_INCOMEDATE", GetDatabaseValue(new DateTime(2019, 03, 31), GlobalVariable.DateFormat));
            AddParameter(cmdPC, "PNET_WORTH", GetDatabaseValue(drKyc["NET_WORTH"]));
            AddParameter(cmdPC, "PNET_WORTHDATE", GetDatabaseValue(drKyc["NET_WORTH_ASON"], GlobalVariable.DateFormat));

            string occu = "";
            if (drKyc["OCCUPATION"] != DBNull.Value)
            {
                int val1 = Convert.ToInt32(drKyc["OCCUPATION"]);
                occu = val1.ToString();
            }


            AddParameter(cmdPC, "POCCUPATION_CD", occu);
            string expperson = "";
            // The politically exposed flag is shifted down by one: a KYC value of 1 is stored as
            // "0" and 2 as "1". DBNull leaves it empty.
            if (drKyc["POL_EXP_PERSON"] != DBNull.Value)
            {
                int val1 = Convert.ToInt32(drKyc["POL_EXP_PERSON"]) - 1;
                expperson = val1.ToString();
            }

            AddParameter(cmdPC, "PPEP_AFF", expperson);

            AddParameter(cmdPC, "PBANKNAME1", GetDatabaseValue(drKyc["BANK_NAME1"], 51));
            // The bank address is cut with Mid at offsets 0 and 70, each with length 70. When the
            // second cut is empty, bank city and state joined by a space fill BANKADD12 instead.
            dptype = GetDatabaseValue(drKyc["BANK_ADDRESS1"]);
            AddParameter(cmdPC, "PBANKADD11", Mid(dptype, 0, 70));
            if (Mid(dptype, 70, 70) == "")
            {
                string bankcitystate = drKyc["BANKCITY1"].ToString() + " " + drKyc["BANKSTATE1"].ToString();
                AddParameter(cmdPC, "PBANKADD12", bankcitystate);
            }
            else
            {
                AddParameter(cmdPC, "PBANKADD12", Mid(dptype, 70, 70));
            }

            AddParameter(cmdPC, "PBANKACNO1", GetDatabaseValue(drKyc["BANK_ACNO1"], 26).Trim());
            AddParameter(cmdPC, "PMICRNO", GetDatabaseValue(drKyc["BANK_MICR1"], 10));
            AddParameter(cmdPC, "PIFSCCODE", GetDatabaseValue(drKyc["BANK_IFSC1"], 12));
            // CONTRACT comes from the KYC ECN flag.
            AddParameter(cmdPC, "PCONTRACT", GetDatabaseValue(drKyc["ECN_FLAG"], 2));
            AddParameter(cmdPC, "PLOA_NAME", GetDatabaseValue(drKyc["LOA_NAME"], 101));
            AddParameter(cmdPC, "PLOA_MOBILE", GetDatabaseValue(drKyc["LOA_MOBILE"], 11));


            string tradingmode = string.Empty;
            string clientloginmode = string.Empty;

            // Any Y among the ODIN, IBT, mobile or NOW columns makes the trading mode OnLine;
            // otherwise it is OffLine. Only TRD_NOW sets the client login mode, to "NOW". In every
            // other case the login mode stays empty.
            if ((drKyc["TRD_ODIN"].ToString() == "Y" || drKyc["TRD_IBT"].ToString() == "Y" || drKyc["TRD_MOBILE"].ToString() == "Y") || drKyc["TRD_NOW"].ToString() == "Y")
            {
                if (drKyc["TRD_NOW"].ToString() == "Y")
                {
                    clientloginmode = "NOW";
                }

                tradingmode = "OnLine";


            }
            else
            {
                tradingmode = "OffLine";
            }





            // Each of these six flags is either Y or empty, copied from KYC columns. They are only
            // passed to updateUSERDEF later and play no part in the PARTYMST insert.
            string TRD_IBT = string.Empty;
            string TRD_MOBILE = string.Empty;
            string TRD_NOWOFFLINE = string.Empty;
            string TRD_ODIN = string.Empty;
            string TRD_OFFLINE = string.Empty;
            string TRD_NOW = string.Empty;



            if (drKyc["TRD_ODIN"].ToString() == "Y")
            {
                TRD_ODIN = "Y";
            }
            if (drKyc["TRD_IBT"].ToString() == "Y")
            {
                TRD_IBT = "Y";
            }
            if (drKyc["TRD_MOBILE"].ToString() == "Y")
            {
                TRD_MOBILE = "Y";
            }
            if (drKyc["TRD_NOW"].ToString() == "Y")
            {
                TRD_NOW = "Y";
            }


            if (drKyc["TRD_MOBILE"].ToString() == "Y")
            {
                TRD_MOBILE = "Y";
            }
            if (drKyc["TRD_NOW"].ToString() == "Y")
            {
                TRD_NOW = "Y";
            }
            if (drKyc["TRD_NOWOFFLINE"].ToString() == "Y")
            {
                TRD_NOWOFFLINE = "Y";
            }
            if (drKyc["TRD_OFFLINE"].ToString() == "Y")
            {
                TRD_OFFLINE = "Y";
            }






            AddParameter(cmdPC, "PCLIENT_LOGIN_MODE", clientloginmode);
            AddParameter(cmdPC, "PTRADING_MODE", tradingmode);


            AddParameter(cmdPC, "PLOA_PAN", GetDatabaseValue(drKyc["LOA_PAN"], 11));
            // The positional segment string built by the loop goes into ACTIVEFLAG, for example 23
            // characters when every handled code is present.
            AddParameter(cmdPC, "PACTIVEFLAG", activeflag);


            // The correspondence state code loses its leading zeros the same way: "09" becomes
            // "9". Convert.ToInt32 throws InvalidCastException on DBNull and FormatException on
            // non-numeric text.
            int cstateno = Convert.ToInt32(drKyc["CSTATE"]);
            string CSTATE = cstateno.ToString();
            AddParameter(cmdPC, "PUCCSTATECODE", CSTATE);
            // UCCCITYSTATE is looked up from the permanent city and state, while UCCSTATECODE
            // above uses the correspondence state.
            AddParameter(cmdPC, "PUCCCITYSTATE", GetUCCStateCode(GetDatabaseValue(drKyc["PCITY"], 21), GetDatabaseValue(drKyc["PSTATE"], 36, StaticDataType.State).ToUpper()));

            // The stamp and GST lookup returns two codes joined by '~'. The part before the tilde
            // becomes STATECODE and the part after it GSTSTATECODE; a result without a tilde makes
            // the [1] index throw.
            dptype = GetStampAndGSTStateCode(((IDbDataParameter)cmdPC.Parameters["PSTATE"]).Value.ToString());
            AddParameter(cmdPC, "PSTATECODE", dptype.Split('~')[0]);
            AddParameter(cmdPC, "PGSTSTATECODE", dptype.Split('~')[1]);
            // The KYC category code is turned into its description with the client-category static
            // data.
            dptype = GetStaticCodeDesc(GetDatabaseValue(drKyc["CATEGORY"]), string.Empty, StaticDataType.ClientCategoty);
            AddParameter(cmdPC, "PUCICATG", dptype);
            // Both brokerage-decimal fields come from the first ACCOUNTFIX row, with 9 and 4 when
            // those columns are null.
            AddParameter(cmdPC, "PBROKUPTODEC", dtAccFixes.Rows[0]["FOBROKUPTODEC"].ToString());
            AddParameter(cmdPC, "PBROKUPTODEC_CAP", dtAccFixes.Rows[0]["CAPBROKUPTODEC"].ToString());
            AddParameter(cmdPC, "PINTRODRMCODE", GetDatabaseValue(drKyc["INTRO_CODE"], 20));
            // From here on the party row exists. Every later UPDATE on PARTYMST finds it by
            // PAR_CODE.
            ExecuteNonQuery(cmdPC);




            //CORPORATE DETAILS
            cmdPC = null;
            cmdPC = CreateCommand();

            // Authorised signatories are joined with their status description (code type 27) and
            // the client's state name (code type 11). A registration with no signatory rows skips
            // the block.
            sqlquery = "SELECT C.DES TYPE , B.NAME,B.PAN,A.DOI,A.PLACE_OF_INCORP,A.CIN ,B.ADDRESS,B.DIN,B.AADHAR, D.DES STATE " +
                        " FROM  KYC_MASTER A, KYC_AUTH_SIGNATORY B,KYC_CODES C,KYC_CODES D WHERE A.REG_NO=B.REG_NO AND C.TYPE='27' AND C.CODE=B.STATUS AND A.REG_NO=:PREG_NO" +
                        " AND A.CSTATE=D.CODE AND D.TYPE='11'";
            cmdPC.CommandText = sqlquery;
            AddParameter(cmdPC, "PREG_NO", RegNo);
            dtB = null;
            dtB = GetDataTable(cmdPC);

            if (dtB.Rows.Count != 0)
            {
                int i = 0;
                // The first signatory fills the main ROC and director fields, and the second fills
                // the "2" fields. Further rows are counted but not stored. Which row comes first
                // depends on the order the query returns, because it has no ORDER BY.
                foreach (DataRow dr in dtB.Rows)
                {
                    if (i == 0)
                    {
                        sqlquery = null;
                        cmdPC = null;
                        cmdPC = CreateCommand();
                        sqlquery = " UPDATE  PARTYMST SET ROC_REGNO=:PROC_REGNO,ROC_AUTH=:PROC_AUTH,ROC_PLACE=:PROC_PLACE," +
                                   "INCORPDATE=TO_DATE(:PINCORPDATE ,'DD-MM-YYYY'),ROC_CONTPERSON=:PROC_CONTPERSON,ROC_CONTDESG=:PROC_CONTDESG,ROC_CONTADD=:PROC_CONTADD, " +
                                   "DIN1=:PDIN1,ROC_AADHARNO1=:PROC_AADHARNO1,ROC_DR_NAME=:PROC_DR_NAME,ROC_DR_ADD=:PROC_DR_ADD, ROC_DR_ITAXNO=:PROC_DR_ITAXNO WHERE PAR_CODE=:PPAR_CODE ";
                        cmdPC.CommandText = sqlquery;
                        AddParameter(cmdPC, "PPAR_CODE", ClientCode.Trim());
                        AddParameter(cmdPC, "PROC_REGNO", dr["CIN"].ToString());
                        AddParameter(cmdPC, "PROC_AUTH", dr["STATE"].ToString());
                        AddParameter(cmdPC, "PROC_PLACE", dr["PLACE_OF_INCORP"].ToString());
                        // INCORPDATE comes from the KYC DOI, not from the signatory row. ROC_AUTH
                        // takes the state name and ROC_REGNO the CIN.
                        AddParameter(cmdPC, "PINCORPDATE", GetDatabaseValue(drKyc["DOI"], GlobalVariable.DateFormat));
                        AddParameter(cmdPC, "PROC_CONTPERSON", dr["NAME"].ToString());
                        AddParameter(cmdPC, "PROC_CONTDESG", dr["TYPE"].ToString());
                        AddParameter(cmdPC, "PROC_CONTADD", dr["ADDRESS"].ToString());
                        AddParameter(cmdPC, "PDIN1", dr["DIN"].ToString());
                        AddParameter(cmdPC, "PROC_AADHARNO1", dr["AADHAR"].ToString());
                        AddParameter(cmdPC, "PROC_DR_NAME", dr["NAME"].ToString());
                        AddParameter(cmdPC, "PROC_DR_ADD", dr["ADDRESS"].ToString());
                        AddParameter(cmdPC, "PROC_DR_ITAXNO", dr["PAN"].ToString());
                        ExecuteNonQuery(cmdPC);

                    }
                    if (i == 1)
                    {
                        sqlquery = null;
                        cmdPC = null;
                        cmdPC = CreateCommand();
                        sqlquery = " UPDATE  PARTYMST SET ROC_CONTPERSON2=:PROC_CONTPERSON2,ROC_CONTDESG2=:PROC_CONTDESG2,  " +
                                   "NO_DR=:PNO_DR,DIN2=:PDIN2,ROC_AADHARNO2=:PROC_AADHARNO2 WHERE PAR_CODE=:PPAR_CODE ";
                        cmdPC.CommandText = sqlquery;

                        IDbCommand cmdIAUTH = null;
                        cmdIAUTH = CreateCommand();
                        // NO_DR counts every signatory of the registration. With three
                        // signatories, for example, two are stored and NO_DR is "3".
                        cmdIAUTH.CommandText = "select count(*)total from KYC_AUTH_SIGNATORY where REG_NO=:PREG_NO";
                        AddParameter(cmdIAUTH, "PREG_NO", RegNo);
                        DataTable dtAUTH = GetDataTable(cmdIAUTH);
                        AddParameter(cmdPC, "PPAR_CODE", ClientCode.Trim());
                        AddParameter(cmdPC, "PROC_CONTPERSON2", dr["NAME"].ToString());
                        AddParameter(cmdPC, "PROC_CONTDESG2", dr["TYPE"].ToString());
                        AddParameter(cmdPC, "PNO_DR", dtAUTH.Rows[0]["total"].ToString());
                        AddParameter(cmdPC, "PDIN2", dr["DIN"].ToString());
                        AddParameter(cmdPC, "PROC_AADHARNO2", dr["AADHAR"].ToString());
                        ExecuteNonQuery(cmdPC);
                    }
                    i++;
                }

            }


            cmdPC = null;
            cmdPC = CreateCommand();
            // Segment rows are written only when the party has none at all. If any row already
            // exists, none are added or corrected.
            sqlquery = "SELECT * FROM PARTY_SEGMENT WHERE PARTY_CD = :PCODE";
            cmdPC.CommandText = sqlquery;
            AddParameter(cmdPC, "PCODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 13).Trim());
            dtB = GetDataTable(cmdPC);
            if (dtB.Rows.Count == 0)
            {
                sqlquery = null;
                cmdPC = null;
                cmdPC = CreateCommand();
                // DECODE maps each segment and exchange code to a short exchange name; a code not
                // listed gives null. Segments 04 and 05 are left out, and no status filter is
                // applied, so disabled segments are copied as well.
                sqlquery = "SELECT DECODE(SEGMENT||EXCH,'0101','NSE','0102','BSE','0103','MCX','0104','NSEM','0105','BSEM','0201','NFO','0202','BFO','0203','MFO','0204','NCOM','0205','BCOM','0301','NSE-SX','0302','BSE-SX','0303','MCX-SX','0304','USE-SX') EXCH ,EXCH_STATUS FROM KYC_CLIENT_SEGMENTS WHERE   SEGMENT NOT IN ('04' ,'05' ) AND REG_NO=:PREG_NO";
                cmdPC.CommandText = sqlquery;
                AddParameter(cmdPC, "PREG_NO", RegNo);
                dtB = null;
                dtB = GetDataTable(cmdPC);
                foreach (DataRow dr in dtB.Rows)
                {
                    sqlquery = null;
                    cmdPC = null;
                    cmdPC = CreateCommand();
                    sqlquery = " INSERT INTO PARTY_SEGMENT (PARTY_CD,EXCH,UCC_FLAG) VALUES (:PPARTY_CD,:PEXCH,:PUCC_FLAG)";
                    cmdPC.CommandText = sqlquery;
                    AddParameter(cmdPC, "PPARTY_CD", GetDatabaseValue(drKyc["CLIENT_CODE"], 13));
                    AddParameter(cmdPC, "PEXCH", GetDatabaseValue(dr["EXCH"], 13));
                    // UCC_FLAG copies EXCH_STATUS as it is, so it can be other than Y.
                    AddParameter(cmdPC, "PUCC_FLAG", GetDatabaseValue(dr["EXCH_STATUS"], 13));
                    ExecuteNonQuery(cmdPC);


                }

            }
            string settlement = "";
            // RUNNING_AC Y gives a Monthly settlement. Anything else, including empty, gives
            // Quarterly.
            if (drKyc["RUNNING_AC"].ToString() == "Y")
            {
                settlement = "Monthly";
            }
            else
            {
                settlement = "Quarterly";
            }

            string aadharcon = "";
            IDbCommand cmdACON = null;
            DataTable dtaccon = null;
            cmdACON = CreateCommand();
            // Any consent row for the registration sets aadharcon to Y; otherwise it stays empty.
            cmdACON.CommandText = "SELECT REG_NO  FROM KYC_AADHAR_CONSENT WHERE REG_NO=:PREG_NO";
            AddParameter(cmdACON, "PREG_NO", RegNo);
            dtaccon = GetDataTable(cmdACON);
            if (dtaccon.Rows.Count != 0)
            {
                aadharcon = "Y";
            }
            // updateUSERDEF receives the six trading flags, the settlement choice and the consent
            // marker for this client.
            updateUSERDEF(ClientCode, TRD_IBT, TRD_NOWOFFLINE, TRD_NOW, TRD_ODIN, TRD_MOBILE, TRD_OFFLINE, settlement, aadharcon);
            cmdPC = CreateCommand();
            sqlquery = "SELECT * FROM PERSONAL_DETAIL WHERE CODE = :PCODE";
            cmdPC.CommandText = sqlquery;
            AddParameter(cmdPC, "PCODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 13));
            dtB = GetDataTable(cmdPC);
            // PERSONAL_DETAIL is inserted when missing and updated otherwise. Both statement texts
            // use the same placeholder names, so the one set of parameters below serves either.
            if (dtB.Rows.Count <= 0)
            {
                sqlquery = "INSERT INTO PERSONAL_DETAIL (" +
                           "CODE,AADHARNO,NSEDATE,BSEDATE,FODATE,BSEFODATE,MCXDATE,NCDEXDATE,ICEXDATE,NSESXDATE,MCXSXDATE,BSESXDATE,MCXEQDATE,MUTDATE,BSE_MUTDATE,NCOM_DATE,BCOM_DATE ";
                sqlquery += ")";
                sqlquery += " VALUES (:PCODE,:PAADHARNO,TO_DATE(:PNSEDATE,'DD-MM-YYYY'),TO_DATE(:PBSEDATE,'DD-MM-YYYY'),TO_DATE(:PFODATE,'DD-MM-YYYY'),TO_DATE(:PBSEFODATE,'DD-MM-YYYY'),TO_DATE(:PMCXDATE,'DD-MM-YYYY'),TO_DATE(:PNCDEXDATE,'DD-MM-YYYY'),TO_DATE(:PICEXDATE,'DD-MM-YYYY'),TO_DATE(:PNSESXDATE,'DD-MM-YYYY'),TO_DATE(:PMCXSXDATE,'DD-MM-YYYY'),TO_DATE(:PBSESXDATE,'DD-MM-YYYY'),TO_DATE(:PMCXEQDATE,'DD-MM-YYYY'),TO_DATE(:PMUTDATE,'DD-MM-YYYY'),TO_DATE(:PBSE_MUTDATE,'DD-MM-YYYY'),TO_DATE(:PNCOM_DATE,'DD-MM-YYYY'),TO_DATE(:PBCOM_DATE,'DD-MM-YYYY')";
                sqlquery += ")";


            }
            else
            {


                sqlquery = "UPDATE PERSONAL_DETAIL SET AADHARNO = :PAADHARNO, "
                          + " NSEDATE = TO_DATE(:PNSEDATE,'DD-MM-YYYY'),BSEDATE = TO_DATE(:PBSEDATE,'DD-MM-YYYY'), "
                          + " FODATE = TO_DATE(:PFODATE,'DD-MM-YYYY'),BSEFODATE = TO_DATE(:PBSEFODATE,'DD-MM-YYYY'), "
                          + " MCXDATE = TO_DATE(:PMCXDATE,'DD-MM-YYYY'),NCDEXDATE = TO_DATE(:PNCDEXDATE,'DD-MM-YYYY'), "
                          + " ICEXDATE = TO_DATE(:PICEXDATE,'DD-MM-YYYY'),NSESXDATE = TO_DATE(:PNSESXDATE,'DD-MM-YYYY'), "
                          + " MCXSXDATE = TO_DATE(:PMCXSXDATE,'DD-MM-YYYY'),BSESXDATE = TO_DATE(:PBSESXDATE,'DD-MM-YYYY'), "
                          + " MCXEQDATE = TO_DATE(:PMCXEQDATE,'DD-MM-YYYY'),MUTDATE = TO_DATE(:PMUTDATE,'DD-MM-YYYY'), "
                          + " BSE_MUTDATE=TO_DATE(:PBSE_MUTDATE,'DD-MM-YYYY'),  NCOM_DATE = TO_DATE(:PNCOM_DATE,'DD-MM-YYYY'),BCOM_DATE = TO_DATE(:PBCOM_DATE,'DD-MM-YYYY') "
                          + " WHERE CODE = :PCODE ";


            }
            cmdPC.CommandText = sqlquery;
            AddParameter(cmdPC, "PCODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 13));
            AddParameter(cmdPC, "PAADHARNO", GetDatabaseValue(drKyc["AADHAR"], 13));
            // A date parameter is added only for codes that have a row in dt. Because dt holds
            // every code pair defined in KYC_CODES, segments the client lacks still bind their
            // empty ACTIVE_DATE through GetDatabaseValue.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0101")
                {
                    AddParameter(cmdPC, "PNSEDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0102")
                {
                    AddParameter(cmdPC, "PBSEDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0201")
                {
                    AddParameter(cmdPC, "PFODATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0202")
                {
                    AddParameter(cmdPC, "PBSEFODATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0401")
                {
                    AddParameter(cmdPC, "PMCXDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0402")
                {
                    AddParameter(cmdPC, "PNCDEXDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0301")
                {
                    AddParameter(cmdPC, "PNSESXDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0303")
                {
                    AddParameter(cmdPC, "PMCXSXDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0302")
                {
                    AddParameter(cmdPC, "PBSESXDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0103")
                {
                    AddParameter(cmdPC, "PMCXEQDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0104")
                {
                    AddParameter(cmdPC, "PMUTDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0105")
                {
                    AddParameter(cmdPC, "PBSE_MUTDATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0205")
                {
                    AddParameter(cmdPC, "PNCOM_DATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
                else if (dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0204")
                {
                    AddParameter(cmdPC, "PBCOM_DATE", GetDatabaseValue(dr["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
            }
            // ICEXDATE is always bound as an empty string, because no row in dt feeds it.
            AddParameter(cmdPC, "PICEXDATE", string.Empty);
            ExecuteNonQuery(cmdPC);

            // Nominee details are written only when the PAN lookup found a row. They come from
            // that first row only.
            if (dtnominee.Rows.Count > 0)
            {
                string nomquery = string.Empty;

                IDbCommand cmd1 = CreateCommand();
                nomquery = "INSERT INTO NOMINEE_DETAIL (CODE,NOM_FNAME,NOM_MNAME,NOM_LNAME,NOM_RELATIONSHIP,NOM_PANNO,NOM_DOB,NOM_ADD1,NOM_ADD2,NOM_ADD3,NOM_CITY,NOM_STATE,NOM_COUNTRY, \r\n";
                nomquery += "NOM_PINCODE,NOM_PHNOS,NOM_GUR_FNAME,NOM_GUR_MNAME,NOM_GUR_LNAME,NOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP,NOM_GUR_PANNO, \r\n";
                nomquery += "NOM_GUR_ADD1,NOM_GUR_ADD2,NOM_GUR_ADD3,NOM_GUR_CITY,NOM_GUR_STATE,NOM_GUR_COUNTRY,NOM_GUR_PINCODE,NOM_GUR_PHNOS) VALUES \r\n";
                nomquery += "(:PCODE,:PNOM_FNAME,:PNOM_MNAME,:PNOM_LNAME,:PNOM_RELATIONSHIP,:PNOM_PANNO,:PNOM_DOB,:PNOM_ADD1,:PNOM_ADD2,:PNOM_ADD3,:PNOM_CITY,:PNOM_STATE,:PNOM_COUNTRY, \r\n";
                nomquery += ":PNOM_PINCODE,:PNOM_PHNOS,:PNOM_GUR_FNAME,:PNOM_GUR_MNAME,:PNOM_GUR_LNAME,:PNOM_GUR_FHNAME,:PNOM_GUR_RELATIONSHIP,:PNOM_GUR_PANNO, \r\n";
                nomquery += ":PNOM_GUR_ADD1,:PNOM_GUR_ADD2,:PNOM_GUR_ADD3,:PNOM_GUR_CITY,:PNOM_GUR_STATE,:PNOM_GUR_COUNTRY,:PNOM_GUR_PINCODE,:PNOM_GUR_PHNOS) \r\n";
                cmd1.CommandText = nomquery;
                string nomfirst = "";
                string nommiddle = "";
                string nomlast = "";
                string nomfullname = dtnominee.Rows[0]["NOM_NAME"].ToString().Trim();
                string[] nomwords = nomfullname.Split(' ');
                int nomwordno = 0;
                // The nominee split differs from the client split. While at most two words have
                // been read, the middle name is moved to last each time. "A B" gives first A and
                // last B; "A B C" gives first A, an empty middle and last "C B".
                foreach (string nomword in nomwords)
                {
                    nomwordno = 1 + nomwordno;
                    if (nomwordno == 1)
                    {
                        nomfirst = nomword;
                    }
                    if (nomwordno == 2)
                    {
                        nommiddle = nomword;
                    }
                    if (nomwordno > 2)
                    {
                        nomlast = nomword + " " + nomlast;
                    }
                    else
                    {
                        nomlast = nommiddle;
                        nommiddle = "";
                    }
                }

                string gur1 = "";
                string gur2 = "";
                string gur3 = "";
                string Fullnamegur = dtnominee.Rows[0]["GRDN_NAME"].ToString().Trim();
                string[] str2gur = Fullnamegur.Split(' ');
                int gurwordno = 0;
                // The guardian name is split with the same rule as the nominee name, filling gur1,
                // gur2 and gur3.
                foreach (string gurname in str2gur)
                {
                    gurwordno = 1 + gurwordno;
                    if (gurwordno == 1)
                    {
                        gur1 = gurname;
                    }
                    if (gurwordno == 2)
                    {
                        gur2 = gurname;
                    }
                    if (gurwordno > 2)
                    {
                        gur3 = gurname + " " + gur3;
                    }
                    else
                    {
                        gur3 = gur2;
                        gur2 = "";
                    }
                }

                string nomadd1 = "";
                string nomadd2 = "";
                string nomadd3 = "";
                // The nominee address is split on commas into at most three lines. Further parts
                // are dropped; city and state come from their own columns instead.
                string nomadress = dtnominee.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                string[] nomaddparts = nomadress.Split(',');
                int nomaddno = 0;
                foreach (string nomaddpart in nomaddparts)
                {
                    nomaddno = 1 + nomaddno;
                    if (nomaddno == 1)
                    {
                        nomadd1 = nomaddpart;
                    }
                    if (nomaddno == 2)
                    {
                        nomadd2 = nomaddpart;
                    }
                    if (nomaddno == 3)
                    {
                        nomadd3 = nomaddpart;
                    }

                }

                AddParameter(cmd1, "PCODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 13));
                AddParameter(cmd1, "PNOM_FNAME", nomfirst);
                AddParameter(cmd1, "PNOM_MNAME", nommiddle);
                AddParameter(cmd1, "PNOM_LNAME", nomlast);
                AddParameter(cmd1, "PNOM_RELATIONSHIP", GetDatabaseValue(dtnominee.Rows[0]["NOM_RELATIONS"], 21));
                AddParameter(cmd1, "PNOM_PANNO", GetDatabaseValue(dtnominee.Rows[0]["NOM_PAN"], 21));
                dptype = null;
                // NOM_DOB is bound without a date format and without TO_DATE in the SQL, unlike
                // the other dates in this method. An empty value is kept as an empty string.
                dptype = GetDatabaseValue(dtnominee.Rows[0]["NOM_DOB"]);
                if (string.IsNullOrEmpty(dptype))
                {
                    dptype = string.Empty;
                }
                AddParameter(cmd1, "PNOM_DOB", dptype);
                AddParameter(cmd1, "PNOM_ADD1", nomadd1);
                AddParameter(cmd1, "PNOM_ADD2", nomadd2);
                AddParameter(cmd1, "PNOM_ADD3", nomadd3);
                AddParameter(cmd1, "PNOM_CITY", GetDatabaseValue(dtnominee.Rows[0]["NOM_CITY"], 21));
                AddParameter(cmd1, "PNOM_STATE", GetDatabaseValue(dtnominee.Rows[0]["NOM_STATE"], 21));
                // Nominee and guardian country are always the literal India.
                AddParameter(cmd1, "PNOM_COUNTRY", "India");
                AddParameter(cmd1, "PNOM_PINCODE", GetDatabaseValue(dtnominee.Rows[0]["NOM_PIN"], 21));
                AddParameter(cmd1, "PNOM_PHNOS", GetDatabaseValue(dtnominee.Rows[0]["NOM_MOBILE"], 21));
                AddParameter(cmd1, "PNOM_GUR_FNAME", gur1);
                AddParameter(cmd1, "PNOM_GUR_MNAME", gur2);
                AddParameter(cmd1, "PNOM_GUR_LNAME", gur3);
                AddParameter(cmd1, "PNOM_GUR_FHNAME", "");
                AddParameter(cmd1, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dtnominee.Rows[0]["GRDN_RELATION"], 21));
                AddParameter(cmd1, "PNOM_GUR_PANNO", GetDatabaseValue(dtnominee.Rows[0]["NOM_PANGRD"], 21));
                string gurnomadd1 = "";
                string gurnomadd2 = "";
                string gurnomadd3 = "";
                string gurnomcity = "";
                string gurnomstate = "";
                string guradress = dtnominee.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                // The guardian address is split on commas into up to five parts: three address
                // lines, then city and state. Anything past the fifth comma is dropped.
                string[] guraddparts = guradress.Split(',');
                int guraddno = 0;
                foreach (string guraddpart in guraddparts)
                {
                    guraddno = 1 + guraddno;
                    if (guraddno == 1)
                    {
                        gurnomadd1 = guraddpart;
                    }
                    if (guraddno == 2)
                    {
                        gurnomadd2 = guraddpart;
                    }
                    if (guraddno == 3)
                    {
                        gurnomadd3 = guraddpart;
                    }
                    if (guraddno == 4)
                    {
                        gurnomcity = guraddpart;
                    }
                    if (guraddno == 5)
                    {
                        gurnomstate = guraddpart;
                    }
                }
                AddParameter(cmd1, "PNOM_GUR_ADD1", gurnomadd1);
                AddParameter(cmd1, "PNOM_GUR_ADD2", gurnomadd2);
                AddParameter(cmd1, "PNOM_GUR_ADD3", gurnomadd3);
                AddParameter(cmd1, "PNOM_GUR_CITY", gurnomcity);
                AddParameter(cmd1, "PNOM_GUR_STATE", gurnomstate);
                AddParameter(cmd1, "PNOM_GUR_COUNTRY", "India");
                AddParameter(cmd1, "PNOM_GUR_PINCODE", GetDatabaseValue(dtnominee.Rows[0]["GRDN_PIN"], 21));
                AddParameter(cmd1, "PNOM_GUR_PHNOS", GetDatabaseValue(dtnominee.Rows[0]["GRDN_MOBILE"], 21));

                ExecuteNonQuery(cmd1);

            }



            // Only a party inserted above reaches this block, and newParty is always true at this
            // point.
            if (newParty)
            {
                dptype = null;
                sqlquery = null;

                IDbCommand cmdNEW = CreateCommand();

                // Up to two bank rows are inserted, with SLNO 1 and 2. Each one is added only when
                // its account number column is non-null.
                if (drKyc["BANK_ACNO1"] != DBNull.Value)
                {
                    sqlquery = "INSERT INTO BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,PROOF,IFCCODE)" +
                               "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PPROOF,:PIFCCODE)";
                    cmdNEW.CommandText = sqlquery;
                    AddParameter(cmdNEW, "PCLIENTCODE", ClientCode);
                    AddParameter(cmdNEW, "PBANKACNO", GetDatabaseValue(drKyc["BANK_ACNO1"], 51));
                    AddParameter(cmdNEW, "PBANKNAME", GetDatabaseValue(drKyc["BANK_NAME1"], 51));
                    dptype = GetDatabaseValue(drKyc["BANK_ADDRESS1"]);
                    // The bank address is stored as three Mid slices at offsets 0, 20 and 40, each
                    // of length 20.
                    AddParameter(cmdNEW, "PBANKADD1", Mid(dptype, 0, 20));
                    AddParameter(cmdNEW, "PBANKADD2", Mid(dptype, 20, 20));
                    AddParameter(cmdNEW, "PBANKADD3", Mid(dptype, 40, 20));
                    AddParameter(cmdNEW, "PSLNO", "1");
                    // For the first account, type code 03 is stored as Others. Any other code is
                    // turned into a name with getcodeName using code type 19.
                    if (drKyc["BANK_ACTYPE1"].ToString() != "03")
                    {
                        AddParameter(cmdNEW, "PAC_TYPE", getcodeName("19", drKyc["BANK_ACTYPE1"].ToString()));
                    }
                    else
                    {
                        AddParameter(cmdNEW, "PAC_TYPE", "Others");
                    }

                    AddParameter(cmdNEW, "PMICRNO", GetDatabaseValue(drKyc["BANK_MICR1"], 51));
                    AddParameter(cmdNEW, "PPROOF", "Y");
                    AddParameter(cmdNEW, "PIFCCODE", GetDatabaseValue(drKyc["BANK_IFSC1"], 51));
                    ExecuteNonQuery(cmdNEW);
                }

                if (drKyc["BANK_ACNO2"] != DBNull.Value)
                {
                    sqlquery = "INSERT INTO BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,PROOF,IFCCODE)" +
                               "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PPROOF,:PIFCCODE)";
                    cmdNEW.CommandText = sqlquery;
                    AddParameter(cmdNEW, "PCLIENTCODE", ClientCode);
                    AddParameter(cmdNEW, "PBANKACNO", GetDatabaseValue(drKyc["BANK_ACNO2"], 51).Trim());
                    AddParameter(cmdNEW, "PBANKNAME", GetDatabaseValue(drKyc["BANK_NAME2"], 51));
                    dptype = GetDatabaseValue(drKyc["BANK_ADDRESS2"]);
                    AddParameter(cmdNEW, "PBANKADD1", Mid(dptype, 0, 20));
                    AddParameter(cmdNEW, "PBANKADD2", Mid(dptype, 20, 20));
                    AddParameter(cmdNEW, "PBANKADD3", Mid(dptype, 40, 20));
                    AddParameter(cmdNEW, "PSLNO", "2");

                    // The second account always takes its type name from getcodeName, with no
                    // special case for 03.
                    AddParameter(cmdNEW, "PAC_TYPE", getcodeName("19", drKyc["BANK_ACTYPE2"].ToString()));

                    AddParameter(cmdNEW, "PMICRNO", GetDatabaseValue(drKyc["BANK_MICR2"], 51));
                    AddParameter(cmdNEW, "PPROOF", "Y");
                    AddParameter(cmdNEW, "PIFCCODE", GetDatabaseValue(drKyc["BANK_IFSC2"], 51));
                    ExecuteNonQuery(cmdNEW);
                }



                DataTable dtRB = null;
                IDbCommand cmdrb = CreateCommand();
                // KYC_REG supplies the RM and introducer codes and their shares. The KYC master
                // supplies the name, entry time, machine IP and adding user.
                sqlquery = "  SELECT A.CLIENT_CODE,A.CLIENTNAME,A.SEGMENT_TYPE, A.ENTRYDATETIME,B.RM_BACODE,B.RM_BACODE_PER,B.INTRO_CODE,B.INTRO_CODE_PER,A.MACHINEIP,A.ADD_USERID ,A.ENTRYDATETIME SDATE,'01MARCH2099' EDATE "
                     + " FROM KYC_MASTER A , KYC_REG B "
                     + " WHERE A.REG_NO=B.REG_NO AND A.REG_NO=:PREG_NO ";
                cmdrb.CommandText = sqlquery;
                AddParameter(cmdrb, "PREG_NO", RegNo);
                dtRB = GetDataTable(cmdrb);
                DataRow drR = null;
                if (dtRB.Rows.Count != 0)
                {
                    drR = dtRB.Rows[0];
                    sqlquery = null;
                    IDbCommand cmdremarks = CreateCommand();
                    // DISTINCT turns the active non-commodity segments into at most two labels: EQ
                    // (for segments 01 and 02) and CURR (for 03). This only happens for clients
                    // whose SEGMENT_TYPE is '01'.
                    sqlquery = "SELECT DISTINCT DECODE(B.SEGMENT,'01','EQ','02','EQ','03','CURR') SEGMENT " +
                                "  FROM KYC_MASTER A, KYC_CLIENT_SEGMENTS B " +
                                "  WHERE A.REG_NO=B.REG_NO AND B.EXCH_STATUS='Y'" +
                                "  AND B.SEGMENT||B.EXCH NOT IN ('0401','0402','0403','0404','0405','0501','0502') AND A.SEGMENT_TYPE='01' AND CLIENT_CODE=:PCLIENTCODE";
                    cmdremarks.CommandText = sqlquery;
                    DataTable dtremarks;
                    AddParameter(cmdremarks, "PCLIENTCODE", GetDatabaseValue(drR["CLIENT_CODE"], 20));
                    dtremarks = GetDataTable(cmdremarks);
                    if (dtremarks.Rows.Count != 0)
                    {

                        foreach (DataRow dremarks in dtremarks.Rows)
                        {
                            sqlquery = null;
                            IDbCommand cmdClientdetails = CreateCommand();
                            sqlquery = "SELECT * FROM CLIENTDETAIL WHERE CLIENTCODE=:PCLIENTCODE AND EXCHANGE=:PEXCHANGE";
                            cmdClientdetails.CommandText = sqlquery;
                            AddParameter(cmdClientdetails, "PEXCHANGE", dremarks["SEGMENT"].ToString());
                            AddParameter(cmdClientdetails, "PCLIENTCODE", GetDatabaseValue(drR["CLIENT_CODE"], 20));
                            DataTable dtCLID = GetDataTable(cmdClientdetails);
                            // A CLIENTDETAIL row is inserted only when none exists for this client
                            // and exchange label.
                            if (dtCLID.Rows.Count == 0)
                            {
                                sqlquery = null;
                                cmdNEW = null;
                                cmdNEW = CreateCommand();
                                // CONTROLNO comes from SYSDBSEQUENCE.NEXTVAL, and TRCODE repeats
                                // the client code.
                                sqlquery = "INSERT INTO  CLIENTDETAIL ( CONTROLNO,TRCODE,CLIENTCODE,CLIENTNAME,EXCHANGE,ACTDATE,RMCODE,RMSHARE,INTRODCODE,INTRODSHARE,IPADDRESS,CUSER,ISTRANSFER ,STARTDATE,ENDDATE)\r\n ";
                                sqlquery += "VALUES ( SYSDBSEQUENCE.NEXTVAL,:PTRCODE,:PCLIENTCODE,:PCLIENTNAME,:PEXCHANGE,TO_DATE(:PACTDATE,'DD-MM-YYYY'),:PRMCODE,:PRMSHARE,:PINTRODCODE,:PINTRODSHARE,:PIPADDRESS,:PCUSER,:PISTRANSFER ,TO_DATE(:PSTARTDATE,'DD-MM-YYYY'),TO_DATE(:PENDDATE,'DD-MM-YYYY'))\r\n ";

                                cmdNEW.CommandText = sqlquery;

                                AddParameter(cmdNEW, "PTRCODE", GetDatabaseValue(drR["CLIENT_CODE"], 20));
                                AddParameter(cmdNEW, "PCLIENTCODE", GetDatabaseValue(drR["CLIENT_CODE"], 20));
                                AddParameter(cmdNEW, "PCLIENTNAME", GetDatabaseValue(drR["CLIENTNAME"], 100));
                                AddParameter(cmdNEW, "PEXCHANGE", dremarks["SEGMENT"].ToString());
                                AddParameter(cmdNEW, "PRMCODE", GetDatabaseValue(drR["RM_BACODE"], 20));
                                AddParameter(cmdNEW, "PRMSHARE", GetDatabaseValue(drR["RM_BACODE_PER"], 20));
                                AddParameter(cmdNEW, "PINTRODCODE", GetDatabaseValue(drR["INTRO_CODE"], 20));
                                AddParameter(cmdNEW, "PINTRODSHARE", GetDatabaseValue(drR["INTRO_CODE_PER"], 20));
                                AddParameter(cmdNEW, "PIPADDRESS", GetDatabaseValue(drR["MACHINEIP"], 100));
                                AddParameter(cmdNEW, "PCUSER", GetDatabaseValue(drR["ADD_USERID"], 100));

                                // The row is marked as a transfer. Its start and activation dates
                                // are the KYC entry date, and the end date is a fixed far-off
                                // date.
                                AddParameter(cmdNEW, "PISTRANSFER", "Y");
                                AddParameter(cmdNEW, "PSTARTDATE", GetDatabaseValue(drR["ENTRYDATETIME"], GlobalVariable.DateFormat));
                                AddParameter(cmdNEW, "PACTDATE", GetDatabaseValue(drR["ENTRYDATETIME"], GlobalVariable.DateFormat));
                                AddParameter(cmdNEW, "PENDDATE", GetDatabaseValue(new DateTime(2999, 12, 31), GlobalVariable.DateFormat));
                                ExecuteNonQuery(cmdNEW);
                            }








                        }

                    }
                }

                cmd = null;
                cmd = CreateCommand();
                // Each ACCOUNTFIX row yields three STAXFILE rows, for stations N, B and M. Each
                // has brokerage flag C, stax Y and the cash tax columns copied from ACCOUNTFIX.
                sqlquery = "INSERT INTO STAXFILE(clientcd,station,brokerage,stax,nsetax,RSTAX_NSETAX,stax_stamp) "
                + " select :PCODE,'N','C', 'Y',capturntax,RSTAX_CAPNSETAX,STAX_CAPSTAMP from accountfix "
                + " UNION ALL "
                + " select :PCODE,'B','C', 'Y',capturntax,RSTAX_CAPNSETAX,STAX_CAPSTAMP from accountfix "
                + " UNION ALL "
                + " select :PCODE,'M','C', 'Y',capturntax,RSTAX_CAPNSETAX,STAX_CAPSTAMP from accountfix ";
                cmd.CommandText = sqlquery;
                AddParameter(cmd, "PCODE", ClientCode);

                ExecuteNonQuery(cmd);



                IDbCommand cmdcl = null;
                DataTable dtaccfix = null;
                cmdcl = CreateCommand();
                sqlquery = "select * from ACCOUNTFIX ";
                cmdcl.CommandText = sqlquery;
                // When ACCOUNTFIX has rows, the first row's defaults are copied onto the new
                // party, several of them under different column names. The F&O brokerage flag,
                // contract, service tax and STT flags are set to fixed values.
                dtaccfix = GetDataTable(cmdcl);

                if (dtaccfix.Rows.Count != 0)
                {
                    DataRow drac = dtaccfix.Rows[0];
                    sqlquery = null;
                    sqlquery = "UPDATE PARTYMST SET  BROKUPTODEC=:PBROKUPTODEC,STAMPDUTYAPPLIED=:PSTAMPDUTYAPPLIED,FOMARGINAPPLIED=:PFOMARGINAPPLIED, demapplied=:Pdemapplied, \r\n "
                              + "CAPBROKUPTODEC=:PCAPBROKUPTODEC,StampApply=:PStampApply, AUTO_SQUAREOFF=:PAUTO_SQUAREOFF, stkvar=:Pstkvar, FOBROKFLAG=:PFOBROKFLAG, FOCONTGEN=:PFOCONTGEN, \r\n "
                              + "FOSTAX=:PFOSTAX,  STAX_FONSETAX=:PSTAX_FONSETAX, RSTAX_FOSTAMP=:PRSTAX_FOSTAMP, FONSETAX=:PFONSETAX,  FOSTT=:PFOSTT, STTCALCULATIONYN=:PSTTCALCULATIONYN, \r\n "
                              + "FO_TAX1=:PFO_TAX1, FO_TAX2=:PFO_TAX2, CAP_TAX1=:PCAP_TAX1,  CAP_TAX2=:PCAP_TAX2, CAP_TAX3=:PCAP_TAX3, FOTAX2APPL=:PFOTAX2APPL,  FOTAX1APPL=:PFOTAX1APPL, \r\n "
                              + "capmindelvbrok=:Pcapmindelvbrok, CAPTOTMINBROK=:PCAPTOTMINBROK,  penrequired=:Ppenrequired, SETTLE_AC=:PSETTLE_AC, CLTR_APPLY=:PCLTR_APPLY "
                              + " WHERE PAR_CODE=:PPAR_CODE \r\n ";
                    cmdcl.CommandText = sqlquery;
                    AddParameter(cmdcl, "PBROKUPTODEC", drac["fobrokuptodec"].ToString());
                    AddParameter(cmdcl, "PSTAMPDUTYAPPLIED", drac["fostamp"].ToString());
                    AddParameter(cmdcl, "PFOMARGINAPPLIED", drac["marginapplied"].ToString());
                    AddParameter(cmdcl, "Pdemapplied", drac["capdemat"].ToString());
                    AddParameter(cmdcl, "PCAPBROKUPTODEC", drac["capbrokuptodec"].ToString());
                    AddParameter(cmdcl, "PStampApply", drac["capstamp"].ToString());
                    AddParameter(cmdcl, "PAUTO_SQUAREOFF", drac["POA_FUND"].ToString());
                    AddParameter(cmdcl, "Pstkvar", drac["STKVARPER"].ToString());
                    AddParameter(cmdcl, "PFOBROKFLAG", "C");
                    AddParameter(cmdcl, "PFOCONTGEN", "Y");
                    AddParameter(cmdcl, "PFOSTAX", "Y");
                    AddParameter(cmdcl, "PSTAX_FONSETAX", drac["RSTAX_FONSETAX"].ToString());
                    AddParameter(cmdcl, "PRSTAX_FOSTAMP", drac["stax_fostamp"].ToString());
                    AddParameter(cmdcl, "PFONSETAX", drac["foturntax"].ToString());
                    AddParameter(cmdcl, "PFOSTT", "Y");
                    AddParameter(cmdcl, "PSTTCALCULATIONYN", "Y");
                    AddParameter(cmdcl, "PFO_TAX1", drac["FO_TAX1"].ToString());
                    AddParameter(cmdcl, "PFO_TAX2", drac["FO_TAX2"].ToString());
                    AddParameter(cmdcl, "PCAP_TAX1", drac["cap_tax1"].ToString());
                    AddParameter(cmdcl, "PCAP_TAX2", drac["cap_tax2"].ToString());
                    AddParameter(cmdcl, "PCAP_TAX3", drac["cap_tax3"].ToString());
                    AddParameter(cmdcl, "PFOTAX2APPL", drac["FO_STAX_TAX2"].ToString());
                    AddParameter(cmdcl, "PFOTAX1APPL", drac["FO_STAX_TAX1"].ToString());
                    AddParameter(cmdcl, "Pcapmindelvbrok", drac["MINDELVBROK"].ToString());
                    AddParameter(cmdcl, "PCAPTOTMINBROK", drac["CAPTOTMINBROK"].ToString());
                    AddParameter(cmdcl, "Ppenrequired", drac["PENREQUIRED"].ToString());
                    // SETTLE_AC is always DAILY here. It is separate from the Monthly or Quarterly
                    // choice passed to updateUSERDEF.
                    AddParameter(cmdcl, "PSETTLE_AC", "DAILY");
                    AddParameter(cmdcl, "PCLTR_APPLY", drac["CALL_TRADE_CHRG"].ToString());
                    AddParameter(cmdcl, "PPAR_CODE", GetDatabaseValue(drKyc["CLIENT_CODE"], 12));
                    ExecuteNonQuery(cmdcl);
                }
            }




            // The fixes for NFO, BFO and MFO are applied in turn to every party that reaches this
            // point.
            updatePARTYMSTFIXES(ClientCode, "NFO");
            updatePARTYMSTFIXES(ClientCode, "BFO");
            updatePARTYMSTFIXES(ClientCode, "MFO");

            cmd = null;
            dtkyc = null;
            cmd = CreateCommand();
            // The brokerage columns are read again with NVL(...,0), so missing rates become zero.
            // drKyc is now this row and no longer the full KYC record.
            cmd.CommandText = "SELECT NVL(BROK_EQNN_FIX,0)BROK_EQNN_FIX,NVL(BROK_EQNN_MIN,0)BROK_EQNN_MIN,NVL(BROK_EQDL_FIX,0)BROK_EQDL_FIX,NVL(BROK_EQDL_MIN,0)BROK_EQDL_MIN,NVL(BROK_FOFUT_FIX,0)BROK_FOFUT_FIX,NVL(BROK_FOFUT_MIN,0)BROK_FOFUT_MIN,NVL(EqtyFurLot,0)EqtyFurLot,NVL(BROK_FOOPT_FIX,0)BROK_FOOPT_FIX,NVL(BROK_FOOPT_MIN,0)BROK_FOOPT_MIN,NVL(EqtyOptLot,0)EqtyOptLot " +
                              " ,NVL(BROK_CDFUT_FIX,0)BROK_CDFUT_FIX,NVL(BROK_CDFUT_MIN,0)BROK_CDFUT_MIN, NVL(CurryLot,0)CurryLot, NVL(BROK_CDOPT_FIX,0)BROK_CDOPT_FIX, NVL(BROK_CDOPT_MIN,0) BROK_CDOPT_MIN,NVL(CurryOptLot,0) CurryOptLot " +
                              " ,NVL(BROK_COMFU_PER,0) BROK_COMFU_PER,NVL(BROK_COMFUT_MIN,0) BROK_COMFUT_MIN,NVL(BROK_COMFU_LOT,0) BROK_COMFU_LOT,NVL(BROK_COMOPT_PER,0) BROK_COMOPT_PER,NVL(BROK_COMOPT_MIN,0)BROK_COMOPT_MIN,NVL(BROK_COMOPT_LOT,0)BROK_COMOPT_LOT FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE";
            AddParameter(cmd, "PCLIENTCODE", ClientCode);
            AddParameter(cmd, "STYPE", scode);
            drKyc = null;
            dtkyc = GetDataTable(cmd);
            if (dtkyc.Rows.Count != 0)
            {


                drKyc = dtkyc.Rows[0];

                IDbCommand cmdBrok = null;
                cmdBrok = CreateCommand();
                // This query has no DISTINCT and maps segment 02 to EQFO. Several exchanges of one
                // segment therefore produce repeated labels, which the done markers below absorb.
                sqlquery = "SELECT DECODE(B.SEGMENT,'01','EQ','02','EQFO','03','CURR') SEGMENT " +
                          "  FROM KYC_MASTER A, KYC_CLIENT_SEGMENTS B " +
                          "  WHERE A.REG_NO=B.REG_NO AND B.EXCH_STATUS='Y'" +
                          "  AND B.SEGMENT||B.EXCH NOT IN ('0401','0402','0403','0404','0405','0501','0502') AND A.SEGMENT_TYPE='01' AND CLIENT_CODE=:PCLIENTCODE";
                cmdBrok.CommandText = sqlquery;
                AddParameter(cmdBrok, "PCLIENTCODE", ClientCode);
                DataTable dtBrok = null;
                dtBrok = GetDataTable(cmdBrok);
                if (dtBrok.Rows.Count != 0)
                {
                    string eqdone = "";
                    string eqfodone = "";
                    string currdone = "";
                    // The eqdone, eqfodone and currdone markers make sure each brokerage update
                    // runs at most once, even when several exchanges share a segment. Commodity
                    // rates are passed with the equity-derivative update because commodity
                    // segments are excluded from this query.
                    foreach (DataRow dr in dtBrok.Rows)
                    {
                        if (dr[0].ToString() == "EQ" && eqdone == "")
                        {
                            eqdone = "EQ";
                            updateEquityBrokrage(ClientCode, StringtoInt(drKyc["BROK_EQNN_FIX"].ToString()), StringtoInt(drKyc["BROK_EQNN_MIN"].ToString()), StringtoInt(drKyc["BROK_EQDL_FIX"].ToString()), StringtoInt(drKyc["BROK_EQDL_MIN"].ToString()));
                        }
                        if (dr[0].ToString() == "EQFO" && eqfodone == "")
                        {
                            eqfodone = "EQFO";

                            updateEquityDerivativeBrokrage(ClientCode, StringtoInt(drKyc["BROK_FOFUT_FIX"].ToString()), StringtoInt(drKyc["BROK_FOFUT_MIN"].ToString()), StringtoInt(drKyc["EqtyFurLot"].ToString()), StringtoInt(drKyc["BROK_FOOPT_FIX"].ToString()), StringtoInt(drKyc["BROK_FOOPT_MIN"].ToString()), StringtoInt(drKyc["EqtyOptLot"].ToString()),
                                                                            StringtoInt(drKyc["BROK_COMFU_PER"].ToString()), StringtoInt(drKyc["BROK_COMFUT_MIN"].ToString()), StringtoInt(drKyc["BROK_COMFU_LOT"].ToString()), StringtoInt(drKyc["BROK_COMOPT_PER"].ToString()), StringtoInt(drKyc["BROK_COMOPT_MIN"].ToString()), StringtoInt(drKyc["BROK_COMOPT_LOT"].ToString()));
                        }
                        if (dr[0].ToString() == "CURR" && currdone == "")
                        {
                            currdone = "CURR";
                            updateCurrencyBrokrage(ClientCode, StringtoInt(drKyc["BROK_CDFUT_FIX"].ToString()), StringtoInt(drKyc["BROK_CDFUT_MIN"].ToString()), StringtoInt(drKyc["CurryLot"].ToString()), StringtoInt(drKyc["BROK_CDOPT_FIX"].ToString()), StringtoInt(drKyc["BROK_CDOPT_MIN"].ToString()), StringtoInt(drKyc["CurryOptLot"].ToString()));

                        }
                    }
                }
            }

            sqlquery = null;

            cmd = null;
            dtkyc = null;
            cmd = CreateCommand();
            // Each of the two depository slots that has a beneficiary id gives one row, with the
            // DP type decoded to CDSL or NSDL.
            sqlquery = " SELECT DPID1 DPCODE ,DP_BEN_ID1 DPACNO , DECODE(DP_TYPE1,'01','CDSL','02','NSDL') DPTYPE "
                         + " FROM KYC_MASTER WHERE REG_NO=:PREG_NO AND DP_BEN_ID1 IS NOT NULL "
                         + " UNION ALL "

                         + " SELECT DPID2 DPCODE ,DP_BEN_ID2 DPACNO , DECODE(DP_TYPE2,'01','CDSL','02','NSDL') DPTYPE "
                         + " FROM KYC_MASTER WHERE REG_NO=:PREG_NO AND DP_BEN_ID2 IS NOT NULL ";

            cmd.CommandText = sqlquery;
            AddParameter(cmd, "PREG_NO", RegNo);
            dtkyc = null;
            dtkyc = GetDataTable(cmd);
            if (dtkyc.Rows.Count != 0)
            {
                // foreach evaluates dtkyc.Rows once. Setting dtkyc to new tables inside the loop
                // does not change the rows being enumerated.
                foreach(DataRow dr in dtkyc.Rows)
                {
                    sqlquery = null;
                    cmd = null;
                    cmd = CreateCommand();

                    sqlquery = "SELECT * from SUBCLIENT WHERE CLIENTCD =:PCLIENTCD AND DPACNO=:PDPACNO";
                    cmd.CommandText = sqlquery;
                    AddParameter(cmd, "PCLIENTCD", ClientCode);
                    AddParameter(cmd, "PDPACNO", dr["DPACNO"].ToString());
                    dtkyc = null;
                    dtkyc = GetDataTable(cmd);
                    // A SUBCLIENT row is added only if this client has no row yet for that DP
                    // account number. It is stored as a client account with POAFLAG N.
                    if (dtkyc.Rows.Count == 0)
                    {
                        sqlquery = null;
                        cmd = null;
                        cmd = CreateCommand();
                        sqlquery = " INSERT INTO SUBCLIENT (CLIENTCD,DPCODE,DPACNO,DPTYPE,ACCOUNT_TYPE,POAFLAG) VALUES (:PCLIENTCD,:PDPCODE,:PDPACNO,:PDPTYPE,:PACCOUNT_TYPE,:PPOAFLAG)";
                        cmd.CommandText = sqlquery;
                        AddParameter(cmd, "PCLIENTCD", ClientCode);
                        AddParameter(cmd, "PDPCODE", dr["DPCODE"].ToString());
                        AddParameter(cmd, "PDPACNO", dr["DPACNO"].ToString());
                        AddParameter(cmd, "PDPTYPE", dr["DPTYPE"].ToString());
                        AddParameter(cmd, "PACCOUNT_TYPE", "Client A/c");
                        AddParameter(cmd, "PPOAFLAG", "N");
                        ExecuteNonQuery(cmd);
                    }
                }
            }

            
            //UPDATE KYC SEGEMENTS TABLE
            updatesegmentDate(RegNo, "01");
            

         
            // Reaching this line means the new party and its dependent rows were written, and the
            // KYC segment dates for RegNo were updated just before.
            return true;
        }

        #endregion
    }
}
