using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;

namespace Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// Provides helper methods for working with Oracle INSERT value constructs,
/// column names and positional casting using SQL AST analysis.
/// </summary>
public static class OraInsertValuesHelper
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Gets column names either from the columnList or the insert target.
    /// </summary>
    public static IEnumerable<string> GetColumnNames(
        SqlInsertValuesConstructor valuesConstructor,
        SqlInsertStatement insertStatement,
        ToSnowContext context)
    {
        // Priority 1: Column list specified (INSERT INTO table (col1, col2) VALUES ...).
        if (valuesConstructor.ColumnList.HasValue && valuesConstructor.ColumnList.Value.ColumnList.Count > 0)
        {
            // Column names are upper-cased in long form so they compare the same way as names
            // resolved from the table symbol.
            return [.. valuesConstructor.ColumnList.Value.ColumnList.Select(col =>
                NameManipulationUtils.GetExpressionName(col, NameFormat.LongFormUpper))];
        }

        // Priority 2: Implied column list — resolve from target table symbol table
        if (insertStatement.Body is not SqlInsertIntoBody body)
            return [];

        if (body.InsertionTarget is not OraInsertionTargetTableExpression insertIntoTable)
            return [];

        if (insertIntoTable.TableExpression is not OraNameObjectReference tableNameRef)
            return [];

        string tableName = tableNameRef.Name.GetName(NameFormat.LongFormUpper);
        // Without a resolvable table symbol the column order is unknown, so no value can be
        // matched to a column and none is cast.
        var tableSymbol = SymbolUtils.GetSymbol<ITableSymbol>(context, tableName);
        if (tableSymbol is null)
            return [];

        // Only column symbols are kept, in symbol-table order, so the position of a name here is
        // meant to line up with the position of a value in the VALUES row.
        return [.. tableSymbol.Symbols
            .Where(s => s is IColumnSymbol)
            .Select(s => ((IColumnSymbol)s).Name)];
    }

    /// <summary>
    /// Finds the positional index of an expression in the VALUES constructor. Handles both
    /// direct values (e.g. "123") and parenthesized groups (e.g. "(a, b, c)").
    /// </summary>
    public static int GetExpressionColumnIndex(SqlExpr target, SqlInsertValuesConstructor valuesConstructor)
    {
        // An empty VALUES constructor has no positions; -1 tells callers that no column matches.
        if (valuesConstructor.TableValueConstructor.Count == 0)
            return -1;

        // The first expression in TableValueConstructor represents the entire row being inserted.
        SqlExpr firstExpr = valuesConstructor.TableValueConstructor[0];

        // Direct match: e.g. VALUES 123 or VALUES funcCall(x).
        if (firstExpr is { } firstExprValue and not SqlParenthesizedExpr &&
            CommonUtils.ContainsExpression(firstExprValue, target))
        {
            // A single unparenthesized value is treated as the first column; this check runs
            // before the list scan but skips parenthesized rows, which the list scan handles.
            return 0;
        }

        // Parenthesized list: e.g. VALUES (a, b, c).
        if (firstExpr is SqlParenthesizedExpr { Expr: { } exprList })
        {
            // The first element containing the target wins; for VALUES (a, b, c) with target b the
            // result is 1.
            for (int i = 0; i < exprList.Count; i++)
            {
                if (CommonUtils.ContainsExpression(exprList[i], target))
                    return i;
            }
        }

        // Only the first row is examined; a target that occurs in no element of it yields -1.
        return -1;
    }

    /// <summary>
    /// Wraps an expression in an explicit cast to DECFLOAT.
    /// </summary>
    public static SqlExpr CreateDecfloatCast(SqlExpr expr) =>
        Sql.ExplicitCast(expr, OraNumberTypeReplacer.CreateDecfloatDataType());

    /// <summary>
    /// Casts only when the value sits inside an INSERT ... VALUES, its position maps to a known
    /// column, and that column is marked as decimal-float for this item.
    /// </summary>
    public static bool ShouldCastToDecfloat(SqlExpr node, ToSnowContext context)
    {
        if (!TryGetInsertContext(context, out var insertStatement, out var valuesConstructor))
            return false;

        int colIdx = GetExpressionColumnIndex(node, valuesConstructor);
        string[] columnNames = GetColumnNames(valuesConstructor, insertStatement, context).ToArray();
        // The bounds check covers rows with more values than resolved column names, and an empty
        // name list when the target table is unknown.
        return colIdx >= 0
            && colIdx < columnNames.Length
            && OraDecorations.IsInsertColumnDecfloat(insertStatement, context.ItemInstance, columnNames[colIdx]);
    }

    private static bool TryGetInsertContext(
        ToSnowContext context,
        out SqlInsertStatement? insertStatement,
        out SqlInsertValuesConstructor? valuesConstructor)
    {
        // Determine if we're inside an INSERT statement
        insertStatement = context.GetParents().FirstOrDefault(x => x is SqlInsertStatement) as SqlInsertStatement;
        // Only the nearest enclosing INSERT is used, and only when its body is a VALUES
        // constructor; INSERT ... SELECT gives false.
        valuesConstructor = (insertStatement?.Body as SqlInsertIntoBody)?.InsertBody.Value as SqlInsertValuesConstructor;
        return insertStatement is not null && valuesConstructor is not null;
    }
}
