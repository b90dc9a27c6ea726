/*
 * Rewrites a safe-cast node with a plain type target into a try-cast call. Any operand the type
 * solver does not report as String is first wrapped in ToVarchar, so the try-cast always receives
 * text. Other target forms keep the node and gain an unsupported-syntax issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.FriendlyNameManager;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSafeCastFunctionReplacer : SingleReplaceAstDelegate<BQSafeCast, SqlExpr, BQToSnowContext>
    {
        protected override SqlExpr NewNode(BQSafeCast node, BQToSnowContext ctx)
        {
            var operand = node.CastOperand.Operand;
            if (node.Target is SqlCastTargetType castType)
            {
                // The property pattern is also true when the solver returns null, so an operand of
                // unknown type is wrapped too; an operand resolved as String is passed as is.
                SqlExpr coerceOrIdentity = ctx.TypeSolver.GetType((SqlExpr)operand.Value, null!) is not { Value: SqlType.String }
                    ? Sql.FunctionExpr(Sql.SingleNameExpr(FunctionNames.ToVarchar), Sql.ArgumentList([Sql.Argument((SqlExpr)operand.Value)]))
                    : (SqlExpr)operand.Value;
                return Sf.TryCastFunction(coerceOrIdentity, castType.TypeTarget);
            }

            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedSyntaxError, CommentPos.Right, node.GetFriendlyName());
            return node;
        }
    }
}
