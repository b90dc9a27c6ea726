/*
 * Renders a Python node to a single-line string through the shared Python pretty printer.
 */
using System.IO;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using PrettyPrinters = Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter;

namespace Snowflake.SnowConvert.Python.Tools;

public static class NodesHelper
{
    public static string Print(this AST.IPyCompound node, bool force = false)
    {
        var text = new StringWriter();
        var options = PrettyPrinterOptions.Spaced(4, 4, null, force);
        PyPrettyPrinter.Instance.Print(node, text, options);
        text.Close();
        // CRLF is replaced first, so it becomes one space rather than two; "a\r\n    b" becomes "a
        // b", with indentation kept.
        return text.ToString()
            .Replace("\r\n", " ")
            .Replace("\n", " ")
            .Replace("\r", " ");
    }
}
