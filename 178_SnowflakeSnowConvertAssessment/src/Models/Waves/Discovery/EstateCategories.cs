namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// The per-object estate classification vocabulary.
/// </summary>
public static class EstateCategories
{
    /// <summary>Named unit of platform function (stored procedure, function) referenced by name.</summary>
    public const string TechnicalGroup = "technicalGroup";

    /// <summary>Byte-identical or name-variant of another project file.</summary>
    public const string Copy = "copy";

    /// <summary>Source-platform plumbing, not project work.</summary>
    public const string Plumbing = "plumbing";

    /// <summary>Table/view-like estate that does not participate in executable references.</summary>
    public const string DataOnly = "dataOnly";

    /// <summary>Anything else.</summary>
    public const string Unknown = "unknown";

    /// <summary>
    /// Canonical ordered list of every classification value.
    /// </summary>
    public static readonly IReadOnlyList<string> All =
    [
        TechnicalGroup,
        Copy,
        Plumbing,
        DataOnly,
        Unknown,
    ];
}
