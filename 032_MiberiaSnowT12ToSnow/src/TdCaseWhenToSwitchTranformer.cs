/*
 * Converts one WHEN branch of a simple SQL CASE, one with a value to match, into a JavaScript
 * switch section. Transform builds a section whose case label comes from the branch's first WHEN
 * expression and whose statements come from the branch body. It then attaches the section to the
 * parent sequence and keeps its builder in the local context. ExitNode later appends a break to
 * that kept builder, so the break lands after everything the branch's children add.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using ExternalSql = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdCaseWhenNodeUsing = ExternalSql.SqlCaseWhenStatement;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSLabeledStat>;
    using TargetNode = Zenletia.JavaScript.AST.JSLabeledStat;
    using TargetNodeBuilder = Zenletia.JavaScript.AST.JSLabeledStat.Builder;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCaseWhenToSwitchTranformer : TdBaseTransformAstDelegate<ExternalSql.SqlCaseWhenStatement, DefaultContext, TdCaseWhenToSwitchLocalContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(TdCaseWhenNodeUsing delegator, DefaultContext context, out TdCaseWhenToSwitchLocalContext localCtx)
        {
            localCtx = default;

            // Applies only when the direct parent is a CASE statement with ValueToMatch set; a
            // searched CASE with no value to match is left to other transformers.
            return context.Parent is ExternalSql.SqlCaseStatement caseSt
                && caseSt.ValueToMatch.HasValue;
        }
        protected override void Transform(TdCaseWhenNodeUsing node, IBuilderSlot target, DefaultContext ctx, ref TdCaseWhenToSwitchLocalContext localCtx)
        {
            var switchSectionbuilder = new JSSwitchSection.Builder();
            var targetBuilder = switchSectionbuilder.LabelsBuilder.AddWithFactory<JSCase, JSCase.Builder>(JSCase.Factory);

            // Only the first entry of CaseExpr becomes the case label; further WHEN expressions
            // are not read here.
            node.CaseExpr[0].SetTarget(targetBuilder.GetExprSlot(), JSDefaults.DefaultCondition, ctx);
            node.Stats.SetTarget(switchSectionbuilder.StatsBuilder, ctx);

            // add statement to the parent
            if (target is ISequenceBuilder<JSSwitchSection> parentSlot)
            {
                parentSlot.AddWithBuilder(switchSectionbuilder);
                // Kept so ExitNode can add the break; this is set only when the target was a
                // switch-section sequence.
                localCtx.SwitchSection = switchSectionbuilder;
            }
            else
            {
                throw new NotImplementedException($"Not implemented concat for target of type {target.GetType()}");
            }
        }

        protected override void ExitNode(TdCaseWhenNodeUsing node, DefaultContext ctx, ref TdCaseWhenToSwitchLocalContext localCtx)
        {
            // The null-conditional adds no break when no section was stored for this node.
            localCtx.SwitchSection?.StatsBuilder.Add(
                JSEmit.Instance.Break());
        }
    }
}
