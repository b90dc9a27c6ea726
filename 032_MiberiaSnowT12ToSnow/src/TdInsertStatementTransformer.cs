/*
 * Handles SQL INSERT statements in the T12->Javascript pass by passing the node, the target slot
 * and the context to TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat. It adds no
 * logic of its own beyond its declared priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdInsertStatementTransformer : TdBaseTransformAstDelegate<SqlInsertStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }

        protected override void Transform(SqlInsertStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
