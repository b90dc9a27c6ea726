/*
 * Converts a T-SQL DELETE into a Snow statement wrapped as a JavaScript statement in the target
 * slot, using a raised transformer priority.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;


namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlDeleteStatementTransformer : TSqlBaseTransformer<SqlDelete, TSqlToJSContext>
{
    /// <summary>
    /// Sets the priority 10 levels above the default.
    /// </summary>
    public override PriorityLevel SCPriority => default(PriorityLevel) + 10;

    protected override void Transform(SqlDelete node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
}
