using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Profiles;

/// <summary>
/// Loads, persists, resolves, and validates SnowConvert project profiles.
/// </summary>
public interface IProfileService
{
    /// <summary>
    /// Returns the project-local profile file path.
    /// </summary>
    string GetProfilesPath(string projectRoot);

    /// <summary>
    /// Loads profiles for <paramref name="projectRoot"/>.
    /// </summary>
    Result<ProfileDocument> LoadProfiles(string projectRoot, bool required);

    /// <summary>
    /// Saves profiles for <paramref name="projectRoot"/>.
    /// </summary>
    Result Save(string projectRoot, ProfileDocument document);

    /// <summary>
    /// Resolves the effective profile using the precedence defined by the configuration profiles spec.
    /// </summary>
    Result<ActiveProfile> ResolveActiveProfile(string projectRoot, string? explicitProfileName);

    /// <summary>
    /// Verifies that a connection can be resolved through the normal SnowConvert connection machinery.
    /// </summary>
    Task<Result> ValidateConnectionExistsAsync(string profileName, string connectionName, DbType dbType);
}
