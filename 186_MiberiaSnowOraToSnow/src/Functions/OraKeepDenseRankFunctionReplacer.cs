/*
 * Handles Oracle KEEP (DENSE_RANK ...) aggregates that the enclosing SELECT rewrite does not
 * cover. The function is left as it is, its KEEP part gets an unsupported-function marker, and the
 * original node is marked as pending.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraKeepDenseRankFunctionReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlCompositeFunction, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;
        protected override bool IsApplicable(SqlCompositeFunction node, OraToSnowContext context)
        {
            /* Skip this handler when the nearest SELECT will rewrite this node. */
            return FunctionArgumentUtils.GetFirstPostFunctionOfType<OraKeepDenseRank>(node) != null
                && !OraKeepDenseRankSelectReplacer.NearestSelectWillRewrite(context);
        }

        protected override SqlCompositeFunction NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            // Repeats the IsApplicable lookup to find the KEEP part to decorate.
            var keepDenseRankNode = FunctionArgumentUtils.GetFirstPostFunctionOfType<OraKeepDenseRank>(node);

            EwiProcessor.AddEwiDecoration(keepDenseRankNode, ctx, IssueName.UnsupportedFunctionKeep);
            ((SqlFunctionExpr)(object)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);

            // The node itself is returned unchanged, so the rewrite consists only of the
            // decorations above.
            return node;
        }
    }
}
