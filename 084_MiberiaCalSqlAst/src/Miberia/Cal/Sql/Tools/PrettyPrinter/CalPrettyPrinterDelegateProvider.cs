/*
 * Pretty-printer delegate provider for Cal nodes: it binds CalDelegateProvider to
 * PrettyPrinterContext and adds only a public parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Cal.Sql.Ast;
namespace Miberia.Cal.Sql.Tools.PrettyPrinter;

/// <summary>
/// Pretty printer provider
/// </summary>
public class CalPrettyPrinterDelegateProvider :
    CalDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public CalPrettyPrinterDelegateProvider() { }
}
