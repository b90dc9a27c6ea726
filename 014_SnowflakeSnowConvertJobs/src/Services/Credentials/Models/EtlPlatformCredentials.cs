using Newtonsoft.Json;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials for an ETL-platform test harness connection.
///
/// Unlike the database credentials, this is not a fixed set of well-known fields: it is the
/// raw table, carried opaquely. `user` still lives first-class as the login.
///
/// Which of the other fields are secrets is not known generically either, so it is
/// supplied with every operation (<see cref="SecretKeys"/>).
/// </summary>
public sealed class EtlPlatformCredentials : DbCredentials
{
    /// <summary>The key holding the login. Always an identity, never a secret.</summary>
    public const string UserKey = "user";

    /// <summary>
    /// The platform the credentials were saved for.
    /// </summary>
    public required string Platform { get; init; }

    /// <summary>
    /// Every key of the saved table, in order. The platform decides which are secrets
    /// (masked at every display boundary).
    /// </summary>
    public OrderedDictionary<string, object> Fields { get; init; }
        = new(StringComparer.Ordinal);

    /// <summary>
    /// The keys of <see cref="Fields"/> that are secrets. Supplied with every operation rather
    /// than stored. Null means unknown, in which case only `user` is treated as a non-secret.
    /// </summary>
    [JsonIgnore]
    public IReadOnlySet<string>? SecretKeys { get; init; }

    /// <summary>
    /// With no SecretKeys supplied, every key except user is treated as a secret and masked.
    /// </summary>
    public bool IsSecret(string key) => SecretKeys?.Contains(key) ?? key != UserKey;

    public override Snowflake.SnowConvert.Databases.Abstractions.DbType DbType => Snowflake.SnowConvert.Databases.Abstractions.DbType.EtlPlatform;

    public override Task<string> ToConnectionString()
    {
        // ETL credentials only configure an executor, so this always throws; callers must not ask
        // them for a connection string.
        throw new NotSupportedException(
            $"{Platform} credentials are not a database connection: they configure the {Platform} executor " +
            $"for `scai test etl-validate`, so there is no connection string to build.");
    }

    public override TomlTable ToToml()
    {
        var table = new TomlTable();
        // Values are copied as-is in insertion order, so an unchanged profile is written back in
        // the same key order.
        foreach (var (key, value) in Fields)
        {
            table[key] = value;
        }
        return table;
    }

    /// <summary>
    /// Returns a copy with every secret replaced by <see cref="MaskedSecretValue"/>.
    /// An empty-valued secret is left blank rather than masked, so "unset" stays
    /// distinguishable from "set".
    /// </summary>
    public EtlPlatformCredentials WithMaskedSecrets()
    {
        var masked = new OrderedDictionary<string, object>(StringComparer.Ordinal);
        foreach (var (key, value) in Fields)
        {
            // Null and empty secrets stay as they are, so "unset" remains distinguishable from
            // "***".
            masked[key] = IsSecret(key) && value is not (null or "" or string { Length: 0 })
                ? MaskedSecretValue
                : value;
        }

        // ConnectionTimeout is not copied, so the masked copy always has none.
        return new EtlPlatformCredentials
        {
            Id            = Id,
            Platform      = Platform,
            Username      = Username,
            Fields        = masked,
            SecretKeys    = SecretKeys
        };
    }

    /// <summary>
    /// Loads an ETL platform's credentials profile. The field table is carried opaquely;
    /// the only key read back is <c>user</c>.
    /// </summary>
    public static EtlPlatformCredentials FromToml(string platform, TomlTable table, IReadOnlySet<string> secretKeys)
    {
        var fields = new OrderedDictionary<string, object>(StringComparer.Ordinal);
        // Every key is kept, user included; only the user value is also lifted into Username.
        foreach (var (key, value) in table)
        {
            fields[key] = value;
        }

        return new EtlPlatformCredentials
        {
            Platform      = platform,
            Username      = fields.TryGetValue(UserKey, out var user) ? user?.ToString() ?? string.Empty : string.Empty,
            Fields        = fields,
            SecretKeys    = secretKeys
        };
    }
}
