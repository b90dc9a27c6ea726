/*
 * Renders a Scala syntax tree to text through the shared Scala pretty printer and collects the
 * output in an in-memory writer.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

using ICompound = Zenletia.Common.AST.ICompound;
using System.IO;

namespace Snowflake.SnowConvert.SparkSnow.Common.Utils;

public static class ScalaUtils
{
    public static string PrettyPrint(ICompound ast, IDecorated itemInstance = null, bool force = false)
    {
        var options = PrettyPrinterOptions.Spaced(3, 3, null, false, null, 150000, null, null);
        var writer = new StringWriter();
        // The optional decorated item is passed through, and the locator token is left at its
        // default value.
        SclPrettyPrinter.Instance.Print(ast, writer, options, itemInstance, default(AstLocatorToken));
        return writer.ToString();
    }
}
