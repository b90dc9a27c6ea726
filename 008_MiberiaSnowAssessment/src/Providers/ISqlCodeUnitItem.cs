namespace Miberia.Snow.Assessment.Providers;

/// <summary>
/// A SQL object item from which a code unit is built.
/// </summary>
public interface ISqlCodeUnitItem : ICodeUnitItem
{
    /// <summary>
    /// Fully qualified source identity made of database, schema and name.
    /// </summary>
    string SourceDatabase { get; }

    string SourceSchema { get; }

    string SourceName { get; }

    FileExtensions? FileExtension { get; }

    /// <summary>
    /// Whether the object contains a COMMIT.
    /// </summary>
    bool ContainsCommit { get; }
}
