/*
 * Turns each `*` or `alias.*` item of a SELECT into the named, typed columns of the VALUES
 * constructors in its FROM clause, including those reached through derived tables whose select
 * lists are only stars. TryExpand walks the select list, sending stars to ExpandStar and taking
 * other items' names from OutputName and their types from the itemType callback. ExpandStar
 * flattens joins into row sources and ExpandFactor picks how to expand each one. ExpandConstructor
 * types every cell through TryTypeCell and merges each column's types with TryUnifyCellTypes. A
 * null result at any level aborts the whole expansion, and the two callbacks travel together in a
 * CellTypeResolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Expands bare- or aliased-<c>*</c> columns of a <c>SELECT</c> whose row sources are <c>VALUES</c>
/// constructors, converting them into the explicit column list (and per-column output
/// types) that the existing <c>VALUES</c>-subquery type assignment then records.
/// </summary>
/// <remarks>
/// <para>
/// <b>Inputs and outputs.</b> In: a SELECT body. Out:
/// <c>true</c> with <paramref name="names"/> = the output names
/// (alias, else last part) and <paramref name="types"/> = the per-column
/// output type, keyed by 1-based position, for every column that has one;
/// or <c>false</c> when no star was expanded or a row source, qualifier,
/// cell or ignored-column clause cannot be expanded.
/// </para>
/// <para>
/// A cell holding a decimal literal with a fractional part is typed as an
/// exact numeric from its digits; a NULL cell yields nothing; any other cell
/// is typed by the supplied cell type callback. A column with a cell that has
/// no type gets no record.
/// </para>
/// </remarks>
public static class TSqlValuesStarColumnExpander
{
    /// <summary>
    /// Only table factors with exactly this many name parts (as in db.schema.table) can count as
    /// reading an undeclared table in ReadsUndeclaredTable.
    /// </summary>
    private const int DatabaseQualifiedPartCount = 3;

    /// <summary>
    /// itemType is called with the 1-based position of an item in the original select list, stars
    /// included, so for SELECT a, *, b it gets 1 and 3. Keys in the types output are positions
    /// after expansion instead.
    /// </summary>
    public static bool TryExpand(
        SqlSelectBody selectBody,
        Func<int, SqlSymbolType> itemType,
        Func<SqlExpr, SqlSymbolType> cellType,
        Func<ISqlName, bool> isDeclaredObject,
        out List<string> names,
        out Dictionary<int, SqlSymbolType> types)
    {
        // The outputs are created before any early return, so on false they are empty rather than
        // null.
        names = new List<string>();
        types = new Dictionary<int, SqlSymbolType>();
        var resolver = new CellTypeResolver(cellType, isDeclaredObject);
        var columns = new List<(string Name, SqlSymbolType Type)>();
        bool expanded = false;
        int itemIndex = 1;

        foreach (SqlExpr item in selectBody.Columns)
        {
            if (item is ISqlSelectAllColumns { HasAsterisk: true } star)
            {
                var starColumns = ExpandStar(star, selectBody, resolver, false);
                if (starColumns == null)
                {
                    // One unexpandable star discards everything gathered so far, including columns
                    // from earlier stars.
                    return false;
                }

                columns.AddRange(starColumns);
                expanded = true;
            }
            else
            {
                string name = OutputName(item);
                if (name == null)
                {
                    // An unaliased item that is not a plain name, such as a+1, has no output name,
                    // so the final column list cannot be built.
                    return false;
                }

                // The callback may return null; the column then keeps its name but gets no entry
                // in types.
                columns.Add((name, itemType(itemIndex)));
            }

            itemIndex++;
        }

        if (!expanded)
        {
            return false;
        }

        // Renumbers after expansion. With SELECT x, * over a two-column constructor, x is 1, the
        // starred columns are 2 and 3, and each null type leaves a gap in the keys.
        int position = 1;
        foreach (var (name, type) in columns)
        {
            names.Add(name);
            if (type != null)
            {
                types.Add(position, type);
            }

            position++;
        }

        return true;
    }

    private static List<(string Name, SqlSymbolType Type)> ExpandStar(
        ISqlSelectAllColumns star,
        SqlSelectBody selectBody,
        CellTypeResolver resolver,
        bool nested)
    {
        // Stars that exclude columns are not expanded.
        if (star.IgnoredColumns.Any())
        {
            return null;
        }

        // Joins are flattened into leaf sources in left-to-right order. An absent or error FROM
        // clause yields none, so the star fails.
        var sources = RowSources(selectBody.FromClause).ToList();
        if (!sources.Any())
        {
            return null;
        }

        // A source on the right of CROSS or OUTER APPLY blocks expansion, both for a star
        // qualified with its name and for a bare star over the FROM clause.
        var applyRightHandSides = ApplyRightHandSides(selectBody.FromClause);
        string qualifier = star.ReferencedTable;

        if (!string.IsNullOrEmpty(qualifier))
        {
            // Uses the first source whose exposed name matches under the T-SQL identifier
            // comparer. A later source with the same name is not looked at.
            var qualified = sources.FirstOrDefault(factor =>
            {
                string exposed = ExposedName(factor);
                return exposed != null && TSqlSystemTablesUtilities.IdentifierComparer.Equals(exposed, qualifier);
            });

            if (qualified == null || applyRightHandSides.Contains(qualified))
            {
                return null;
            }

            return ExpandFactor(qualified, selectBody, resolver, nested);
        }

        // A bare star concatenates the columns of every source in FROM order, and any source that
        // cannot be expanded fails the whole star.
        var result = new List<(string Name, SqlSymbolType Type)>();
        foreach (SqlTableReference source in sources)
        {
            if (applyRightHandSides.Contains(source))
            {
                return null;
            }

            var factorColumns = ExpandFactor(source, selectBody, resolver, nested);
            if (factorColumns == null)
            {
                return null;
            }

            result.AddRange(factorColumns);
        }

        return result;
    }

    /// <summary>
    /// Only two kinds of source expand: an aliased VALUES constructor with a column-name list, and
    /// a derived table read through InnerSelectBody. Anything else, such as a base table, returns
    /// null.
    /// </summary>
    private static List<(string Name, SqlSymbolType Type)> ExpandFactor(
        SqlTableReference factor,
        SqlSelectBody selectBody,
        CellTypeResolver resolver,
        bool nested)
    {
        if (ApplyValuesRowSourceHelper.TryReadAliasedConstructor(factor, out ISqlName _, out IReadOnlyList<SqlName> columnNames, out TSqlTableValueConstructor constructor))
        {
            return ExpandConstructor(columnNames, constructor, factor, selectBody, resolver, nested);
        }

        SqlSelectBody inner = InnerSelectBody(factor);
        if (inner != null)
        {
            // Columns inside a derived table are expanded in nested mode, where cells may not
            // refer to any name.
            return ExpandStarsOnly(inner, resolver);
        }

        return null;
    }

    /// <summary>
    /// Every item of the inner select must be a star. One named or computed column makes the
    /// derived table unexpandable.
    /// </summary>
    private static List<(string Name, SqlSymbolType Type)> ExpandStarsOnly(SqlSelectBody selectBody, CellTypeResolver resolver)
    {
        var result = new List<(string Name, SqlSymbolType Type)>();
        foreach (SqlExpr item in selectBody.Columns)
        {
            if (item is not ISqlSelectAllColumns { HasAsterisk: true } star)
            {
                return null;
            }

            var starColumns = ExpandStar(star, selectBody, resolver, true);
            if (starColumns == null)
            {
                return null;
            }

            result.AddRange(starColumns);
        }

        // An inner select with no columns gives nothing to expand and is treated as a failure.
        if (!result.Any())
        {
            return null;
        }

        return result;
    }

    private static List<(string Name, SqlSymbolType Type)> ExpandConstructor(
        IReadOnlyList<SqlName> columnNames,
        TSqlTableValueConstructor constructor,
        SqlTableReference factor,
        SqlSelectBody selectBody,
        CellTypeResolver resolver,
        bool nested)
    {
        // A constructor with no rows gives no cell types and is rejected.
        if (constructor.ExpressionList.Count == 0)
        {
            return null;
        }

        // One bucket per declared column name, collecting the types of that column's non-NULL
        // cells across all rows.
        var cellTypes = columnNames.Select(_ => new List<SqlSymbolType>()).ToList();

        foreach (SqlParenthesizedExpr row in constructor.ExpressionList)
        {
            // A row whose width differs from the declared column list cannot be matched to names
            // by position, so the constructor is rejected.
            if (row?.Expr == null || row.Expr.Count != columnNames.Count)
            {
                return null;
            }

            int column = 0;
            foreach (SqlExpr cell in row.Expr)
            {
                // NULL cells add nothing to the bucket. A column whose cells are all NULL ends
                // with an empty bucket and fails unification.
                if (!ExpressionUtils.IsNullExpression(cell))
                {
                    if (!TryTypeCell(cell, factor, selectBody, resolver, nested, out SqlSymbolType type))
                    {
                        return null;
                    }

                    cellTypes[column].Add(type);
                }

                column++;
            }
        }

        var result = new List<(string Name, SqlSymbolType Type)>();
        for (int index = 0; index < columnNames.Count; index++)
        {
            if (!TryUnifyCellTypes(cellTypes[index], out SqlSymbolType unified))
            {
                return null;
            }

            // The output name is the unquoted last part of the declared column name, paired with
            // the unified type, which may be null.
            result.Add((columnNames[index].GetName(NameFormat.UnquotedLastPart), unified));
        }

        return result;
    }

    /// <summary>
    /// Merges the types of one column's cells. Equal types pass through. Types of the same kind
    /// without fractional scale keep the wider one. Anything else fails, so 1.5 typed (2,1) next to
    /// 12.5 typed (3,1) rejects the column.
    /// </summary>
    private static bool TryUnifyCellTypes(List<SqlSymbolType> cellTypes, out SqlSymbolType unified)
    {
        unified = null;
        if (cellTypes.Count == 0)
        {
            return false;
        }

        // A null entry comes from a cell accepted as reading an undeclared table. The column is
        // then expanded with no type rather than failing.
        if (cellTypes.Any(type => type == null))
        {
            return true;
        }

        foreach (SqlSymbolType type in cellTypes.OfType<SqlSymbolType>())
        {
            if (unified == null)
            {
                unified = type;
            }
            else if (!Equals(unified, type))
            {
                // Value is the type kind. A mismatch of kind, or any fractional scale on two
                // unequal types, cannot be widened safely by precision alone.
                if (unified.Value != type.Value || HasFraction(unified) || HasFraction(type))
                {
                    unified = null;
                    return false;
                }

                unified = Wider(unified, type);
            }
        }

        return true;
    }

    /// <summary>
    /// Order of checks: reject subqueries, and in nested mode any name reference. Then type
    /// fractional decimal literals from their digits, then ask the callback. A null callback result
    /// is accepted only outside nested mode for an undeclared-table read.
    /// </summary>
    private static bool TryTypeCell(
        SqlExpr cell,
        SqlTableReference factor,
        SqlSelectBody selectBody,
        CellTypeResolver resolver,
        bool nested,
        out SqlSymbolType type)
    {
        type = null;
        // && binds tighter than ||, so the name-reference test applies only when nested is true.
        if (cell.Descendants(false).OfType<SqlSelectBody>().Any()
            || nested && (cell is SqlExprName || cell.Descendants(false).OfType<SqlExprName>().Any()))
        {
            return false;
        }

        // Integer-looking text such as 12 has scale 0 and falls through to the callback.
        if (cell is SqlLiteralExpr { Literal: { Kind: LiteralKind.Decimal or LiteralKind.Numeric } literal }
            && literal.Text is { } text
            && TryExactNumericFromDecimalLiteral(text, out SqlSymbolType exact))
        {
            type = exact;
            return true;
        }

        type = resolver.CellType(cell);
        // A successful return here can carry a null type. ExpandConstructor still records it, and
        // TryUnifyCellTypes then leaves the column untyped.
        return type != null || !nested && ReadsUndeclaredTable(cell, factor, selectBody, resolver.IsDeclaredObject);
    }

    /// <summary>
    /// Follows a column reference through derived tables until it reaches a single table factor.
    /// Returns true only when that table has three name parts and isDeclaredObject rejects it.
    /// </summary>
    private static bool ReadsUndeclaredTable(
        SqlExpr cell,
        SqlTableReference factor,
        SqlSelectBody selectBody,
        Func<ISqlName, bool> isDeclaredObject)
    {
        SqlExpr current = cell;
        SqlSelectBody body = selectBody;
        // At the top level the constructor that holds the cell is skipped as a candidate, so the
        // reference must resolve to another source.
        SqlTableReference excluded = factor;

        while (current is SqlExprName name)
        {
            var parts = name.Names.ToList();
            // Only col and alias.col forms are followed. Longer names end the search with false.
            if (parts.Count == 0 || parts.Count > 2)
            {
                return false;
            }

            var candidates = RowSources(body.FromClause)
                .Where(source => !ReferenceEquals(source, excluded))
                .ToList();

            if (parts.Count == 2)
            {
                candidates = candidates.Where(source =>
                {
                    string exposed = ExposedName(source);
                    return exposed != null && TSqlSystemTablesUtilities.IdentifierComparer.Equals(exposed, parts[0]);
                }).ToList();
            }

            // An unqualified name with two candidate sources, or a qualifier matching none, is
            // ambiguous or unresolved, so the answer is false.
            if (candidates.Count != 1)
            {
                return false;
            }

            // Only the table's name is checked here, not whether it has the referenced column.
            if (candidates[0] is SqlTableOrQueryFactor table)
            {
                return table.TableOrQuery.Names.Count() == DatabaseQualifiedPartCount
                    && !isDeclaredObject(table.TableOrQuery);
            }

            SqlSelectBody inner = InnerSelectBody(candidates[0]);
            if (inner == null)
            {
                return false;
            }

            // Finds the inner select item whose output name matches the referenced column, that
            // is, the last name part.
            var matches = inner.Columns.Where(item =>
            {
                string output = OutputName(item);
                if (output != null)
                {
                    IdentifierNameComparer comparer = TSqlSystemTablesUtilities.IdentifierComparer;
                    return comparer.Equals(output, parts[parts.Count - 1]);
                }

                return false;
            }).ToList();

            if (matches.Count != 1)
            {
                return false;
            }

            // An alias continues with its expression and a plain name continues as itself.
            // Anything else becomes null, which ends the loop with false.
            current = matches[0] switch
            {
                ISqlColumnAlias alias => alias.GetExpression(),
                SqlExprName columnName => columnName,
                _ => null,
            };
            body = inner;
            // The exclusion applies only to the outermost FROM clause.
            excluded = null;
        }

        return false;
    }

    /// <summary>
    /// Gives the alias for aliased items and the unquoted last name part for plain names. Other
    /// expressions give null.
    /// </summary>
    private static string OutputName(SqlExpr item)
    {
        return item switch
        {
            ISqlColumnAlias alias => alias.GetAliasName(),
            SqlExprName name => name.GetName(NameFormat.UnquotedLastPart),
            _ => null,
        };
    }

    /// <summary>
    /// Only a derived table over a plain SELECT counts. Set operations and derived tables with
    /// their own column-name list give null.
    /// </summary>
    private static SqlSelectBody InnerSelectBody(SqlTableReference factor)
    {
        if (factor is SqlDerivedTableFactor derived
            && derived.DerivedTable is SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } body } }
            && !derived.HasOptionType<SqlColumnNameList>())
        {
            return body;
        }

        return null;
    }

    /// <summary>
    /// Counts digits, ignoring signs. Digits after the point are the scale. "-12.345" yields exact
    /// numeric (5,3) and "0.5" yields (2,1). "1e5" fails on 'e', and "12." fails because its scale
    /// is 0.
    /// </summary>
    private static bool TryExactNumericFromDecimalLiteral(string text, out SqlSymbolType type)
    {
        type = null;
        int scale = 0;
        int precision = 0;
        bool fraction = false;

        foreach (char ch in text)
        {
            if (ch == '+' || ch == '-')
            {
                continue;
            }

            if (ch == '.')
            {
                fraction = true;
                continue;
            }

            if (ch < '0' || ch > '9')
            {
                return false;
            }

            precision++;
            if (fraction)
            {
                scale++;
            }
        }

        if (precision == 0 || scale == 0)
        {
            return false;
        }

        type = new SqlSymbolType(
            SqlPredefinedTypes.ExactNumeric.Value,
            SqlPredefinedTypes.ExactNumeric.Name,
            precision,
            scale);
        return true;
    }

    private static bool HasFraction(SqlSymbolType type)
    {
        // Needs both a recorded scale and a value above zero, so (10,0) has no fraction.
        return type.Size is { HasScale: true } size && size.Scale > 0L;
    }

    /// <summary>
    /// A side without precision wins outright. Otherwise the larger precision wins, and ties keep
    /// left.
    /// </summary>
    private static SqlSymbolType Wider(SqlSymbolType left, SqlSymbolType right)
    {
        if (left.Size is not { HasPrecision: true } leftSize)
        {
            return left;
        }

        if (right.Size is not { HasPrecision: true } rightSize)
        {
            return right;
        }

        return rightSize.Precision > leftSize.Precision ? right : left;
    }

    /// <summary>
    /// A constructor is exposed by its alias, a table by its alias or else its last name part, and
    /// a derived table by its name. Other factors give null.
    /// </summary>
    internal static string ExposedName(SqlTableReference factor)
    {
        if (ApplyValuesRowSourceHelper.TryReadAliasedConstructor(factor, out ISqlName alias, out IReadOnlyList<SqlName> _, out TSqlTableValueConstructor _))
        {
            return alias.GetName(NameFormat.Unquoted);
        }

        if (factor is SqlTableOrQueryFactor table)
        {
            return table.GetTableAlias()?.GetName(NameFormat.Unquoted) ?? table.TableOrQuery.Names.LastOrDefault();
        }

        return (factor as SqlDerivedTableFactor)?.GetName()?.GetName(NameFormat.Unquoted);
    }

    private static IEnumerable<SqlTableReference> RowSources(SqlFromClause fromClause)
    {
        if (fromClause == null || fromClause.IsError)
        {
            return Array.Empty<SqlTableReference>();
        }

        return fromClause.Tables.OfType<SqlTableReference>().SelectMany<SqlTableReference, SqlTableReference>(RowSources);
    }

    /// <summary>
    /// Recursively flattens nested joins, left side first. A join without a second table
    /// contributes only its left side.
    /// </summary>
    private static IEnumerable<SqlTableReference> RowSources(SqlTableReference tableReference)
    {
        if (tableReference is not SqlJoinedTable joined)
        {
            return [tableReference];
        }

        IEnumerable<SqlTableReference> sources = RowSources(joined.TableReference);
        Option<SqlTableReference> right = joined.Join.TableReference2;
        if (right.HasValue)
        {
            sources = sources.Concat(RowSources(right.Value));
        }

        return sources;
    }

    /// <summary>
    /// Walks the join tree with an explicit stack and collects the right side of every APPLY at any
    /// depth. Reference equality keeps structurally equal nodes distinct.
    /// </summary>
    private static HashSet<SqlTableReference> ApplyRightHandSides(SqlFromClause fromClause)
    {
        var rightHandSides = new HashSet<SqlTableReference>(ReferenceEqualityComparer.Instance);
        if (fromClause == null || fromClause.IsError)
        {
            return rightHandSides;
        }

        var pending = new Stack<SqlTableReference>(fromClause.Tables.OfType<SqlTableReference>());
        while (pending.Count > 0)
        {
            if (pending.Pop() is not SqlJoinedTable joined)
            {
                continue;
            }

            pending.Push(joined.TableReference);
            Option<SqlTableReference> right = joined.Join.TableReference2;
            if (right.HasValue)
            {
                SqlTableReference rightHandSide = right.Value;
                pending.Push(rightHandSide);
                if (joined.Join is SqlCrossOuterApplyClause)
                {
                    rightHandSides.Add(rightHandSide);
                }
            }
        }

        return rightHandSides;
    }

    /// <summary>
    /// Bundles the two callbacks so they pass together through the recursive expansion.
    /// </summary>
    private sealed record CellTypeResolver(Func<SqlExpr, SqlSymbolType> CellType, Func<ISqlName, bool> IsDeclaredObject);
}
