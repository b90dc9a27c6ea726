/*
 * Delegate provider for pretty printing, binding DtsxDelegateProvider to PrettyPrinterContext and
 * adding only a public parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using SA = Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.Dtsx.Tools.PrettyPrinter
{
    public class DtsxPrettyPrinterDelegateProvider : DtsxDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public DtsxPrettyPrinterDelegateProvider() { }
    }
}
