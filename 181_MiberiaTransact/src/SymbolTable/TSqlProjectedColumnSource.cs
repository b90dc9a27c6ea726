/*
 * Resolves one projected SELECT expression to the column it names and the table or tables it may
 * come from. TryGetSource first flattens the FROM clause into (alias, qualified table) pairs
 * through TryGetFromTables and GetJoinedSources. It then matches a bare name against all of those
 * pairs, or a qualified name against exactly one alias. A FROM source that is not a plain named
 * table fails the whole lookup, and so does a qualifier matching zero or several aliases.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

public static class TSqlProjectedColumnSource
{
    public static bool TryGetSource(
        SqlExpr value,
        SqlSelect select,
        [NotNullWhen(true)] out string? columnName,
        [NotNullWhen(true)] out ImmutableList<string>? sourceTables)
    {
        columnName = null;
        sourceTables = null;
        if (!TryGetFromTables(select, out var fromTables))
        {
            return false;
        }

        // An unqualified column could belong to any FROM table, so every table is returned as a
        // candidate.
        if (value is TSqlSingleNameExpr singleName)
        {
            columnName = singleName.GetName(NameFormat.Normalized);
            sourceTables = fromTables.ConvertAll(table => table.Table);
            return true;
        }

        if (value is not TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr qualifier, Right: { } column })
        {
            return false;
        }

        // Both sides go through the T-SQL key factory, so the alias comparison follows its case
        // folding and quote handling; for FROM dbo.Orders o JOIN Customers c, qualifier o matches
        // one pair and yields dbo.Orders alone.
        var qualifierKey = TSqlSymbolKeyFactory.Instance.CreateKey(qualifier.GetName(NameFormat.Normalized));
        var matches = fromTables.FindAll(table =>
            qualifierKey.Equals(TSqlSymbolKeyFactory.Instance.CreateKey(table.Alias)));
        if (matches.Count != 1)
        {
            return false;
        }

        columnName = column.GetName(NameFormat.Normalized);
        sourceTables = ImmutableList.Create(matches[0].Table);
        return true;
    }

    private static bool TryGetFromTables(SqlSelect select, out ImmutableList<(string Alias, string Table)> fromTables)
    {
        fromTables = ImmutableList<(string Alias, string Table)>.Empty;
        var fromClause = select.SelectBody.FromClause;
        if (fromClause == null || fromClause.IsError)
        {
            return false;
        }

        var tables = new List<(string Alias, string Table)>();
        foreach (SqlFromElement element in fromClause.Tables)
        {
            foreach (var source in GetJoinedSources(element))
            {
                // A derived table, function call or other unnamed source cannot be mapped, so one
                // such source fails the whole FROM clause rather than being skipped.
                if (source is not ISqlTableReference tableReference || tableReference.GetName() is not { } tableName)
                {
                    return false;
                }

                // Without an alias the simple table name acts as the qualifier, so Customers.Id
                // matches a table written as dbo.Customers.
                var alias = tableReference.GetTableAlias()?.GetName(NameFormat.Normalized)
                    ?? tableName.GetName(NameFormat.Simple);
                tables.Add((alias, tableName.GetName(NameFormat.SimpleQualified)));
            }
        }

        fromTables = tables.ToImmutableList();
        return tables.Count > 0;
    }

    private static IEnumerable<SqlFromElement> GetJoinedSources(SqlFromElement source)
    {
        if (source is not SqlJoinedTable joinedTable)
        {
            yield return source;
            yield break;
        }

        // The left side is expanded before the right, recursively, so nested joins flatten into
        // FROM order; a join with no second table reference contributes only its left side.
        foreach (var left in GetJoinedSources(joinedTable.TableReference))
        {
            yield return left;
        }

        var right = joinedTable.Join.TableReference2.Value;
        if (right != null)
        {
            foreach (var joined in GetJoinedSources(right))
            {
                yield return joined;
            }
        }
    }
}
