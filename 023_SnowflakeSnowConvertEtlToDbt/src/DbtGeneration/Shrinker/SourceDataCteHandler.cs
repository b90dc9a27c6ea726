/*
 * Collapses a CTE whose query is a one-CTE WITH named source_data, holding a SELECT whose only
 * body clause is a FROM, into one SELECT over that FROM. IsApplicable and Apply share
 * TryGetSimpleCteCase, so Apply returns the CTE unchanged exactly when IsApplicable is false.
 * Apply gives the outer SELECT the inner FROM in place of its own. It then replaces each bare
 * outer name that matches an inner column alias with that column's expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

public sealed class SourceDataCteHandler : ICteTransformationHandler
{
    public string Name => "SourceDataCte";

    public bool IsApplicable(SqlCommonTableExpression cte, CteTransformationContext context)
    {
        if(TryGetSimpleCteCase(cte, out _, out _, out _))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The out values are null on every false return; on success they hold the source_data SELECT,
    /// its lone FROM clause and the outer SELECT.
    /// </summary>
    private bool TryGetSimpleCteCase(SqlCommonTableExpression cte, out SqlSelect innerSelectStat, out SqlFromClause rnestedFromClause, out SqlSelect resultSelect)
    {
        innerSelectStat = null;
        rnestedFromClause = null;
        resultSelect = null;
        if (cte.Query is SqlWithCte innerWithCteStatement && innerWithCteStatement.CTEs.Count == 1)
        {
            if (innerWithCteStatement.Statement is SqlSelect selectStatement)
            {
                if (innerWithCteStatement.CTEs[0] is SqlCommonTableExpression innerCte
                    && innerCte.QueryName.GetName(NameFormat.SqlText) == "source_data")
                {
                    if (innerCte.Query is SqlSelect select)
                    {
                        // Because the FROM must be the only body clause, it is the only part of
                        // the source_data body that is carried over; the inner column list is
                        // applied through alias replacement.
                        if (select.SelectBody.SelectBodyClauses is { Count: 1 } and var bodyClauses)
                        {
                            if (bodyClauses[0] is SqlFromClause nestedFromClause)
                            {
                                innerSelectStat = select;
                                resultSelect = selectStatement;
                                rnestedFromClause = nestedFromClause;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    public SqlCommonTableExpression Apply(SqlCommonTableExpression cte, CteTransformationContext context)
    {
        if(!TryGetSimpleCteCase(cte, out var innerSelectStat, out var nestedFromClause, out var resultSelect))
        {
            return cte;
        }
        // Every FROM clause in the outer body is replaced, so the outer query reads straight from
        // the inner source instead of from source_data.
        var bodyBuilder = resultSelect.SelectBody.SelectBodyClauses.ToBuilder();
        for (var i = 0; i < bodyBuilder.Count; i++)
        {
            if (bodyBuilder[i] is SqlFromClause)
            {
                bodyBuilder[i] = nestedFromClause;
            }
        }
        var newSelect = resultSelect.Copy(resultSelect.SelectBody.Copy(
            null, // StartOption
            null, // Columns
            bodyBuilder.Build()));
        // Keys compare case-insensitively, only aliased inner columns enter the map, and a
        // repeated alias keeps the last expression. Example: source_data as SELECT a + 1 AS x FROM
        // t, with an outer SELECT x FROM source_data, maps x to a + 1, so the result is SELECT a +
        // 1 FROM t.
        var replacements = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
        foreach (var colAlias in innerSelectStat.SelectBody.Columns.OfType<SqlExprAlias>())
        {
            if(colAlias.Alias.HasValue)
            {
                replacements[colAlias.Alias.Value.Name.GetName(NameFormat.SqlText)] = colAlias.Expr;
            }
        }
        var replacer = new ReplaceSearcher();
        replacer.Spec = RSpec<ReplaceState>
            .New<SqlSingleNameExpr, SqlExpr>(n =>
            {
                // Names with no matching alias, such as inner columns selected without an alias,
                // are returned unchanged.
                if(replacements.TryGetValue(n.Name.Text, out var replacement))
                {
                    return replacement;
                }
                return n;
            });
        replacer.Execute(ref newSelect);
        // The inlined FROM is restored afterwards so its own column names are kept as written.
        var replacedBuilder = newSelect.SelectBody.SelectBodyClauses.ToBuilder();
        for (var i = 0; i < replacedBuilder.Count; i++)
        {
            if (replacedBuilder[i] is SqlFromClause)
            {
                replacedBuilder[i] = nestedFromClause;
            }
        }
        newSelect = newSelect.Copy(newSelect.SelectBody.Copy(
            null, // StartOption
            null, // Columns
            replacedBuilder.Build()));
        // Only the query is replaced, so the source_data wrapper is gone and the CTE holds the
        // flattened SELECT directly.
        return cte.Copy(query: newSelect);
    }
}
