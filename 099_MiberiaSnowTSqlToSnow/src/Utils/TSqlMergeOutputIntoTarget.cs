/*
 * Decides whether a MERGE OUTPUT INTO target lines up with the output columns by position. An
 * explicit column list must match the output column count. A table variable's width comes from the
 * pre-processing context, and a named table's width is counted from its resolved symbol. The
 * counting helpers reject any column that cannot take a positional value: no declared type,
 * rowversion, datetime2, identity, or computed.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Determines whether the INTO target of a T-SQL MERGE OUTPUT clause receives the
/// output columns by position, either through an explicit column list or through
/// the target's own column definitions.
/// </summary>
public static class TSqlMergeOutputIntoTarget
{
    public static bool IsPositional(SqlOutputClause output, TSqlPreProcessContext ctx)
    {
        // With no INTO target there is nothing to map, so the answer is false.
        if (!TSqlMergeOutputShape.TryGetIntoTarget(output, out ISqlName intoTarget, out var mappingColumns)
            || intoTarget is null)
        {
            return false;
        }

        int outputColumnCount = output.ColumnList.Count;
        // An explicit list decides on its own: three mapping columns against three output columns
        // gives true, and two against three gives false.
        if (mappingColumns.Count is > 0)
        {
            return mappingColumns.Count == outputColumnCount;
        }

        if (intoTarget is TSqlAtNameExpr)
        {
            return ctx.TryGetPositionalTableVariableColumnCount(intoTarget, out int widthColumn)
                && widthColumn == outputColumnCount;
        }

        // An unresolved table, including one with no symbol resolver, counts as positional. This
        // also means the null-forgiving resolver below is only reached when a resolver exists.
        var tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(intoTarget.GetName());

        return tableSymbol is null
            || (TryCountPositionalColumns(tableSymbol, ctx.SymbolResolver!.KeyFactory, out int width)
                && width == outputColumnCount);
    }

    /// <summary>
    /// Constraint and index elements are skipped. Any other non-column element or any rejected
    /// column fails the whole table, and a table with zero counted columns gives false.
    /// </summary>
    public static bool TryCountPositionalColumns(SqlTableType table, out int count)
    {
        count = 0;
        if (table.Elements is not SqlTableTypeColumnDefinition columnDefinition)
        {
            return false;
        }

        foreach (ISqlTableElement element in columnDefinition.ColumnDefintionList.TableElements)
        {
            if (element is SqlTableConstraintDefinition
                || element is TSqlTableIndex
                || element is SqlSecondaryIndex)
            {
                continue;
            }

            if (element is not SqlColumnDefinition column || !IsPositional(column))
            {
                return false;
            }

            count++;
        }

        return count > 0;
    }

    private static bool IsPositional(SqlColumnDefinition column)
        => column.ColumnType.HasValue
            && column.ColumnType.Value.Value is not SqlType.RowVersion
                and not SqlType.DateTime2
            && !column.ColumnOptions.Any(option =>
                option is ISqlIdentityColumnOption
                    or TSqlAsExpressionColumnOption);

    private static bool TryCountPositionalColumns(
        ITableSymbol table,
        SqlSymbolKeyFactory keyFactory,
        out int count)
    {
        count = 0;
        var names = table.TypeElementNameList;
        // An empty name list gives false, so the true returned after the loop always comes with a
        // nonzero count.
        if (names is null || names.Count <= 0)
        {
            return false;
        }

        foreach (string columnName in names)
        {
            // A name that does not resolve to a column symbol in the table fails the count.
            if (table.GetSymbol(keyFactory.CreateKey(columnName), null) is not IColumnSymbol column
                || !IsPositional(column))
            {
                return false;
            }

            count++;
        }

        return true;
    }

    /// <summary>
    /// Lazy expression columns are rejected, and identity is tested as a flag inside the constraint
    /// bitmask.
    /// </summary>
    private static bool IsPositional(IColumnSymbol column)
        => column is not LazyColumnExpressionSymbol
            && column.Type is not null
            && column.Type != SqlType.RowVersion
            && column.Type != SqlType.DateTime2
            && (column.ConstraintTypes & SqlConstraintType.Identity) == 0;
}
