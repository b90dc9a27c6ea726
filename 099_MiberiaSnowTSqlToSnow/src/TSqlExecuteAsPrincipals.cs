namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Canonical names of the <c>EXECUTE AS</c> principal kinds.
    /// </summary>
    public static class TSqlExecuteAsPrincipals
    {
        /// <summary>
        /// The values are compared by name, so their casing must stay as it is.
        /// </summary>
        public const string Owner = "Owner";

        public const string Caller = "Caller";

        public const string Self = "Self";
    }
}
