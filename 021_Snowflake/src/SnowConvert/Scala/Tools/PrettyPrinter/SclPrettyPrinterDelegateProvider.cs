/*
 * Binds the Scala delegate provider to PrettyPrinterContext; its only member is a public
 * parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

public class SclPrettyPrinterDelegateProvider : SclDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public SclPrettyPrinterDelegateProvider() { }
}
