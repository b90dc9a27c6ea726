using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Microsoft.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Produces the CTE for a transformation that has no Snowflake Scripting translation:
/// a placeholder SELECT with the correct output columns (each <c>NULL AS "Name"</c>)
/// avoids empty CTEs, and the not-converted assessment issue flags it for manual migration.
/// </summary>
public static class SsisUnsupportedSqlHelper
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Generates a placeholder CTE for unsupported transformations and related components.
    /// </summary>
    public static SnowflakeTranslationResult Generate(
        Transformation transformation,
        Context.ISsisSnowflakeScriptContext context)
        => Generate(transformation, context, issueCodeOverride: null, null);

    /// <summary>
    /// Generates a placeholder CTE with an optional per-finding issue-code override.
    /// When <paramref name="issueCodeOverride"/> is null, falls back to the
    /// transformation's own classification issue code.
    /// </summary>
    public static SnowflakeTranslationResult Generate(
        Transformation transformation,
        Context.ISsisSnowflakeScriptContext context,
        IssueName? issueCodeOverride,
        object[]? issueArgsOverride)
    {
        var cteName = context.GenerateCteName(transformation);
        var selectBody = Sql.SelectBody(
            columns: BuildPlaceholderColumns(transformation));
        var selectStmt = Sql.Select(selectBody);
        // Embed the original SSIS script in the CTE so migrators see the legacy source next to the placeholder.
        selectStmt = Snowflake.SnowConvert.EtlToDbt.Utils.UnsupportedTransformationComments.WithSourceText(
            selectStmt,
            (transformation as Snowflake.SnowConvert.EtlToDbt.Models.UnsupportedTransformation)?.OriginalTransformationText);
        var placeholderCte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            selectStmt,
            aas: true);

        // Precedence: an explicit override, then the classified transformation's own code and
        // arguments, then the generic unsupported code with no arguments.
        var (issueCode, issueArgs) = issueCodeOverride is { } overrideCode
            ? (overrideCode, issueArgsOverride ?? Array.Empty<object>())
            : transformation is UnsupportedTransformation classified
                ? (classified.IssueCodeForNotConverted, classified.IssueArgs.ToArray())
                : (IssueName.SSP_NOT_CONVERTED_UNSUPPORTED,
                    Array.Empty<object>());

        placeholderCte = context.AddIssueToElementForId(
            placeholderCte,
            transformation.Id,
            issueCode,
            issueArgs);

        // The status is registered under the same id the issue was attached to.
        context.AssessmentReportsServiceForContainer.RegisterStatus(
            transformation.Id,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.NotSupported);

        return SnowflakeTranslationResult.FromCte(placeholderCte);
    }

    private static SqlExpr[] BuildPlaceholderColumns(Transformation transformation)
    {
        if (transformation.OutputColumns.Count == 0)
        {
            // No known output columns: SELECT 1 keeps the statement valid
            // without fabricating a column name.
            return [Sql.LiteralExpr(1)];
        }

        var columns = new List<SqlExpr>();
        foreach (var column in transformation.OutputColumns)
        {
            var name = column.Name;
            // Reserved words (User, Time, ...) and case-sensitive names must be quoted.
            if (!CommonUtils.StartsAndEndsWithDoubleQuotes(name)
                && CommonUtils.ShouldAddDoubleQuote(name, false, true, null))
                name = "\"" + name + "\"";
            columns.Add(
                Sql.ExprAlias(
                    Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                    Sql.AsClause(
                        Sql.SimpleName(
                            Sql.IdentMultipleLines(name)),
                        aas: true)));
        }

        return columns.ToArray();
    }
}
