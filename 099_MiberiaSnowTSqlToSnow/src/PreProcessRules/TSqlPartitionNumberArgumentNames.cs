/*
 * Decides whether names inside an expression can be resolved, so that the expression can be
 * checked for references to only parameters, typed locals, VALUES columns or known table columns.
 * GetFromClause finds the FROM clause of the nearest enclosing SELECT or UPDATE.
 * HasOnlyDeclaredNames walks the expression and sends each name through IsDeclaredName.
 * IsDeclaredName tries symbol lookup first, then VALUES sources through FindValuesColumnCells,
 * then catalog columns of the FROM tables. GetTables flattens joins into table factors, and Unwrap
 * and FindOption see through parentheses around a VALUES source.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Resolves names used by expressions against VALUES-based sources, declared variables, parameters and table columns.
/// </summary>
public static class TSqlPartitionNumberArgumentNames
{
    private const int QualifiedColumnPartCount = 2;

    /// <summary>
    /// Gets the FROM clause of the enclosing SELECT or UPDATE statement.
    /// </summary>
    public static SqlFromClause GetFromClause(TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        // Only the nearest SELECT or UPDATE ancestor counts; for an UPDATE, the first FROM option
        // is used, and an UPDATE without one yields null.
        var fromClause = parents.FirstOrDefault(ctx, static (_, parent) => parent is SqlSelect
            or SqlUpdateStatement) switch
        {
            SqlSelect select => select.SelectBody.FromClause,
            SqlUpdateStatement update => update.UpdateOptions.OfType<SqlUpdateFromOption>()
                .FirstOrDefault()?.FromClause,
            _ => null,
        };
        // A FROM clause flagged as an error is treated as absent, so callers see null rather than
        // a partial tree.
        return fromClause is { IsError: false } ? fromClause : null;
    }

    /// <summary>
    /// Finds the cells of a single VALUES column referenced by a name, in row order.
    /// </summary>
    public static List<SqlExpr> FindValuesColumnCells(
        SqlExprName name,
        SqlFromClause fromClause,
        SqlSymbolKeyFactory keyFactory)
    {
        var nameParts = name.Names.ToList();
        // Only `col` or `alias.col` is accepted; a three-part name returns null at once.
        if (nameParts.Count is not 1
            and not QualifiedColumnPartCount)
        {
            return null;
        }

        var tables = GetTables(fromClause);
        var qualifier = null as string;
        // A qualified name must match a source alias, while an unqualified name is accepted only
        // when the FROM clause has exactly one table factor, so `n` cannot be ambiguous across
        // joins.
        if (nameParts.Count == QualifiedColumnPartCount)
        {
            qualifier = nameParts[0];
        }
        else if (tables.Count != 1)
        {
            return null;
        }

        foreach (var source in tables)
        {
            // Non-VALUES sources are skipped; parentheses around a VALUES source are stripped
            // first.
            var table = Unwrap(source);
            if (table == null)
            {
                continue;
            }

            if (qualifier != null)
            {
                // The alias and the column list may sit on a parenthesized wrapper rather than on
                // the VALUES factor itself, so FindOption searches outward-in.
                var alias = FindOption<SqlAsCorrelationName>(source)?.CorrelationName.Value;
                if (!IsSameName(alias, qualifier, keyFactory))
                {
                    continue;
                }
            }

            // The first matching source decides the result, even when GetColumnCells then returns
            // null. Example: `FROM (VALUES (1,'a'),(2,'b')) AS v(n, s)` with `v.n` matches alias
            // v, finds n at index 0 and returns the cells 1 and 2.
            return GetColumnCells(
                table,
                FindOption<SqlColumnNameList>(source)?.ColumnNames,
                nameParts[^1],
                keyFactory);
        }
        return null;
    }

    /// <summary>
    /// Checks whether an expression only references locals and declared parameters or columns.
    /// </summary>
    public static bool HasOnlyDeclaredNames(
        SqlExpr argument,
        TSqlPreProcessContext ctx)
    {
        var fromClause = GetFromClause(ctx);
        var keyFactory = ctx.SymbolResolver.KeyFactory;
        // An explicit stack gives an iterative depth-first walk, and the first undeclared name
        // stops it with false.
        var nodes = new Stack<Compound>();
        nodes.Push(argument);
        while (nodes.TryPop(out var node))
        {
            // A name is checked as a whole and its children are not visited.
            if (node is SqlExprName name)
            {
                if (!IsDeclaredName(name, fromClause, keyFactory, ctx))
                {
                    return false;
                }
                continue;
            }

            foreach (var child in node.Children())
            {
                // A function's own name node is not pushed, so `ABS(x)` checks only `x`, not
                // `ABS`.
                if (node is not SqlFunctionExpr function || function.Name != child)
                {
                    nodes.Push(child);
                }
            }
        }
        return true;
    }

    private static bool IsDeclaredName(
        SqlExprName name,
        SqlFromClause fromClause,
        SqlSymbolKeyFactory keyFactory,
        TSqlPreProcessContext ctx)
    {
        // Parameters and locals are tried first through the resolver, using the fully qualified
        // name.
        var symbol = ctx.SymbolResolver.GetSymbol(
            keyFactory.CreateKey(name.GetName(NameFormat.Qualified)));
        if (symbol is IParameterSymbol)
        {
            return true;
        }
        if (symbol is ILocalVariableSymbol local)
        {
            // A local counts only when an enclosing scope declares it with a known type.
            return TSqlScopedVariableDeclarations.TryGetDeclaredType(
                       ctx.GetParents(),
                       local.Name,
                       out var declaredType)
                   && declaredType != null;
        }
        if (fromClause == null)
        {
            return false;
        }
        // A VALUES column counts as declared only when exactly one column-list entry matches and
        // every row has one cell per listed column.
        if (FindValuesColumnCells(name, fromClause, keyFactory) != null)
        {
            return true;
        }

        var parts = name.Names.ToList();
        if (parts.Count == 0)
        {
            return false;
        }
        var column = keyFactory.CreateKey(parts[^1]);
        var tables = GetTables(fromClause);
        // For `a.b.c`, the qualifier is `b` and the column is `c`; the qualifier must match the
        // exposed name of exactly one table, so a duplicated alias fails.
        if (parts.Count > 1)
        {
            var qualifier = keyFactory.CreateKey(parts[^2]);
            var matches = tables
                .Where(table =>
                {
                    var exposedName = GetExposedName(table);
                    return exposedName != null
                           && keyFactory.CreateKey(exposedName.GetName(NameFormat.Raw)).Equals(qualifier);
                })
                .ToList();
            return matches.Count == 1
                   && IsDeclaredTable(matches[0], column, keyFactory, ctx);
        }
        // An unqualified column is accepted when any FROM table declares it.
        return tables.Any(table => IsDeclaredTable(
            table, column, keyFactory, ctx));
    }

    private static bool IsDeclaredTable(
        SqlTableFactor table,
        ISymbolKey column,
        SqlSymbolKeyFactory keyFactory,
        TSqlPreProcessContext ctx)
    {
        // References to common table expressions are rejected, as are derived tables and VALUES
        // sources that are not SqlTableOrQueryFactor.
        if (table is SqlTableOrQueryFactor tableOrQuery
            && !NamesCommonTableExpression(tableOrQuery, keyFactory, ctx)
            && GetExposedName(tableOrQuery) is { } name)
        {
            return IsDeclaredColumn(
                ctx.SymbolResolver.GetSymbol(keyFactory.CreateKey(
                    name.GetName(NameFormat.Qualified))),
                column);
        }
        return false;
    }

    private static bool NamesCommonTableExpression(
        SqlTableOrQueryFactor factor,
        SqlSymbolKeyFactory keyFactory,
        TSqlPreProcessContext ctx)
    {
        return ctx.CommonTableExpressionScopes
            .SelectMany(scope => scope.CTEs
                .OfType<SqlCommonTableExpression>())
            .Any(cte =>
            {
                var key = TSqlCommonTableExpressionNames.GetKey(
                    cte, keyFactory);
                return key != null
                       && TSqlCommonTableExpressionNames.Names(
                           factor, key, keyFactory);
            });
    }

    private static bool IsDeclaredColumn(
        ISymbol reference,
        ISymbolKey column)
    {
        // Rejects tables whose columns were altered and lazy columns, and requires the column's
        // parent to be that same table, by key.
        if (reference is ITableReferenceSymbol tableReference
            && tableReference.TableReference is ITableSymbol table
            && !table.HasAlteredColumns
            && table.GetSymbol(column) is IColumnSymbol columnSymbol
            && columnSymbol.Parent is ISymbol parent
            && columnSymbol is not ILazyColumn)
        {
            return parent.Key.Equals(table.Key);
        }
        return false;
    }

    private static ISqlName GetExposedName(SqlTableFactor table)
    {
        // The alias wins over the table name, so `FROM t AS x` is matched by `x`, not `t`.
        return table.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value
            ?? (table as SqlTableOrQueryFactor)?.TableOrQuery;
    }

    private static List<SqlExpr> GetColumnCells(
        TSqlTableValueConstructorTableFactor constructor,
        Sequence<SqlName, SqlComma> columnNames,
        string column,
        SqlSymbolKeyFactory keyFactory)
    {
        var rows = constructor.TableValueConstructor?.ExpressionList;
        // Without a derived column list the VALUES columns have no names, so nothing can match.
        if (columnNames == null || rows == null)
        {
            return null;
        }

        var index = -1;
        for (var i = 0; i < columnNames.Count; i++)
        {
            if (!IsSameName(columnNames[i], column, keyFactory))
            {
                continue;
            }
            // A name that appears twice in the column list is ambiguous and yields null.
            if (index >= 0)
            {
                return null;
            }
            index = i;
        }
        if (index < 0)
        {
            return null;
        }

        var cells = new List<SqlExpr>();
        foreach (var row in rows)
        {
            // A missing row, or a row whose width differs from the column list, makes the whole
            // lookup fail instead of returning misaligned cells.
            if (row?.Expr == null || row.Expr.Count != columnNames.Count)
            {
                return null;
            }
            cells.Add(row.Expr[index]);
        }
        return cells;
    }

    private static List<SqlTableFactor> GetTables(SqlFromClause fromClause)
    {
        var tables = new List<SqlTableFactor>();
        foreach (SqlFromElement item in fromClause.Tables)
        {
            CollectTables(item, tables);
        }
        return tables;
    }

    private static void CollectTables(
        Compound node,
        List<SqlTableFactor> tables)
    {
        switch (node)
        {
            // Join trees are flattened left to right, so table order follows the FROM text.
            case SqlJoinedTable join:
                CollectTables(join.TableReference, tables);
                CollectTables(join.Join, tables);
                break;
            // Join elements without a second table reference add nothing.
            case SqlJoinElement element when element.TableReference2.HasValue:
                CollectTables(element.TableReference2.Value, tables);
                break;
            // Parenthesized joins are descended into; a parenthesized VALUES source is kept whole
            // so its outer alias stays attached.
            case SqlParenthesizedJoinedTable parenthesized
                when Unwrap(parenthesized) == null:
                CollectTables(parenthesized.Element, tables);
                break;
            // Any other table factor is a leaf.
            case SqlTableFactor table:
                tables.Add(table);
                break;
        }
    }

    private static TSqlTableValueConstructorTableFactor Unwrap(
        SqlTableReference table)
    {
        // Any depth of nesting is removed, and null is returned unless the innermost element is a
        // VALUES constructor.
        while (table is SqlParenthesizedJoinedTable parenthesized)
        {
            table = parenthesized.Element;
        }
        return table as TSqlTableValueConstructorTableFactor;
    }

    private static TOption FindOption<TOption>(
        SqlTableReference table)
        where TOption : class, ISqlTableFactorOption
    {
        // The outermost factor is checked first, then each inner parenthesized element, stopping
        // at the first factor that is not parenthesized.
        while (table is SqlTableFactor factor)
        {
            var option = factor.GetOption<TOption>();
            if (option != null)
            {
                return option;
            }
            if (factor is not SqlParenthesizedJoinedTable parenthesized)
            {
                break;
            }
            table = parenthesized.Element;
        }
        return null;
    }

    private static bool IsSameName(
        ISqlName name,
        string text,
        SqlSymbolKeyFactory keyFactory)
    {
        // Both sides go through the same key factory, so the comparison follows its name-matching
        // rules; a null name never matches.
        return name != null
               && keyFactory.CreateKey(name.GetName(NameFormat.Qualified))
                   .Equals(keyFactory.CreateKey(text));
    }
}
