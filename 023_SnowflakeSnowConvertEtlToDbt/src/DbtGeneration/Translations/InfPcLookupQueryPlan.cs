/*
 * Static helpers that read a parsed lookup query: they pull out its single statement, SELECT and
 * WHERE condition, list output columns for a plain SELECT or a set operation, find the SELECT
 * bodies that own ORDER BY clauses, and map ordinal ORDER BY positions to column expressions.
 * SelectListExpressions or SetOperationOutputColumns build the column list that ResolveOrdinal
 * indexes, and OrderByDisambiguates tests whether an ordering names a column outside the partition
 * keys. A star in the select list yields null, so there is no list to resolve ordinals against.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class InfPcLookupQueryPlan
{
    private static SqlEmit Sql => SqlEmit.Instance;

    internal static SqlSelect? ExtractSelect(AstSourceBuilder query)
        => ExtractStatement(query) as SqlSelect;

    internal static ICompound? ExtractStatement(AstSourceBuilder query)
    {
        var root = query.Root;
        return root == null ? null : SqlUtils.UnwrapSingleStatement(root);
    }

    internal static SqlExpr? ExtractWhere(AstSourceBuilder query)
        => ExtractSelect(query)?.SelectBody.WhereClause?.Condition;

    internal static bool OrderByDisambiguates(SqlOrderBy orderBy, IEnumerable<SqlExpr> partitionExpressions)
    {
        // Columns are matched by their last name part and case-insensitively, so t.ID and id count
        // as the same column.
        var partitionColumns = new HashSet<string>(
            partitionExpressions
                .OfType<ISqlName>()
                .Select(name => name.Names.LastOrDefault())
                .OfType<string>(),
            StringComparer.OrdinalIgnoreCase);
        // Returns true when any named ordering column is not a partition key: partition by id,
        // order by id gives false, but order by id, ts gives true. Ordering expressions that are
        // not plain names are ignored.
        return orderBy.Columns
            .OfType<SqlOrderDirection>()
            .Select(direction => direction.Expr)
            .OfType<ISqlName>()
            .Select(name => name.Names.LastOrDefault())
            .OfType<string>()
            .Any(column => partitionColumns.Contains(column) == false);
    }

    internal static IReadOnlyList<SqlExpr>? SelectListExpressions(SqlSelect select)
    {
        var expressions = new List<SqlExpr>();
        foreach (var column in select.SelectBody.Columns)
        {
            SqlExpr expression = column is SqlExprAliasBase alias ? alias.GetExpression() : column;
            // A star cannot be expanded into positions, so the whole list is reported as unknown.
            if (expression is ISqlName sqlName && sqlName.Names.LastOrDefault() == "*")
                return null;

            expressions.Add(expression);
        }

        return expressions;
    }

    internal static IReadOnlyList<SqlExpr>? SetOperationOutputColumns(SqlSetOperation setOperation)
    {
        if (setOperation.Left is not SqlSelect leftSelect)
            return null;

        var expressions = new List<SqlExpr>();
        foreach (var column in leftSelect.SelectBody.Columns)
        {
            var name = (column as ISqlName)?.Names.LastOrDefault();
            if (column is SqlExprAliasBase alias)
                name = alias.GetAliasName();
            if (name == "*")
                return null;

            // Ordinals bind to a UNION's leftmost arm (and UNION arms are positional).
            SqlExpr? expression = string.IsNullOrEmpty(name) ? null : Sql.SingleNameExpr((SqlIdent)name);
            expressions.Add(expression);
        }

        return expressions;
    }

    internal static IEnumerable<SqlSelectBody> OrderByOwnerBodies(ICompound? statement)
    {
        if (statement is SqlSelect select)
        {
            yield return select.SelectBody;
            yield break;
        }

        if (statement is SqlSetOperation setOperation)
        {
            IEnumerable<ISqlStatement> parts = setOperation.Parts
                .OfType<SqlSetOperationPart>()
                .Select(part => part.Query);
            IEnumerable<ISqlStatement> nested = parts.Prepend(setOperation.Left);
            foreach (var selectStatement in nested.OfType<SqlSelect>())
                yield return selectStatement.SelectBody;
        }
    }

    internal static SqlExpr? ResolveOrdinal(SqlExpr orderExpression, IReadOnlyList<SqlExpr> columns)
    {
        // Only plain unsigned integer literals count: ORDER BY 2 over three columns returns
        // columns[1], while 0, 4 or -1 return null.
        if (orderExpression is not SqlLiteralExpr literal ||
            !int.TryParse(literal.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out int ordinal) ||
            ordinal < 1 ||
            ordinal > columns.Count)
            return null;

        return columns[ordinal - 1];
    }
}
