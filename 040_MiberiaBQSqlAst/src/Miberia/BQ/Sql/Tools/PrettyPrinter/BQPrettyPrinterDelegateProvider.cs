/*
 * Supplies pretty-printer delegates for BQ nodes by specializing the shared BQ delegate provider
 * for PrettyPrinterContext.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.Sql.Tools.PrettyPrinter;

public class BQPrettyPrinterDelegateProvider :
    BQDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public BQPrettyPrinterDelegateProvider() : base()
    {
    }
}
