namespace Miberia.AnsiSql.PrettyPrinter
{
    /// <summary>
    /// Represents the configuration options for the plsql pretty printer.
    /// </summary>
    public class SqlPrettyPrinterOptions : BaseSqlPrettyPrinterOptions
    {
    #region Options

        /// <summary>
        /// Gets or sets a value indicating whether pretty print is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if enable pretty print; otherwise, <c>false</c> (default: <c>false</c>).
        /// </value>
        public bool PrettyPrintEnabled
        {
            get { return prettyPrintEnabled; }
            set { prettyPrintEnabled = value; }
        }
        private bool prettyPrintEnabled = false;
        private bool fixIndenting;
        private bool fixSpacing;
        /// <summary>
        /// Gets or sets a value indicating whether to fix indenting.
        /// </summary>
        /// <value>
        ///   <c>true</c> if fix indenting; otherwise, <c>false</c> (default: <c>false</c>).
        /// </value>
        public bool FixIndenting
        {
            // Enabling pretty print forces this to true whatever was set; the stored flag only
            // matters while pretty print is off.
            get { return prettyPrintEnabled || fixIndenting; }
            set { fixIndenting = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to fix spacing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if fix spacing; otherwise, <c>false</c> (default: <c>false</c>).
        /// </value>
        public bool FixSpacing
        {
            // Same rule as FixIndenting: pretty print on overrides the stored flag, and the stored
            // value comes back once it is turned off.
            get { return prettyPrintEnabled || fixSpacing; }
            set { fixSpacing = value; }
        }

        /// <summary>
        /// The raw fields are copied rather than the properties, so a copy made with isEnabled
        /// false keeps the caller's own fix flags instead of the values forced on by pretty print.
        /// </summary>
        public SqlPrettyPrinterOptions Copy(bool isEnabled)
        {
            return new SqlPrettyPrinterOptions()
            {
                BracketsOnNewLine = BracketsOnNewLine,
                fixIndenting = fixIndenting,
                fixSpacing = fixSpacing,
                TabsAsSpaces = TabsAsSpaces,
                TabWidth = TabWidth,
                prettyPrintEnabled = isEnabled
            };
        }
    
    #endregion
    }
}
