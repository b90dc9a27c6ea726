namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A mined string layout: a minimum length, prefixes, suffixes, required literals, segments
/// anchored at the end and middle values at fixed positions. <see cref="StringLayoutBuilder" />
/// assembles values from it.
/// </summary>
/// <remarks>
/// Only the first non-empty prefix and suffix are used.
/// Segments are width-bearing slots anchored at <c>OffsetFromEnd</c>, measured from the END.
/// Middle values are placed as literals at 1-based positions in the head.
/// </remarks>
public sealed record StringLayoutSpec
{
    public StringLayoutSpec(
        int? MinLength = null,
        IReadOnlyList<string>? Prefixes = null,
        IReadOnlyList<string>? Suffixes = null,
        IReadOnlyList<RequiredLiteralSpec>? RequiredLiterals = null,
        IReadOnlyList<StringSegmentSpec>? Segments = null,
        IReadOnlyList<MiddleValueSpec>? MiddleValues = null)
    {
        this.MinLength = MinLength;
        this.Prefixes = Prefixes;
        this.Suffixes = Suffixes;
        this.RequiredLiterals = RequiredLiterals;
        this.Segments = Segments;
        this.MiddleValues = MiddleValues;
    }

    /// <summary>Minimum length of an assembled value; null = no floor.</summary>
    public int? MinLength { get; init; }

    public IReadOnlyList<string>? Prefixes { get; init; }

    public IReadOnlyList<string>? Suffixes { get; init; }

    public IReadOnlyList<RequiredLiteralSpec>? RequiredLiterals { get; init; }

    public IReadOnlyList<StringSegmentSpec>? Segments { get; init; }

    public IReadOnlyList<MiddleValueSpec>? MiddleValues { get; init; }

    /// <summary>
    /// True when the spec carries any prefix, required literal, segment or middle value, or a
    /// positive minimum length.
    /// </summary>
    public bool IsComposable =>
        Prefixes is { Count: > 0 }
        || RequiredLiterals is { Count: > 0 }
        || Segments is { Count: > 0 }
        || MiddleValues is { Count: > 0 }
        || (MinLength ?? 0) > 0;

    /// <summary>
    /// The length of the values the builder assembles from this spec.
    /// </summary>
    public int ComposedWidth => StringLayoutBuilder.ForSpec(this).Length;

    /// <summary>
    /// Lowers <c>MinLength</c> to <paramref name="width" /> when it is larger and the width is
    /// positive; otherwise returns this spec unchanged.
    /// </summary>
    public StringLayoutSpec CapMinLengthAt(int width) =>
        width > 0 && MinLength is { } current && current > width
            ? this with { MinLength = width }
            : this;

    public void Deconstruct(
        out int? MinLength,
        out IReadOnlyList<string>? Prefixes,
        out IReadOnlyList<string>? Suffixes,
        out IReadOnlyList<RequiredLiteralSpec>? RequiredLiterals,
        out IReadOnlyList<StringSegmentSpec>? Segments,
        out IReadOnlyList<MiddleValueSpec>? MiddleValues)
    {
        // This mirrors the constructor's parameter order, so positional deconstruction lines up
        // with positional construction.
        MinLength = this.MinLength;
        Prefixes = this.Prefixes;
        Suffixes = this.Suffixes;
        RequiredLiterals = this.RequiredLiterals;
        Segments = this.Segments;
        MiddleValues = this.MiddleValues;
    }
}

/// <summary>
/// A literal placed in the head at a 1-based character position.
/// </summary>
public sealed record RequiredLiteralSpec(
    string Literal,
    int MinPosition);
