/*
 * Hands each table creation, at highest priority, to
 * TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat with the node, target slot and
 * context unchanged.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCreateTableTransformer: TdBaseTransformAstDelegate<SqlCreateTable, T12ToJsTransformerContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override void Transform(SqlCreateTable node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
