/*
 * Converts parsed predicate and value-expression nodes into ExprState trees, recursing through
 * child nodes so that every level gets an Op tag. Predicate nodes are dispatched on Kind. Atoms
 * become an operator over column, parameter and literal arguments, "and"/"or" wrap their converted
 * children, and cardinality nodes compare a count subexpression against a literal. Value
 * expressions take a separate path that checks fields in a fixed priority. Shapes that cannot be
 * modelled are returned as "opaque" states with a Reason rather than rejected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

internal sealed class ExprNormalizer : IExprNormalizer
{
    private const string AtomKind = "atom";
    private const string CardinalityKind = "cardinality";
    private static readonly IReadOnlySet<string> SupportedAggregates = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "count"
    };

    public ExprState? ToExprOrNull(ArtifactPredicateNode? node)
    {
        return node is null ? null : ToExpr(node);
    }

    public ExprState ToExpr(ArtifactPredicateNode node)
    {
        // Kind matching is case-sensitive, so a null or unrecognised Kind falls to the opaque
        // branch, which keeps the kind as Raw.
        return node.Kind switch
        {
            AtomKind => NormalizeAtom(node),
            "and" or "or" => NormalizeConnective(node),
            CardinalityKind => NormalizeCardinality(node),
            _ => new ExprState { Op = "opaque", Raw = node.Kind, Reason = "unknown_kind" }
        };
    }

    private ExprState NormalizeConnective(ArtifactPredicateNode node)
    {
        return new ExprState
        {
            Op = node.Kind,
            Args = (node.Children ?? []).Select(ToExpr).ToList()
        };
    }

    private ExprState NormalizeCardinality(ArtifactPredicateNode node)
    {
        // A missing aggregate defaults to count. The lookup ignores case, so "COUNT" is accepted,
        // but the inner Op is always lowercase "count".
        var aggregate = node.Aggregate ?? "count";
        if (!SupportedAggregates.Contains(aggregate))
        {
            return new ExprState { Op = "opaque", Raw = aggregate, Reason = "unsupported_aggregate" };
        }

        // The aggregate is checked first, so a node with an unsupported aggregate and no operand
        // reports unsupported_aggregate.
        if (node.Operand is not { } operand)
        {
            return new ExprState { Op = "opaque", Raw = node.Kind, Reason = "missing_operand" };
        }

        // An operand of 3 with a filter produces op(count(table, filter), lit "3"). The operand is
        // formatted with the invariant culture, so the literal text does not depend on the
        // machine's locale.
        return new ExprState
        {
            Op = PredicateOperators.Normalize(node.Operator),
            Args =
            [
                new ExprState
                {
                    Op = "count",
                    Table = node.Table,
                    Args = node.Filter is null ? [] : [ToExpr(node.Filter)],
                    GroupBy = node.GroupBy
                },
                new ExprState { Op = "lit", Literal = operand.ToString(CultureInfo.InvariantCulture) }
            ]
        };
    }

    private static ExprState NormalizeAtom(ArtifactPredicateNode node)
    {
        var args = new List<ExprState>();
        // Arguments are added in a fixed order: columns, then the optional parameter, then values.
        foreach (var column in node.Columns ?? [])
        {
            args.Add(new ExprState { Op = "col", Column = column });
        }

        if (node.Parameter is { } parameter)
        {
            args.Add(new ExprState { Op = "param", Parameter = parameter });
        }

        foreach (var value in node.Values ?? [])
        {
            args.Add(new ExprState { Op = "lit", Literal = value });
        }

        return new ExprState
        {
            Op = PredicateOperators.Normalize(node.Operator),
            Args = args,
            Like = ToLikePattern(node.Like)
        };
    }

    private static LikePatternState? ToLikePattern(ArtifactLikePattern? like)
    {
        // No pattern is produced when Like or its Tokens is null. Otherwise each token is copied
        // field by field into a new state object.
        return like?.Tokens is null
            ? null
            : new LikePatternState
            {
                Tokens = new List<LikePatternTokenState>(like.Tokens.Select(token => new LikePatternTokenState
                {
                    Kind = token.Kind,
                    Text = token.Text,
                    Set = token.Set,
                    Negated = token.Negated
                })),
                CaseInsensitive = like.CaseInsensitive
            };
    }

    public ExprState? ToValueExprOrNull(ArtifactValueExpression? value)
    {
        return value is null ? null : ToValueExpr(value);
    }

    internal static ExprState ToValueExpr(ArtifactValueExpression value)
    {
        // Fields are checked in priority order: function, column, parameter, typed literal, bare
        // type, bare literal. A value with both Literal and Type becomes a typed "lit" rather than
        // a "type" node. Canonical is carried over only on fn, lit and type results.
        if (value.Fn is { } fn)
        {
            return new ExprState
            {
                Op = "fn",
                Fn = fn,
                Args = (value.Args ?? []).Select(ToValueExpr).ToList(),
                Canonical = value.Canonical
            };
        }
        if (value.Column is { } column)
        {
            return new ExprState { Op = "col", Column = column };
        }
        if (value.Parameter is { } parameter)
        {
            return new ExprState { Op = "param", Parameter = parameter };
        }
        if (value.Literal is { } literal && value.Type is { } literalType)
        {
            return new ExprState { Op = "lit", Literal = literal, TypeName = literalType, Canonical = value.Canonical };
        }
        if (value.Type is { } typeName)
        {
            return new ExprState { Op = "type", TypeName = typeName, Canonical = value.Canonical };
        }
        if (value.Literal is { } bareLiteral)
        {
            return new ExprState { Op = "lit", Literal = bareLiteral, Canonical = value.Canonical };
        }
        // A value with none of these fields set ends up here instead of throwing.
        return new ExprState { Op = "opaque", Reason = "unmodelled value shape" };
    }
}
