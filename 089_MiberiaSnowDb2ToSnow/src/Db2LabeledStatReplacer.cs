/*
 * Unwraps DB2 labeled statements by replacing each one with its inner statement, while keeping
 * label state for Db2LabeledNameReplacer. BeforeChildren pushes the label and records its
 * referenced variables before the children are visited. AfterChildren removes both again, so the
 * innermost label is on top of the stack while the block's names are being replaced.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Db2ToSnow.Decorations;

using Zenletia.Common.Tools.Composition;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2LabeledStatReplacer : SingleReplaceAstDelegate<SqlLabeledStat, ISqlStatement, Db2ToSnowContext> {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;//Enter operation priority
        protected override void BeforeChildren(SqlLabeledStat node, Db2ToSnowContext ctx) {
            var labelName = node.Label.LabelName.GetName();
            var referencedVars = Db2Decorations.GetReferencedVariables(node, ctx.ItemInstance);
            // Only labels with referenced variables get a map entry, but the label is pushed in
            // every case.
            if (referencedVars is not null) {
                ctx.LabelBlocks.Add(labelName, referencedVars);

            }
            ctx.LabelNames.Push(labelName);
            base.BeforeChildren(node, ctx);
        }

        protected override ISqlStatement NewNode(SqlLabeledStat node, Db2ToSnowContext ctx) {
            // The label is dropped and only its statement is kept.
            return node.Statement;
        }

        protected override void AfterChildren(SqlLabeledStat node, Db2ToSnowContext ctx) {
            var labelName = node.Label.LabelName.GetName();
            // Remove and Pop undo BeforeChildren, so statements after this block do not see this
            // label.
            ctx.LabelBlocks.Remove(labelName);
            ctx.LabelNames.Pop();

            base.AfterChildren(node, ctx);
        }

    }
}
