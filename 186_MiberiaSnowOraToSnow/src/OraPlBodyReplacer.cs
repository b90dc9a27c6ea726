/*
 * Rebuilds each PL/SQL body. EnterNode pushes the context's pending-statement list and procedure
 * call capture count onto stacks and resets them, so statements queued while children are
 * converted are gathered per body. NewNode pops those saved values back, then emits the queued
 * statements first. For each statement it adds any sequence currval set statements and procedure
 * call capture recorded on the matching original statement, then hoisted binds, then the statement
 * itself. It appends a return of call_results for anonymous call-result blocks, pairs commits and
 * rollbacks, guarantees a non-empty body and may drop an error-logging handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlBodyReplacer : OraSingleReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>
    {
        protected override void EnterNode(OraPlBody node, OraToSnowContext ctx)
        {
            // The outer body's values are saved here and restored by the pops in NewNode, so
            // nested bodies do not mix their queued statements.
            ctx.PlBodyStatsState.Push(ctx.StatsToBeAddedToPlBody);
            ctx.StatsToBeAddedToPlBody = new List<ISqlStatement>();
            ctx.ProcedureCallCaptureCountState.Push(ctx.ProcedureCallCaptureCount);
            ctx.ProcedureCallCaptureCount = 0;
            base.EnterNode(node, ctx);
        }

        protected override OraPlBody NewNode(OraPlBody node, OraToSnowContext ctx)
        {
            Zenletia.Common.AST.Location loc = default;
            var prependedStatements = ctx.StatsToBeAddedToPlBody;
            // The pop is guarded by Count, so a body with no saved state keeps the current values.
            if (ctx.PlBodyStatsState.Count > 0)
            {
                ctx.StatsToBeAddedToPlBody = ctx.PlBodyStatsState.Pop();
            }
            if (ctx.ProcedureCallCaptureCountState.Count > 0)
            {
                ctx.ProcedureCallCaptureCount = ctx.ProcedureCallCaptureCountState.Pop();
            }

            var originalStatements = node.Stats.ToList();
            var newStatements = new List<ISqlStatement>();
            foreach (var stat in prependedStatements)
            {
                newStatements.Add(BaseReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>.Sf.Stat(stat, true));
            }

            // Decorations are read from ctx.OriginalNode's statements and matched to node's
            // statements by index, and the bounds checks skip any index past its end.
            var transformedStatements = (ctx.OriginalNode as OraPlBody)?.Stats.ToList();

            var parentBlock = ctx.Parent as OraPlSqlBlock;
            // This is true only when the parent block is the top block and has no declare section.
            bool isTopLevelCallResultBody = parentBlock != null
                && ReferenceEquals(parentBlock, ctx.TopBlock)
                && !parentBlock.DeclareSection.HasValue;

            for (int i = 0; i < originalStatements.Count; i++)
            {
                if (transformedStatements != null && i < transformedStatements.Count)
                {
                    var seqCaptures = transformedStatements[i].GetSequenceCurrvalSetStatements(ctx.ItemInstance);
                    if (seqCaptures != null)
                    {
                        Zenletia.Common.AST.HSpacing callerSpacing = null;
                        // Spacing is taken only for statements after the first, from the original
                        // statement at the same index, and it stays null if no location is found.
                        if (isTopLevelCallResultBody && i > 0)
                        {
                            var precedingTransformed = transformedStatements[i];
                            if (precedingTransformed.GetLocation(ctx.CurrentFileLocator, out loc))
                                callerSpacing = loc.HSpacing;
                        }
                        foreach (var sc in seqCaptures)
                        {
                            newStatements.Add(BaseReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>.Sf.Stat(
                                OraSequenceCurrvalCaptureHelper.BuildSetStatement(sc.SequenceName, sc.VariableName, callerSpacing)));
                        }
                    }
                }

                if (transformedStatements != null && i < transformedStatements.Count)
                {
                    var capture = transformedStatements[i].GetProcedureCallCaptureStatement(ctx.ItemInstance);
                    if (capture != null)
                    {
                        newStatements.Add(BaseReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>.Sf.Stat(capture));
                    }
                }

                // Hoisted binds and captures are inserted before the statement itself is appended.
                OraProcedureCallCaptureHelper.InjectHoistedBindsAndCaptures(newStatements, originalStatements[i], ctx.ItemInstance);
                newStatements.Add(originalStatements[i]);
            }
            // The return of call_results is added last, after all statements.
            if (ctx.Parent is OraPlSqlBlock block && block.IsAnonymousCallResultDeclaration(ctx.ItemInstance))
            {
                newStatements.Add(BaseReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>.Sf.Stat(
                    BaseReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>.Sql.ReturnStatement(
                        BaseReplaceAstDelegate<OraPlBody, OraPlBody, OraToSnowContext>.Sql.SingleNameExpr("call_results")), true));
            }

            var pairedNewStatements = OraAutonomousScopedTransactionHelper.PairCommitRollbackUnits(
                newStatements, ctx);
            pairedNewStatements = Miberia.Snow.Common.EmptyBranchGuard.EnsureNonEmpty(
                pairedNewStatements, ctx.ItemInstance);

            // When node has a handler clause, ctx.OriginalNode is assumed to be an OraPlBody, or
            // this cast throws.
            var originalExceptionHandlerSection = node.ExceptionHandlerClause.Value != null
                ? ((OraPlBody)ctx.OriginalNode).ExceptionHandlerClause.Value
                : null;
            // The handler section is dropped when the original is a for-all error-logging handler,
            // and otherwise the converted handler is kept.
            var preservedExceptionHandlerSection = originalExceptionHandlerSection != null
                && originalExceptionHandlerSection.IsForAllErrorLoggingHandler(ctx.ItemInstance)
                    ? null
                    : node.ExceptionHandlerClause.Value;

            return node.Copy(pairedNewStatements.ToSeq(), preservedExceptionHandlerSection, null, ctx);
        }
    }
}
