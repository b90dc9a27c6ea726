/*
 * Pulls the SQL text passed to a Python call, prints it back to source text and applies Unicode
 * normalization. It also counts the placeholders in that text by adding the prefixed-string and
 * percent-formatting counts from the base class.
 */
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Processes SQL statements in a Python code context
/// </summary>
public class PySqlProcessor : SqlProcessor<PyFuncCall>
{
    protected override string GetSqlStatementArgumentValue(PyFuncCall node)
    {
        // A missing argument gives an empty string rather than null.
        var argNode = GetArgumentNode(node);

        if (argNode is null)
        {
            return string.Empty;
        }

        var stringResult = PrettyPrint(argNode);
        // string.Normalize applies Unicode form C.
        return stringResult.Normalize();
    }

    protected override int GetInterpolationCount(PyFuncCall node, string sqlLiteral)
    {
        var count = 0;

        // Null or empty text gives zero placeholders without calling the base counters.
        if (string.IsNullOrEmpty(sqlLiteral))
        {
            return count;
        }

        // Count format expression interpolations using base methods
        count += GetInterpolationCountFromPrefixString(sqlLiteral);
        count += GetInterpolationCountFromModuloFormatting(sqlLiteral);

        return count;
    }

    public static PyExpr GetArgumentNode(PyFuncCall node)
    {
        // Asks PyArgsResolver for the argument at position 0 under the name sqlQuery.
        return PyArgsResolver.GetArgExpr(node, 0, "sqlQuery");
    }

    private static string PrettyPrint(ICompound ast, IDecorated itemInstance = null, bool force = false)
    {
        // The line length is int.MaxValue, so the printed SQL argument is not wrapped across
        // lines.
        var options = PrettyPrinterOptions.Spaced(4, 4, forcePrettying: force, maxLineLength: int.MaxValue);
        using var strWriter = new StringWriter();
        PyPrettyPrinter.Instance.Print(ast, strWriter, options, itemInstance);
        return strWriter.ToString();
    }
}
