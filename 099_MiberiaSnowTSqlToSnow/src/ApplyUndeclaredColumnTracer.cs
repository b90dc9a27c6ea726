/*
 * Decides whether a column reference resolves, without ambiguity, to a permanent table on the left
 * side of the join being transformed that the symbol resolver has no definition for. The left-side
 * factors are gathered lazily from the enclosing joined table. A two-part name narrows them by
 * exposed name. The single remaining factor is either checked directly or, for a derived table,
 * followed through its projected column into its own FROM factors, recursively. Temporary tables,
 * table variables and single-part names that match an in-scope CTE never count as undeclared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Detects whether a column reference is supplied by an undeclared Transact-SQL
/// table on the left-hand side of the current join, directly or through derived tables.
/// </summary>
public sealed class ApplyUndeclaredColumnTracer(TSqlToSnowContext ctx)
{
    /// <summary>
    /// Names starting with either prefix are temporary tables or table variables, which are
    /// excluded from the check.
    /// </summary>
    private const string TemporaryTablePrefix = "#";
    private const string TableVariablePrefix = "@";

    // The left-hand side factors are collected once, on first use.
    private readonly Lazy<IReadOnlyList<SqlTableFactor>> leftHandSideFactors =
        new(() => CollectLeftHandSideFactors(ctx));

    // Caches the factors of each derived table's FROM clause.
    private readonly Dictionary<SqlDerivedTableFactor, IReadOnlyList<SqlTableFactor>> derivedTableFactors =
        new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Without a symbol resolver this returns false, and the lazy factor list is never evaluated.
    /// </summary>
    public bool ReadsUndeclaredTable(SqlExpr name) =>
        ctx.SymbolResolver is not null && ReadsUndeclaredTable(name, leftHandSideFactors.Value);

    private static IReadOnlyList<SqlTableFactor> CollectLeftHandSideFactors(TSqlToSnowContext ctx)
    {
        var factors = new List<SqlTableFactor>();

        // Find the joined table whose join is the node being transformed and
        // collect the factors of its left-hand side.
        foreach (var parent in ctx.GetParents())
        {
            // The match uses reference identity with the original node. If no parent matches, the
            // list stays empty and every lookup returns false.
            if (parent is SqlJoinedTable { Join: var join } joinedTable && ReferenceEquals(join, ctx.OriginalNode))
            {
                CollectFactors(joinedTable.TableReference, factors);
                break;
            }
        }

        return factors;
    }

    private bool ReadsUndeclaredTable(
        SqlExpr name,
        IReadOnlyList<SqlTableFactor> factors)
    {
        string column;
        var candidateFactors = factors;

        // Only a two-part name is split into qualifier and column; for example, t.col keeps only
        // the factors exposed as t.
        if (name is SqlQualifiedNameExprBase qualified && qualified.Names.Count() == 2)
        {
            var qualifier = qualified.GetLeftPart()?.GetName(NameFormat.Original);
            column = qualified.GetRightPart()?.GetName(NameFormat.Original);
            if (qualifier == null)
            {
                return false;
            }

            candidateFactors = [.. factors.Where(factor =>
                TSqlSystemTablesUtilities.IdentifierComparer.Equals(
                    ExposedName(factor),
                    qualifier))];
        }
        else if (name is ISqlSingleNameExpr singleName)
        {
            column = singleName.GetName(NameFormat.Original);
        }
        else
        {
            return false;
        }

        if (string.IsNullOrEmpty(column))
        {
            return false;
        }

        // Exactly one candidate is required, so an unqualified col over two joined tables, or a
        // qualifier that matches nothing, gives false.
        return candidateFactors.Count == 1 && candidateFactors[0] switch
        {
            SqlTableOrQueryFactor table => IsUndeclaredTable(table, ctx),
            SqlDerivedTableFactor derived => ProjectsUndeclaredColumn(derived, column),
            _ => false
        };
    }

    private static bool IsUndeclaredTable(SqlTableOrQueryFactor table, TSqlToSnowContext ctx)
    {
        var tableName = table.GetName();
        var name = tableName?.GetName(NameFormat.Original);
        if (string.IsNullOrEmpty(name)
            || name.StartsWith(TemporaryTablePrefix, System.StringComparison.Ordinal)
            || name.StartsWith(TableVariablePrefix, System.StringComparison.Ordinal))
        {
            return false;
        }

        // A single-part reference may be an enclosing CTE, while a multi-part
        // reference is necessarily database-qualified even if CTEs are in scope.
        if (tableName.Names.Count() == 1 && IsCommonTableExpressionInScope(name, ctx))
        {
            return false;
        }

        // Only the reference itself is looked up, and a null symbol means
        // no known definition exists.
        return ctx.SymbolResolver.GetSymbol<IDdlSymbol>(tableName) == null;
    }

    // The projected expression is the complete contract: SELECT * or any expression
    // not reducible to the requested column may provide unrelated columns.
    private bool ProjectsUndeclaredColumn(SqlDerivedTableFactor derived, string column)
    {
        // A column-name list renames the derived table's outputs, and a subquery without FROM has
        // no source table, so both are rejected.
        if (derived.GetOption<SqlColumnNameList>() is not null
            || derived.DerivedTable is not SqlSubQuery
            {
                QueryExpression: SqlSelect { SelectBody.FromClause: { } innerFrom } innerSelect
            })
        {
            return false;
        }

        SqlExpr expression = null;
        foreach (var item in innerSelect.SelectBody.Columns)
        {
            // A wildcard met before the requested column is found ends the trace with false, since
            // it may supply any column.
            if (item is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return false;
            }

            if (!TSqlSystemTablesUtilities.IdentifierComparer.Equals(ProjectedName(item), column))
            {
                continue;
            }

            // The first item whose name matches wins: for an aliased item this is its expression,
            // otherwise the item itself.
            expression = ProjectedExpression(item);
            break;
        }

        if (expression == null)
        {
            return false;
        }

        var candidate = TSqlSessionOptionRewriteAdmission.Unparenthesize(expression);
        // Only a bare column reference, after parentheses are removed, is traced further; an
        // expression such as a + b gives false.
        if (candidate is not SqlQualifiedNameExprBase and not ISqlSingleNameExpr)
        {
            return false;
        }

        // Each derived table's inner factors are built once and reused, keyed by reference, on
        // later lookups through the same instance.
        if (!derivedTableFactors.TryGetValue(derived, out var factors))
        {
            var inner = new List<SqlTableFactor>();
            foreach (var child in innerFrom.Tables)
            {
                CollectFactors(child, inner);
            }
            factors = inner;
            derivedTableFactors.Add(derived, factors);
        }
        // Re-entering with the inner factors lets a chain of nested derived tables be followed
        // until it reaches a base table or fails.
        return ReadsUndeclaredTable(candidate, factors);
    }

    private static string ExposedName(SqlTableFactor factor)
    {
        // An explicit alias takes precedence; otherwise only a named table exposes a name, and
        // other factors never match a qualifier.
        if (factor.GetOption<SqlAsCorrelationName>() is { CorrelationName: { HasValue: true } alias })
        {
            return alias.Value.GetName(NameFormat.Original);
        }

        return factor is SqlTableOrQueryFactor table
            ? table.GetName()?.GetName(NameFormat.Original)
            : null;
    }

    /// <summary>
    /// An alias supplies the name and a plain name expression supplies its own; anything else has
    /// no name and never matches.
    /// </summary>
    private static string ProjectedName(SqlExpr item) => item switch
    {
        ISqlColumnAlias aliased => aliased.GetAliasName(),
        SqlExprName named => named.GetName(NameFormat.Original),
        _ => null
    };

    private static SqlExpr ProjectedExpression(SqlExpr item) => item switch
    {
        ISqlColumnAlias aliased => aliased.GetExpression(),
        _ => item
    };

    private static bool IsCommonTableExpressionInScope(string name, TSqlToSnowContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            // Every enclosing WITH clause is searched, not only the nearest one.
            if (parent is SqlWithCte cte && cte.CTEs.OfType<SqlCommonTableExpression>().Any(cte =>
                    TSqlSystemTablesUtilities.IdentifierComparer.Equals(cte.GetName(), name)))
            {
                return true;
            }
        }

        return false;
    }

    private static void CollectFactors(Compound node, List<SqlTableFactor> factors)
    {
        // Both sides of each join are walked, so a chain of joins contributes all of its factors,
        // left side first.
        if (node is SqlJoinedTable joined)
        {
            CollectFactors(joined.TableReference, factors);
            CollectFactors(joined.Join, factors);
            return;
        }

        // A join element contributes only its right-hand table reference, and only when one is
        // present.
        if (node is SqlJoinElement { TableReference2: var tableReference } && tableReference.HasValue)
        {
            CollectFactors(tableReference.Value, factors);
            return;
        }

        // Parenthesized joins are expanded into their factors.
        if (node is SqlParenthesizedJoinedTable
            {
                Element: SqlJoinedTable or SqlParenthesizedJoinedTable
            } parenthesized)
        {
            CollectFactors(parenthesized.Element, factors);
            return;
        }

        if (node is SqlTableFactor factor)
        {
            factors.Add(factor);
        }
    }
}
