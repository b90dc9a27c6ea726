/*
 * Handles statements that carry temporal qualifiers. Only when the inner statement is a temporal
 * select, insert, delete, abort, update or merge does it convert that inner statement to Snow SQL
 * and add it as a JavaScript statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdTimeOptionQualifierTransformer
    : TdBaseTransformAstDelegate<TdStat, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override bool IsApplicable(TdStat delegator, T12ToJsTransformerContext context)
    {
        return IsTimeOptionObject(delegator.Stat);
    }

    protected override void Transform(
    TdStat node,
    IBuilderSlot target,
    T12ToJsTransformerContext ctx)
    {
        TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node.Stat, target, ctx);
    }

    private bool IsTimeOptionObject(ISqlStatement query)
    {
        // Pattern checks only; any other statement type, or null, gives false.
        return query is TdTemporalSelect || query is TdTemporalInsert || query is TdTemporalDelete || query is TdTemporalAbort || query is TdTemporalUpdate || query is TdTemporalMerge;
    }
}
