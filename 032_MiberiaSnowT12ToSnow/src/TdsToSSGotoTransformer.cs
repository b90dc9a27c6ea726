/*
 * Rewrites a script GOTO into Snowflake control flow. This happens only in supported units and
 * only when a section name can be derived from the GOTO. In units with labels, the jump is
 * emulated by assigning the target name to SC_LABEL and then issuing CONTINUE, or by issuing BREAK
 * when the resolver succeeds but returns no label. In other units, the target section is called as
 * a routine and followed by RETURN 'PROCESS FINISHED'. Comments cut from the GOTO are attached to
 * the first emitted statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Transforms <see cref="TdsGoto"/> to a label jump or a routine invocation
    /// </summary>
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSGotoTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.SC_MED; }

        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context) 
            => context.IsSupportedScriptToSnow && delegator.Statement is TdsGoto tdsGoto && TdsDotCommandSection.NameOf(tdsGoto) != null;

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var gotoStat = (TdsGoto)node.Statement;
            string labelName = null;

            // If LabelSections is null, the comparison with true yields false, and labelName stays
            // null.
            bool canResolveGoto = ctx.LabelSections?.TryResolveJump(gotoStat, out labelName) is true;

            // The comments are removed from the GOTO node here so they can be reattached to the
            // first output statement.
            var comments = CommentUtils.CutNodeComments(ref gotoStat, EmbeddedCommentsBehavior.All);

            // The name is read from gotoStat after the ref call, which may have replaced that
            // reference.
            var routineName = TdsDotCommandSection.NameOf(gotoStat);

            if (ctx.UnitHasLabels)
            {
                if (canResolveGoto && labelName is null)
                {
                    // GOTO LABELRETENTION happenning on the last label of the script. This behaves as break
                    var breakingStatement = Sql.FlowInterruptionStatement(FlowInterruptionAction.Break);
                    var sfBreak = Sf.Stat(breakingStatement, true, comments.ToCommentsStruct());
                    target.Add(sfBreak);
                    return;
                }

                // A resolved label name takes precedence. When resolution fails, the GOTO's
                // section name becomes the SC_LABEL value.
                var set = Sf.Stat(
                    Sf.AssignStat(Sql.SimpleName("SC_LABEL"), Sql.LiteralExpr(labelName ?? routineName)),
                    true,
                    comments.ToCommentsStruct());

                // CONTINUE carries no comments, because they are already attached to the SC_LABEL
                // assignment.
                var sfContinue = Sf.Stat(
                    Sql.FlowInterruptionStatement(FlowInterruptionAction.Continue),
                    true);

                target.Add(set);
                target.Add(sfContinue);
                return;
            }

            var inv = Sql.RoutineInvocation(Sql.SimpleName(routineName), Sql.ArgumentList());
            var sfGoto = Sf.Stat(Sql.Call(inv), true, comments.ToCommentsStruct());
            var sfReturn = Sf.Stat(Sql.ReturnStatement(Sql.LiteralExpr("PROCESS FINISHED")), true);

            target.Add(sfGoto);
            target.Add(sfReturn);
        }
    }
}
