/*
 * Converts an UPDATE statement of the source dialect into Snow SQL and adds it to the target as a
 * JavaScript statement, using the shared utility.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class UpdateStatement1 : TdBaseTransformAstDelegate<TdUpdateStatement, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override void Transform(TdUpdateStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
}
