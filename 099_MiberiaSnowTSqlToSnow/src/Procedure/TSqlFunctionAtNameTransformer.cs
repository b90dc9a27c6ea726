/*
 * Transforms an @-name in a function and registers it with the current CTE object. Transform emits
 * the converted simple name and stores its unquoted, case-insensitive form in the local context;
 * AfterChildren then adds that name to the current object's variable list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Contexts;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionAtNameTransformer : TSqlBaseTransformer<TSqlAtName, TSqlFunctionToSqlContext, TSqlAtNameLocalContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override void AfterChildren(TSqlAtName node, TSqlFunctionToSqlContext ctx, ref TSqlAtNameLocalContext localCtx)
    {
        // An empty name means Transform stored nothing, so nothing is registered; otherwise the
        // current object is expected to be set.
        if(!string.IsNullOrEmpty(localCtx.Name))
            ctx.CteNameManager.AddVariableToObjectList(ctx.CteNameManager.CurrentObject!, localCtx.Name);

        // Cleared after registering so the stored name is not added a second time.
        localCtx.Name = string.Empty;

        base.AfterChildren(node, ctx, ref localCtx);
    }

    protected override void Transform(TSqlAtName node, IBuilderSlot target, TSqlFunctionToSqlContext ctx, ref TSqlAtNameLocalContext localCtx)
    {
        var expr = TSqlToSnowTransformationUtilities.GetTransformedSimpleName(node, ctx);
        localCtx.Name = expr.GetName(NameFormat.ObjectCaseUnquotedInsensitive);
        target.AddNode(expr);
    }
}
