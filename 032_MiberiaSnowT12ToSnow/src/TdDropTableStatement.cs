/*
 * Sends each TdDropTable node, at highest priority, through
 * TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat with the target and context
 * unchanged, adding no logic of its own.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdDropTableStatement: TdBaseTransformAstDelegate<TdDropTable, T12ToJsTransformerContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override void Transform(TdDropTable node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
