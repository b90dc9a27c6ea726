using System;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;

/// <summary>
/// The ETL veneer over the shared value-expression shape, handing back testbed value nodes.
/// A bare name resolves as a column reference.
/// </summary>
[global::System.ComponentModel.Composition.Export(typeof(IValueExpressionVisitor))]
public sealed class EtlValueNodeVisitor : IValueExpressionVisitor
{
    /// <summary>
    /// Both operands are built before the operator node; a null operand becomes an empty opaque
    /// leaf, so the node keeps its arity.
    /// </summary>
    public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right)
        => ValueNode.Operator(Token(token), Build(left), Build(right));

    public ValueNode Unary(string token, IValueExpressionShape operand)
        => ValueNode.Operator(Token(token), Build(operand));

    public ValueNode Call(string name, System.Collections.Generic.IEnumerable<IValueExpressionShape> arguments)
    {
        var built = new System.Collections.Generic.List<ValueNode>();
        // A null argument list yields a zero-argument function rather than failing.
        if (arguments is not null)
        {
            foreach (var argument in arguments)
            {
                built.Add(Build(argument));
            }
        }

        return ValueNode.Function(name ?? string.Empty, built);
    }

    public ValueNode Cast(IValueExpressionShape value, string typeName)
        => ValueNode.Operator("cast", Build(value), ValueNode.TypeRef(typeName ?? string.Empty));

    /// <summary>
    /// Conditionals become an "iif" function with condition, true and false arms, in that order.
    /// </summary>
    public ValueNode Conditional(IValueExpressionShape condition, IValueExpressionShape whenTrue, IValueExpressionShape whenFalse)
        => ValueNode.Function("iif", Build(condition), Build(whenTrue), Build(whenFalse));

    /// <summary>
    /// Parentheses leave no node of their own; the inner expression stands in their place.
    /// </summary>
    public ValueNode Grouping(IValueExpressionShape inner) => Build(inner);

    public ValueNode Literal(string token, bool isStringLiteral)
    {
        var written = token ?? string.Empty;
        var value = written;
        // Only a string literal of at least two characters loses its first and last characters, so
        // a written 'abc' gives value abc. The written form is kept whole for rendering.
        if (isStringLiteral && written.Length >= 2)
        {
            value = written[1..^1];
        }

        return ValueNode.LiteralValue(value, written);
    }

    public ValueNode Column(string name, string text)
    {
        // A blank name cannot become a column reference, so the source text is kept as an opaque
        // leaf.
        if (string.IsNullOrWhiteSpace(name))
        {
            return ValueNode.Opaque(text ?? string.Empty);
        }

        var unquoted = name.StripIdentifierDelimiters().Trim();
        // A name that is only delimiters, such as [], strips to empty and also falls back to an
        // opaque leaf.
        return unquoted.Length == 0 ? ValueNode.Opaque(text ?? string.Empty) : ValueNode.ColumnRef(unquoted, text);
    }

    public ValueNode Parameter(string name) => ValueNode.ParameterRef(name ?? string.Empty, name);

    /// <summary>
    /// Normalises an operator's written form before it becomes the node's function name: the
    /// token with surrounding whitespace trimmed, or empty when nothing is written.
    /// </summary>
    private static string Token(string written)
    {
        var token = written?.Trim();
        return string.IsNullOrEmpty(token) ? string.Empty : token;
    }

    // The substitutable leaf a node that carries no refinable token resolves to: its source
    // spelling, rebuilt through the generic case.
    public ValueNode Name(IValueExpressionShape node)
    {
        // A null node gives a null source, which Column turns into an empty opaque leaf.
        var source = node?.RenderSource();
        return Column(source, source);
    }

    public ValueNode Opaque(IValueExpressionShape node) => ValueNode.Opaque(node?.RenderSource() ?? string.Empty);

    /// <summary>
    /// Every child goes through here, so nulls anywhere in the shape become empty opaque leaves
    /// instead of throwing.
    /// </summary>
    private ValueNode Build(IValueExpressionShape operand)
        => operand is null ? ValueNode.Opaque(string.Empty) : operand.Accept(this);
}
