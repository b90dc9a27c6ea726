/*
 * Describes a Snowflake secret exposed to a container, either as an environment variable from a
 * key or as a directory.
 */
namespace Snowflake.SnowConvert.Databases.Snowflake.Spcs;

public sealed record SpcsSecretMount(string SnowflakeSecret, string EnvVarName, string SecretKeyRef, string? DirectoryPath = null)
{
    public static SpcsSecretMount ForDirectory(string snowflakeSecret, string directoryPath) =>
        new(snowflakeSecret, null!, null!, directoryPath);
}
