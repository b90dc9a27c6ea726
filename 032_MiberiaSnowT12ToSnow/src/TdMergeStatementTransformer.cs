/*
 * Converts a MERGE statement in the JavaScript output by passing the whole node to the shared
 * helper. That helper produces SQL for the node and adds a JavaScript statement to the target.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdMergeStatementTransformer : TdBaseTransformAstDelegate<TdMergeStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MERGE_STAT;
        protected override void Transform(TdMergeStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // No merge-specific handling happens here. All of the conversion is done by the shared
            // helper.
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
