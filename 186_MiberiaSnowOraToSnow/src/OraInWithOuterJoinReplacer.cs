/*
 * Replaces an IN predicate that has an outer-join child with the result of the shared outer-join
 * condition transform.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraInWithOuterJoinReplacer : OraSingleReplaceAstDelegate<SqlInPredicate, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlInPredicate node, OraToSnowContext context)
        {
            return SelectOuterJoinTransformationUtils.ChildIsOuterJoin(node, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlInPredicate node, OraToSnowContext ctx)
        {
            return SelectOuterJoinTransformationUtils.TransformOuterJoinCondition(node, ctx);
        }
    }
}
