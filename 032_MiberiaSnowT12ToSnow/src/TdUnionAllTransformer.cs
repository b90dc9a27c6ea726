/*
 * Emits a set-operation part as a converted Snow SQL JavaScript statement, but only when its
 * operator is a union.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdUnionAllTransformer
    : TdBaseTransformAstDelegate<SqlSetOperationPart, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override bool IsApplicable(SqlSetOperationPart delegator, T12ToJsTransformerContext context)
    {
        // Only the operator's type is tested; parts whose operator is not a SqlUnion are left
        // alone by this delegate.
        return delegator.Operator is SqlUnion;
    }

    protected override void Transform(
    SqlSetOperationPart node,
    IBuilderSlot target,
    T12ToJsTransformerContext ctx)
    {
        TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
    
}
