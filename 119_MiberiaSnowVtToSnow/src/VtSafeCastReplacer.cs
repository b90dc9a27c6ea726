/*
 * Turns a Vertica explicit safe cast into a Snowflake TRY_CAST, at high priority.
 */
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtSafeCastReplacer : SingleReplaceAstDelegate<VtExplicitSafeCast, SfTryCastFunction, VtToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override SfTryCastFunction NewNode(VtExplicitSafeCast node, VtToSnowContext ctx)
    {
        // The expression and target data type are reused as they are; the type is not converted
        // here.
        return Sf.TryCastFunction(node.Expr, node.DataType);
    }
}
