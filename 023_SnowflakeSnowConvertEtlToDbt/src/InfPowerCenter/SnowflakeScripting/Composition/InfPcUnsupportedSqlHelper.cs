using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Builds the CTE SqlScript fragment emitted for any Transformation we don't have a
/// native translation for.
/// <para>
/// We emit a placeholder CTE using `SELECT NULL AS "col"` for each output column so the
/// downstream chain still resolves identifiers of the predecessor CTE.
/// </para>
/// </summary>
public static class InfPcUnsupportedSqlHelper
{
    private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

    /// <summary>
    /// Builds the placeholder CTE for an unsupported transformation. When
    /// <paramref name="reason"/> is set it is appended to the comment
    /// (" Unsupported transformation '&lt;name&gt;' (&lt;type&gt;) — &lt;reason&gt;") so a disabled instance
    /// can be told apart from one whose type is unsupported.
    /// </summary>
    public static SnowflakeTranslationResult Generate(
        Transformation transformation,
        IInfPcEtlIrToSnowflakeContext context,
        string? reason = null)
    {
        // The CTE name is registered before the SQL is built, so downstream CTEs can resolve this
        // predecessor even though it is a placeholder.
        var cteName = InfPcInlineNamingConventions.CteName(transformation.Name);
        context.RegisterCteName(transformation.Id, cteName);

        // The label prefers a source's database type, then the original type name, then the CLR
        // type name; for a Source with no DatabaseType it falls through to the next cases.
        var origin = transformation switch
        {
            Models.Source src when !string.IsNullOrEmpty(src.DatabaseType) => $"{src.DatabaseType} source",
            var tx when !string.IsNullOrEmpty(tx.OriginalTransformationType) => tx.OriginalTransformationType,
            _ => transformation.GetType().Name
        };
        var commentText = $" Unsupported transformation '{transformation.Name}' ({origin})";
        if (reason is not null)
        {
            commentText += " — " + reason;
        }
        // Delimiters are neutralized so the comment text cannot end a dollar-quoted body it may be
        // emitted into.
        var lineComment = Sql.LineComment(SfDollarQuotedBody.NeutralizeDelimiters(commentText));

        var selectBody = Sql.SelectBody(
            columns: BuildPlaceholderColumns(transformation));

        var select = Sql.Select(selectBody)
            .ApplyToComments(c => c.Add(lineComment));
        // For transformations that are not UnsupportedTransformation, a null source text is
        // passed.
        select = UnsupportedTransformationComments.WithSourceText(
            select, SfDollarQuotedBody.NeutralizeDelimiters((transformation as Models.UnsupportedTransformation)?.OriginalTransformationText));

        SqlCommonTableExpression cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            select,
            null,
            null,
            true);
        var unsupported = transformation as Models.UnsupportedTransformation;
        // An unsupported transformation supplies its own issue code and arguments; any other type
        // is reported as ElementNotConverted with no arguments.
        cte = context.AddIssueToElementForId(
            cte,
            transformation.Id,
            unsupported?.IssueCodeForNotConverted ?? IssueName.ElementNotConverted,
            unsupported?.IssueArgs.ToArray() ?? System.Array.Empty<object?>());
        context.AssessmentReportsServiceForContainer.RegisterStatus(
            transformation.Id, EtlReplatformStatus.NotSupported);

        return SnowflakeTranslationResult.FromCte(cte);
    }

    private static SqlExpr[] BuildPlaceholderColumns(Transformation transformation)
    {
        // With no output columns the SELECT still needs an item, so a literal 1 is emitted.
        if (transformation.OutputColumns.Count == 0)
        {
            return new SqlExpr[] { Sql.LiteralExpr(1) };
        }

        var result = new List<SqlExpr>(transformation.OutputColumns.Count);
        foreach (var column in transformation.OutputColumns)
        {
            // Each column emitted as `NULL AS "<name>"`.
            var name = column.Name;
            // A name that is already quoted is left alone, so it is never quoted twice.
            if (!CommonUtils.StartsAndEndsWithDoubleQuotes(name)
                && CommonUtils.ShouldAddDoubleQuote(name, false, true, null))
            {
                name = $"\"{name}\"";
            }
            result.Add(Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.Null)),
                Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(name)), true)));
        }
        return result.ToArray();
    }
}
