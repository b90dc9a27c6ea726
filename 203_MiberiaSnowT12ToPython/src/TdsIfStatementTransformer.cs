/*
 * Converts an IF node into a Python if statement and attaches the original comments to it. The
 * node's condition and instruction are transformed into the new statement's condition slot and
 * then-branch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsIfStatementTransformer : TdBaseTransformAstDelegate<TdsIf, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsIf node, IBuilderSlot target, Miberia.Snow.T12ToSnow.T12ToPythonContext ctx)
        {
            // Comments are copied rather than cut, as set by ctx.EmbeddedCommentsBehavior.
            var comments = CommentUtils.CopyNodeComments(node, ctx.EmbeddedCommentsBehavior);


            // Because of the null-conditional calls, if AddStat yields null then ifStatement,
            // conditionSlot and bodySeq are all null and are passed on as such.
            var ifStatement = target.AddStat(PyIf2.Factory)
                ?.AddOriginalComments<PyIf2.Builder, PyIf2>(comments, PyLanguageServices.Instance);

            var conditionSlot = ifStatement?.GetConditionSlot();
            var bodySeq = ifStatement?.GetThenBuilder().StatsBuilder;
            // PyDefaults.DefaultCondition goes to SetTarget together with the condition slot. The
            // instruction goes into the statement list of the then-branch.
            node.Conditions.SetTarget(conditionSlot, PyDefaults.DefaultCondition, ctx);
            node.Instruction.SetTarget(bodySeq, ctx);
        }

    }

}
