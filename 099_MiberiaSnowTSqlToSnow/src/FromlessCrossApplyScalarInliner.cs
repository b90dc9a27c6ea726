/*
 * Rewrites a select that CROSS APPLYs a FROM-less derived table whose columns are all aliased
 * scalar subqueries. References to those apply columns become the subqueries themselves, and the
 * apply is dropped from FROM. Shape and safety are checked on source first. The matching join is
 * then found by alias in result, the lateral filter is built, and columns and clauses are
 * rewritten. Any step can reject its input, and Inline then returns result unchanged, so a body is
 * never left partly rewritten.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Inlines a FROM-less <c>CROSS APPLY (SELECT (subquery) AS c, ...) AS alias</c>
/// by replacing each referenced apply column with its scalar subquery.
/// </summary>
public static class FromlessCrossApplyScalarInliner
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Tries to inline a FROM-less constant apply in <paramref name="result"/>.
    /// Returns the rewritten select, or <paramref name="result"/> unchanged if no safe transformation applies.
    /// </summary>
    public static TSqlSelectBody Inline(
        TSqlSelectBody result,
        TSqlSelectBody source,
        TSqlToSnowContext ctx)
    {
        // The checks run on source, but the rewrite is applied to result; the alias and projected
        // names found in source are how the matching join is located in result.
        if (!TryDescribe(source, ctx, out string alias, out HashSet<string> projected))
        {
            return result;
        }
        // The null checks guard the nullable out values before they are passed to later steps.
        if (result.FromClause is null
            || !TryReadApply(result, alias, out SqlJoinedTable? joined, out SqlTableReference? left, out SqlSelectBody? lateralBody, out Dictionary<string, SqlExpr>? projections)
            || joined is null || left is null || lateralBody is null)
        {
            return result;
        }
        if (!TryBuildFilter(lateralBody, alias, projected, out SqlExpr? filter))
        {
            return result;
        }
        if (!TryRewriteColumns(result, alias, projected, projections!, out List<SqlExpr> columns))
        {
            return result;
        }
        if (!TryRewriteClauses(result, joined, left, alias, projected, filter, ctx, out List<SqlSelectBodyClause> clauses))
        {
            return result;
        }

        return result.Copy(null, columns, clauses, ctx);
    }

    private static bool TryDescribe(TSqlSelectBody source, TSqlToSnowContext ctx, out string alias, out HashSet<string> projected)
    {
        // Outputs are set before any early return; the projected set ignores case, so a reference
        // to COL matches an alias Col.
        alias = string.Empty;
        projected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Only a FROM with exactly one top-level element qualifies, e.g. FROM t CROSS APPLY (...)
        // a; FROM t, u CROSS APPLY ... has two and is rejected.
        if (source.FromClause is null || source.FromClause.Tables.Count != 1)
        {
            return false;
        }

        // The pattern matches only an apply whose CrossOuter text is exactly Cross, so OUTER APPLY
        // is left alone, and only when the right side is present and is a derived table factor.
        if (source.FromClause.Tables[0] is not SqlJoinedTable { Join: TSqlCrossOuterApplyClause
        {
            CrossOuter.Text: "Cross",
            TableReference2: { HasValue: true, Value: SqlDerivedTableFactor lateral },
        } joinClause })
        {
            return false;
        }

        // The lateral must pass the helper's safety check, carry an alias, and be a plain SELECT
        // subquery.
        if (!ApplyLateralSafetyHelper.IsSafeForLateral(lateral)
            || lateral.GetOption<SqlAsCorrelationName>() is not { CorrelationName.HasValue: true } correlation
            || lateral.DerivedTable is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } lateralBody } })
        {
            return false;
        }

        alias = Undelimit(correlation.CorrelationName!.Value);
        // With no FROM and no GROUP BY the lateral yields at most one row computed from outer
        // columns; an empty alias is rejected.
        if (alias.Length == 0 || lateralBody.FromClause is not null || lateralBody.GroupByClause is not null
            || !ApplyLateralSafetyHelper.ProjectsOnlyAliasedSubqueries(lateralBody))
        {
            return false;
        }

        bool hasCorrelatedAggregate = false;
        // Every lateral column must be an aliased subquery, and its name is stored undelimited.
        foreach (SqlExpr column in lateralBody.Columns)
        {
            if (column is not SqlExprAliasBase { Expr: SqlSubQuery subQuery } aliased)
            {
                return false;
            }

            projected.Add(TSqlIdentifierName.Undelimit(aliased.GetAliasName()));
            if (Decorations.GetDecorationIsSafeCorrelatedScalarAggregate(subQuery, ctx.ItemInstance))
            {
                hasCorrelatedAggregate = true;
            }
        }

        // Inlining is attempted only when at least one subquery is decorated as a safe correlated
        // scalar aggregate.
        if (!hasCorrelatedAggregate)
        {
            return false;
        }

        // A FROM-less WHERE/HAVING relies on exactly one input row.
        if ((lateralBody.WhereClause is not null || lateralBody.HavingClause is not null)
            && !BatchLevelSelectHelper.IsBatchLevelSelectBody(source, ctx))
        {
            return false;
        }

        return ApplyLateralSafetyHelper.OuterQueryAdmitsInlining(source, lateral, lateralBody);
    }

    private static bool TryReadApply(
        TSqlSelectBody result,
        string alias,
        out SqlJoinedTable? joined,
        out SqlTableReference? left,
        out SqlSelectBody? lateralBody,
        out Dictionary<string, SqlExpr>? projections)
    {
        joined = null;
        left = null;
        lateralBody = null;
        projections = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);

        // Only top-level FROM elements are scanned, and the first joined table whose join names a
        // derived table with this alias wins; joins nested deeper are not searched.
        foreach (SqlFromElement table in result.FromClause!.Tables)
        {
            if (table is SqlJoinedTable candidate && TryLateralBody(candidate.Join, alias, out SqlSelectBody? body))
            {
                joined = candidate;
                left = candidate.TableReference;
                lateralBody = body;
                break;
            }
        }

        if (lateralBody is null)
        {
            return false;
        }
        // The name-to-subquery map is built from result's lateral, so the inlined expressions come
        // from result; an empty or repeated name, e.g. two columns both aliased X, rejects the
        // rewrite.
        foreach (SqlExpr column in lateralBody.Columns)
        {
            if (column is not SqlExprAliasBase { Expr: SqlSubQuery subQuery } aliased)
            {
                return false;
            }
            string name = TSqlIdentifierName.Undelimit(aliased.GetAliasName());
            if (name.Length == 0 || projections.ContainsKey(name))
            {
                return false;
            }
            projections.Add(name, subQuery);
        }
        // A lateral with no columns gives an empty map and is rejected.
        return projections.Count > 0;
    }

    private static bool TryLateralBody(SqlJoinElement join, string alias, out SqlSelectBody? body)
    {
        body = null;
        SqlDerivedTableFactor? lateral = null;

        // The derived table is taken from either a SqlNaturalQualifiedJoin or an apply clause; any
        // other join kind leaves lateral null and returns false.
        if (join is SqlNaturalQualifiedJoin { TableReference2.HasValue: true } natural
            && natural.TableReference2!.Value is SqlDerivedTableFactor natFactor)
        {
            lateral = natFactor;
        }
        else if (join is TSqlCrossOuterApplyClause { TableReference2.HasValue: true } apply
            && apply.TableReference2!.Value is SqlDerivedTableFactor applyFactor)
        {
            lateral = applyFactor;
        }

        // The alias is compared after undelimiting and ignoring case, matching the
        // case-insensitive sets used elsewhere.
        if (lateral is not null
            && lateral.GetOption<SqlAsCorrelationName>() is { CorrelationName.HasValue: true } correlation
            && SameName(Undelimit(correlation.CorrelationName!.Value), alias)
            && lateral.DerivedTable is SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } lateralBody } })
        {
            body = lateralBody;
            return true;
        }
        return false;
    }

    // Combines the lateral WHERE condition and the first HAVING condition into one filter.
    private static bool TryBuildFilter(SqlSelectBody lateralBody, string alias, HashSet<string> projected, out SqlExpr? filter)
    {
        filter = null;
        // The helper decides whether the lateral's WHERE/HAVING may be moved to the outer query at
        // all.
        if (!ApplyLateralSafetyHelper.CanMoveFilterToOuterQuery(lateralBody))
        {
            return false;
        }
        filter = lateralBody.WhereClause?.Condition;
        if (lateralBody.HavingClause is { } having)
        {
            // E.g. WHERE a > 0 with HAVING b < 5 combines to a > 0 AND b < 5.
            SqlExpr condition = having.Conditions[0];
            filter = filter is null ? condition : Sql.And(filter, condition);
        }
        // A filter that still refers to the alias or a projected name is rejected, since those
        // vanish once the apply is removed; having no filter is accepted.
        return filter is null || !ApplyLateralSafetyHelper.MentionsApply(filter, alias, projected);
    }

    private static bool TryRewriteColumns(
        TSqlSelectBody result,
        string alias,
        HashSet<string> projected,
        Dictionary<string, SqlExpr> projections,
        out List<SqlExpr> columns)
    {
        // Column order is kept; each output column is either replaced or copied unchanged.
        columns = new List<SqlExpr>(result.Columns.Count);
        foreach (SqlExpr column in result.Columns)
        {
            // A direct reference such as a.Total becomes the subquery aliased Total, keeping the
            // output column name; a name missing from projections rejects the rewrite.
            if (ApplyLateralSafetyHelper.IsApplyColumnReference(column, alias, out string? name))
            {
                if (name is null || !projections.TryGetValue(name, out SqlExpr? scalar))
                {
                    return false;
                }
                columns.Add(Sql.ExprAlias(scalar, Sql.AsClause(Sql.SimpleName(name), true)));
            }
            else
            {
                // Any other column still mentioning the apply, e.g. a.Total + 1, would dangle once
                // the join is gone, so the rewrite is rejected.
                if (ApplyLateralSafetyHelper.MentionsApply(column, alias, projected))
                {
                    return false;
                }
                columns.Add(column);
            }
        }
        return true;
    }

    private static bool TryRewriteClauses(
        TSqlSelectBody result,
        SqlJoinedTable joined,
        SqlTableReference left,
        string alias,
        HashSet<string> projected,
        SqlExpr? filter,
        TSqlToSnowContext ctx,
        out List<SqlSelectBodyClause> clauses)
    {
        clauses = new List<SqlSelectBodyClause>(result.SelectBodyClauses.Count);
        // Records whether the lateral filter was merged into an existing WHERE.
        bool filterApplied = false;
        foreach (SqlSelectBodyClause clause in result.SelectBodyClauses)
        {
            if (clause is SqlFromClause from)
            {
                List<SqlFromElement> tables = new(from.Tables.Count);
                foreach (SqlFromElement table in from.Tables)
                {
                    // The apply join is replaced by its left side, so FROM t CROSS APPLY (...) a
                    // becomes FROM t; other elements are kept by reference.
                    tables.Add(ReferenceEquals(table, joined) ? left : table);
                }
                clauses.Add(from.Copy(default, Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(tables), ctx));
            }
            else
            {
                // Every other clause must not mention the apply, since its alias disappears.
                if (ApplyLateralSafetyHelper.MentionsApply(clause, alias, projected))
                {
                    return false;
                }
                // An existing outer WHERE is ANDed with the filter: WHERE x = 1 with filter a > 0
                // gives x = 1 AND a > 0.
                if (clause is SqlWhereClause where && filter is not null)
                {
                    clauses.Add(where.Copy(Sql.And(where.Condition, filter), ctx));
                    filterApplied = true;
                }
                else
                {
                    clauses.Add(clause);
                }
            }
        }

        // With no filter, or one already merged, the clause list is complete.
        if (filter is null || filterApplied)
        {
            return true;
        }
        // Otherwise a new WHERE goes right after FROM; without a FROM clause there is nowhere to
        // put it and the rewrite fails.
        int fromIndex = clauses.FindIndex(clause => clause is SqlFromClause);
        if (fromIndex < 0)
        {
            return false;
        }
        clauses.Insert(fromIndex + 1, Sql.WhereClause(filter));
        return true;
    }

    private static string Undelimit(ISqlName name)
    {
        return TSqlIdentifierName.Undelimit(name.GetName(NameFormat.ImplicitObject));
    }

    private static bool SameName(string left, string right)
    {
        return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
    }

}
