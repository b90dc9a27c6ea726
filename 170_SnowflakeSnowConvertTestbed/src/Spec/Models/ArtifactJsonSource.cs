using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One JSON row set the miner found behind a view: the row set's object identity, the view that
/// reads it, where the document is read from, its row path, the parent row set it nests under, its
/// columns and the miner's issues. Every member is optional and defaults to null.
/// </summary>
public sealed record ArtifactJsonSource(
    string? Object = null,
    string? View = null,
    string? FilePath = null,
    string? FileOption = null,
    string? RootPath = null,
    string? ParentObject = null,
    string? ParentColumn = null,
    IReadOnlyList<ArtifactJsonColumn>? Columns = null,
    IReadOnlyList<string>? Issues = null);

/// <summary>
/// One column of a mined JSON row set: its name, SQL type and JSON path, whether it is read as
/// JSON text, its type flags, and the type a conversion in the view retypes it to, if any.
/// </summary>
public sealed record ArtifactJsonColumn(
    string? Name = null,
    string? Type = null,
    string? Path = null,
    bool AsJson = false,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsDatetime = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    int? Precision = null,
    int? Scale = null,
    ArtifactJsonConversion? ConvertedTo = null);

/// <summary>
/// The type a view converts a JSON column to; the bounds stay null when none is known.
/// </summary>
public sealed record ArtifactJsonConversion(
    string? Type = null,
    bool IsInteger = false,
    bool IsNumber = false,
    int? Precision = null,
    int? Scale = null,
    long? IntegerLow = null,
    long? IntegerHigh = null);
