namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// A binding value as written in the plan YAML: either a literal string
/// (bare or single-quoted) or an expression recipe (<c>${...}</c>). The
/// raw text after prefix/quote stripping is preserved verbatim.
/// </summary>
internal abstract record ParsedValue
{
    /// <summary>
    /// The private constructor closes the hierarchy, so Literal and Expression are the only cases a
    /// switch over ParsedValue must handle.
    /// </summary>
    private ParsedValue()
    {
    }

    /// <summary>
    /// Holds the text after quote stripping and is never trimmed or unescaped further.
    /// </summary>
    public sealed record Literal(string Value) : ParsedValue;

    public sealed record Expression(string Recipe) : ParsedValue;
}
