using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Physically removes omitted column positions from a converted SELECT. Body columns are dropped. ORDER BY ordinals are renumbered to a kept column's
/// new position. An ordinal that pointed at an omitted column is rebound to that column's expression, or dropped when it is a literal constant.
/// </summary>
public static partial class BteqExportOmitRewriter
{
    private static readonly IdentifierNameComparer NameComparer = new(SqlSymbolKeyFactory.Instance);

/// <summary>
/// True when <paramref name="omittedColumns" /> can be removed from <paramref name="boundSelect" />. Side-effect
/// free — does not mutate the converted AST.
/// </summary>
/// <remarks>
/// Every gate below is schema-blind: only the select's own AST is inspected.
/// </remarks>
/// <returns><c>true</c> when <paramref name="boundSelect"/> is an unambiguous omittable SELECT form, every omitted column is standalone and the GROUP BY
/// carries no ordinal.</returns>
public static bool CanOmit(ISqlSelect boundSelect, IReadOnlyCollection<int> omittedColumns)
    {
        if (!TryGetBody(boundSelect, omittedColumns, out var body)) { return false; }

        // An aliased or attribute-named column may be referenced by name elsewhere in the query,
        // so it cannot be dropped blindly. Any integer literal in GROUP BY is treated as an
        // ordinal, and removing columns would shift it.
        return !omittedColumns.Select(position => body.Columns[position - 1]).Any(column =>
                   column is SqlExprAliasBase
                   || column.Descendants().OfType<TdNamedAttribute>().Any())
               && body.GroupByClause?.Descendants().OfType<SqlLiteralExpr>().Any(IsIntegerLiteral) != true;
    }

/// <summary>
/// One-based source positions that survive the physical rewrite, in source order — the positions a renumbering ordinal binds to. Empty when every
/// column is omitted, which is why <see cref="TryGetBody"/> refuses that case.
/// </summary>
internal static IEnumerable<int> GetKeptPositions(int columnCount, IReadOnlyCollection<int> omittedColumns) =>
        Enumerable.Range(1, columnCount).Where(position => !omittedColumns.Contains(position));

/// <summary>Rebuilds the converted select without omitted columns, or null when the form is not eligible for the rewrite.</summary>
    public static SqlSelect? Rewrite(ISqlSelect convertedSelect, IReadOnlyCollection<int> omittedColumns)
    {
        if (convertedSelect is not SqlSelect boundSelect ||
            !TryGetBody(boundSelect, omittedColumns, out var body)) { return null; }

        // Kept positions are in source order, so the index of a position in this list plus one is
        // its new ordinal. Omitting 2 of 4 gives kept positions 1, 3, 4, so ordinal 3 becomes 2.
        var keptPositions = GetKeptPositions(body.Columns.Count, omittedColumns).ToList();

        var bodyClauses = new List<SqlSelectBodyClause>();
        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is not SqlOrderBy orderBy)
            {
                bodyClauses.Add(clause);
                continue;
            }

            var rewritten = RebindOrderItems(orderBy, body, keptPositions);
            // An ORDER BY whose every item was a dropped constant is removed entirely rather than
            // left empty.
            if (rewritten.Count > 0) { bodyClauses.Add(orderBy.Copy(columns: rewritten.ToSeq<SqlOrderByValue, SqlComma>())); }
        }

        // Positions are one-based while the column list is zero-based.
        var columns = keptPositions.Select(position => body.Columns[position - 1]).ToList();
        var newBody = body.Copy(columns: columns.ToSeq<SqlExpr, SqlComma>(), selectBodyClauses: Sequence.Create(bodyClauses));
        return boundSelect.Copy(newBody);
    }

// Body-shape eligibility: a select-level ORDER BY/OFFSET/FETCH, start options, a SELECT *, an ORDER BY ordinal past the column list or a sort key
// naming a kept alias makes the form ineligible, as does an omission list that is empty, out of range or covers every column.
private static bool TryGetBody(ISqlSelect candidate, IReadOnlyCollection<int> omittedColumns, [NotNullWhen(true)] out SqlSelectBody? body)
    {
        body = null;
        // Select-level ordering, offset and fetch clauses sit outside the body and are not
        // renumbered here, so any of them rules the rewrite out.
        if (candidate is not SqlSelect { OrderBy.HasValue: false, ResultOffset.HasValue: false, FetchFirstClause.HasValue: false, SelectBody.StartOptions.Count: 0 } select)
        {
            return false;
        }

        var columnCount = select.SelectBody.Columns.Count;
        // Omitting every column would leave an empty select list, and positions outside 1..count
        // cannot be removed.
        if (omittedColumns.Count <= 0
            || !omittedColumns.All(position => position >= 1 && position <= columnCount)
            || omittedColumns.Count >= columnCount
            || select.SelectBody.Columns.Any(IsStarColumn)
            || !HasRebindableOrderBy(select.SelectBody, columnCount)
            || SortKeyNamesKeptAlias(select.SelectBody, omittedColumns))
        {
            return false;
        }

        body = select.SelectBody;
        return true;
    }

    // Output names a column binds: its alias and any named attribute inside it.
    private static IEnumerable<string> GetOutputAliases(SqlExpr column)
    {
        if (column is SqlExprAliasBase alias) { yield return alias.GetAliasName(); }

        foreach (var name in column.Descendants().OfType<TdNamedAttribute>()) { yield return name.Name.GetName(NameFormat.ObjectName); }
    }

    private static List<SqlOrderByValue> RebindOrderItems(SqlOrderBy orderBy, SqlSelectBody body, List<int> keptPositions)
    {
        var bound = new List<SqlOrderByValue>();
        foreach (var item in orderBy.Columns.OfType<SqlOrderDirection>())
        {
            if (TryGetOrdinal(item.Expr) is not int position)
            {
                bound.Add(item);
                continue;
            }

            // Here position is at most the column count, because HasRebindableOrderBy already
            // refused larger ordinals.
            var keptIndex = keptPositions.IndexOf(position);
            if (keptIndex >= 0)
            {
                var rebound = SqlEmit.Instance.LiteralExpr(
                    SqlEmit.Instance.Literal((keptIndex + 1).ToString(), Miberia.AnsiSql.AST.LiteralKind.Integer));
                bound.Add(item.Copy(expr: rebound));
                continue;
            }

            // The ordinal pointed at an omitted column, so it is replaced by that column's
            // expression, unwrapped from any alias, so the sort still applies without the column.
            var projected = body.Columns[position - 1];
            var projectedExpr = projected is SqlExprAliasBase alias ? alias.Expr : projected;
            // A sort on a constant does not change the order, and a bare literal here would be
            // read as a new ordinal, so the item is dropped.
            if (projectedExpr is SqlLiteralExpr) { continue; }

            bound.Add(item.Copy(projectedExpr));
        }

        return bound;
    }

    private static int? TryGetOrdinal(SqlExpr expr) =>
        expr is SqlLiteralExpr literal && IsIntegerLiteral(literal) && int.TryParse(literal.Literal.Text, out var value) && value >= 1
            ? value
            : null;

    // A sort key that names the output alias of a kept column.
    private static bool SortKeyNamesKeptAlias(SqlSelectBody body, IReadOnlyCollection<int> omittedColumns)
    {
        var keptAliases = body.Columns.Where((_, index) => !omittedColumns.Contains(index + 1)).SelectMany(GetOutputAliases).ToHashSet(NameComparer);
        return body.OrderByClause is { } orderBy && orderBy.Columns.OfType<SqlOrderDirection>()
            .Any(item => item.Expr is SqlSingleNameExpr name && keptAliases.Contains(name.GetName(NameFormat.ObjectName)));
    }

    private static bool HasRebindableOrderBy(SqlSelectBody body, int columnCount) =>
        body.OrderByClause is not { } orderBy || orderBy.Columns.All(item => item is SqlOrderDirection direction &&
                                                                              (TryGetOrdinal(direction.Expr) is not { } position ||
                                                                               position <= columnCount));

    // Exact number and unsigned integer lex to distinct literal kinds — both are positional ordinals.
    private static bool IsIntegerLiteral(SqlLiteralExpr literal) => literal.Literal.Kind is Miberia.AnsiSql.AST.LiteralKind.Integer or Miberia.AnsiSql.AST.LiteralKind.UnsignedInteger;

    // A star column, bare or as the right part of a qualified name.
    private static bool IsStarColumn(SqlExpr column) =>
        column switch
        {
            SqlQualifiedNameExprBase qualified => qualified.GetRightPart() is SqlExpr right && IsStarColumn(right),
            ISqlSelectAllColumns all => all.HasAsterisk,
            _ => false,
        };
}
