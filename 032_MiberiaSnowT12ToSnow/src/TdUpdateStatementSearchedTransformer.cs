/*
 * Converts a searched UPDATE statement into Snow SQL and adds it to the target as a JavaScript
 * statement; the shared utility does both the conversion and the emission.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdUpdateStatementSearchedTransformer
    : TdBaseTransformAstDelegate<SqlUpdateStatement, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override void Transform(
    SqlUpdateStatement node,
    IBuilderSlot target,
    T12ToJsTransformerContext ctx)
    {
        TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
}
