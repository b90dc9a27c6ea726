using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Tools.PrettyPrinter
{
    /// <summary>
    /// Provides delegates to parse special elements for the Ansi Sql pretty printer.
    /// </summary>
    public class SqlPrettyPrinterDelegateProvider : SqlDelegateProvider<PrettyPrinterContext> {
        /// <summary>
        /// No setup is done here; all behaviour comes from the SqlDelegateProvider base for
        /// PrettyPrinterContext.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrettyPrinterDelegateProvider()
        {

        }
    }
}
