namespace Utility
{
    public static class GlobalVariable
    {
        /// <summary>The date text that the SQL reads back with TO_DATE(..,'DD-MM-YYYY').</summary>
        public const string DateFormat = "dd-MM-yyyy";
    }

    /// <summary>The static code lists of KYC_CODES; each value is the list's TYPE.</summary>
    public enum StaticDataType
    {
        State = 11,
        Country = 12,
        ClientCategoty = 13
    }
}
