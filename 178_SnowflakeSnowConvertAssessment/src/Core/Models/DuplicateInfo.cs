namespace Snowflake.SnowConvert.Assessment.Core.Models;

/// <summary>
/// Information about duplicate file detection for a database object.
/// DACPAC exports legitimately produce multiple .sql files defining the same object.
/// </summary>
public sealed record DuplicateInfo
{
    /// <summary>
    /// Indicates whether this source file is the primary (canonical) definition of the object.
    /// True for the file selected by the DACPAC scorer, false for secondary copies.
    /// </summary>
    public bool IsPrimary { get; init; }

    /// <summary>
    /// Path to the primary source file for this object.
    /// When IsPrimary=true, this equals <see cref="DatabaseObject.SourceFile"/>.
    /// When IsPrimary=false, this points to the canonical definition file.
    /// </summary>
    public string? PrimaryFile { get; init; }

    /// <summary>
    /// All source file paths that define this object.
    /// Includes both primary and secondary files.
    /// </summary>
    public IReadOnlyList<string> AllFiles { get; init; } = [];
}
