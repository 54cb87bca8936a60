/*
 * Plain records of text properties with no logic: weekly holding records, the fields of one
 * holding line, a bank balance wrapper, a bank end-of-day row with six daily values, and the six
 * day labels that name those values.
 */
namespace Utility
{
    // The JSON records of the exchange's reporting API that PostMan builds its files from.

    public class HoldingRecord
    {
        public string memberPan { get; set; }
        public string lastWeekDay { get; set; }
        public string weekDay { get; set; }
        /// <summary>
        /// holdingData is one string, not a HoldingData object or a list of them.
        /// </summary>
        public string holdingData { get; set; }
    }

    public class HoldingData
    {
        public string recId { get; set; }
        public string dmat { get; set; }
        public string accountType { get; set; }
        /// <summary>
        /// From ucc to totalQty, the fields run in the same order as the HOLDING_APIRECORD columns
        /// UCC to TOTAL that Loader.FileLoading fills.
        /// </summary>
        public string ucc { get; set; }
        public string clientName { get; set; }
        public string pan { get; set; }
        public string isin { get; set; }
        public string securityType { get; set; }
        public string nameOfCommodity { get; set; }
        public string unitType { get; set; }
        /// <summary>
        /// The quantities are text, so any sum or comparison has to parse them first.
        /// </summary>
        public string totalPldgQty { get; set; }
        public string freeBalQty { get; set; }
        public string totalQty { get; set; }
    }

    public class BankData
    {
        public string BankBalanceData { get; set; }
    }

    public class BankEod
    {
        /// <summary>
        /// The fields follow the order of the EODBALANCE_UPLOAD columns that Loader.FileBankLoading
        /// fills: account number, IFSC, account type, then DAY1 to DAY6.
        /// </summary>
        public string Bank_Account_No { get; set; }
        public string IFSC { get; set; }
        public string Bank_Account_Type { get; set; }
        public string Day1 { get; set; }
        public string Day2 { get; set; }
        public string Day3 { get; set; }
        public string Day4 { get; set; }
        public string Day5 { get; set; }
        public string Day6 { get; set; }
    }

    /// <summary>The day labels of the bank upload's header, which become the JSON keys.</summary>
    public class BankEodD
    {
        /// <summary>
        /// Each DayN label goes with the BankEod Day field of the same number.
        /// </summary>
        public string DayN1 { get; set; }
        public string DayN2 { get; set; }
        public string DayN3 { get; set; }
        public string DayN4 { get; set; }
        public string DayN5 { get; set; }
        public string DayN6 { get; set; }
    }
}
