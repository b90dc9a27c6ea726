/*
 * Converts a WITH statement with common table expressions into Snow SQL and adds it to the target
 * as one JavaScript statement, using the shared utility.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdWithModifierTransformer
    : TdBaseTransformAstDelegate<SqlWithCte, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override void Transform(SqlWithCte node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
        TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
}
