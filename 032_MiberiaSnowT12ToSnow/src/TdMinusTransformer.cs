/*
 * Handles any `SqlSetOperation` in the JavaScript output by passing the whole node to the shared
 * helper. The helper converts it to SQL and adds the resulting JavaScript statement to the target.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdMinusTransformer : TdBaseTransformAstDelegate<SqlSetOperation, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MINUS;

        protected override void Transform(SqlSetOperation node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // Only the priority property separates this delegate from the MINUS ALL one; the
            // conversion step is the same.
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
