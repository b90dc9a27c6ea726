namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

internal enum SqlTokenKind
{
    Word,
    QuotedIdentifier,
    String,
    Number,
    Symbol
}

/// <summary>
/// Start is the offset into the text that was tokenized, which BindPlaceholders uses to copy the
/// text around each token.
/// </summary>
internal readonly record struct SqlToken(
    SqlTokenKind Kind,
    string Text,
    string Value,
    int Start)
{
    /// <summary>
    /// End is just past the token, since Text is the token exactly as written.
    /// </summary>
    public int End => Start + Text.Length;

    // For a quoted name this is the name without its quotes, and otherwise the upper-cased
    // text - so TMP and tmp give the same name.
    public string IdentifierName => Kind == SqlTokenKind.QuotedIdentifier ? Value : Text.ToUpperInvariant();

    public bool IsWord(string word) => Kind == SqlTokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Symbols are compared exactly, since they have no case.
    /// </summary>
    public bool IsSymbol(string symbol) => Kind == SqlTokenKind.Symbol && Text == symbol;
}
