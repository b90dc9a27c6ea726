/*
 * Binds the T12Data node delegate provider to PrettyPrinterContext for pretty printing and adds
 * nothing of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.T12Data.Sql.Tools.PrettyPrinter
{

    public class TdPrettyPrinterDelegateProvider : Miberia.T12Data.Sql.Ast.TdDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public TdPrettyPrinterDelegateProvider() : base()
        {
        }
    }
}
