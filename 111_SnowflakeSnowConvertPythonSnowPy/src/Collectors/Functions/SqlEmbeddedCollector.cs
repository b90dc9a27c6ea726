/*
 * Inventories SQL passed to the PySpark session sql call. It resolves each call's symbol against
 * its nearest PyPrimary parent and records SQL statements for every call. Only the exact
 * SparkSession.sql full name with arguments gets an embedded-usage row. That row holds the printed
 * argument text and flags derived from the argument's descendant nodes.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Text;
using Snowflake.Common.SymbolTable;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Functions;

using System.IO;
using System.Linq;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SqlEmbeddedCollector : PyCollectorBase<PyFuncCall>
{
    private const string SqlFunctionFullName = "pyspark.sql.session.SparkSession.sql";

    public override void Collect(PyFuncCall node, IPySclCollectorContext ctx)
    {
        // This is null when no PyPrimary is among the parents, and the resolver then gets no
        // parent.
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);
        // The call's SQL statement row, as the Scala collector gives its sql calls.
        ctx.CollectPySparkSqlStatements(node, symbol);
        // Statement collection above ran for any symbol. This guard limits the embedded row to
        // calls whose resolved full name matches exactly and that have an argument list.
        if (symbol != null && symbol.FullName == SqlFunctionFullName && node.Arguments.HasValue)
        {
            var line = ctx.GetLineNumber(node);
            // The line is stored on the shared context before the item is built, so other code
            // reading LineForEmbedded sees this call.
            ctx.LineForEmbedded = line;
            var sqlLiteral = Print(node.Arguments.Value);
            var arguments = node.Arguments.Value;
            // Materialized once so the four checks below reuse it instead of walking the tree
            // again.
            var descendants = arguments.DescendentCompounds().ToArray();
            var sqlParsingStatus = GetParsingStatus(descendants);
            // A PyLiteralSql descendant makes the status Custom. Custom counts as a literal even
            // when no PyAtomStrings node is present.
            var hasLiteral = CheckHasLiteral(descendants) || sqlParsingStatus.Equals(SqlParsingStatus.Custom);
            var hasFunction = CheckHasFunction(descendants);
            var hasVariable = CheckHasVariable(descendants);
            // Interpolation is tested only when no nested call exists. It scans the whole call
            // node, not just the arguments.
            var hasInterpolation = !hasFunction && CheckHasInterpolation(node);
            var embeddedInventoryItem = new SqlEmbeddedUsageInventoryItem(
                sqlLiteral,
                ctx.ProjectId,
                ctx.GetCurrentFileId(),
                ctx.ExecutionId,
                SqlFunctionFullName,
                hasLiteral,
                hasVariable,
                hasFunction,
                sqlParsingStatus,
                hasInterpolation,
                ctx.CurrentNotebookCellId,
                ctx.GetLineNumber(node),
                ctx.GetColumnNumber(node),
                ctx.SessionId);

            ctx.SqlEmbeddedUsageInventoryStorage.AddItem(embeddedInventoryItem);
        }
    }

    /// <summary>
    /// Returns Custom when any PyLiteralSql appears among the descendants, and Success otherwise.
    /// It never reports a failure.
    /// </summary>
    private SqlParsingStatus GetParsingStatus(IEnumerable<Zenletia.Common.AST.Compound> descendants)
    {
        var customLiteralExists = descendants.OfType<PyLiteralSql>().Any();
        return customLiteralExists ? SqlParsingStatus.Custom : SqlParsingStatus.Success;
    }

    private bool CheckHasLiteral(IEnumerable<Zenletia.Common.AST.Compound> descendants)
    {
        return descendants.OfType<PyAtomStrings>().Any();
    }

    private bool CheckHasVariable(IEnumerable<Zenletia.Common.AST.Compound> descendants)
    {
        return descendants.OfType<PyAtomName>().Any();
    }

    private bool CheckHasFunction(IEnumerable<Zenletia.Common.AST.Compound> descendants)
    {
        return descendants.OfType<PyFuncCall>().Any();
    }

    private bool CheckHasInterpolation(PyFuncCall node)
    {
        // Only the first string literal under the whole call is tested. Any text not starting with
        // a double or single quote, such as a prefixed string, returns true. No literals
        // returns false.
        var stringNodes = node.DescendentAtoms().OfType<PyLiteralString>().ToArray();
        return stringNodes.Any()
               && !stringNodes.First().Text.StartsWith('\u0022')
               && !stringNodes.First().Text.StartsWith('\u0027');
    }

    /// <summary>
    /// With force false, the pretty-printer's default behaviour applies. Line endings in the
    /// printed text become single spaces, so a two-line argument "a\nb" is stored as "a b" on one
    /// row.
    /// </summary>
    private string Print(PyArguments node, bool force = false)
    {
        var stringWriter = new StringWriter();
        var options =
            PrettyPrinterOptions.Spaced(4, 4, forcePrettying: force);
        PyPrettyPrinter.Instance.Print(node, stringWriter, options);
        stringWriter.Close();
        return stringWriter.ToString().ReplaceLineEndings(" ");
    }
}
