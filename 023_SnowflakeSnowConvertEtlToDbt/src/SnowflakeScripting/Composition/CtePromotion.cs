/*
 * Decides whether a translation result that produced only a CTE should instead be materialized as
 * a temporary table, and performs that rewrite. ShouldPromote is the gate. Promote takes the CTE's
 * query, optionally nests pending CTEs into it, and builds a temp-table statement with the CTE's
 * comments kept. It returns a new result that carries that statement and the table name instead of
 * the CTE.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;

public static class CtePromotion
{
    /// <summary>
    /// Returns true when a candidate result is a CTE promotion eligible for materialization.
    /// </summary>
    public static bool ShouldPromote(SnowflakeTranslationResult result, int outDegree, bool feedsConsumerNeedingPersistedRelation)
    {
        // Only a result that holds a CTE with a SQL query, and neither a final nor a temp-table
        // statement, is a candidate.
        if (result.Cte is null || result.Cte.Query is not ISqlQuery || result.FinalStatement is not null || result.TempTableStatement is not null)
        {
            return false;
        }
        // Promotes when more than one consumer reads the CTE, when the result forces a temp table,
        // or when a consumer needs a persisted relation; outDegree 1 with both flags false returns
        // false.
        return (outDegree > 1 || result.ForceTempTable) || feedsConsumerNeedingPersistedRelation;
    }

    /// <summary>
    /// Returns the CTE's materialized temp-table relation name for consumer SQL.
    /// </summary>
    public static string TempTableWrappingCteName(string cteName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(cteName);
        // For example, "cte_orders" becomes "tmp_cte_orders".
        return TempTablePrefix + cteName;
    }

    public static SnowflakeTranslationResult Promote(SnowflakeTranslationResult result, string fallbackCteName, IReadOnlyList<SqlCommonTableExpression> pendingCtesToAbsorb)
    {
        if (result.Cte?.Query is not ISqlQuery sqlQuery)
        {
            return result;
        }

        // An unnamed CTE falls back to the caller-supplied name.
        var cteName = result.Cte.QueryName?.GetName(Miberia.AnsiSql.AST.NameFormat.Simple) ?? fallbackCteName;
        // A temp-table name already set on the result wins over the derived "tmp_" name.
        var wrappingTempTableName = result.TempTableName ?? TempTableWrappingCteName(cteName);
        var tempTableStatement = BuildTempTableStatement(sqlQuery, pendingCtesToAbsorb, wrappingTempTableName);
        tempTableStatement = CommentUtils.PreserveComments(result.Cte, tempTableStatement);
        // Cte and FinalStatement are cleared, so the promoted result is carried only by the
        // temp-table statement; EWIs and hooks pass through unchanged.
        return new SnowflakeTranslationResult(
            Cte: null, FinalStatement: null,
            Ewis: result.Ewis,
            TempTableStatement: tempTableStatement,
            TempTableName: wrappingTempTableName,
            PreHookStatements: result.PreHookStatements,
            PostHookStatements: result.PostHookStatements);
    }

    public const string TempTablePrefix = "tmp_";

    private static ISqlStatement? BuildTempTableStatement(
        ISqlQuery? sqlQuery,
        IReadOnlyList<SqlCommonTableExpression> pendingCtes,
        string tempTableName)
    {
        // Pending CTEs are folded into the query's WITH only when there are any; otherwise the
        // query goes to the temp-table builder as-is.
        if (pendingCtes.Count > 0)
        {
            sqlQuery = SnowflakeScriptingSqlHelper.WrapCtesFlatteningNestedWith(sqlQuery, pendingCtes);
        }

        return SnowflakeScriptingSqlHelper.BuildTemporaryTableFromSelect(tempTableName, sqlQuery);
    }
}
