/*
 * Turns a CASE statement with a value to match into a JavaScript switch on that value; searched
 * CASE statements go to TdCaseStatementToIFTransformer. The WHEN cases and the ELSE are both sent
 * into the switch's SectionsBuilder, where TdCaseElseToSwitchTransformer adds the ELSE as the
 * default section. The switch is then added to the target.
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
    public class TdCaseStatementToSwitchTransformer : TdBaseTransformAstDelegate<SqlCaseStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.Higher; } }

        protected override bool IsApplicable(SqlCaseStatement delegator, T12ToJsTransformerContext context)
        {
            return delegator.ValueToMatch.HasValue;
        }

        protected override void Transform(SqlCaseStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var switchBuild = new JSSwitch.Builder();

            node.ValueToMatch.Value.SetTarget(switchBuild.GetExprSlot(), JSDefaults.DefaultCondition, ctx);

            SequenceBuilder<JSSwitchSection> sectionToAdd = switchBuild.SectionsBuilder;

            node.WhenCases.SetTarget(sectionToAdd, ctx);

            // The null-conditional skips this when ElseCase holds no node, and the switch then has
            // no default section.
            node.ElseCase.Value?.SetTarget(sectionToAdd, ctx);



            target.AddWithBuilder<JSSwitch, JSSwitch.Builder>(switchBuild);

        }
    }

    public struct TdCaseWhenToSwitchLocalContext
    {
        public JSSwitchSection.Builder SwitchSection { get; set; }
    }
}
