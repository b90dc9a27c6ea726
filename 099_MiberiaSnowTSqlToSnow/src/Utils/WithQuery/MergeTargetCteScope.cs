using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using AnsiSqlFactory = Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

/// <summary>
/// A single relation visible in the normalized MERGE-target updatable CTE
/// body's FROM clause: the base table and each table it joins.
/// </summary>
public class MergeTargetCteTable
{
    public MergeTargetCteTable(
        SqlTableOrQueryFactor factor,
        string qualifier,
        ITableSymbol symbol)
    {
        Factor = factor;
        Qualifier = qualifier;
        Symbol = symbol;
    }

    public SqlTableOrQueryFactor Factor { get; }

    /// <summary>
    /// The name a column resolves against: the alias when aliased, the table
    /// name when not.
    /// </summary>
    public string Qualifier { get; }

    public ITableSymbol Symbol { get; }
}

/// <summary>
/// Column-ownership scope of a MERGE-target updatable CTE body: the set of
/// relations its FROM clause (possibly joined) brings into resolution scope.
/// <para>
/// The base table is always part of the scope; joined tables are added to it,
/// so a column owned by a joined table can be attributed to that table.
/// </para>
/// </summary>
public class MergeTargetCteScope
{
    public MergeTargetCteScope(
        MergeTargetCteTable baseTable,
        IReadOnlyList<MergeTargetCteTable> joinedTables)
    {
        BaseTable = baseTable;
        JoinedTables = joinedTables;
    }

    public MergeTargetCteTable BaseTable { get; }

    public IReadOnlyList<MergeTargetCteTable> JoinedTables { get; }

    public bool IsJoin => JoinedTables.Count > 0;

    private IEnumerable<MergeTargetCteTable> Tables()
    {
        yield return BaseTable;
        foreach (var joined in JoinedTables)
        {
            yield return joined;
        }
    }

    /// <summary>
    /// Whether <paramref name="table"/> declares a column named
    /// <paramref name="columnName"/>. <c>false</c> when the name cannot be
    /// turned into a simple, unqualified column key (qualified names,
    /// empty text): resolution is then treated as <i>unknown</i>, never as
    /// "declared".
    /// </summary>
    public static bool TryDeclaresColumn(
        ITableSymbol table,
        string columnName,
        out bool declares)
    {
        // Starts false so every early "false" return leaves the caller an explicit "not declared"
        // value, which must still be read as unknown rather than absent.
        declares = false;
        var key = AnsiSqlFactory.Instance.CreateKey(columnName);
        // A qualified key would name a column of some other relation, and an empty key matches
        // nothing, so both report the lookup as undecidable instead of "not declared".
        if (key == null
            || key is IQualifiedSymbolKey
            || string.IsNullOrEmpty(key.Key))
        {
            return false;
        }

        // Only a column symbol counts; a name that resolves to any other kind of symbol in the
        // table is reported as not declared.
        declares = table.GetSymbol(key) is IColumnSymbol;
        return true;
    }

    /// <summary>
    /// Whether any relation in the body's FROM clause, including the tables
    /// brought in by its joins, declares a column named
    /// <paramref name="columnName"/>. Returns <c>true</c> with
    /// <paramref name="declares"/> unset when there is no FROM clause, and
    /// <c>false</c> when any relation in it cannot be resolved.
    /// </summary>
    public static bool TryDeclaresInFrom(
        SqlSelectBody body,
        string columnName,
        IAnsiSymbolResolver resolver,
        out bool declares)
    {
        declares = false;
        var from = body.FromClause;
        if (from == null)
        {
            // With no FROM clause no relation can own the column, so the lookup succeeds and the
            // result stays false.
            return true;
        }

        foreach (var element in from.Tables)
        {
            // One unresolvable relation voids the whole answer, even if an earlier relation
            // already declared the column.
            if (!TryDeclaresIn(element, columnName, resolver, ref declares))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The single relation whose table declares
    /// <paramref name="columnName"/>, or <c>false</c> when the name cannot be
    /// resolved against every relation (a relation without a symbol, or a
    /// name no column key can be built from) or resolves to more than one.
    /// </summary>
    public bool TryFindOwner(string columnName, out MergeTargetCteTable owner)
    {
        owner = null;
        // The base table is visited first, then joined tables in list order; ownership does not
        // depend on this order, because a second owner always fails.
        foreach (var table in Tables())
        {
            // Any relation without a symbol makes the result unknown, since it might own the
            // column and make an apparent single owner ambiguous.
            if (table.Symbol == null
                || !TryDeclaresColumn(table.Symbol, columnName, out var declares))
            {
                owner = null;
                return false;
            }

            if (declares)
            {
                if (owner != null)
                {
                    owner = null;
                    return false; // ambiguous across relations
                }

                owner = table;
            }
        }

        // True with a null owner means every relation was checked and none declares the column.
        return true;
    }

    /// <summary>
    /// Whether <paramref name="qualifier"/> names one of the joined (not the
    /// base) tables of the merge-target CTE body.
    /// </summary>
    public bool IsJoinedQualifier(string qualifier)
    {
        // An empty qualifier is an unqualified reference, which never names a joined table.
        if (string.IsNullOrEmpty(qualifier))
        {
            return false;
        }

        foreach (var joined in JoinedTables)
        {
            // Compared via symbol keys, not ordinal string equality.
            if (QualifiersEqual(joined.Qualifier, qualifier))
            {
                return true;
            }
        }

        return false;
    }

    // Names that produce no key never compare equal.
    public static bool QualifiersEqual(string left, string right)
    {
        var key = CreateNameKey(left);
        return key != null && key.Equals(CreateNameKey(right));
    }

    public static ISymbolKey CreateNameKey(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Names are keyed through the T-SQL factory so quoting and case follow T-SQL rules when
        // qualifiers are compared.
        var key = Transact.SymbolTable.TSqlSymbolKeyFactory.Instance.CreateKey(name);
        return string.IsNullOrEmpty(key?.Key) ? null : key;
    }

    private static bool TryDeclaresIn(
        SqlFromElement element,
        string columnName,
        IAnsiSymbolResolver resolver,
        ref bool declares)
    {
        switch (element)
        {
            case SqlTableOrQueryFactor factor:
            {
                var table = resolver?.GetSymbol<ITableSymbol>(factor.TableOrQuery, false);
                if (table == null || !TryDeclaresColumn(table, columnName, out var at))
                {
                    return false; // symbol unavailable / unresolvable name
                }

                // OR-accumulation: once any relation declares the column, later relations cannot
                // clear it.
                declares |= at;
                return true;
            }

            case SqlJoinedTable joined:
            {
                if (!TryDeclaresIn(joined.TableReference, columnName, resolver, ref declares))
                {
                    return false;
                }

                // A join with no second table reference cannot be fully checked, so the lookup
                // fails rather than trusting only the left side.
                if (!joined.Join.TableReference2.HasValue)
                {
                    return false;
                }

                return TryDeclaresIn(joined.Join.TableReference2.Value,
                    columnName, resolver, ref declares);
            }

            default:
                // Only plain table factors and joins are understood; anything else might own the
                // column, so the answer is unknown.
                return false; // unexpected FROM element: stay fully conservative
        }
    }
}
