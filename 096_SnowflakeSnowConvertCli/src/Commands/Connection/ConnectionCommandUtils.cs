using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Provides utility methods for connection commands, including credentials serialization and validation.
/// </summary>
public static class ConnectionCommandUtils
{
    /// <summary>
    /// Parsing is case-insensitive, so "teradata" and "Teradata" both match; a parsed type that is
    /// not a source database still returns false.
    /// </summary>
    public static bool TryParseAndValidateDbType(string value, out DbType dbType)
        => Enum.TryParse(value, true, out dbType) &&
           DatabaseCapabilities.IsSourceDatabase(dbType);

    /// <summary>
    /// The platform is non-null whenever this returns true, letting callers use it without a null
    /// check.
    /// </summary>
    public static bool TryResolveEtlPlatform(
        IEtlPlatformCatalog catalog,
        string value,
        [NotNullWhen(true)] out EtlPlatformManifest? platform)
        => catalog.TryGet(value, out platform);

    /// <summary>
    /// Serializes credentials to JSON with secret properties masked with "***".
    /// This is useful for displaying credentials safely without exposing passwords or tokens.
    /// </summary>
    /// <param name="credentials">The credentials object to serialize.</param>
    /// <returns>JSON string representation of the credentials with masked secrets.</returns>
    public static string SerializeCredentialsToJsonWithMaskedSecrets(DbCredentials credentials)
        => JsonSerializer.Serialize(
            TomlSecretsMasker.ToTomlWithMaskedSecrets(credentials),
            JsonSerializerOptions);

    /// <summary>
    /// JSON serializer options used consistently across all commands.
    /// </summary>
    public static readonly JsonSerializerOptions JsonSerializerOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
    };
}
