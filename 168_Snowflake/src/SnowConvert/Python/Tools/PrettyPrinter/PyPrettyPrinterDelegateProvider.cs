/*
 * Python delegate provider bound to PrettyPrinterContext; it adds nothing beyond its parameterless
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Tools.PrettyPrinter;

public class PyPrettyPrinterDelegateProvider : PyDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public PyPrettyPrinterDelegateProvider() : base() { }
}
