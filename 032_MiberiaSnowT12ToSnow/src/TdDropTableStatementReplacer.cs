/*
 * Sends each SqlDropTableStatement node, at highest priority, through
 * TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat. This uses the same path as the
 * TdDropTable delegate but matches the SqlDropTableStatement node type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdDropTableStatementReplacer : TdBaseTransformAstDelegate<SqlDropTableStatement, T12ToJsTransformerContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override void Transform(SqlDropTableStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
