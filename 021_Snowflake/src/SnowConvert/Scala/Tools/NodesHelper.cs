/*
 * Renders a Scala compound node to a string with the shared SclPrettyPrinter, using spaced options
 * with both numbers at 3 and the caller's force flag.
 */
using System.IO;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Scala.Tools;

public static class NodesHelper
{
    public static string Print(this ISclCompound node, bool force = false)
    {
        var sw = new StringWriter();

        var options = PrettyPrinterOptions.Spaced(3, 3, null, force);
        SclPrettyPrinter.Instance.Print(node, sw, options);

        sw.Close();
        return sw.ToString();
    }
}
