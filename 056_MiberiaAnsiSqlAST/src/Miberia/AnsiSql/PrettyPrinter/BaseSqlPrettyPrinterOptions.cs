using System;

namespace Miberia.AnsiSql.PrettyPrinter
{
    /// <summary>
    /// Represents the base configuration options for the plsql pretty printer.
    /// </summary>
    public class BaseSqlPrettyPrinterOptions
    {
    #region Options

        /// <summary>
        /// Gets or sets the value indicating whether to use a new line for brackets or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if use a new line for bracket; otherwise, <c>false</c> (default: <c>true</c>).
        /// </value>
        public bool BracketsOnNewLine
        {
            // The backing field defaults to true, so brackets go on a new line unless a caller
            // turns this off.
            get { return bracketsOnNewLine; }
            set { bracketsOnNewLine = value; }
        }
        private bool bracketsOnNewLine = true;

        /// <summary>
        /// Gets or sets the value indicating whether tabs are converted to spaces.
        /// </summary>
        /// <value>
        /// <c>true</c> if tabs are converted to spaces; otherwise, <c>false</c> (default: <c>false</c>).
        /// </value>
        public bool TabsAsSpaces
        {
            get { return tabsAsSpaces; }
            set { tabsAsSpaces = value; }
        }
        private bool tabsAsSpaces;

        /// <summary>
        /// Gets or sets the width of the tab, in whitespace's characters (tabs/spaces).
        /// </summary>
        /// <value>
        /// The width of the tab, in whitespace's characters (tabs/spaces) (default: 2).
        /// </value>
        /// <exception cref="ArgumentException">The tab width value must be greater than 0.</exception>
        public int TabWidth
        {
            get { return tabWidth; }
            set
            {
                // Zero and negative widths are rejected here, so TabWidth is always at least 1
                // once set.
                if (value < 1)
                    throw new ArgumentException("TabWidth must be greater than 0.");
                tabWidth = value;
            }
        }
        /// <summary>
        /// With the default of 2 and TabsAsSpaces on, one indent level is written as two spaces.
        /// </summary>
        private int tabWidth = 2;

    #endregion
    }
}
