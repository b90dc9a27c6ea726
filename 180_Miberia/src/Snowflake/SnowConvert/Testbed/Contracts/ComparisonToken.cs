namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// The operator of a comparison.
/// </summary>
public sealed class ComparisonToken : IOperatorToken
{
    /// <summary>The equality operator <c>=</c>.</summary>
    public static ComparisonToken Equality { get; } = new("=");

    /// <summary>
    /// The constructor is private, so the static instances are the only values and reference
    /// comparison is enough to tell operators apart.
    /// </summary>
    private ComparisonToken(string text) => Text = text;

    /// <summary>The operator's text.</summary>
    public string Text { get; }
}
