namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Canonical names of dbt artifacts needed by the Snowflake Worker. Lives under
/// Services.Etl (not Platforms.DBT) so the FileStaging layer can depend on
/// it without inverting which way the Services/Platforms dependency points.
/// </summary>
public static class DbtArtifactPaths
{
    /// <summary>
    /// The dbt artifact names the Worker expects. Renaming one breaks the Worker's lookup.
    /// </summary>
    public const string ModelsDirectoryName = "models";

    public const string ProjectFileName = "dbt_project.yml";

    public const string ProfilesFileName = "profiles.yml";

    public const string SourcesFileName = "sources.yml";
}
