using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The dialect-neutral requirements of one column in one fill: what kind of
/// value it takes, how many values, the seed that makes the choice
/// deterministic, and optional refinements.
/// </summary>
/// <param name="Kind">The kind of value the column takes.</param>
/// <param name="Count">How many values, counting NULLs among them.</param>
/// <param name="Seed">Selects which candidates are drawn, deterministically.</param>
/// <param name="SemanticHint">
/// Picks the natural candidate pool for the column – a person's name, a city, a
/// street.
/// </param>
/// <param name="MaxLength">
/// The longest a generated string may be. A width that is not positive counts
/// as none.
/// </param>
/// <param name="EnumDomain">
/// The only values the column may take. When present, it overrides the kind and
/// the semantic hint.
/// </param>
/// <param name="RangeLow">The low bound of the values to produce.</param>
/// <param name="RangeTypeLow">
/// The low bound of the domain of the column's declared type, where one binds.
/// </param>
/// <param name="Precision">The declared precision.</param>
/// <param name="Scale">The declared DECIMAL scale: digits past the point.</param>
/// <param name="Keyed">Whether the column is a key.</param>
public sealed record ValueDemand(ValueKind Kind, int Count, int Seed, string? SemanticHint = null, IReadOnlyList<string>? EnumDomain = null,
                         string? RangeLow = null, string? RangeHigh = null, bool Unique = false, int? MaxLength = null, long? RangeTypeLow = null, long? RangeTypeHigh = null,
                         int? Precision = null, int? Scale = null, string? Owner = null, StringLayoutSpec? StringLayout = null, bool IsNumericPartitionKey = false, long? UseDerivedMagnitudeHigh = null, SourceDialect? SourceDialect = null,
                         bool Keyed = false )
{
    /// <summary>
    /// The field initialiser applies the same rule as the init accessor, because a positional
    /// record parameter bypasses the property's init when a matching member is declared: a width of
    /// 0 or -5 becomes null either way.
    /// </summary>
    private readonly int? maxLength = MaxLength is > 0 ? MaxLength : null;

    /// <summary>
    /// The declared width, where it is positive; otherwise null.
    /// </summary>
    public int? MaxLength {
        get => maxLength;
        // Any non-positive width is stored as null, so readers only ever see a positive width or
        // none; MaxLength = 0 reads back as null.
        init => maxLength = value is > 0 ? value : null;
    }

    /// <summary>
    /// Declared by hand because the record's MaxLength is an explicit property; it hands back the
    /// normalised width rather than the raw argument, so deconstructing and rebuilding never
    /// reintroduces a non-positive width.
    /// </summary>
    public void Deconstruct(out ValueKind Kind, out int Count, out int Seed, out string? SemanticHint, out IReadOnlyList<string>? EnumDomain,
                         out string? RangeLow, out string? RangeHigh, out bool Unique, out int? MaxLength, out long? RangeTypeLow, out long? RangeTypeHigh,
                         out int? Precision, out int? Scale, out string? Owner, out StringLayoutSpec? StringLayout, out bool IsNumericPartitionKey, out long? UseDerivedMagnitudeHigh, out SourceDialect? SourceDialect,
                         out bool Keyed)
    {
        Kind = this.Kind;
        Count = this.Count;
        Seed = this.Seed;
        SemanticHint = this.SemanticHint;
        EnumDomain = this.EnumDomain;
        RangeLow = this.RangeLow;
        RangeHigh = this.RangeHigh;
        Unique = this.Unique;
        MaxLength = this.MaxLength;
        RangeTypeLow = this.RangeTypeLow;
        RangeTypeHigh = this.RangeTypeHigh;
        Precision = this.Precision;
        Scale = this.Scale;
        Owner = this.Owner;
        StringLayout = this.StringLayout;
        IsNumericPartitionKey = this.IsNumericPartitionKey;
        UseDerivedMagnitudeHigh = this.UseDerivedMagnitudeHigh;
        SourceDialect = this.SourceDialect;
        Keyed = this.Keyed;
    }
}
