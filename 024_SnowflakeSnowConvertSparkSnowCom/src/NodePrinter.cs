/*
 * Renders a syntax node to text with the node's own pretty printer, using fixed spaced-layout
 * options and passing the optional decorable and locator straight through.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class NodePrinter
{
    public static string Print(ICompound node, IDecorable? decorable = null, AstLocatorToken locator = default(AstLocatorToken))
    {
        using var stringWriter = new StringWriter();
        var printerOptions = PrettyPrinterOptions.Spaced(
             3,
             3,
            null,
            false,
            null,
            int.MaxValue,
             null,
            null);
        // The output collects in the in-memory writer and is read back before the writer is
        // disposed.
        node.Services.PrettyPrinter.Print(node, stringWriter, printerOptions, decorable, locator);
        return stringWriter.ToString();
    }
}
