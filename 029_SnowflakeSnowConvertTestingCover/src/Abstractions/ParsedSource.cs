using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Snowflake.SnowConvert.Testing.Coverage.Walkers;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

/// <summary>
/// Output of a source parse: the tree root, its locator, the text it was built from and the
/// parse errors collected while building it.
/// </summary>
internal readonly record struct ParsedSource(
    ICompound Root,
    AstLocatorToken Locator,
    string? ParsedText = null,
    IReadOnlyList<int>? OriginalOffsets = null,
    NodeSpan? SyntheticProcedureSpan = null,
    IReadOnlyList<ParseError>? ParseErrors = null
)
{
    /// <summary>
    /// Re-declaring the positional properties with init lets callers change individual fields with
    /// a with expression.
    /// </summary>
    public ICompound Root { get; init; } = Root;
    public AstLocatorToken Locator { get; init; } = Locator;
    /// <summary>
    /// Source text the tree was built from, so its node spans slice it.
    /// <see langword="null"/> = the source text.
    /// </summary>
    public string? ParsedText { get; init; } = ParsedText;
    /// <summary>
    /// Per character of the parsed text, its offset in the raw source (−1 for inserted characters).
    /// <see langword="null"/> = no rewriting.
    /// </summary>
    public IReadOnlyList<int>? OriginalOffsets { get; init; } = OriginalOffsets;
    /// <summary>
    /// Span of the synthetic procedure wrapper, <see langword="null"/> when no wrapping applied.
    /// </summary>
    public NodeSpan? SyntheticProcedureSpan { get; init; } = SyntheticProcedureSpan;
    /// <summary>
    /// Null means no error list was supplied; callers should read Errors, which treats null as
    /// empty.
    /// </summary>
    public IReadOnlyList<ParseError>? ParseErrors { get; init; } = ParseErrors;

    /// <summary>
    /// Returns a fresh empty collection when ParseErrors is null, so callers never need a null
    /// check.
    /// </summary>
    public IReadOnlyList<ParseError> Errors => ParseErrors ?? [];
}
