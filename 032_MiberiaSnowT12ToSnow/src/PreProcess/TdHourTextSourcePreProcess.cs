/*
 * Gathers, for each query, which output columns feed HOUR calls and whether those calls can be
 * admitted. Each SELECT records positional column keys plus one row of literal texts. Set
 * operations merge their branch rows under the left branch's keys. Nested queries and subqueries
 * copy what their inner query recorded. HOUR calls are stored on their nearest enclosing SELECT
 * together with their guards, and VerifyCalls reads them when that SELECT is handled, so the calls
 * must be visited before their SELECT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdHourTextSourcePreProcess : BaseSearchAstDelegate<SqlCompound, T12PreProcessContext>
    {
        protected override void Visit(SqlCompound node, T12PreProcessContext ctx)
        {
            // Every decoration is stored per item instance, so without one there is nowhere to
            // record results.
            if (ctx.ItemInstance == null)
            {
                return;
            }

            switch (node)
            {
                // Columns are collected before calls are verified because VerifyCalls reads the
                // verified flags written by CollectColumns and by the handling of inner queries.
                case SqlSelect select:
                    CollectColumns(select, ctx);
                    VerifyCalls(select, ctx);
                    return;
                // Only a HOUR call named by a plain single name (any letter case) inside some
                // SELECT is recorded; its guards are keyed by the call node, so visiting the same
                // call again replaces its entry.
                case SqlFunctionExpr call
                    when call.Name is SqlSingleNameExpr name &&
                        name.Name.Text.Equals("HOUR", StringComparison.OrdinalIgnoreCase) &&
                        ctx.GetParents().FirstOfType<SqlSelect>(ctx) is { } select:
                    TdDecorations.GetHourTextCalls(select, ctx.ItemInstance)[call] =
                        TdHourTextSourceProof.CollectGuards(call, ctx);
                    return;
                case SqlSetOperation set:
                    CombineBranches(set, ctx);
                    return;
                case SqlSetOperationPart part:
                    CopyColumns(part, part.Query, ctx);
                    return;
                case SqlNestedQuery nested:
                    CopyColumns(nested, nested.Select, ctx);
                    return;
                case SqlSubQuery sub:
                    CopyColumns(sub, sub.QueryExpression, ctx);
                    return;
            }
        }

        /// <summary>
        /// Records one key per select column, in select-list order, with an empty key for an
        /// unaliased column so positions still line up across set-operation branches; an aliased
        /// literal followed by a bare column gives keys [k, ""] and the row {k: text}.
        /// </summary>
        private static void CollectColumns(SqlSelect select, T12PreProcessContext ctx)
        {
            var columns = new List<string>();
            var values = new Dictionary<string, string>(StringComparer.Ordinal);

            foreach (var column in select.SelectBody.Columns)
            {
                SqlExpr expr = column;
                var key = string.Empty;

                if (column is ISqlColumnAlias alias)
                {
                    expr = alias.GetExpression();
                    // The key comes from the alias's column symbol; with no symbol resolver a null
                    // symbol is passed.
                    key = TdDecorations.GetHourTextSourceKey(
                        ctx.SymbolResolver?.GetSymbol<IColumnSymbol>(alias.GetAliasName()));
                }

                columns.Add(key);
                var literal = TdHourTextSourceProof.TryGetLiteralText(expr, ctx, out var value);
                // Literal text is kept only under a non-empty key, since an empty key cannot be
                // matched later.
                if (literal && !string.IsNullOrEmpty(key))
                {
                    values[key] = value;
                }

                // A column counts as verified only when its expression is literal and its value is
                // null or canonical timestamp text; anything else stores false, even under an
                // empty key.
                TdDecorations.SetVerifiedHourTextSource(
                    ctx.ItemInstance, key,
                    literal && (value == null || TdHourTextSourceProof.IsCanonicalTimestampText(value)));
            }

            TdDecorations.SetHourTextSourceColumns(select, ctx.ItemInstance, columns);
            TdDecorations.SetHourTextRows(select, ctx.ItemInstance, columns, new List<Dictionary<string, string>> { values });
        }

        /// <summary>
        /// Decides, for each HOUR call recorded on this SELECT, whether it is admitted, and stores
        /// that result on the call.
        /// </summary>
        private static void VerifyCalls(SqlSelect select, T12PreProcessContext ctx)
        {
            // Falling back to recorded rows is tried only when the FROM clause is exactly one
            // derived table whose content is a subquery.
            var single = select.SelectBody.FromClause?.Tables is { Count: 1 } tables &&
                tables[0] is SqlDerivedTableFactor { DerivedTable: SqlSubQuery };

            foreach (var group in TdDecorations.GetHourTextCalls(select, ctx.ItemInstance))
            {
                var call = group.Key;
                // A call without exactly one argument gets no verified flag at all.
                if (call.ArgumentList.Arguments.Count != 1)
                {
                    continue;
                }

                // Only the shape HOUR(CAST(name AS ...)) is considered; any other argument leaves
                // operand null and the call unflagged.
                var expression = call.ArgumentList.Arguments[0].ToRegularArgument()?.Expr as SqlCastSpecification;
                var operand = expression is { CastOperand: { Operand: { HasValue1: true, Value1: SqlSingleNameExpr column } } } ?
                    column : null;

                if (operand != null && TdHourTextSourceProof.TryGetTextColumnKey(operand, ctx, out var key))
                {
                    // A column already verified as a source admits the call without consulting
                    // rows or guards.
                    var admitted = TdDecorations.IsVerifiedHourTextSource(ctx.ItemInstance, key);
                    if (!admitted && single)
                    {
                        var rows = TdDecorations.GetHourTextSourceRows(ctx.ItemInstance, key);
                        admitted = rows != null &&
                            TdHourTextSourceProof.IsAdmitted(key, rows, group.Value, ctx);
                    }

                    TdDecorations.SetVerifiedHourTextCall(call, ctx.ItemInstance, admitted);
                }
            }
        }

        /// <summary>
        /// Merges branches under the left keys: left [a] with rows [{a: x}] plus a branch [b] with
        /// [{b: y}] gives rows [{a: x}, {a: y}], and a stays verified only if a and b both were.
        /// </summary>
        private static void CombineBranches(SqlSetOperation set, T12PreProcessContext ctx)
        {
            var columns = TdDecorations.GetHourTextSourceColumns(set.Left, ctx.ItemInstance);
            // Without columns on the left branch nothing is recorded for the set, so enclosing
            // queries see no columns either.
            if (columns == null)
            {
                return;
            }

            // A missing left row list becomes one empty row, so the left branch still counts as
            // one row.
            var left = TdDecorations.GetHourTextRows(set.Left, ctx.ItemInstance) ??
                new List<Dictionary<string, string>> { new Dictionary<string, string>() };
            var rows = new List<Dictionary<string, string>>(left);

            foreach (var part in set.Parts)
            {
                var source = TdDecorations.GetHourTextSourceColumns(part, ctx.ItemInstance);
                for (var index = 0; index < columns.Count; index++)
                {
                    // Verification accumulates across parts: the check reads the key's current
                    // flag, so a key set false by one branch stays false.
                    var verified = source != null && source.Count == columns.Count &&
                        TdDecorations.IsVerifiedHourTextSource(ctx.ItemInstance, columns[index]) &&
                        TdDecorations.IsVerifiedHourTextSource(ctx.ItemInstance, source[index]);
                    TdDecorations.SetVerifiedHourTextSource(ctx.ItemInstance, columns[index], verified);
                }

                var branch = TdDecorations.GetHourTextRows(part, ctx.ItemInstance);
                // A branch with unknown rows or a different column count contributes one empty row
                // carrying no known values.
                if (branch == null || source == null || source.Count != columns.Count)
                {
                    rows.Add(new Dictionary<string, string>());
                    continue;
                }

                foreach (var row in branch)
                {
                    var value = new Dictionary<string, string>(StringComparer.Ordinal);
                    for (var index = 0; index < columns.Count; index++)
                    {
                        // Values are renamed by position from the branch's keys to the left keys,
                        // and positions with an empty left key are skipped.
                        if (!string.IsNullOrEmpty(columns[index]) && row.TryGetValue(source[index], out var text))
                        {
                            value[columns[index]] = text;
                        }
                    }

                    rows.Add(value);
                }
            }

            TdDecorations.SetHourTextSourceColumns(set, ctx.ItemInstance, columns);
            TdDecorations.SetHourTextRows(set, ctx.ItemInstance, columns, rows);
        }

        /// <summary>
        /// Lets a wrapper node expose the columns and rows of the query it wraps; if that query
        /// recorded no columns nothing is copied, and rows are copied only when present.
        /// </summary>
        private static void CopyColumns(ICompound node, ICompound query, T12PreProcessContext ctx)
        {
            var columns = TdDecorations.GetHourTextSourceColumns(query, ctx.ItemInstance);
            if (columns == null)
            {
                return;
            }

            TdDecorations.SetHourTextSourceColumns(node, ctx.ItemInstance, columns);
            var rows = TdDecorations.GetHourTextRows(query, ctx.ItemInstance);
            if (rows != null)
            {
                TdDecorations.SetHourTextRows(node, ctx.ItemInstance, columns, rows);
            }
        }
    }
}
