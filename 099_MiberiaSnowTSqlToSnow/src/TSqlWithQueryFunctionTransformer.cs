/*
 * Flattens a WITH statement inside a function into a comma-separated sequence of WITH elements. If
 * the target is any other kind of slot, nothing is emitted.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Transformer class for TSql WITH query functions.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWithQueryFunctionTransformer : TSqlBaseTransformer<SqlWithCte, TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => PriorityLevel._10;

    protected override void Transform(SqlWithCte node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        if (target is not SequenceBuilder<SqlWithElement, SqlComma> sequence)
        {
            return;
        }
        // Each CTE is redirected into the sequence in its declared order. The main statement is
        // redirected after all of them, so it comes last.
        foreach (var cte in node.CTEs)
        {
            cte.SetTarget(sequence, ctx);
        }
        node.Statement.SetTarget(sequence, ctx);
    }
}
