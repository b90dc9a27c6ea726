/*
 * Handles MINUS set nodes (`SqlMinusSet`) in the JavaScript output. The whole node goes to the
 * shared helper, which emits it as a SQL-backed JavaScript statement in the target slot.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdMinusAllStatementTransformer : TdBaseTransformAstDelegate<SqlMinusSet, T12ToJsTransformerContext>
    {

        public override PriorityLevel SCPriority => PriorityLevel.MINUS_ALL;

        /// <summary>
        /// The node's operands are not inspected here. The helper handles the complete set
        /// expression.
        /// </summary>
        protected override void Transform(SqlMinusSet node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }

    }
}
