/*
 * Exports a T-SQL-to-JavaScript delegate for TSqlCalculationOperation nodes. It hands each node,
 * slot and context unchanged to the shared TSqlCalculationOperationTransformerUtils instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCalculationBinaryOperationTransformer
    : TSqlBaseTransformer<TSqlCalculationOperation, TSqlToJSContext>
{
    /// <summary>
    /// Reports the highest priority, the same level the SqlCalculationOperation transformer
    /// reports.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override void Transform(
        TSqlCalculationOperation node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlCalculationOperationTransformerUtils.Instance.ProcessExpression(
            node,
            target,
            ctx);
    }
}
