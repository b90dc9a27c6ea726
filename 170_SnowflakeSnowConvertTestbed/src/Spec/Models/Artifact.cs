/*
 * Immutable records holding artifact metadata: consumer and used column types, and string layout
 * constraints built from prefixes, suffixes, required literals, segments and middle values. Every
 * parameter has a default, so callers can supply any subset by name.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactColumnConsumerType(
    string? Type = null,
    string? SourceType = null,
    string? Consumer = null,
    long? IntegerLow = null,
    long? IntegerHigh = null,
    int? MaxLength = null);

/// <summary>
/// The Is flags are separate booleans, so more than one can be true together.
/// </summary>
public sealed record ArtifactUsedType(
    string? Type = null,
    string? CastType = null,
    string? Expression = null,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    long? IntegerLow = null,
    long? IntegerHigh = null);

/// <summary>
/// Lists are null rather than empty when unset.
/// </summary>
public sealed record ArtifactStringLayout(
    int? MinLength = null,
    IReadOnlyList<string>? Prefixes = null,
    IReadOnlyList<string>? Suffixes = null,
    IReadOnlyList<ArtifactRequiredLiteral>? RequiredLiterals = null,
    IReadOnlyList<ArtifactStringSegment>? Segments = null,
    IReadOnlyList<ArtifactMiddleValue>? MiddleValues = null);

/// <summary>
/// MinPosition defaults to zero.
/// </summary>
public sealed record ArtifactRequiredLiteral(
    string? Literal = null,
    int MinPosition = 0);

public sealed record ArtifactMiddleValue(
    int Position = 0,
    string? Value = null,
    int SliceWidth = 0);
