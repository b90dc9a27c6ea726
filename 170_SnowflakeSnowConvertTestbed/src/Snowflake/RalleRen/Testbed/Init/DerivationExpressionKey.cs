using System.Text;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// The canonical form an expression is compared by.
/// </summary>
/// <remarks>
/// <para>
/// The canonical text alone is not sufficient: two expressions can carry the
/// same canonical text yet compute different things, so the key spells out
/// the operator, function, column, literal, type, parameter and operands of
/// every node.
/// </para>
/// <para>
/// Column comparison is delimiter insensitive: a fragment in brackets is
/// textually distinct from its bare form, so an exact comparison conjures
/// an ambiguity out of one column.
/// </para>
/// </remarks>
internal sealed class DerivationExpressionKey
{
    public string Of(ExprState? node)
    {
        var key = new StringBuilder();
        Append(node, key);
        return key.ToString();
    }

    /// <summary>
    /// A missing node writes "()" so an absent operand still holds its place and does not shift the
    /// operands after it into its slot.
    /// </summary>
    private static void Append(ExprState? node, StringBuilder key)
    {
        if (node is null)
        {
            key.Append("()");
            return;
        }

        // Every field gets its own tag, so text that moves from one field to the next changes the
        // key; function names are upper-cased and columns normalized so case and delimiters alone
        // do not split one expression into two.
        key.Append('(')
            .Append(node.Op)
            .Append(' ')
            .Append(node.Fn?.ToUpperInvariant())
            .Append(" c:")
            .Append(
                node.Column is { } column
                    ? IdentifierNormalizer.NormalizeForComparison(column)
                    : null
            )
            .Append(" l:")
            .Append(node.Literal)
            .Append(" t:")
            .Append(node.TypeName)
            .Append(" p:")
            .Append(node.Parameter)
            .Append(" n:")
            .Append(node.Canonical);

        // Operands recurse in order, so swapped operands give different keys; null Args is treated
        // as no operands.
        foreach (var arg in node.Args ?? System.Array.Empty<ExprState>())
        {
            Append(arg, key);
        }

        // The closing parenthesis bounds each node, so a nesting change cannot produce the same
        // flat text.
        key.Append(')');
    }
}
