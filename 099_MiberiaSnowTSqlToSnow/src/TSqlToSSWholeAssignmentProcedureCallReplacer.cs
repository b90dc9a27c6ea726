/*
 * Replaces, at critical priority, a T-SQL SET of a local variable whose value is a recognized and
 * admitted whole-assignment procedure call. The base assignment replacement runs first. If the
 * source node matches the shape and the result assigns to a plain name, a call is built from the
 * assigned expression with the target as a host parameter. Otherwise the base result is returned
 * with a calls-inside-queries issue above it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSWholeAssignmentProcedureCallReplacer : TSqlToSSAssignReplacer
    {
        [ImportingConstructor]
        public TSqlToSSWholeAssignmentProcedureCallReplacer(
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
            ITSqlRuntimeAssembledSqlLowerer runtimeAssembledSqlLowerer,
            IDynamicTSqlTransformationHelper dynamicSql)
            : base(procedureVariableTransformationProvider, runtimeAssembledSqlLowerer, dynamicSql)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.CriticalPriority;

        protected override bool IsApplicable(TSqlSetLocalVariableStatement node, TSqlToSnowContext context)
            => base.IsApplicable(node, context)
                && TSqlWholeAssignmentCallShape.TryRecognize(node, out var call)
                && TSqlWholeAssignmentCallShape.IsAdmitted(call, context);

        protected override bool ReplaceTopLevel(
            TSqlSetLocalVariableStatement node,
            TSqlToSnowContext ctx,
            out SqlStat result)
        {
            // Recognition uses the context's original node when it is a SET statement and falls
            // back to the current node otherwise.
            var sourceNode = ctx.OriginalNode as TSqlSetLocalVariableStatement ?? node;
            // The base replacement always runs, so that replaced exists for both the success path
            // and the fallback; the fallback returns this call's result flag.
            var handled = base.ReplaceTopLevel(node, ctx, out var replaced);

            if (TSqlWholeAssignmentCallShape.TryRecognize(sourceNode, out var call)
                && replaced is SfAssignStat { Name: SqlName targetName })
            {
                // The assignment target becomes a host parameter name, which the built call
                // receives along with the assigned expression.
                var hostName = Sql.HostParameterName(targetName.ToNameExpr());
                if (TSqlWholeAssignmentCallShape.TryBuildCall(call, ((SfAssignStat)replaced).Expr, hostName, ctx, out var sfCall))
                {
                    result = sfCall;
                    return true;
                }
            }

            // Reached when the source does not match the shape, when replaced is not an assignment
            // to a SqlName, or when TryBuildCall fails.
            EwiProcessor.AddEwiDecoration(replaced,
                ctx,
                IssueName.CallsInsideQueries,
                Zenletia.Common.AST.CommentPos.Above,
                "CALLING PROCEDURES INSIDE QUERIES");
            result = replaced;
            return handled;
        }
    }
}
