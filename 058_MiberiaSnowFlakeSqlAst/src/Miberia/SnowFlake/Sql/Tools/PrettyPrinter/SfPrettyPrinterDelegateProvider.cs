/*
 * Gives the SnowFlake delegate provider, specialized to pretty-printer contexts, a public
 * parameterless constructor; it adds no behavior of its own.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Tools.PrettyPrinter
{
  public class SfPrettyPrinterDelegateProvider : SfDelegateProvider<PrettyPrinterContext>
  {
    [ExcludeFromCodeCoverage]
    public SfPrettyPrinterDelegateProvider()
    {

    }
  }
}
