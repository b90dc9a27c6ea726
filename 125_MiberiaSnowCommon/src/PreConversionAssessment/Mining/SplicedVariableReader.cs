using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Recognizers that the dynamic-SQL aggregator rasterized and spliced back, as distinct from
/// author-written markers. The author's bytes lose their place inside a dynamic string, so their
/// values cannot be resolved and the classification must mark them opaque; the rasterized
/// variable is returned as a node for the host to name when its scope is known.
/// </summary>
public sealed class SplicedVariableReader
{
    /// <summary>
    /// A raw-literal token holding exactly one spliced <c>VAR</c> marker, as such a token's payload
    /// text. <c>null</c> when the token carries no spliced splice at all, so ordinary literals
    /// (including genuinely hand-written <c>/*&lt;&lt; NAME&gt;&gt;*/</c> markers) still flow to resolution;
    /// never <c>null</c> next to an <c>Opaque</c> branch, because a raw-literal token parses as one
    /// <c>Expression</c> regardless of its content.
    /// </summary>
    public ValueNode Read(string text)
    {
        // Cheap pre-check: without either marker opening the text cannot hold a splice, so it
        // returns null before parsing.
        if (string.IsNullOrEmpty(text) || (!text.Contains("/*<<", StringComparison.Ordinal)
            && !text.Contains("/*>>", StringComparison.Ordinal)))
        {
            return null;
        }

        var payload = new DynamicSqlBlockMarker.Parser().Parse(text);
        // Only a lone, fully parsed variable splice becomes a parameter; branch wraps, bare hints,
        // unnamed markers or salvaged fragments all fall to opaque.
        if (!payload.HasSalvagedMarkers
            && payload.Children is { Count: 1 } children
            && children[0] is DynamicSqlMarker splice
            && !splice.IsBranchWrap
            && !splice.IsBareVarHint
            && !string.IsNullOrEmpty(splice.Name))
        {
            return ValueNode.ParameterRef(splice.Name);
        }

        // Any other marker-bearing text is kept opaque, with marker substrings removed so they
        // never reach the node's text.
        return ValueNode.Opaque(MarkerCommentFilter.StripMarkerSubstrings(text));
    }

    /// <summary>The spliced node of a string-literal expression, or <c>null</c> for any other kind.</summary>
    public ValueNode ReadLiteral(SqlExpr value)
    {
        if (value?.GetExpr() is not ISqlLiteral literal)
        {
            return null;
        }

        return Read(literal.GetLiteral(LiteralFormat.Unquoted));
    }

    /// <summary>
    /// The spliced variable's name behind a literal's single splice, or the literal's text with
    /// its markers stripped when it holds no single variable; <c>null</c> when the literal
    /// carries no splice.
    /// </summary>
    public string ReadLiteralText(SqlExpr value)
    {
        var node = ReadLiteral(value);
        // A parameter node yields its name, an opaque node its stripped text.
        return node == null ? null : (node.Parameter ?? node.Text);
    }
}
