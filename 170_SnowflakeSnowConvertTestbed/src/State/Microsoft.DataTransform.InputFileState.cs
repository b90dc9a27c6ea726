/*
 * Immutable records that carry input-file and insert-target state, serialized with MessagePack.
 * Each property's position in the serialized array comes from its integer Key, so changing,
 * reusing or reordering key numbers changes the layout that stored data is read with.
 * InputFileState nests InputFileVariableState and ExcelTemplateState. InsertTargetState refers to
 * column and derivation records.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The false argument keys members by integer, not by property name. AllowPrivate lets the
/// formatter handle non-public types and members.
/// </summary>
[MessagePackObject(false, AllowPrivate = true)]
internal sealed record InputFileState
{
    /// <summary>
    /// Kind is a plain string, so nothing in the record limits it to these constants.
    /// </summary>
    internal const string KindFileConnection = "file_connection";
    internal const string KindFileEnumerator = "file_enumerator";
    internal const string KindVariable = "variable";
    internal const string IssueConnectionManagerUnresolved = "connection_manager_unresolved";

    /// <summary>
    /// These are values FileUsageType may be compared with. Because FileUsageType is int?, null
    /// stays distinct from either value.
    /// </summary>
    internal const int FileUsageCreateFile = 1;
    internal const int FileUsageCreateFolder = 3;

    /// <summary>
    /// Keys 0 to 19 run without gaps, so the record serializes as a 20-element array.
    /// </summary>
    [Key(0)]
    public required string Kind { get; init; }
    [Key(1)]
    public required string PackagePath { get; init; }
    [Key(2)]
    public required string TaskRefId { get; init; }
    [Key(3)]
    public required string Operation { get; init; }
    [Key(4)]
    public required string? ConnectionManagerName { get; init; }
    [Key(5)]
    public required string? ConnectionManagerDtsId { get; init; }
    [Key(6)]
    public required bool IsProjectLevel { get; init; }
    [Key(7)]
    public required int? FileUsageType { get; init; }
    [Key(8)]
    public required string? DesignTimePath { get; init; }
    [Key(9)]
    public required string? SourcePath { get; init; }
    [Key(10)]
    public required string? FileSpec { get; init; }
    [Key(11)]
    public required bool Recurse { get; init; }
    [Key(12)]
    public required string? FileName { get; init; }
    [Key(13)]
    public required string? StagePath { get; init; }
    [Key(14)]
    public required string? Expression { get; init; }
    /// <summary>
    /// Because the property is required, object initializers must still assign it, so the []
    /// default does not spare callers from setting it.
    /// </summary>
    [Key(15)]
    public required IReadOnlyList<InputFileVariableState> ExpressionVariables { get; init; } = [];
    [Key(16)]
    public required string? FlatFileObject { get; init; }
    [Key(17)]
    public required IReadOnlyList<string> Issues { get; init; } = [];
    [Key(18)]
    public required InputFileVariableState? FolderVariable { get; init; }

    /// <summary>
    /// Key 19 comes last, so adding it leaves the positions of keys 0 to 18 unchanged.
    /// </summary>
    [Key(19)]
    public required ExcelTemplateState? ExcelTemplate { get; init; }
}

[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record ExcelTemplateState
{
    /// <summary>
    /// Format is an unrestricted string, and this constant is just one value it may hold.
    /// </summary>
    internal const string XlsFormat = "xls";

    [Key(0)]
    public required string Sheet { get; init; } = string.Empty;
    [Key(1)]
    public required IReadOnlyList<string> Columns { get; init; } = [];
    [Key(2)]
    public required string Format { get; init; }
}

[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record InputFileVariableState
{
    [Key(0)]
    public required string Name { get; init; } = string.Empty;
    [Key(1)]
    public required string Value { get; init; }
}

[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record InsertTargetState
{
    [Key(0)]
    public required string TargetTable { get; init; } = string.Empty;

    [Key(1)]
    public required IReadOnlyList<InsertTargetColumnState> Columns { get; init; } = [];

    [Key(2)]
    public required IReadOnlyList<string> StatementConstantColumns { get; init; } = [];

    [Key(3)]
    public required IReadOnlyList<string> GroupByColumns { get; init; } = [];

    /// <summary>
    /// Being nullable, this gives three states: null, true and false.
    /// </summary>
    [Key(4)]
    public required bool? GroupByComplete { get; init; }

    [Key(5)]
    public required IReadOnlyList<InsertTargetDerivationState> Derivations { get; init; } = [];
}
