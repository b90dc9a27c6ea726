using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;


namespace Miberia.Snow.Common;

/// <summary>
/// The Null Predicate Transformer takes the SqlNullPredicate and transforms it in either <see cref="JSNotEql"/> (is not null) or <see cref="JSEql"/> (is null)
/// </summary>
public static class NullPredicateTransformer
{
    public static void TransformNullPredicate(SqlNullPredicate node, IBuilderSlot<JSExpr> exprTarget, ToJsContext ctx)
    {
        // Setup the expression for the predicate
        // Setup the left and right expressions
        IBuilderSlot<JSExpr> leftSlot;
        // Only an IS NOT NULL option with its NOT present gives !=; every other option gives ==.
        if (node.NullPredicateOption is SqlNullPredicateIsNotNull { Not: {HasValue: true}})
        {
            var builder = exprTarget.GetBuilder(JSNotEql.Factory);
            leftSlot = builder.GetLeftSlot();
            // Loose comparison with null also matches undefined, so a missing value counts as
            // NULL.
            builder.Right = JSEmit.Instance.Null();
        }
        else
        {
            var builder = exprTarget.GetBuilder(JSEql.Factory);
            leftSlot = builder.GetLeftSlot();
            builder.Right = JSEmit.Instance.Null();
        }
        //Set the target for the predicand
        node.RowValuePredicand.SetTarget(leftSlot, JSDefaults.DefaultExpression, ctx);
    }
}
