/*
 * Flattens a compound statement inside a function at priority -10. When the target slot is a
 * comma-separated sequence of WITH elements, the block's statements are targeted directly into
 * that sequence. For any other kind of slot, nothing is emitted.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCompundStatFunctionTransformer : TSqlBaseTransformer<SqlCompoundStat, TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);
    protected override void Transform(SqlCompoundStat node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // The type check is the only guard, so a compound statement outside a WITH-element list
        // produces no output.
        if (target is SequenceBuilder<SqlWithElement, SqlComma> newTarget)
        {
            node.Statements.SetTarget(newTarget, ctx);
        }
    }
}
