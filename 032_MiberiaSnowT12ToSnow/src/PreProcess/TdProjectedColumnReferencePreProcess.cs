/*
 * Runs over the SQL expressions of the tree during preprocessing and reports each one to every
 * projected column reference scope open in the shared context. Entering a node counts its name
 * key, and the node's children are bracketed by EnterExpression and ExitExpression calls on the
 * same scopes. The numeric-read flag is found by walking the parent chain up from a single name
 * reference to its first consumer that is not a parenthesis, then finding that consumer's query
 * block.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Counts the name references written while projected column reference scopes
/// are open. When an expression closes, each scope is told whether the closing
/// node is a single name reference read as a number inside that scope's query
/// block: an arithmetic operand, the operand of a cast to a numeric type, or
/// the only argument of NULLIFZERO or ZEROIFNULL.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdProjectedColumnReferencePreProcess : BaseSearchAstDelegate<SqlExpr, T12PreProcessContext>
{
    protected override void AlwaysOnEnter(SqlExpr node, T12PreProcessContext ctx)
    {
        // With no open scope there is nothing to count, so the name key is never computed.
        if (ctx.ProjectedColumnReferenceScopes.Count == 0)
        {
            return;
        }

        string name = TdProjectedColumnReferenceScope.NameKey(node);
        // A null or empty key is skipped, so only nodes with a non-empty name key are counted.
        if (name is not { Length: > 0 })
        {
            return;
        }

        // Every open scope counts the same reference, not only the innermost one.
        foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
        {
            scope.CountNameReference(name);
        }
    }

    /// <summary>
    /// Pairs with AfterChildren, which calls ExitExpression on the open scopes once this node's
    /// children are done.
    /// </summary>
    protected override void BeforeChildren(SqlExpr node, T12PreProcessContext ctx)
    {
        foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
        {
            scope.EnterExpression();
        }
    }

    protected override void AfterChildren(SqlExpr node, T12PreProcessContext ctx)
    {
        if (ctx.ProjectedColumnReferenceScopes.Count == 0)
        {
            return;
        }

        // Stays null for any node that is not a single name reference, so every scope then
        // receives false.
        SqlSelectBody numericReadBlock = null;
        if (node is SqlSingleNameExpr name)
        {
            numericReadBlock = NumericReadSelectBody(name, ctx);
        }

        foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
        {
            // A scope gets true only when the read's query block is that scope's own select body,
            // compared by reference.
            scope.ExitExpression(node, numericReadBlock is not null && ReferenceEquals(numericReadBlock, scope.SelectBody));
        }
    }

    /// <summary>
    /// Matched with OrdinalIgnoreCase, so a lowercase zeroifnull also qualifies.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> NumericArgumentFunctionNames =
        new(System.StringComparer.OrdinalIgnoreCase)
        {
            "NULLIFZERO",
            "ZEROIFNULL",
        };

    private static SqlSelectBody NumericReadSelectBody(SqlSingleNameExpr name, T12PreProcessContext ctx)
    {
        Miberia.Common.Collections.ArrayList<Compound>.Array parents = ctx.GetParents();
        // The consumer is the first parent that is neither the name itself nor a parenthesized
        // expression, so for (x) + 1 the parentheses are skipped and the consumer is the SqlPlus.
        Compound consumer = parents.FirstOrDefault(name, static (visited, parent) => !ReferenceEquals(parent, visited) && parent is not SqlParenthesizedExpr);
        if (consumer is null || !ReadsAsNumber(parents, consumer, ctx))
        {
            return null;
        }

        // The nearest enclosing select body is taken as the query block where the numeric read
        // happens.
        return parents.FirstOfType<SqlSelectBody>(ctx);
    }

    private static bool ReadsAsNumber(Miberia.Common.Collections.ArrayList<Compound>.Array parents, Compound consumer, T12PreProcessContext ctx)
    {
        // A cast operand counts only if the nearest cast's operand is this consumer and its target
        // is numeric, and an argument counts only as the sole argument of NULLIFZERO or
        // ZEROIFNULL, so ZEROIFNULL(a) qualifies but a two-argument call does not.
        return consumer switch
        {
            SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod => true,

            SqlCastOperand => parents.FirstOfType<SqlCastSpecification>(ctx) is { } cast
                && ReferenceEquals(cast.CastOperand, consumer)
                && CastSpecificationUtils.IsTargetNumeric(cast),

            // NULLIFZERO and ZEROIFNULL take a numeric argument.
            SqlArgument => parents.FirstOfType<SqlFunctionExpr>(ctx) is { } function
                && function.ArgumentList is { } argList
                && argList.Arguments is { Count: 1 }
                && ReferenceEquals(function.ArgumentList.Arguments[0], consumer)
                && Common.FunctionArgumentUtils.GetFunctionName(function, NameFormat.Default) is { } functionName
                && NumericArgumentFunctionNames.Contains(functionName),

            _ => false,
        };
    }
}
