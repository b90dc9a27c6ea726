using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// USING clause items inside Oracle <c>EXECUTE IMMEDIATE</c>: parameter modes are dropped;
    /// when an OUT mode is present the modes are kept as comments and an EWI
    /// <c>IN/OUT MODES FOR USING CLAUSE BIND PARAMETERS</c> is added. Arguments that cannot be
    /// bound as-is are hoisted into a bind declaration when possible, otherwise flagged.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSUsingClauseItemReplacer : OraToSSSingleReplaceAstDelegate<OraPlUsingClauseItem, OraPlUsingClauseItem, OraToSnowContext>
    {
        private const string ExecuteUsingClauseParameterModesNotSupported = "IN/OUT MODES FOR USING CLAUSE BIND PARAMETERS";

        private const string CommentedInMode = "IN";
        private const string CommentedOutMode = "OUT";

        protected override OraPlUsingClauseItem NewNode(OraPlUsingClauseItem node, OraToSnowContext ctx)
        {
            var decision = Decide(node.Argument, ctx);
            var argumentChanged = decision.Argument != node.Argument;
            // The original node is reused only when nothing changes; otherwise it is rebuilt
            // without mode keywords.
            var updated = !argumentChanged && !node.In.HasValue && !node.Out.HasValue
                ? node
                : Ora.PlUsingClauseItem(decision.Argument, @in: false, @out: false);

            // Modes are only commented and flagged when OUT is present; a lone IN mode is dropped
            // silently.
            var markupDropped = node.Out.HasValue;
            if (markupDropped)
            {
                if (node.In.HasValue)
                {
                    // IN is applied first so that, with OUT added next to the left, the comments
                    // read IN then OUT, matching the original order.
                    updated = NodeCommentsUtils.ApplyBlockCommentToSqlNodeLeft(CommentedInMode, updated, null);
                }

                updated = NodeCommentsUtils.ApplyBlockCommentToSqlNodeLeft(CommentedOutMode, updated, null);

                EwiProcessor.AddEwiDecoration(
                    updated,
                    ctx,
                    IssueName.SqlNotSupported,
                    CommentPos.Before,
                    ExecuteUsingClauseParameterModesNotSupported);
            }

            if (decision.Unsupported)
            {
                EwiProcessor.AddEwiDecoration(
                    updated,
                    ctx,
                    IssueName.FunctionalityNotYetImplemented,
                    CommentPos.Before);
            }

            if (decision.HoistedDeclaration is not null)
            {
                // The hoisted declaration is attached to the item so the EXECUTE IMMEDIATE
                // lowering can pick it up and re-attach it.
                OraDecorations.AddUsingClauseBindDeclaration(updated, ctx.ItemInstance, decision.HoistedDeclaration);
            }

            return updated;
        }

        private (SqlExpr Argument, bool Unsupported, SqlStat? HoistedDeclaration) Decide(SqlExpr argument, OraToSnowContext ctx)
        {
            // Without the original item there is no way to judge the argument, so it is flagged as
            // unsupported.
            if (ctx.OriginalNode is not OraPlUsingClauseItem original)
            {
                return (argument, Unsupported: true, null);
            }

            // Both the original and converted argument are checked, since conversion alone may
            // change whether the argument can be bound directly.
            if (OraUsingClauseBindHoistHelper.IsBindableAsIs(original.Argument, argument))
            {
                return (argument, Unsupported: false, null);
            }

            // A non-trivial input is pre-computed into a hoisted bind when the position
            // allows a declaration; otherwise it is marked unsupported so the EWI fires.
            if (OraUsingClauseBindHoistHelper.IsInjectablePosition(ctx) &&
                OraUsingClauseBindHoistHelper.TryBuildHoistedBind(argument, original.Argument, ctx,
                    out var bindRef, out var bindDecl))
            {
                return (bindRef, Unsupported: false, HoistedDeclaration: bindDecl);
            }

            return (argument, Unsupported: true, null);
        }
    }

    /// <summary>
    /// Rebuilds a <see cref="SqlUsing"/> clause with its items on new lines and a leading space.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSUsingClauseReplacer : OraToSSSingleReplaceAstDelegate<SqlUsing, SqlUsing, OraToSnowContext>
    {
        protected override SqlUsing NewNode(SqlUsing node, OraToSnowContext ctx) =>
            Sql.Using(true, node.Arguments, true);
    }
}
