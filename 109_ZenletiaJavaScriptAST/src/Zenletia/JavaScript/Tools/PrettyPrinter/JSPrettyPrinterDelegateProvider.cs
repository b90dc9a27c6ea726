/*
 * Declares the JavaScript delegate provider for pretty printing, bound to PrettyPrinterContext,
 * with no members of its own.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.Tools.PrettyPrinter
{
    public class JSPrettyPrinterDelegateProvider : JSDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public JSPrettyPrinterDelegateProvider() { }
    }
}
