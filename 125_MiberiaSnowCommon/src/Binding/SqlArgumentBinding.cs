/*
 * Marks a call to a user-defined function that is passed as an argument as a binding, but only in
 * embedded code with no query among the node's parents. Any exception while deciding is logged as
 * a warning and treated as not applicable, so the walk continues.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;

namespace Miberia.Snow.Common.Binding;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlArgumentBinding : BaseSearchAstDelegate<SqlArgument, PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void EnterNodeLogic(SqlArgument node, PreProcessContext ctx)
    {
        if (IsApplicable(node, ctx, out var function) && function is not null)
        {
            ctx.BindingManager.MarkAsBinding(function, ctx.ItemInstance);
        }

        base.EnterNodeLogic(node, ctx);
    }

    private bool IsApplicable(SqlArgument node, PreProcessContext ctx, out SqlFunctionExpr function)
    {
        try
        {
            // Parentheses are peeled recursively through their first inner expression, so (f(x))
            // and ((f(x))) both yield f(x); anything else yields null.
            function = GetFunctionAsArgument(node.Expr);
            if (function is not null && ctx.BindingManager.IsUdfFunction(function, ctx))
            {
                // The Count check skips the Any scan when there are no parents.
                var hasQueryParent = ctx.GetParents().Count != 0 && ctx.GetParents().Any(ctx, (ctx, e) => CommonUtils.IsQuery(e));
                return ctx.IsEmbedded && !hasQueryParent;
            }

            return false;
        }
        catch (Exception e)
        {
            ctx.Logger.LogWarning(e, "Function expression could be considered a binding");
            function = null;
            return false;
        }
    }

    private SqlFunctionExpr GetFunctionAsArgument(SqlExpr node) => node switch
    {
        SqlFunctionExpr functionExpr => functionExpr,
        SqlParenthesizedExpr parenthesizedExpr => GetFunctionAsArgument(parenthesizedExpr.Expr.First),
        _ => null
    };
}
