/*
 * Immutable records, serialized with MessagePack, that hold HTTP sink projections with their
 * field-to-column mappings, HTTP query parameters with optional low and high bounds, and index and
 * key-byte-budget report data. Each property carries an integer Key, so the serialized form is an
 * array ordered by those keys rather than a map of names. Parameterless constructors set
 * non-nullable strings and lists to empty values, so a fresh instance holds no nulls in them.
 * HttpSinkState nests HttpSinkFieldState entries, and HttpParameterState nests two
 * HttpParameterBoundState values.
 */
namespace Snowflake.SnowConvert.Testbed.State;

using System.Collections.Generic;

using MessagePack;

/// <summary>
/// HTTP sink projection state.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record HttpSinkState
{
    /// <summary>
    /// Tuple deconstruction assigns an empty collection expression to both lists in one step, so
    /// Fields and Issues start empty rather than null.
    /// </summary>
    public HttpSinkState() =>
        (Fields, Issues) = ([], []);

    /// <summary>
    /// Key numbers fix each value's position in the serialized array, so renumbering or reusing a
    /// key breaks reading data written earlier.
    /// </summary>
    [Key(0)]
    public string? Table { get; init; }

    [Key(1)]
    public IReadOnlyList<HttpSinkFieldState> Fields { get; init; }

    [Key(2)]
    public IReadOnlyList<string> Issues { get; init; }

    [Key(3)]
    public string? ClrClass { get; init; }

    [Key(4)]
    public IReadOnlyList<string>? ClrIssues { get; init; }
}

/// <summary>
/// HTTP sink property state.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record HttpSinkFieldState
{
    public HttpSinkFieldState() =>
        (Field, Column) = (string.Empty, string.Empty);

    [Key(0)]
    public string Field { get; init; }

    [Key(1)]
    public string Column { get; init; }

    [Key(2)]
    public string? ClrType { get; init; }

    [Key(3)]
    public string? ClrIssue { get; init; }
}

/// <summary>
/// HTTP query parameter state.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record HttpParameterState
{
    public HttpParameterState() =>
        Variable = string.Empty;

    [Key(0)]
    public string Variable { get; init; }

    [Key(1)]
    public HttpParameterBoundState? Low { get; init; }

    [Key(2)]
    public HttpParameterBoundState? High { get; init; }

    /// <summary>
    /// Nullable, so a parameter without a step keeps null rather than zero.
    /// </summary>
    [Key(3)]
    public int? Step { get; init; }
}

/// <summary>
/// HTTP query parameter bound state.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record HttpParameterBoundState
{
    /// <summary>
    /// A const is not a serialized member, so adding it leaves the key layout unchanged.
    /// </summary>
    internal const string RunDateFilter = "run_date";

    public HttpParameterBoundState() { }

    [Key(0)]
    public string? Table { get; init; }

    [Key(1)]
    public string? Column { get; init; }

    [Key(2)]
    public string? FilterColumn { get; init; }

    [Key(3)]
    public string? FilterValueKind { get; init; }

    /// <summary>
    /// Non-nullable, so an offset that is never set stays 0.
    /// </summary>
    [Key(4)]
    public int Offset { get; init; }

    [Key(5)]
    public long? Value { get; init; }
}

/// <summary>
/// Index key byte budget report state.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record IndexKeyByteBudgetState
{
    public IndexKeyByteBudgetState() { }

    [Key(0)]
    public int ClusteredBytes { get; init; }

    [Key(1)]
    public int NonClusteredBytes { get; init; }
}

/// <summary>
/// Index report state.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record IndexState
{
    public IndexState() =>
        Columns = [];

    [Key(0)]
    public IReadOnlyList<string> Columns { get; init; }

    [Key(1)]
    public string? Name { get; init; }

    [Key(2)]
    public bool IsUnique { get; init; }

    [Key(3)]
    public bool IsClustered { get; init; }

    [Key(4)]
    public bool IsProjected { get; init; }
}
