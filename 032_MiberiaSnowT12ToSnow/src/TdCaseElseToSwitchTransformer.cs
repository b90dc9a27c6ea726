/*
 * Turns the ELSE branch of a CASE statement that has a value to match into the default section of
 * a JavaScript switch. IsApplicable accepts the node only when context.Parent is a
 * SqlCaseStatement with ValueToMatch, the same shape TdCaseStatementToSwitchTransformer turns into
 * a switch. Transform builds the section and appends it to the target. ExitNode then ends that
 * section with a break.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCaseElseToSwitchTransformer : TdBaseTransformAstDelegate<SqlCaseElseStatement, T12ToJsTransformerContext, CaseElseLocalContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.Higher; } }

        protected override bool IsApplicable(SqlCaseElseStatement delegator, T12ToJsTransformerContext context, out CaseElseLocalContext localCtx)
        {
            localCtx = new CaseElseLocalContext();

            var matchValue = (context.Parent as SqlCaseStatement);
            if (matchValue != null)
            {
                return matchValue.ValueToMatch.HasValue;
            }

            return false;
        }

        protected override void Transform(SqlCaseElseStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref CaseElseLocalContext localCtx)
        {
            var caseSection = new JSSwitchSection.Builder();

            caseSection.LabelsBuilder.Add(JSEmit.Instance.DefaultCase());

            // The branch statements go into the section's own statement list, and ExitNode appends
            // the break to that same list.
            node.Stats.SetTarget(caseSection.StatsBuilder, ctx);
            // Only a target that is a sequence of switch sections receives the section, such as
            // the SectionsBuilder the switch transformer passes. Otherwise the section is dropped
            // and SwitchSection stays null.
            if (target is ISequenceBuilder<JSSwitchSection> caseSections)
            {
                caseSections.AddWithBuilder(caseSection);
                localCtx.SwitchSection = caseSection;
            }
        }

        protected override void ExitNode(SqlCaseElseStatement node, T12ToJsTransformerContext ctx, ref CaseElseLocalContext localCtx)
        {
            // When Transform added no section, SwitchSection is null and no break is emitted.
            localCtx.SwitchSection?.StatsBuilder.Add(JSEmit.Instance.Break());
        }
    }
}
