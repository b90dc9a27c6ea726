/*
 * The abstract root of every saved connection profile: each subclass supplies its database kind, a
 * connection string and a TOML table. Stored JSON is turned back into objects in two steps: dbType
 * picks a per-database base class, whose own DeserializeSubclass then reads authMethod to pick the
 * concrete type, while ETL platform credentials bind directly with no second step.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public abstract class DbCredentials
{
    /// <summary>
    /// Replaces a non-empty secret in EtlPlatformCredentials.WithMaskedSecrets; empty secrets stay
    /// blank, so unset stays distinguishable from set.
    /// </summary>
    public const string MaskedSecretValue = "***";

    public string? Id { get; set; }

    public required string Username { get; set; }

    /// <summary>
    /// Null means no timeout set: the shown BuildBaseToml methods write connection_timeout only
    /// when it has a value.
    /// </summary>
    public virtual int? ConnectionTimeout { get; set; }

    public abstract Snowflake.SnowConvert.Databases.Abstractions.DbType DbType { get; }

    /// <summary>
    /// The shown implementations return completed tasks; ETL platform credentials throw
    /// NotSupportedException instead.
    /// </summary>
    public abstract Task<string> ToConnectionString();

    public abstract TomlTable ToToml();

    [ExcludeFromCodeCoverage]
    public static DbCredentials DeserializeSubclass(Newtonsoft.Json.Linq.JObject json)
    {
        var dbType = json["dbType"]!.ToObject<Snowflake.SnowConvert.Databases.Abstractions.DbType>();

        // Example: dbType Db2 with authMethod Standard goes to
        // BaseDb2Credentials.DeserializeSubclass and yields Db2StandardCredentials; a DbType with
        // no arm throws NotSupportedException.
        return dbType switch
        {
            Snowflake.SnowConvert.Databases.Abstractions.DbType.Snowflake => BaseSnowflakeCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.SqlServer => BaseSqlServerCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.Redshift => BaseRedshiftCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.Teradata => BaseTeradataCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.Oracle => BaseOracleCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.Postgresql => BasePostgresqlCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.BigQuery => BaseBigQueryCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.AzureSynapse => BaseAzureSynapseCredentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.Db2 => BaseDb2Credentials.DeserializeSubclass(json),
            Snowflake.SnowConvert.Databases.Abstractions.DbType.EtlPlatform => json.ToObject<EtlPlatformCredentials>()
                ?? throw new InvalidOperationException("Failed to deserialize ETL platform credentials JSON"),
            _ => throw new NotSupportedException($"Unsupported DbType: {dbType}")
        };
    }
}
