/*
 * Helpers that render an embedded Python or Scala syntax tree to text with a spaced pretty-printer
 * configuration, and trim one leading line break from the result. The two print methods differ
 * only in which printer they call. Both default to indent and tab size 4, no forced prettying and
 * unlimited line length.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using System;
using System.IO;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    internal static class JupyterUtils
    {
        public static string PrintScalaAst(
            ICompound ast,
            byte indentSize = 4,
            byte tabSize = 4,
            bool forcePrettying = false,
            int maxLineLength = int.MaxValue,
            IDecorated decorated = null)
        {
            var opts = PrettyPrinterOptions.Spaced(indentSize, tabSize, null, forcePrettying, null, maxLineLength);
            var writer = new StringWriter();
            SclPrettyPrinter.Instance.Print(ast, writer, opts, decorated);
            // Closing a StringWriter does not discard its buffer, so ToString still returns
            // everything printed.
            writer.Close();
            return writer.ToString();
        }

        public static string PrintPythonAst(
            ICompound ast,
            byte indentSize = 4,
            byte tabSize = 4,
            bool forcePrettying = false,
            int maxLineLength = int.MaxValue,
            IDecorated decorated = null)
        {
            var opts = PrettyPrinterOptions.Spaced(indentSize, tabSize, null, forcePrettying, null, maxLineLength);
            var writer = new StringWriter();
            PyPrettyPrinter.Instance.Print(ast, writer, opts, decorated);
            writer.Close();
            return writer.ToString();
        }

        public static string RemoveBeginningNewlineString(string value)
        {
            // Removes at most one platform line break: on Windows "\r\n\r\nx" becomes "\r\nx",
            // while a lone "\n" is left in place. A null value throws.
            if (value.StartsWith(Environment.NewLine))
            {
                value = value.Remove(0, Environment.NewLine.Length);
            }

            return value;
        }
    }
}
