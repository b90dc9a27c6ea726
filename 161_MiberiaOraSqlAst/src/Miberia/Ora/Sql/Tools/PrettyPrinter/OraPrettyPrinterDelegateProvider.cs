/*
 * Supplies the Oracle delegate provider for pretty-printer contexts; it adds only a public
 * parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Tools.PrettyPrinter
{
    public class OraPrettyPrinterDelegateProvider : OraDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage] public OraPrettyPrinterDelegateProvider() { }
    }
}
