using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Jupyter.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Utility methods for pretty printing AST nodes to Python and Scala code.
/// </summary>
public static class PrettyPrintUtils
{
    /// <summary>
    /// A very large line limit, so printed code should not be wrapped onto new lines.
    /// </summary>
    private const int MaxLineLen = 150000;
    private const int DefaultIndentSize = 4;
    private const int DefaultTabSize = 4;

    /// <summary>
    /// Pretty prints a Python AST node.
    /// </summary>
    /// <param name="ast">The Python AST node to pretty print.</param>
    /// <param name="itemInstance">Optional item instance.</param>
    /// <param name="force">Whether to force the pretty printing.</param>
    /// <returns>The pretty printed Python code.</returns>
    public static string PyPrettyPrint(ICompound ast, IDecorated itemInstance = null, bool force = false) =>
        PrettyPrint(PyPrettyPrinter.Instance, ast, itemInstance, force);

    /// <summary>
    /// Pretty prints a Python AST source.
    /// </summary>
    /// <param name="ast">The Python AST source to pretty print.</param>
    /// <param name="force">Whether to force the pretty printing.</param>
    /// <returns>The pretty printed Python code.</returns>
    public static string PyPrettyPrint(AstSource ast, bool force = false) =>
        PrettyPrint(PyPrettyPrinter.Instance, ast, force);

    /// <summary>
    /// Pretty prints a Scala AST node.
    /// </summary>
    /// <param name="ast">The Scala AST node to pretty print.</param>
    /// <param name="itemInstance">Optional item instance.</param>
    /// <param name="force">Whether to force the pretty printing.</param>
    /// <returns>The pretty printed Scala code.</returns>
    public static string SclPrettyPrint(this ICompound ast, IDecorated itemInstance = null, bool force = false) =>
        PrettyPrint(SclPrettyPrinter.Instance, ast, itemInstance, force);

    /// <summary>
    /// Pretty prints a Scala AST source.
    /// </summary>
    /// <param name="ast">The Scala AST source to pretty print.</param>
    /// <param name="force">Whether to force the pretty printing.</param>
    /// <returns>The pretty printed Scala code.</returns>
    public static string SclPrettyPrint(AstSource ast, bool force = false) =>
        PrettyPrint(SclPrettyPrinter.Instance, ast, force);

    /// <summary>
    /// Uses the same options as the Python and Scala printers, with the Jupyter printer.
    /// </summary>
    public static string JupyterPrettyPrint(ICompound ast, IDecorated itemInstance = null, bool force = false) =>
        PrettyPrint(JupyterPrettyPrinter.Instance, ast, itemInstance, force);

    /// <summary>
    /// Core pretty printing method for AST nodes.
    /// </summary>
    private static string PrettyPrint(IPrettyPrinter printer, ICompound ast, IDecorated itemInstance, bool force)
    {
        var options = CreateOptions(force);
        // Each call writes to its own writer, so the static methods share no output state.
        using var stringWriter = new StringWriter();
        printer.Print(ast, stringWriter, options, itemInstance);
        return stringWriter.ToString();
    }

    /// <summary>
    /// Core pretty printing method for AST sources.
    /// </summary>
    private static string PrettyPrint(IPrettyPrinter printer, IAstSource ast, bool force)
    {
        // A source with no root prints as an empty string instead of reaching the printer.
        if (ast.Root == null)
        {
            return string.Empty;
        }

        var options = CreateOptions(force);
        using var stringWriter = new StringWriter();
        printer.Print(ast, stringWriter, options);
        return stringWriter.ToString();
    }

    /// <summary>
    /// Creates pretty printing options with common settings.
    /// </summary>
    private static PrettyPrinterOptions CreateOptions(bool force)
    {
        // Indent and tab size are both 4, and force is passed straight through to the printer.
        return PrettyPrinterOptions.Spaced(DefaultIndentSize, DefaultTabSize, forcePrettying: force, maxLineLength: MaxLineLen);
    }
}
