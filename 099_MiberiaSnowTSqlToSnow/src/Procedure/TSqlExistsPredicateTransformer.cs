/*
 * Emits a SQL EXISTS predicate for JavaScript output, at low priority, by placing the expression
 * into a SELECT through the shared utilities.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlExistsPredicateTransformer : TSqlBaseTransformer<SqlExistsPredicate, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;
    protected override void Transform(SqlExistsPredicate node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlExprIntoSelectUtilities.Instance.PutExpressionIntoSelect(node, target, ctx);
    }

    /// <summary>
    /// Clearing the flag after the children are done keeps any scalar state a child set from
    /// outliving this predicate.
    /// </summary>
    protected override void AfterChildren(SqlExistsPredicate node, TSqlToJSContext ctx)
    {
        ctx.HasScalarValue = false;
    }
}
