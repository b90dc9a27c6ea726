/*
 * Turns a source concatenation node into a target SQL concatenation. Each operand first goes
 * through an additive-operand helper. When the node came from a split identifier, the result also
 * carries an issue decoration that marks the transformation as uncertain.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Expressions;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.T12Data.Sql.Ast.TdConcatenation,
    Miberia.AnsiSql.AST.SqlConcatenation,
    Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext
>;
namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdConcatenationReplacer : TdSingleReplaceAstDelegate<
    TdConcatenation,
    SqlConcatenation,
    T12ToSnowReplacerContext
>
    {
        protected override SqlConcatenation NewNode(TdConcatenation node, T12ToSnowReplacerContext ctx)
        {
            // The helper's result is used when it is non-null; otherwise the original operand is
            // kept as it is. The right operand is handled the same way.
            var left = TdConcatenationAdditiveOperand.ParenthesizeIfAdditive(node.Left) ?? node.Left;
            var right = TdConcatenationAdditiveOperand.ParenthesizeIfAdditive(node.Right) ?? node.Right;
            SqlConcatenation result = Sql.Concatenation(left, right);
            // Only nodes flagged as coming from an identifier split get the decoration; every
            // other node converts without a warning.
            if (node.FromIdentifierSplit)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UncertainConcatenationTransformation);
            }
            return result;
        }
    }
}
