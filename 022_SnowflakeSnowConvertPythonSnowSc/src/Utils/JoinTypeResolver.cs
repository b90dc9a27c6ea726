/*
 * Classifies Spark DataFrame join calls and detects alias calls on either side of a join.
 * GetJoinType maps a join or crossJoin call's symbol and literal arguments to a JoinType, and
 * IsJoin tests whether a symbol is one of those two calls. HasLeftAlias and HasRightAlias check
 * the receiver expression and the first call argument for a chained DataFrame.alias call, using
 * the shared AnyAlias scan. Every name check is a prefix match on the symbol's full name.
 */
using System;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils
{
    public static class JoinTypeResolver
    {
        public const string CrossJoinFullName = "org.apache.spark.sql.DataFrame.crossJoin";
        public const string JoinFullName = "org.apache.spark.sql.DataFrame.join";
        public const string AliasFullName = "org.apache.spark.sql.DataFrame.alias";

        public static JoinType GetJoinType(SclTailCallFunction node, ISclSymbol symbol)
        {
            // The literal arguments are used only by the join branches; a crossJoin returns Cross
            // whatever its arguments are.
            var literalArgs = SclArgsResolver.GetArgsLiteral(node);
            if (symbol.FullName.StartsWith(CrossJoinFullName))
            {
                return JoinType.Cross;
            }

            // Two or fewer literal arguments leave no room for a type string, so join(other, "id")
            // yields Inner.
            if (symbol.FullName.StartsWith(JoinFullName) && literalArgs.Length <= 2)
            {
                return JoinType.Inner;
            }

            // A third literal picks the type. A null third entry, or four or more arguments, falls
            // through to the throw below.
            if (
                symbol.FullName.StartsWith(JoinFullName)
                && literalArgs.Length == 3
                && literalArgs[2] != null
            )
            {
                // Matching is exact and case-sensitive: "left_outer" gives Left, while "LEFT"
                // throws.
                return literalArgs[2] switch
                {
                    "inner" => JoinType.Inner,
                    "cross" => JoinType.Cross,
                    "outer" => JoinType.Outer,
                    "full" => JoinType.Outer,
                    "fullouter" => JoinType.Outer,
                    "full_outer" => JoinType.Outer,
                    "left" => JoinType.Left,
                    "leftouter" => JoinType.Left,
                    "left_outer" => JoinType.Left,
                    "right" => JoinType.Right,
                    "rightouter" => JoinType.Right,
                    "right_outer" => JoinType.Right,
                    "anti" => JoinType.Anti,
                    "leftanti" => JoinType.Anti,
                    "left_anti" => JoinType.Anti,
                    "semi" => JoinType.Semi,
                    "leftsemi" => JoinType.Semi,
                    "left_semi" => JoinType.Semi,
                    _ => throw new InvalidOperationException(
                        "Invalid join Type: " + literalArgs[2]
                    ),
                };
            }
            throw new InvalidOperationException(
                $"Invalid Symbol {symbol.FullName}. This Function is intent for {JoinFullName} or {CrossJoinFullName}"
            );
        }

        public static bool HasLeftAlias(SclSimpleExpr node, IPySclCollectorContext ctx)
        {
            return HasAlias(node, ctx);
        }

        public static bool HasRightAlias(SclTailCallFunction funcCall, IPySclCollectorContext ctx)
        {
            if (funcCall.Arguments.Count > 0)
            {
                // The first argument list is cast to SclParArgumentExprs, so any other argument
                // form throws. The earliest SclSimpleExprBase inside its first expression is
                // found, and that expression's tail is scanned.
                var parArg = (SclParArgumentExprs)funcCall.Arguments.First;
                var expr = parArg.Exprs!.Value.Exprs.FirstOrDefault();
                var simpleExpr = expr
                    ?.DescendentCompounds(false)
                    .OfType<SclSimpleExprBase>()
                    .FirstOrDefault();
                return simpleExpr != null && AnyAlias(ctx, simpleExpr, simpleExpr.TailExpr);
            }
            return false;
        }

        public static bool IsJoin(ISclSymbol? symbol)
        {
            if (symbol == null)
            {
                return false;
            }
            return symbol.FullName.StartsWith(JoinFullName)
                || symbol.FullName.StartsWith(CrossJoinFullName);
        }

        /// <summary>
        /// Returns true at the first tail call whose symbol, resolved with parent as context,
        /// starts with the DataFrame.alias full name. Tail expressions that are not calls are
        /// ignored, and parent must be an SclSimpleExpr or the cast throws.
        /// </summary>
        private static bool AnyAlias(
            IPySclCollectorContext ctx,
            SclCompound parent,
            IEnumerable<SclTailExpr> children
        )
        {
            bool hasAlias = false;
            foreach (var child in children)
            {
                var childFunctionCall = child as SclTailCallFunction;
                if (childFunctionCall != null)
                {
                    var childSymbol = ctx.SclSymbolResolver.GetSymbolWithParent(
                        childFunctionCall,
                        (SclSimpleExpr)parent
                    );
                    if (childSymbol != null && childSymbol.FullName.StartsWith(AliasFullName))
                    {
                        hasAlias = true;
                        break;
                    }
                }
            }
            return hasAlias;
        }

        private static bool HasAlias(SclSimpleExpr simpleExpr, IPySclCollectorContext ctx)
        {
            // A null expression, or one with no tail expressions, has no alias and never reaches
            // AnyAlias.
            return simpleExpr != null
                && simpleExpr.TailExpr.Any()
                && AnyAlias(ctx, simpleExpr, simpleExpr.TailExpr);
        }
    }
}
