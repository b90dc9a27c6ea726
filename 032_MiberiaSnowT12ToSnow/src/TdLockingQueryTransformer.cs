/*
 * Converts a LOCKING query by sending only its wrapped query into the target slot. The locking
 * clause produces no output of its own, and nothing is written when no query is present.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLockingQueryTransformer : TdBaseTransformAstDelegate<TdLockingQuery, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.LOCK;

        protected override void Transform(TdLockingQuery node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (node.Query.HasValue)
            {
                // The inner query is transformed by whichever delegate handles its own node type.
                node.Query.Value.SetTarget(target, ctx);
            }
            
        }
    }
}
