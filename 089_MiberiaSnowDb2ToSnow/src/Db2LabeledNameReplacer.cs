/*
 * Renames names used inside labeled DB2 blocks by prefixing them with the label, so a variable x
 * in block L1 becomes L1_x. It relies on the label stack and the label-to-variables map that
 * Db2LabeledStatReplacer fills while it visits a labeled statement. It also relies on decorations
 * that mark names referenced outside a block. Expression names are rebuilt as plain name
 * expressions, or as host parameter names when they are valid bindings.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Db2ToSnow.Decorations;

using Zenletia.Common.Tools.Composition;

using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2LabeledNameReplacer : SingleReplaceAstDelegate<ISqlName, ISqlName, Db2ToSnowContext> {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;//Enter operation priority

        protected override bool IsApplicable(ISqlName node, Db2ToSnowContext context) {
            // Outside any labeled statement the stack is empty and nothing is renamed.
            if (context.LabelNames.Count == 0) return false;

            // Only the variable set of the innermost label is consulted; other names match only
            // through the outside-reference decoration.
            var blockLabelName = context.LabelNames.Peek();
            context.LabelBlocks.TryGetValue(blockLabelName, out var referencedVars);

            return (referencedVars != null && referencedVars.Contains(node.GetName())) ||
                    Db2Decorations.IsReferencedOutsideBlock(node,context.ItemInstance);
        }

        protected override ISqlName NewNode(ISqlName node, Db2ToSnowContext ctx) {
            // A qualified name such as L1.x keeps its own left part L1, while an unqualified x
            // takes the innermost label as its prefix.
            var leftPart = NameManipulationUtils.GetLeftPart(node)?.GetName(NameFormat.PartialTokenString)
                          ?? ctx.LabelNames.Peek();
            var rightPart = NameManipulationUtils.GetRightPart(node)?.GetName(NameFormat.PartialTokenString)
                            ?? node.GetName();
            // For example, the parts L1 and x give L1_x.
            var resultName = leftPart + '_' + rightPart;

            // Names that are not expressions become simple names, and no binding check is done for
            // them.
            if (node is not SqlExpr nodeAsExpr) {
                return Sql.SimpleName(resultName);
            }
            var clearedEnclosedName = Sql.SingleNameExpr(resultName);

            // A name that is not a valid binding stays a plain name expression; a valid one is
            // wrapped as a host parameter.
            if(!IsValidBinding(node, ctx))
                return clearedEnclosedName;

            return Sql.HostParameterName(clearedEnclosedName);
        }

        private static bool IsValidBinding(ISqlName node, Db2ToSnowContext ctx) =>
            Db2BindingManager.Instance.IsBinding(node, ctx.ItemInstance) && !Db2BindingManager.Instance.MustNotBeBinded(node, ctx.ItemInstance);
    }
}
