/*
 * Replaces a BETWEEN predicate that has an outer-join child with whatever
 * SelectOuterJoinTransformationUtils.TransformOuterJoinCondition returns for it.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraBetweenWithOuterJoinReplacer : OraSingleReplaceAstDelegate<SqlBetweenPredicate, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlBetweenPredicate node, OraToSnowContext context)
        {
            return SelectOuterJoinTransformationUtils.ChildIsOuterJoin(node, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlBetweenPredicate node, OraToSnowContext ctx)
        {
            return SelectOuterJoinTransformationUtils.TransformOuterJoinCondition(node, ctx);
        }
    }
}
