/*
 * Shares the rewrite step for Oracle conversion functions. A subclass builds the Snowflake call in
 * CreateResultFunction, and the sealed NewNode then adds issue decorations to it. NLS parameter
 * handling runs first and may replace the result through ref. Then a DEFAULT ON CONVERSION ERROR
 * clause on the result, or an unsupported format literal in the source, each add an issue and set
 * the original node's migration status to Transformation.
 */
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

public abstract class OraCastingFunctionBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    protected abstract string[] UnsupportedFormats { get; }
    protected virtual string[] RewrittenFormats { get; } = [];
    protected abstract SqlFunctionExpr CreateResultFunction(SqlFunctionExpr node, OraToSnowContext ctx);

    protected OraToFunctionDefault GetDefaultOnConversionErrorClause(SqlFunctionExpr node)
    {
        // Returns null when the first argument is missing or is not a composite argument, because
        // only a composite argument carries post arguments.
        var firstArgument = node.GetArgumentAt<SqlCompositeArgument>(0);
        if (firstArgument == null)
        {
            return null;
        }

        return firstArgument.GetFirstPostArgumentOfType<OraToFunctionDefault>();
    }

    protected sealed override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var snowFunctionExpr = CreateResultFunction(node, ctx);
        OraNlsParameterUtils.AddNlsParamEwiDecoration(node, ctx, ref snowFunctionExpr, true);

        var originalNode = (SqlFunctionExpr)ctx.OriginalNode;
        // The clause is looked up on the rewritten result, not the source, so it is reported only
        // if CreateResultFunction kept it.
        var defaultOnConversionError = GetDefaultOnConversionErrorClause(snowFunctionExpr);
        if (defaultOnConversionError != null)
        {
            EwiProcessor.AddEwiDecoration(snowFunctionExpr, ctx, IssueName.OraToDateReturnValueV2);
            originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        if (HasUnsupportedFormatParam(node, out var unsupportedFormat))
        {
            var args = new[] { node.GetNodeName(), $"WITH FORMAT {unsupportedFormat}" };
            EwiProcessor.AddEwiDecoration(snowFunctionExpr, ctx, IssueName.OraUnsupportedConversionFormat, default(CommentPos), args);
            originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        return snowFunctionExpr;
    }

    private bool HasUnsupportedFormatParam(SqlFunctionExpr node, out string unsupportedFormat)
    {
        var invalidFormat = false;
        var hasSpecifiedYear = false;
        unsupportedFormat = string.Empty;
        if (node.GetArgumentAt(1)?.GetExpression() is SqlLiteralExpr formatArgument)
        {
            // A plain value with a format that exactly matches one of RewrittenFormats is handled
            // by the rewrite, so no issue is raised.
            if (OraCompoundDateFormatUtils.HasPlainValueArgument(node) && OraCompoundDateFormatUtils.IsAnyExactFormat(formatArgument.Literal.Text, RewrittenFormats))
            {
                return false;
            }

            invalidFormat = OraToSnowFunctionUtils.IsInvalidFunctionParameterValue(formatArgument.Literal.Text, UnsupportedFormats);
            // Counts both upper- and lower-case Y. For example, 'YYYY' gives 4 and 'YY' gives 2,
            // so neither is flagged, while 'Y' and 'YYY' are flagged.
            var yearCount = formatArgument.Literal.Text.Count(x => x == 'Y' || x == 'y');
            hasSpecifiedYear = yearCount == 1 || yearCount == 3;
            unsupportedFormat = invalidFormat || hasSpecifiedYear ? formatArgument.Literal.Text : unsupportedFormat;
        }

        return invalidFormat || hasSpecifiedYear;
    }
}
