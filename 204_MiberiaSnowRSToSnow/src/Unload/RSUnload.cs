using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow.Unload;

/// <summary>
/// Resolves the SELECT body carried by a Redshift <c>UNLOAD (...)</c> node.
/// The body may be <c>$$</c>-quoted or single-quoted with doubled <c>''</c>
/// and backslash escapes, so it is normalized before re-parsing.
/// </summary>
public static class RSUnloadQueryBody
{
    private const string DollarQuote = "$$";

    /// <summary>Gets the query text carried by the <c>UNLOAD (...)</c> node, or an empty string.</summary>
    public static string Read(RSUnload node)
    {
        // A missing literal or text reads as empty, which callers treat as nothing to unload.
        string raw = node.SelectLiteral?.Text?.Trim() ?? string.Empty;
        if (string.IsNullOrEmpty(raw)) return string.Empty;

        // The length check keeps a bare "$$" or "$$$" from being sliced; "$$SELECT 1$$" yields
        // "SELECT 1".
        if (raw.StartsWith(DollarQuote, StringComparison.Ordinal) &&
            raw.EndsWith(DollarQuote, StringComparison.Ordinal) && raw.Length >= 4)
        {
            return raw.Substring(2, raw.Length - 4);
        }

        // A quoted body has its outer quotes removed and is then unescaped; text with neither
        // quoting is returned as it stands.
        if (raw.Length >= 2 && raw[0] == '\'' && raw[raw.Length - 1] == '\'')
        {
            return UnescapeSingleQuotedUnloadBody(raw.Substring(1, raw.Length - 2));
        }

        return raw;
    }

    private static string UnescapeSingleQuotedUnloadBody(string inner)
    {
        // Doubled quotes collapse first, so "''" and "\'" both end as one quote; for example
        // "it''s \\ x" becomes "it's \ x".
        string afterDoubledQuotes = inner.Replace("''", "'");
        var builder = new System.Text.StringBuilder(afterDoubledQuotes.Length);
        for (int index = 0; index < afterDoubledQuotes.Length; index++)
        {
            char current = afterDoubledQuotes[index];
            // A trailing lone backslash, or one before any other character, is kept as written.
            if (current == '\\' && index + 1 < afterDoubledQuotes.Length)
            {
                char next = afterDoubledQuotes[index + 1];
                if (next == '\'' || next == '\\')
                {
                    builder.Append(next);
                    // Skips the escaped character so "\\\\" yields one backslash and is not read
                    // again as an escape.
                    index++;
                    continue;
                }
            }

            builder.Append(current);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Re-parses the carried query through the RS front end and hands it to the
    /// inner transformer, returning the walkable top-level <see cref="ISqlQuery"/>
    /// for the Snowflake query text.
    /// </summary>
    public static bool TryTransform(RSUnload node, RSToSnowContext ctx, out ISqlQuery query)
    {
        query = null;
        // The trailing semicolon is removed so the re-parsed text is a single query without a
        // statement terminator.
        var text = Read(node).TrimEnd().TrimEnd(';');
        if (string.IsNullOrWhiteSpace(text)) return false;

        var transformer = new RSEmbeddedTransformer<RSToSnowContext>(ctx, node);
        if (!transformer.TryTransformEmbeddedSql(text, out _, out var outNode, dynamicCollector: null, false, false)) return false;
        // Only a compound result can be searched for a query; anything else counts as a failed
        // transform.
        if (outNode is not ICompound compound) return false;

        // Find the query-typed element in the transformed tree. The root itself
        // may be the query, so inspect it alongside its descendants.
        var candidates = new List<IAst>();
        if (compound is IAst compoundAst) candidates.Add(compoundAst);
        candidates.AddRange(compound.Descendants());
        // Descendants come parent first, so the outer query is picked over nested subqueries.
        query = candidates.OfType<ISqlQuery>().FirstOrDefault();
        return query != null;
    }

    /// <summary>
    /// Wraps <paramref name="query"/> in a single-object-column query:
    /// <c>SELECT OBJECT_CONSTRUCT(*) FROM (query)</c>. Used for JSON FORMAT
    /// UNLOAD; the object column is not aliased.
    /// </summary>
    public static ISqlQuery WrapAsSingleObjectColumn(ISqlQuery query)
    {
        // The query becomes a derived table so OBJECT_CONSTRUCT(*) sees its output columns.
        var derivedTable = SqlEmit.Instance.DerivedTableFactor(
            SqlEmit.Instance.SubQuery(query, true, true));

        var objectExpr = SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"OBJECT_CONSTRUCT"),
            SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>
            {
                SqlEmit.Instance.Argument(SqlEmit.Instance.SingleNameExpr((SqlIdent)"*"), default, default)
            }));

        var fromClause = SqlEmit.Instance.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement> { derivedTable }, null, false),
            default);

        var selectBody = SqlEmit.Instance.SelectBody(
            default,
            Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { objectExpr }, null, false),
            Sequence.Create(new List<SqlSelectBodyClause> { fromClause }));

        return SqlEmit.Instance.Select(selectBody);
    }
}

/// <summary>
/// Redshift <c>UNLOAD (query) TO path [options]</c> -> Snowflake
/// <c>COPY INTO 'path' FROM (query) [options]</c>.
///
/// Snowflake <c>COPY INTO &lt;location&gt;</c> unloads the query result to a stage/URI.
/// Unloads that cannot be translated, or whose query text cannot be parsed,
/// are kept and marked as not supported.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSUnloadReplacer : SingleReplaceAstDelegate<RSUnload, SqlStat, RSToSnowContext>
{
    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <inheritdoc />
    protected override void BeforeChildren(RSUnload node, RSToSnowContext ctx)
    {
        // Children are skipped because the embedded query is re-parsed from its text, not visited
        // in place.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    /// <inheritdoc />
    protected override bool IsApplicable(RSUnload node, RSToSnowContext context)
    {
        // This matches the checks in NewNode, so an unload with an empty query body is never
        // replaced.
        return node.SelectLiteral != null && node.ObjectPath != null &&
               !string.IsNullOrWhiteSpace(RSUnloadQueryBody.Read(node));
    }

    /// <inheritdoc />
    protected override SqlStat NewNode(RSUnload node, RSToSnowContext ctx)
    {
        RSUnloadCopyIntoPlan plan = RSUnloadCopyIntoMapper.BuildPlan(node);

        // A plan that cannot be translated is declined before any parsing, and the original
        // statement is kept with an issue.
        string declineReason = plan.UntranslatableReason;
        if (declineReason != null)
        {
            return Decline(node, ctx, declineReason);
        }

        // A failed or null transform also declines, so no COPY INTO is built without a query
        // source.
        if (!RSUnloadQueryBody.TryTransform(node, ctx, out ISqlQuery querySource) || querySource == null)
        {
            return Decline(node, ctx, "its query text could not be parsed as a Redshift query");
        }

        // JSON output needs one object per row, so the query is wrapped in a single object column.
        if (plan.FormatType == FileType.Json)
        {
            querySource = RSUnloadQueryBody.WrapAsSingleObjectColumn(querySource);
        }

        // Snowflake COPY INTO <location> FROM (<query>) [FILE_FORMAT = (...)] [options]
        var copyInto = SfEmit.Instance.CopyInto(
            SqlEmit.Instance.SimpleName(SqlEmit.Instance.Ident(
                "'" + plan.Destination.Replace("'", "''") + "'")),
            SfEmit.Instance.CopyIntoFromClause(SqlEmit.Instance.SubQuery(querySource, true, true)),
            null,
            Sequence.Create(plan.Options));

        // Apply EWIs after construction.
        foreach (RSCopyIntoDiagnostic diag in plan.Diagnostics)
        {
            // Diagnostics are attached to the new statement, since the original node is replaced.
            EwiProcessor.AddEwiDecoration(copyInto, ctx, diag.Issue, CommentPos.Above, diag.Arguments);
        }

        return copyInto;
    }

    private SqlStat Decline(RSUnload node, RSToSnowContext ctx, string reason)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnloadNotSupported, CommentPos.Above, reason);
        return node;
    }
}
