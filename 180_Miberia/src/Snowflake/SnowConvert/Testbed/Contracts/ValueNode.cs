using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Any value position below a predicate's operand: a function call, a column, a
/// literal, or a parameter.
/// </summary>
public sealed class ValueNode
{
    /// <summary>A function application: a name over argument values.</summary>
    public const string KindFunction = "fn";
    /// <summary>A column reference, carrying its simple name.</summary>
    public const string KindColumn = "column";
    /// <summary>A literal, carrying its unquoted value and its raw source text.</summary>
    public const string KindLiteral = "literal";
    /// <summary>A parameter, carrying its name.</summary>
    public const string KindParameter = "parameter";
    /// <summary>A type argument (CAST, CONVERT target), carrying the written type; see Type.</summary>
    public const string KindType = "type";
    /// <summary>An opaque value with no algebraic structure, carrying the source text;
    /// what a subtree becomes at the height bound (see MaxHeight).</summary>
    public const string KindOpaque = "opaque";

    /// <summary>An operator application; Fn carries the operator.</summary>
    public const string KindOperator = "operator";

    /// <summary>The type of a string literal.</summary>
    public const string StringLiteralType = "VARCHAR";

    /// <summary>The conditional function's name.</summary>
    public const string ConditionalFunction = "iif";

    /// <summary>The equality operator.</summary>
    public const string EqualityOperator = "=";

    /// <summary>The null literal.</summary>
    public const string NullLiteral = "NULL";

    /// <summary>Height threshold: an argument whose height reaches 24 is
    /// embedded as an opaque value node.</summary>
    public const int MaxHeight = 24;

    private ValueNode(string kind, string? fn, IEnumerable<ValueNode>? args, string? column,
        string? literal, string? parameter, string? type, string? text,
        string? canonical = null)
    {
        // Canonical is set before Args so WithText, WithCanonical and WithArgs can carry every
        // field through this one constructor.
        Kind = kind;
        Fn = fn;
        Canonical = canonical;
        // Args are bounded before Height is computed, so Height never exceeds MaxHeight + 1: a
        // clipped argument becomes a leaf of height 1.
        Args = WithinMaxHeight(args);
        // A null argument counts as height 0; no arguments gives height 1. Example: f(g(x), y) has
        // x and y at 1, g at 2, f at 3.
        Height = 1 + (Args?.Select(arg => arg?.Height ?? 0).DefaultIfEmpty(0).Max() ?? 0);
        Column = column;
        Literal = literal;
        Parameter = parameter;
        Type = type;
        Text = text;
    }

    public string Kind { get; }

    /// <summary>The function name or operator. Null otherwise.</summary>
    public string? Fn { get; }

    /// <summary>
    /// An explicit rendering for a reconstructed operation whose source surface does
    /// not agree with the stored algebra. Null on every surface-form node.
    /// </summary>
    public string? Canonical { get; }

    /// <summary>
    /// Null for leaves; for functions and operators a list that may contain null items, as the
    /// bounding step passes nulls through.
    /// </summary>
    public IEnumerable<ValueNode>? Args { get; }

    /// <summary>Longest path from this node to a leaf, leaf = 1. Maintained in the one
    /// constructor.</summary>
    [JsonIgnore]
    public int Height { get; }

    /// <summary>The column's simple name. Kind is <see cref="KindColumn"/>.</summary>
    public string? Column { get; }

    /// <summary>A literal's unquoted value. Kind is
    /// <see cref="KindLiteral"/>.</summary>
    public string? Literal { get; }

    /// <summary>A parameter's name. Kind is <see cref="KindParameter"/>.</summary>
    public string? Parameter { get; }

    /// <summary>
    /// A written type: a type argument's name (a cast target), or a typed literal's
    /// type (DATE '2026-05-21' &mdash; Kind is <see cref="KindLiteral"/>,
    /// Literal is the unquoted value, Type is DATE). Null on
    /// every other node kind.
    /// </summary>
    public string? Type { get; }

    /// <summary>
    /// The node's own written source text, verbatim. The renderer prefers it and
    /// falls back to the node's value when it is null.
    /// </summary>
    public string? Text { get; }

    /// <summary>
    /// A deep argument is clipped to an opaque leaf here, so a rebuilt tree can render differently
    /// from the one passed in.
    /// </summary>
    public static ValueNode Function(string fn, params IEnumerable<ValueNode> args) =>
        new(KindFunction, fn, args, null, null, null, null, null);

    public static ValueNode ColumnRef(string column, string? text = null) =>
        new(KindColumn, null, null, column, null, null, null, text);

    public static ValueNode LiteralValue(string literal, string? text = null) =>
        new(KindLiteral, null, null, null, literal, null, null, text);

    /// <summary>
    /// A typed literal: DATE '2026-05-21' &mdash; the value is unquoted
    /// (see <see cref="Literal"/>) and the type is held in <see cref="Type"/>.
    /// </summary>
    public static ValueNode TypedLiteral(string literal, string type) =>
        new(KindLiteral, null, null, null, literal, null, type, null);

    public static ValueNode ParameterRef(string parameter, string? text = null) =>
        new(KindParameter, null, null, null, null, parameter, null, text);

    /// <summary>This node with its written text replaced in an independent copy.</summary>
    public ValueNode WithText(string? text) =>
        new(Kind, Fn, Args, Column, Literal, Parameter, Type, text, Canonical);

    /// <summary>This node with its canonical-rendering override replaced, independent
    /// copy.</summary>
    public ValueNode WithCanonical(string? canonical) =>
        new(Kind, Fn, Args, Column, Literal, Parameter, Type, Text, canonical);

    /// <summary>This node with its arguments replaced in an independent copy, every
    /// other field carried.</summary>
    public ValueNode WithArgs(IEnumerable<ValueNode>? args) =>
        new(Kind, Fn, args, Column, Literal, Parameter, Type, Text, Canonical);

    public static ValueNode TypeRef(string type) =>
        new(KindType, null, null, null, null, null, type, null);

    /// <summary>An opaque value carrying the written text, verbatim.</summary>
    public static ValueNode Opaque(string text) =>
        new(KindOpaque, null, null, null, null, null, null, text);

    /// <summary>An operator application, operands left to right; Fn is the
    /// operator as written.</summary>
    public static ValueNode Operator(string op, params IEnumerable<ValueNode> operands) =>
        new(KindOperator, op, operands, null, null, null, null, null);

    /// <summary>
    /// This tree with every leaf — any node that is not a function or operator,
    /// whatever its kind — replaced by rewrite's result.
    /// Height is recomputed by the node's own constructor.
    /// </summary>
    public ValueNode MapLeaves(Func<ValueNode, ValueNode> rewrite)
    {
        // Every non-function, non-operator kind, including type and opaque nodes, counts as a leaf
        // and goes to rewrite.
        if (Kind != KindFunction && Kind != KindOperator)
        {
            return rewrite(this);
        }
        var args = new List<ValueNode>();
        // A null Args on a function is treated as no arguments, so the result has an empty list
        // rather than null.
        foreach (var arg in Args ?? Array.Empty<ValueNode>())
        {
            // Recursion depth stays bounded because construction keeps every stored tree under
            // MaxHeight.
            args.Add(arg?.MapLeaves(rewrite)!);
        }
        // WithArgs rebuilds through the constructor, so Height and the MaxHeight clipping are
        // applied again to the rewritten children.
        return WithArgs(args);
    }

    /// <summary>
    /// An argument already at MaxHeight is replaced by its rendered text as an
    /// opaque leaf.
    /// </summary>
    private static IReadOnlyList<ValueNode>? WithinMaxHeight(IEnumerable<ValueNode>? args)
    {
        if (args == null)
        {
            return null;
        }
        var bounded = new List<ValueNode>();
        foreach (var arg in args)
        {
            // The test is on height reaching the limit, not exceeding it: an argument of height 24
            // is already turned opaque, keeping the parent at 24 or below.
            if (arg != null && arg.Height >= MaxHeight)
            {
                // The opaque leaf keeps only rendered text; its column, literal and parameter
                // structure is lost from that point down.
                bounded.Add(ValueNode.Opaque(Render(arg)));
            }
            else
            {
                // A null argument is kept as null; Render and the Height computation both accept
                // it.
                bounded.Add(arg!);
            }
        }
        return bounded;
    }

    /// <summary>
    /// The node's source text, the children rendered recursively.
    /// </summary>
    private static string Render(ValueNode? node)
    {
        if (node == null)
        {
            return string.Empty;
        }

        // Children render first, so the cost grows with the size of the whole subtree being
        // clipped.
        var args = (node.Args ?? Array.Empty<ValueNode>()).Select(Render).ToList();
        return node.Kind switch
        {
            KindFunction => node.Fn + "(" + string.Join(", ", args) + ")",
            KindOperator when args.Count == 1 => node.Fn + args[0],
            KindOperator => "(" + string.Join(" " + node.Fn + " ", args) + ")",
            KindColumn => node.Text ?? node.Column!,
            KindLiteral => node.Type == StringLiteralType
                // The written form where one was kept, else the value in quotes.
                ? node.Text ?? "'" + node.Literal + "'"
                : node.Text ?? (node.Type != null ? node.Type + " '" + node.Literal + "'" : node.Literal!),
            KindParameter => node.Text ?? node.Parameter!,
            KindType => node.Type!,
            _ => node.Text!,
        };
    }
}
