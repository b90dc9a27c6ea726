/*
 * Rewrites BigQuery quantified LIKE expressions. An UNNEST over an array literal becomes a
 * parenthesized list, an ALL quantifier is rebuilt, and NOT LIKE becomes a NOT wrapped around a
 * plain quantified LIKE. Expressions that need none of this are returned untouched.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQLikeQuantifiedReplacer : SingleReplaceAstDelegate<BQLikeQuantified, SqlExpr, BQToSnowContext>
{
    private const string UnnestFunctionName = "UNNEST";

    private static readonly BQEmit BQ = BQEmit.Instance;

    protected override SqlExpr NewNode(BQLikeQuantified node, BQToSnowContext ctx)
    {
        var right = node.Right;
        var matchedUnnest = false;
        if (TryGetUnnestArgument(right, out var unnestArgument))
        {
            // UNNEST with an array literal gets rebuilt as a parenthesized list;
            // without one there is no match list to build, so mark the conversion
            // unsupported instead.
            if (unnestArgument is BQArrayLiteralExpr arrayLiteral && arrayLiteral.Expressions.Count > 0)
            {
                right = Sql.ParenthesizedExpr(arrayLiteral.Expressions);
                matchedUnnest = true;
            }
            else
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FeatureNotAvailableInTargetPlatform);
                return node;
            }
        }

        // With NOT, the quantifier is swapped before the NOT is moved outside: ALL becomes SOME,
        // and any other quantifier becomes ALL.
        var alias = ResolveAlias(node.Alias, negated: node.Not.HasValue);
        // The node is returned as is when nothing changed: it is not negated, there was no UNNEST
        // rewrite, and ResolveAlias handed back the original alias object, which happens for
        // non-ALL quantifiers.
        if (!node.Not.HasValue && !matchedUnnest && alias == node.Alias)
        {
            return node;
        }

        var escapeSpecifier = node.EscapeSpecifier.HasValue ? node.EscapeSpecifier.Value : null;
        // The negation slot is passed as null because NOT is applied outside. For example, x NOT
        // LIKE ANY (...) becomes NOT (x LIKE ALL (...)).
        var inner = BQ.LikeQuantified(node.Left, alias, right, null, escapeSpecifier);
        return node.Not.HasValue ? Sql.Not(Sql.ParenthesizedExpr(new SqlExpr[] { inner })) : inner;
    }

    private static SqlQuantifierAlias ResolveAlias(SqlQuantifierAlias original, bool negated)
    {
        var isAll = original.Kind == Keyword.All || original.Kind == Keyword.All;
        if (negated)
        {
            return Sql.QuantifierAlias(isAll ? Quantifier.Some : Quantifier.All);
        }

        return isAll ? Sql.QuantifierAlias(Quantifier.All) : original;
    }

    /// <summary>
    /// Succeeds only for a call named UNNEST, in any letter case, with at least one argument whose
    /// expression is non-null; only the first argument is taken.
    /// </summary>
    private static bool TryGetUnnestArgument(SqlExpr right, out SqlExpr? argument)
    {
        argument = null;
        if (right is SqlFunctionExpr function
            && string.Equals(function.GetNodeName(), UnnestFunctionName, StringComparison.OrdinalIgnoreCase)
            && function.ArgumentList.Arguments.Count > 0)
        {
            argument = function.ArgumentList.Arguments.First!.GetExpr();
            return argument != null;
        }

        return false;
    }
}
