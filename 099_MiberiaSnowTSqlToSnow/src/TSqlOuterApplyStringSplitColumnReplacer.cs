/*
 * Rewrites a qualified column reference that belongs to a lowered OUTER APPLY string split into a
 * read from the flatten row source. The claim check runs in both IsApplicable and NewNode, so
 * NewNode still returns the node unchanged if no claim is found.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    // Rewrites a qualified column reference claimed by a lowered OUTER APPLY string split
    // (on the node itself or on the original node) into its read from the flatten row source.
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOuterApplyStringSplitColumnReplacer
        : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext context)
            => TryGetClaim(node, context, out _, out _);

        protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            if (!TryGetClaim(node, ctx, out var column, out var projectsName))
            {
                return node;
            }

            // The left part of the qualified name, in ANSI form, names the row source that the
            // column is read from.
            return OuterApplyStringSplitLowerer.BuildColumnRead(
                node.Left.GetName(NameFormat.AnsiName), column, projectsName);
        }

        /// <summary>
        /// The current node is checked first and the original node second. The out values for
        /// column and projectsName come from whichever one holds the claim.
        /// </summary>
        private static bool TryGetClaim(TSqlQualifiedNameExpr node, TSqlToSnowContext context,
            out string column, out bool projectsName)
        {
            if (TSqlOuterApplyStringSplitDecorations.TryGetOuterApplyStringSplitColumn(node,
                    context.ItemInstance, out column, out projectsName))
            {
                return true;
            }

            return context.OriginalNode is TSqlQualifiedNameExpr original &&
                   TSqlOuterApplyStringSplitDecorations.TryGetOuterApplyStringSplitColumn(original,
                       context.ItemInstance, out column, out projectsName);
        }
    }
}
