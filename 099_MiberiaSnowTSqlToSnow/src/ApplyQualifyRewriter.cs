/*
 * Runs a fixed chain of checks over one APPLY derived table and returns null at the first one that
 * fails. The row limit, inner aliases, wildcard flag, correlations and inner filters gathered
 * along the way are all passed to the final join builder. The inner alias set has to be collected
 * before the projection, WHERE and ORDER BY checks, because each of them uses it.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Attempts the QUALIFY-based APPLY rewrite for one derived-table source.
/// </summary>
internal static class ApplyQualifyRewriter
{
    /// <summary>
    /// Validates every supported APPLY construct and returns the equivalent
    /// SnowConvert join element only when the semantics can be preserved.
    /// </summary>
    public static SqlJoinElement TryRewrite(
        SqlDerivedTableFactor derivedTable,
        bool isOuterApply,
        IDecorable instance)
    {
        // Only a subquery whose query expression is a SELECT with a body qualifies; any other
        // derived-table shape gives null.
        if (derivedTable.DerivedTable is not SqlSubQuery
            { QueryExpression: SqlSelect { SelectBody: { } body } select })
        {
            return null;
        }

        if (!ApplyRowLimitExtractor.TryExtract(select, body, out var rowLimit))
            return null;

        var innerAliases = ApplyInnerScopeAnalyzer.TryCollectInnerAliases(body.FromClause, instance);
        // A null alias set means the inner FROM clause could not be analysed, so the rewrite is
        // not attempted.
        if (innerAliases == null)
            return null;

        if (!ApplyProjectionAnalyzer.TryClassifyProjection(
                body.Columns,
                innerAliases,
                out var hasSafeWildcard))
        {
            return null;
        }

        if (!ApplyCorrelationClassifier.TryClassify(
                body.WhereClause?.Condition,
                innerAliases,
                out var correlations,
                out var innerFilters))
        {
            return null;
        }

        // ORDER BY is optional, but when it is present it may reference only the inner aliases.
        if (body.OrderByClause != null
            && !ApplyAliasReferenceValidator.ReferencesOnlyAliases(body.OrderByClause, innerAliases))
        {
            return null;
        }

        return ApplyJoinBuilder.Build(
            derivedTable,
            body,
            rowLimit,
            correlations,
            innerFilters,
            hasSafeWildcard,
            isOuterApply);
    }
}
