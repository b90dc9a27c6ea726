namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// Vocabulary for the adoption strategies of the <c>mapping</c> parts.
/// Fixed string vocabularies, not enums.
/// </summary>
public static class AdoptStrategies
{
    /// <summary>Database map from a user-provided object-mapping file.</summary>
    public const string MappingFile = "mapping_file";

    /// <summary>Target derived from a query tag.</summary>
    public const string QueryTag = "query_tag";

    /// <summary>Target derived from the parent directory.</summary>
    public const string ParentDir = "parent_dir";
}
