/*
 * Classifies Spark DataFrame join calls and checks whether either side of a join is aliased. Calls
 * are recognised by prefix-matching their resolved symbol's full name against the crossJoin, join
 * and alias names, so overloads whose full names extend these prefixes also match. GetJoinType
 * reads the literal arguments of the call to pick a JoinType. HasLeftAlias and HasRightAlias share
 * AnyAlias, which walks a simple expression's tail and resolves each call through the collector
 * context's symbol resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow;

/// <summary>
/// This class provides utils to make the join evaluation on scala code
/// </summary>
public static class JoinTypeResolver
{
    public const string CrossJoinFullName = "org.apache.spark.sql.DataFrame.crossJoin";
    public const string JoinFullName = "org.apache.spark.sql.DataFrame.join";
    public const string AliasFullName = "org.apache.spark.sql.DataFrame.alias";

    public static JoinType GetJoinType(SclTailCallFunction node, ISclSymbol symbol)
    {
        // Literal arguments are read before any branch, so positions line up with the call's
        // argument list.
        var literalArguments = SclArgsResolver.GetArgsLiteral(node);
        if (symbol.FullName.StartsWith(CrossJoinFullName))
        {
            return JoinType.Cross;
        }
        else if(symbol.FullName.StartsWith(JoinFullName) && literalArguments.Length <= 2)
        {
            return JoinType.Inner;
        }
        else if (symbol.FullName.StartsWith(JoinFullName) && literalArguments.Length == 3 && literalArguments[2] != null)
        {
            // Only the third literal argument names the type; for example df.join(other, cond,
            // "left_outer") yields Left. Matching is exact, so any other spelling or case throws.
            return literalArguments[2] switch
            {
                "inner" => JoinType.Inner,
                "cross" => JoinType.Cross,
                "outer" or "full" or "fullouter" or "full_outer" => JoinType.Outer,
                "left" or "leftouter" or "left_outer" => JoinType.Left,
                "right" or "rightouter" or "right_outer" => JoinType.Right,
                "anti" or "leftanti" or "left_anti" => JoinType.Anti,
                "semi" or "leftsemi" or "left_semi" => JoinType.Semi,
                _ => throw new InvalidOperationException($"Invalid join Type: {literalArguments[2]}"),
            };
        }
        // Reached for non-join symbols and for join calls with more than three literal arguments
        // or a null third one.
        throw new InvalidOperationException($"Invalid Symbol {symbol.FullName}. This Function is intent for {JoinFullName} or {CrossJoinFullName}");
    }

    public static bool HasLeftAlias(SclSimpleExpr node, IPySclCollectorContext ctx)
    {
        return HasAlias(node, ctx);
    }

    public static bool HasRightAlias(SclTailCallFunction funcCall, IPySclCollectorContext ctx)
    {
        if (funcCall.Arguments.Count > 0)
        {
            // Takes the first expression of the first parenthesised argument list and the first
            // simple expression among its descendants, the right-hand DataFrame; in
            // a.join(b.alias("r"), ...) this is b with its .alias tail.
            var simpleExpr = (funcCall.Arguments.First as SclParArgumentExprs)?.Exprs.Value.Exprs.FirstOrDefault()?.DescendentCompounds().OfType<SclSimpleExprBase>().FirstOrDefault();
            return simpleExpr is not null && AnyAlias(ctx, simpleExpr, simpleExpr.TailExpr);
        }
        return false;
    }

    public static bool IsJoin(ISclSymbol symbol)
    {
        if (symbol is null) return false;
        return symbol.FullName.StartsWith(JoinFullName) || symbol.FullName.StartsWith(CrossJoinFullName);
    }

    private static bool AnyAlias(IPySclCollectorContext ctx, SclCompound parent, IEnumerable<SclTailExpr> children)
    {
        var anyAlias = false;
        foreach (var child in children)
        {
            if (child is SclTailCallFunction callFunction)
            {
                // Each tail call is resolved with the simple expression as its parent, so
                // a.alias(...) resolves against a's type.
                var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(callFunction, (SclSimpleExpr)parent);
                if (symbol is not null && symbol.FullName.StartsWith(AliasFullName))
                {
                    anyAlias = true;
                    break;
                }
            }
        }
        return anyAlias;
    }

    private static bool HasAlias(SclSimpleExpr simpleExpr, IPySclCollectorContext ctx)
    {
        // Null input or an expression with no tail segments short-circuits to false before any
        // symbol lookup.
        return simpleExpr is not null && simpleExpr.TailExpr.Any() && AnyAlias(ctx, simpleExpr, simpleExpr.TailExpr);
    }
}
