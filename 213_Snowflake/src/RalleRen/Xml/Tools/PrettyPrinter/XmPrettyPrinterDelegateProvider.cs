/*
 * Adds nothing to XmDelegateProvider beyond fixing its context type to PrettyPrinterContext, with
 * an empty public constructor.
 */
namespace Snowflake.SnowConvert.Xml.Tools.PrettyPrinter
{
    using Zenletia.Common.Tools.PrettyPrinter;
    using Snowflake.SnowConvert.Xml.AST;

    using System.Diagnostics.CodeAnalysis;

    public class XmPrettyPrinterDelegateProvider : XmDelegateProvider<Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public XmPrettyPrinterDelegateProvider ()
        {}
    }
}
