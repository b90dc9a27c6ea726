using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The typed <c>excel_file_layout</c> row: the worksheet, whether it has a
/// header row, and the package, connection manager and file it belongs to.
/// <c>SourcePath</c> is null for package-level sources, and
/// <c>OverrideKind</c>/<c>OverrideName</c> are optional.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ExcelFileLayoutState
{
    /// <summary>
    /// Keys 0 through 8 fix each member's position in the serialized array, so reordering or
    /// renumbering them breaks reading rows written earlier.
    /// </summary>
    [Key(0)]
    public string Sheet { get; init; }

    [Key(1)]
    public bool HeaderRow { get; init; }

    [Key(2)]
    public string PackagePath { get; init; }

    [Key(3)]
    public string ConnectionManagerName { get; init; }

    [Key(4)]
    public bool IsProjectLevel { get; init; }

    /// <summary>
    /// Null for package-level sources, so it is declared nullable unlike the other strings.
    /// </summary>
    [Key(5)]
    public string? SourcePath { get; init; }

    /// <summary>
    /// Together with Sheet, a blank file name makes the row unservable.
    /// </summary>
    [Key(6)]
    public string FileName { get; init; }

    [Key(7)]
    public string? OverrideKind { get; init; }

    [Key(8)]
    public string? OverrideName { get; init; }

    /// <summary>Whether this row carries enough facts to emit a source.</summary>
    [IgnoreMember]
    internal bool IsServable => !string.IsNullOrWhiteSpace(Sheet) && !string.IsNullOrWhiteSpace(FileName);

    /// <summary>The spec workbook key: package segment (empty for project-level) + NUL + connection manager + NUL + file name.</summary>
    [IgnoreMember]
    internal string WorkbookKey => $"{(IsProjectLevel ? string.Empty : PackagePath)}\0{ConnectionManagerName}\0{FileName}";
}
