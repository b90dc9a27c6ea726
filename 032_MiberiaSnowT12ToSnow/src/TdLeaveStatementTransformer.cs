/*
 * Translates only LEAVE flow-interruption statements into a JavaScript break on the named label.
 * IsApplicable rejects every other action kind, so this class does not handle them.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLeaveStatementTransformer : TdBaseTransformAstDelegate<SqlFlowInterruptionStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }

        protected override bool IsApplicable(SqlFlowInterruptionStatement delegator, T12ToJsTransformerContext context)
        {
            return delegator.Action.Kind == Miberia.AnsiSql.AST.Keyword.Leave;
        }

        protected override void Transform(SqlFlowInterruptionStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // The label gets the same ToUpper and Trim as in TdLabeledStatTransformer, so LEAVE
            // outer emits break OUTER, which matches the generated label.
            target.Add(JSEmit.Instance.Break(node.LabelName.Value.GetName(NameFormat.AsTSqlSource).ToUpper().Trim()));
        }
    }
}
