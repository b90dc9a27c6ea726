/*
 * Two select-body rewriters for the Ora->Snow conversion, both exported as extensible AST
 * delegates at priority Plus3. The first finds a recorded primary key rewrite plan and swaps the
 * select item at the plan's index for the key columns qualified by the plan's qualifier. The
 * second prepends SC_ROW_UID to a select marked for row id injection and passes asterisk items
 * through a helper that excludes SC_ROW_UID. Each builds a new column list and returns a copy of
 * the node with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces a ROWID select item with the qualified key columns of its table
    /// when a primary key rewrite plan is recorded for the select.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowIdToPrimaryKeySelectReplacer
        : OraSingleReplaceAstDelegate<OraSelectBody, SqlSelectBody, OraToSnowContext>
    {
        public override PriorityLevel SCPriority
            => PriorityLevel.Plus3;

        protected override bool IsApplicable(OraSelectBody node, OraToSnowContext context)
            => OraRowIdPrimaryKeyRewritePlan.Read(node, context.ItemInstance) != null;

        protected override SqlSelectBody NewNode(OraSelectBody node, OraToSnowContext ctx)
        {
            // When the current node yields no plan, the plan read from the context's original node
            // is used instead.
            var plan = OraRowIdPrimaryKeyRewritePlan.Read(node, ctx.ItemInstance)
                ?? OraRowIdPrimaryKeyRewritePlan.Read(ctx.OriginalNode as OraSelectBody, ctx.ItemInstance);
            if (plan == null)
                return node;

            var columns = node.Columns.ToList();
            // An index outside the list returns the node unchanged instead of letting RemoveAt
            // throw.
            if (plan.SelectItemIndex < 0 || plan.SelectItemIndex >= columns.Count)
                return node;

            var replacement = new List<SqlExpr>();
            foreach (var keyColumn in plan.KeyColumns)
            {
                replacement.Add(Sql.MemberAccessExpr(
                    Sql.SingleNameExpr(plan.Qualifier),
                    Sql.SimpleName(keyColumn)));
            }

            // Example: columns [A, ROWID, B], index 1, qualifier T, keys [ID1, ID2] give [A,
            // T.ID1, T.ID2, B]; with no key columns the item is only removed.
            columns.RemoveAt(plan.SelectItemIndex);
            columns.InsertRange(plan.SelectItemIndex, replacement);

            var output = node.Copy(
                null,
                Sequence.Create<SqlExpr, SqlComma>(columns),
                null,
                ctx);

            return output;
        }
    }

    /// <summary>
    /// Prepends SC_ROW_UID to the select list of a select marked for row id
    /// injection; asterisk columns are rewritten to exclude SC_ROW_UID.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowIdCursorSelectInjectReplacer
        : OraSingleReplaceAstDelegate<OraSelectBody, SqlSelectBody, OraToSnowContext>
    {
        public override PriorityLevel SCPriority
            => PriorityLevel.Plus3;

        protected override bool IsApplicable(OraSelectBody node, OraToSnowContext context)
            => OraDecorations.GetRowIdInjectLocator(node, context.ItemInstance);

        protected override SqlSelectBody NewNode(OraSelectBody node, OraToSnowContext ctx)
        {
            // SC_ROW_UID is added first, so it always leads, and the existing items keep their
            // order after it.
            var columns = new List<SqlExpr>
            {
                Sql.SingleNameExpr(Sql.Ident("SC_ROW_UID"))
            };

            foreach (var expr in node.Columns)
            {
                // Only items reporting an asterisk are rewritten; all other items are kept as they
                // are.
                if (expr is ISqlSelectAllColumns all && all.HasAsterisk)
                {
                    columns.Add(OraRowIdConversionUtils.CreateAsteriskExcludingScRowUid(all));
                    continue;
                }

                columns.Add(expr);
            }

            return node.Copy(
                null,
                Sequence.Create<SqlExpr, SqlComma>(columns),
                null,
                ctx);
        }
    }
}
