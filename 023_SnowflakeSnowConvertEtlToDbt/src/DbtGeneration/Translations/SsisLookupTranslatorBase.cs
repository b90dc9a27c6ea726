/*
 * Turns an SSIS lookup into SQL syntax-tree pieces: a lookup CTE query over the transformation's
 * staging model, an ON condition built from the lookup's key pairs, and an inner join of the input
 * CTE to the lookup CTE. BuildJoinCondition also appends each lookup-side key column to the list
 * the caller passes in, so that list grows as a side effect.
 */
using System.Collections.ObjectModel;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// SSIS Lookup Transformation base – pure SQL-DOM, no StringBuilder.
/// Contains only code that is specific to SSIS lookups:
/// <list type="bullet">
/// <item>How join conditions are built (NULL-safe vs. standard equality)</item>
/// <item>How CTE columns are projected (all CTE columns, not specific required columns)</item>
/// <item>How the right-table reference is resolved from the SSIS model</item>
/// </list>
/// All library helpers live in <see cref="BaseEtlElementTranslator" /> (static).
/// </summary>
public abstract class SsisLookupTranslatorBase : LookupTranslatorBase<SsisLookupTransformation>
{
    protected SsisLookupTranslatorBase(IEtlSqlProcessor sqlProcessor)
        : base(sqlProcessor)
    {
    }

    /// <summary>
    /// Inner join, so input rows with no matching lookup row are dropped.
    /// </summary>
    protected override SqlJoinedTable BuildJoinedTableReference(SqlExpr joinCondition)
    {
        return BuildJoinedTableReference(joinCondition, Sql.Inner());
    }

    protected static SqlJoinedTable BuildJoinedTableReference(
        SqlExpr joinCondition,
        SqlJoinType joinType)
    {
        var lookupRef = Sql.SimpleName(LookupCteAliasName);
        var inputRef  = Sql.SimpleName(InputCteAliasName);

        // The lookup CTE is the right-hand operand of the join, and the input CTE becomes its left
        // operand at the return.
        var joinSpec = Sql.NaturalQualifiedJoin(null, null, joinType, Sql.TableOrQueryFactor(lookupRef), null, Sql.OnCondition(joinCondition));

        return Sql.JoinedTable(Sql.TableOrQueryFactor(inputRef), joinSpec);
    }

    protected override (SqlSelect lookupCteQuery, IReadOnlySet<string> lookupColumns) BuildLookupCteQuery(
        IEnumerable<SqlExpr> inputColumnProjections,
        SqlWindowFunctionExpr? windowFunction,
        SsisLookupTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        if (windowFunction == null)
            throw new InvalidOperationException(
                "SSIS lookup translator requires a window function; the nullable signature exists only for the Informatica 'Use All Values' policy.");

        // The reference table is the staging model named for this transformation.
        return BuildLookupCteQuery(
            inputColumnProjections,
            windowFunction,
            CreateTableRef(ctx.GetModelName(transformation), ReferencedModelKind.Staging, ctx));
    }

    protected static (SqlSelect Query, IReadOnlySet<string> CteColumnNames) BuildLookupCteQuery(
        IEnumerable<SqlExpr> inputColumnProjections,
        SqlWindowFunctionExpr windowFunction,
        SqlTableFactor referenceTable)
    {
        // QUALIFY keeps only reference rows for which the window function yields exactly 1.
        var windowEqualsOne = Sql.Eql(windowFunction, Sql.LiteralExpr(Sql.Literal(1)));
        var qualify = Sql.Qualify(windowEqualsOne);

        var selectBody = Sql.SelectBody(
            null,
            inputColumnProjections.ToList(),
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { referenceTable }),
                qualify
            });

        var select = Sql.Select(selectBody);
        // The column-name set is always empty here; the CTE's columns come only from the
        // projections the caller supplies.
        return (select, ReadOnlySet<string>.Empty);
    }

    /// <summary>
    /// Builds join condition: uses NULL-safe equality when CacheType == NoCache,
    /// standard equality otherwise.
    /// </summary>
    protected override SqlExpr BuildJoinCondition(
        SsisLookupTransformation transformation,
        List<SqlExpr> partitionExpressions)
    {
        SqlExpr? combinedCondition = null;

        foreach (var cond in transformation.Conditions)
        {
            // Each condition's Left name is qualified by the lookup alias and its Right name by
            // the input alias.
            var leftExpr  = Sql.QualifiedNameExpr(Sql.SingleNameExpr(LookupCteAliasName), Sql.SingleNameExpr(cond.Left));
            var rightExpr = Sql.QualifiedNameExpr(Sql.SingleNameExpr(InputCteAliasName), Sql.SingleNameExpr(cond.Right));

            // The unqualified lookup-side name is added to the caller's list; this call mutates
            // that list.
            partitionExpressions.Add(Sql.SingleNameExpr(cond.Left));

            // With NoCache the helper builds a NULL-safe comparison; otherwise plain equality is
            // used, under which a NULL key never matches.
            var exprCondition = transformation.CacheType == SsisLookupCacheType.NoCache
                ? CreateEqualNullConditionExpr(leftExpr, rightExpr)
                : Sql.Eql(leftExpr, rightExpr);

            // Conditions fold left, so conditions A, B and C become ((A AND B) AND C).
            combinedCondition = combinedCondition == null
                ? exprCondition
                : Sql.And(combinedCondition, exprCondition);
        }

        // If Conditions is empty, nothing is combined and this throws.
        return combinedCondition
               ?? throw new InvalidOperationException(
                   "No join conditions found for SSIS Lookup transformation.");
    }
}
