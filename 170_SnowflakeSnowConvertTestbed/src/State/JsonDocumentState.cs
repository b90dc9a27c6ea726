using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// How a table's rows are laid out as a JSON document: the view that reads the document, the
/// file it is read from, the path of the row array, the parent row it nests under, and where
/// each column sits in a row.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record JsonDocumentState
{
    /// <summary>The view that reads the document.</summary>
    [Key(0)]
    public string View { get; init; }

    /// <summary>The document's file path; null or empty when the document is not read from a file of its own.</summary>
    [Key(1)]
    public string FilePath { get; init; }

    /// <summary>The file option the view reads the file with.</summary>
    [Key(2)]
    public string FileOption { get; init; }

    /// <summary>The JSON path of the row array within the document.</summary>
    [Key(3)]
    public string RootPath { get; init; }

    /// <summary>The table whose rows this document nests under; null for a top-level document.</summary>
    [Key(4)]
    public string ParentObject { get; init; }

    /// <summary>The parent's column that holds this document.</summary>
    [Key(5)]
    public string ParentColumn { get; init; }

    /// <summary>The columns, in row order.</summary>
    [Key(6)]
    public IReadOnlyList<JsonDocumentColumnState> Columns { get; init; } = [];
}

/// <summary>
/// One column of a JSON document row: its name, its JSON path within the row, and whether its
/// value is written as JSON rather than as a scalar.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record JsonDocumentColumnState
{
    [Key(0)]
    public string Name { get; init; } = string.Empty;

    [Key(1)]
    public string Path { get; init; } = string.Empty;

    [Key(2)]
    public bool AsJson { get; init; }
}
