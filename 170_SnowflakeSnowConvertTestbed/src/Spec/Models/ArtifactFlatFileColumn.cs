namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One column of an exported flat-file layout. Every member is optional and defaults to null, so
/// null means the value was not recorded.
/// </summary>
public sealed record ArtifactFlatFileColumn(
    string? Name = null,
    string? OutputColumn = null,
    string? ColumnDelimiter = null,
    int? MaximumWidth = null,
    int? SinkWidth = null,
    bool? TextQualified = null,
    string? SinkTable = null,
    string? SinkColumn = null);

/// <summary>
/// A variable an exported expression reads, with the value it was recorded with; either may be null.
/// </summary>
public sealed record ArtifactFlatFileVariable(
    string? Name = null,
    string? Value = null);
