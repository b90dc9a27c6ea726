/*
 * Finds string literals that pass the PERIOD payload check and can be tied to a PERIOD column,
 * then decorates them for later rewriting. Each candidate walks its ancestor list from the nearest
 * parent outward. The first comparison, IN, BETWEEN, INSERT columns/values list, plain INSERT
 * values list or MERGE INSERT that yields a column symbol wins. The symbol comes either from the
 * other operand of a comparison or from the target table of the nearest enclosing UPDATE, MERGE or
 * INSERT, matched by column name or by position. A literal is marked only when a column was
 * resolved, and the column's element precision is attached when it reports one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Marks string literals that Teradata stores as native PERIOD values so statement-level
/// delegates can rewrite them with the element type inferred from PERIOD(DATE ...).
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdPeriodStringLiteralPreprocess : BaseSearchAstDelegate<SqlLiteralExpr, T12PreProcessContext>
{
    /// <summary>
    /// This is only a text-level filter on the literal; a literal that passes still stays
    /// undecorated when Visit cannot find a PERIOD column for it.
    /// </summary>
    protected override bool IsApplicable(SqlLiteralExpr node, T12PreProcessContext ctx)
    {
        return TdColumnFormatHelper.IsStringLiteral(node) && TdPeriodLiteralHelper.IsPeriodParenthesisPayload(node.GetLiteral());
    }

    protected override void Visit(SqlLiteralExpr node, T12PreProcessContext ctx)
    {
        // A failed resolution leaves the literal without a mark and without a precision, so
        // literals outside any recognised comparison or DML position keep their original form.
        if (!ResolvePeriodContext(node, ctx, out IColumnSymbol? columnSymbol))
        {
            return;
        }

        // Explicit PERIOD('...') constructors already have an injected constructor cast in
        // T12ToSnow AfterChildren. Avoid double-casting their string literal.
        if (!IsInsideExplicitPeriodLiteral(ctx))
        {
            TdDecorations.MarkPeriodStringLiteral(node, ctx.ItemInstance);
        }

        // Precision is applied even inside an explicit PERIOD constructor, where the string itself
        // is not marked; a null precision leaves the node without one.
        int? precision = TdPeriodLiteralHelper.GetPeriodElementPrecision(columnSymbol);
        if (precision is int p)
        {
            TdDecorations.SetPeriodLiteralPrecision(node, ctx.ItemInstance, p);
        }
    }

    /// <summary>
    /// Every ancestor is checked, not only the immediate parent, so a literal nested anywhere under
    /// a PERIOD literal node counts as explicit.
    /// </summary>
    private static bool IsInsideExplicitPeriodLiteral(T12PreProcessContext ctx)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        for (int i = 0; i < parents.Count; i++)
        {
            if (parents[i] is TdPeriodLiteral)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Ancestors are tried nearest first, and a container that fails to resolve does not stop the
    /// walk: the next ancestor outward gets its own attempt, so an unresolved comparison can still
    /// be followed by an enclosing INSERT values list.
    /// </summary>
    private static bool ResolvePeriodContext(SqlLiteralExpr node, T12PreProcessContext ctx, out IColumnSymbol? column)
    {
        column = null;
        ArrayList<Compound>.Array parents = ctx.GetParents();

        for (int i = 0; i < parents.Count; i++)
        {
            Compound parent = parents[i];

            switch (parent)
            {
                case SqlEvaluationOperation eval:
                    if (ResolveFromEvaluation(node, eval, i, ctx, out column))
                    {
                        return true;
                    }
                    break;

                case SqlInPredicate inPredicate:
                    // For IN and BETWEEN only the tested expression on the left is taken as the
                    // column side, so the literal is expected in the list or range.
                    if (TdPeriodLiteralHelper.TryResolvePeriodColumnFromColumnExpression(inPredicate.RowValuePredicand, ctx, out column))
                    {
                        return true;
                    }
                    break;

                case SqlBetweenPredicate betweenPredicate:
                    if (TdPeriodLiteralHelper.TryResolvePeriodColumnFromColumnExpression(betweenPredicate.LeftExpr, ctx, out column))
                    {
                        return true;
                    }
                    break;

                case TdInsertColumnsValuesSequence insertColumnsValues:
                    // Pairs by position: the literal's slot in the VALUES list selects the column
                    // name at the same slot. For INSERT INTO t (a, p) VALUES (1, '...') the slot
                    // is 1, so p is looked up in t.
                    if (ResolveFromDmlValues(node, insertColumnsValues.ValuesSequence.Expressions,
                        insertColumnsValues.ColumnNamesSequence.ColumnNames, i, ctx, out column))
                    {
                        return true;
                    }
                    break;

                case TdInsertValuesSequence insertValues:
                    // INSERT INTO t SET col = expr actually parses as an assignment-list
                    // values sequence; positional resolution is invalid and can bind the literal
                    // to the wrong PERIOD column.
                    if (IsAssignmentList(insertValues.ValuesSequence.Expressions))
                    {
                        break;
                    }

                    // A bare values sequence may still sit under a columns/values sequence; its
                    // column names keep the pairing by name, and without one the table's column
                    // order is used.
                    TdInsertColumnsValuesSequence? parentInsertColumns =
                        FindParent<TdInsertColumnsValuesSequence>(ctx, i);
                    if (ResolveFromDmlValues(node, insertValues.ValuesSequence.Expressions,
                        parentInsertColumns?.ColumnNamesSequence.ColumnNames, i, ctx, out column))
                    {
                        return true;
                    }
                    break;

                case TdMergeInsertStatement mergeInsert:
                    // The same assignment-list guard as for INSERT ... SET, applied to the MERGE
                    // INSERT argument list.
                    if (IsAssignmentList(mergeInsert.Body.Arguments))
                    {
                        break;
                    }

                    if (ResolveFromMergeInsert(node, mergeInsert, i, ctx, out column))
                    {
                        return true;
                    }
                    break;
            }
        }

        return false;
    }

    private static bool ResolveFromEvaluation(
        SqlLiteralExpr node,
        SqlEvaluationOperation eval,
        int evalIndex,
        T12PreProcessContext ctx,
        out IColumnSymbol? column)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        // Index 0 of the ancestor list is the immediate parent, so the child of eval on the path
        // to the literal is the previous ancestor, or the literal itself when eval is the direct
        // parent. That child picks the column side; when it is neither operand, Left is used.
        Compound prefix = evalIndex > 0 ? parents[evalIndex - 1] : node;
        bool literalOnLeft = ReferenceEquals(prefix, eval.Left);
        SqlExpr columnSide = literalOnLeft ? eval.Right : eval.Left;

        if (TdPeriodLiteralHelper.TryResolvePeriodColumnFromColumnExpression(columnSide, ctx, out column))
        {
            return true;
        }

        // The CAST-resolution contract only inspects `col = 'literal'`, so reverse both the direct
        // eval-prefix and parse-tree repair paths for `'literal' = col` / `('literal') = col`.
        if (eval is not SqlEql || literalOnLeft || ReferenceEquals(node, eval.Left))
        {
            return false;
        }

        // The fallback runs only for an equality whose path to the literal is not its left
        // operand. It takes the left operand's column name and looks it up in the target table of
        // the nearest UPDATE, MERGE or INSERT above the comparison.
        string? columnName = TdColumnFormatHelper.GetColumnNameText(eval.Left);
        if (string.IsNullOrEmpty(columnName))
        {
            return false;
        }

        string? tableName = FindDmlTableName(ctx, evalIndex);
        return !string.IsNullOrEmpty(tableName)
            && TdPeriodLiteralHelper.TryResolvePeriodColumnFromTableSymbol(tableName, columnName!, ctx, out column);
    }

    private static bool ResolveFromDmlValues(
        SqlLiteralExpr node,
        Sequence<SqlExpr, SqlComma> values,
        Sequence<SqlExpr, SqlComma>? columns,
        int containerIndex,
        T12PreProcessContext ctx,
        out IColumnSymbol? column)
    {
        column = null;
        string? tableName = FindDmlTableName(ctx, containerIndex);
        if (string.IsNullOrEmpty(tableName))
        {
            return false;
        }

        // The slot holding the literal, directly or through a wrapping ancestor; -1 when the
        // literal is not in this list.
        int valueIndex = FindValueIndex(node, values, ctx, containerIndex);
        if (valueIndex < 0)
        {
            return false;
        }

        if (columns is not null)
        {
            // A VALUES list longer than the column list yields no column for the extra values
            // instead of indexing past the column list.
            if (valueIndex >= columns.Count)
            {
                return false;
            }

            return ResolveByColumnName(tableName, columns[valueIndex], ctx, out column);
        }

        // Without a column list, the value's slot is taken as the column's ordinal position in the
        // table.
        return TdPeriodLiteralHelper.TryResolvePeriodColumnByIndex(tableName, valueIndex, ctx, out column);
    }

    private static bool ResolveFromMergeInsert(
        SqlLiteralExpr node,
        TdMergeInsertStatement mergeInsert,
        int miIndex,
        T12PreProcessContext ctx,
        out IColumnSymbol? column)
    {
        column = null;
        string? tableName = FindDmlTableName(ctx, miIndex);
        if (string.IsNullOrEmpty(tableName))
        {
            return false;
        }

        int valueIndex = FindValueIndex(node, mergeInsert.Body.Arguments, ctx, miIndex);
        if (valueIndex < 0)
        {
            return false;
        }

        // A MERGE INSERT without a column list falls back to ordinal position, as a plain INSERT
        // VALUES does.
        if (!mergeInsert.Columns.HasValue)
        {
            return TdPeriodLiteralHelper.TryResolvePeriodColumnByIndex(tableName, valueIndex, ctx, out column);
        }

        var columnNames = mergeInsert.Columns.Value.ColumnList;
        return valueIndex < columnNames.Count
            && ResolveByColumnName(tableName, columnNames[valueIndex], ctx, out column);
    }

    private static bool ResolveByColumnName(
        string tableName,
        SqlExpr columnExpr,
        T12PreProcessContext ctx,
        out IColumnSymbol? column)
    {
        column = null;
        // A null or empty name text means the expression gives no column name, so no table lookup
        // is attempted.
        string? columnName = TdColumnFormatHelper.GetColumnNameText(columnExpr);
        return !string.IsNullOrEmpty(columnName)
            && TdPeriodLiteralHelper.TryResolvePeriodColumnFromTableSymbol(tableName, columnName!, ctx, out column);
    }

    /// <summary>
    /// Scans ancestors outward from a DML values container for an enclosing INSERT/UPDATE
    /// (indices strictly greater than <paramref name="startIndex"/>) and returns its target table name.
    /// INSERT covers both #prepared_sql INSERT INTO Tn SELECT ... and INSERT INTO Tn VALUES(...)
    /// embedded in loop bodies.
    /// </summary>
    private static string? FindDmlTableName(T12PreProcessContext ctx, int startIndex)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        // The first UPDATE, MERGE or INSERT body met decides the result. When its target is not a
        // plain name, null is returned without searching further out.
        for (int i = startIndex + 1; i < parents.Count; i++)
        {
            switch (parents[i])
            {
                case TdUpdateStatement update:
                    return update.TargetTable.First is SqlUpdateTargetName target
                        ? target.NameTarget?.GetName(NameFormat.AsProvided)
                        : null;

                case SqlMergeStatement merge:
                    return merge.Target is SqlMergeTargetName mergeTarget
                        ? mergeTarget.Name.GetName(NameFormat.AsProvided)
                        : null;

                case SqlInsertIntoBody insertBody:
                    return insertBody.InsertionTarget is SqlInsertionTargetName insertTarget
                        ? insertTarget.InsertionTarget?.GetName(NameFormat.AsProvided)
                        : null;
            }
        }

        return null;
    }

    /// <summary>
    /// Each value slot is compared by reference with the literal and then with every ancestor below
    /// the container, so a wrapped literal maps to the slot holding its wrapper. For VALUES (1,
    /// CAST('...' AS ...)) the result is 1, because the cast is an ancestor of the literal.
    /// </summary>
    private static int FindValueIndex(
        SqlLiteralExpr literal,
        Sequence<SqlExpr, SqlComma> values,
        T12PreProcessContext ctx,
        int containerIndex)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        for (int i = 0; i < values.Count; i++)
        {
            if (ReferenceEquals(values[i], literal))
            {
                return i;
            }

            // Ancestors strictly between the literal and the container.
            for (int k = 0; k < containerIndex; k++)
            {
                if (ReferenceEquals(values[i], parents[k]))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the nearest ancestor of type T strictly outward of startIndex, or null when there is
    /// none.
    /// </summary>
    private static T? FindParent<T>(T12PreProcessContext ctx, int startIndex) where T : class
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        for (int i = startIndex + 1; i < parents.Count; i++)
        {
            if (parents[i] is T matched)
            {
                return matched;
            }
        }

        return null;
    }

    /// <summary>
    /// True when a values sequence is the per-column assignment list of `INSERT INTO t SET col = expr`.
    /// Parsed positionally it resolves literals to the wrong column, so contextual handling declines it.
    /// </summary>
    private static bool IsAssignmentList(Sequence<SqlExpr, SqlComma> expressions)
    {
        // Only the first element is checked. An empty sequence is not an assignment list, and a
        // list whose first element is an equality is treated as one as a whole.
        return expressions.Count > 0 && expressions[0] is SqlEql;
    }
}
