/*
 * Routes SQL IF statements in the T12->Javascript pass to the shared
 * IfStatementTransformer.TransformIfStatement, passing the node, the target slot and the context
 * through unchanged. This class adds nothing beyond its declared priority.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdIfStatementTransformer : TdBaseTransformAstDelegate<SqlIfStatement, T12ToJsTransformerContext>
    {

        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }

        protected override void Transform(SqlIfStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            IfStatementTransformer.TransformIfStatement(node, target, ctx);
        }

    }
}
