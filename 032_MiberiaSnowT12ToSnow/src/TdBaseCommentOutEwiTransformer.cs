/*
 * Base for transforms that replace a node with a placeholder statement and put a block comment
 * above it. That comment holds an issue (EWI) message and the node's source printed with
 * block-comment awareness. Subclasses choose the issue by overriding IssueToApply. They choose its
 * arguments through EwiArguments or GetEwiArguments, and they can override CreateReplacement to
 * change the placeholder.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdBaseCommentOutEwiTransformer<TDelegator> : TdBaseTransformAstDelegate<TDelegator, T12ScriptsToSnowTransformerContext>
        where TDelegator : class, IAst, ICompound
    {
        protected virtual IssueName IssueToApply => IssueName.UCMAnalysisISNotImplemented;

        protected virtual string[] EwiArguments => Array.Empty<string>();

        protected override void Transform(TDelegator node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var ewi = EwiProcessor.ProcessEWI(
                node,
                ctx,
                IssueToApply,
                GetEwiArguments(node));
            var sourceCode = CommonUtils.PrettyPrintBlockCommentAware(node, ctx.CurrentFileLocator);
            var replacement = CreateReplacement(node, ctx);

            // The list order puts the issue message first and the original source second in the
            // comment.
            replacement = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(
                new List<string> { ewi, sourceCode },
                replacement);

            TargetUtils.Add(target, replacement);
        }

        protected virtual ICompound CreateReplacement(TDelegator node, T12ScriptsToSnowTransformerContext ctx)
        {
            // Only the default not-implemented issue gets this check; when the node is an IF's
            // instruction, a null statement is emitted instead of an empty query.
            if (IssueToApply == IssueName.UCMAnalysisISNotImplemented && TdBaseCommentOutEwiTransformer<TDelegator>.IsIfInstruction(node, ctx))
            {
                return Sf.Stat(Sql.NullStatement());
            }
            return Sf.EmptyQuery();
        }

        protected virtual string[] GetEwiArguments(TDelegator node)
        {
            return EwiArguments;
        }

        private static bool IsIfInstruction(TDelegator node, T12ScriptsToSnowTransformerContext ctx)
        {
            // Only the nearest TdsIf ancestor is checked. The node counts as its instruction
            // either directly or as the statement wrapped by a TdsStatementSColon instruction.
            TdsIf tdsIf = ctx.GetParents().FirstOfType<TdsIf>(ctx);
            if (tdsIf == null) return false;
            if (tdsIf.Instruction == node) return true;
            return tdsIf.Instruction is TdsStatementSColon s && s.Statement == node;
        }
    }
}
