namespace Snowflake.Jinja.Scanner;

/// <summary>Kinds of <see cref="JinjaBlock"/>.</summary>
public enum JinjaBlockKind
{
    /// <summary><c>{{ … }}</c> expression block.</summary>
    Expression,

    /// <summary><c>{% … %}</c> statement block.</summary>
    Statement,

    /// <summary><c>{# … #}</c> comment block.</summary>
    Comment,

    /// <summary>Plain literal text between blocks.</summary>
    Text,

    /// <summary>
    /// The raw body of a <c>{% raw %}…{% endraw %}</c> region; its inner
    /// content passes through untouched.
    /// </summary>
    RawBody
}

/// <summary>
/// One block found by <see cref="JinjaBlockSplitter"/>: its kind, verbatim
/// text, inner content, and source position.
/// </summary>
/// <param name="Kind">The block's kind.</param>
/// <param name="RawText">
/// The verbatim slice <c>original.Substring(Position, RawText.Length)</c>,
/// including the delimiters.
/// </param>
/// <param name="InnerText">
/// The content between the delimiters, whitespace padding included; empty
/// for text and raw-body blocks.
/// </param>
/// <param name="Position">0-based offset of <see cref="RawText"/>.</param>
/// <param name="Line">1-based line of <see cref="Position"/>.</param>
/// <param name="Column">1-based column of <see cref="Position"/>.</param>
/// <param name="EndLine">1-based line past the block.</param>
/// <param name="EndColumn">1-based column past the block.</param>
/// <param name="OpenLen">2 or 3 for a delimited block; 0 for a text or raw-body block.</param>
/// <param name="CloseLen">2 or 3 for a closed block; 0 if unclosed.</param>
/// <param name="TrimLeft">
/// True if the opener carried the <c>-</c> trim marker.
/// </param>
/// <param name="TrimRight">
/// True if the closer carried the <c>-</c> trim marker.
/// </param>
public sealed record JinjaBlock(
    JinjaBlockKind Kind,
    string RawText,
    string InnerText,
    int Position,
    int Line,
    int Column,
    int EndLine,
    int EndColumn,
    int OpenLen,
    int CloseLen,
    bool TrimLeft = false,
    bool TrimRight = false)
{
    /// <summary>
    /// True when the block's opener matched but no close sequence was found
    /// before EOF; <see cref="Snowflake.Jinja.Scanner.JinjaAnalyzer"/>
    /// reports it as an error.
    /// </summary>
    public bool IsUnclosed => OpenLen > 0 && CloseLen == 0;
}
