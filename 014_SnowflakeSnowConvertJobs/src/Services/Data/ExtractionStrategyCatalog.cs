using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// The extraction strategies a data migration or validation can use, which source platforms
/// support each one, and what each one writes into the generated workflow config and the Data
/// Exchange Worker config.
/// <para>
/// <c>regular</c> is the default: the worker reads the rows itself. The cloud strategies have the
/// source platform write the rows to an object store first, where Snowflake reads them through an
/// external stage: <c>unload</c> (Redshift, S3), <c>export_data</c> (BigQuery, GCS),
/// <c>cet_as</c> (SQL Server and Azure Synapse, Azure), <c>write_nos</c> (Teradata, any store),
/// <c>dbms_cloud</c> (Oracle) and <c>cloud_direct</c> (the worker writes to S3, GCS or Azure Blob).
/// <c>prestaged</c> means the files are already in the stage, so nothing is extracted; only a
/// data migration may use it.
/// </para>
/// </summary>
public static class ExtractionStrategyCatalog
{
    public const string Regular = "regular";
    public const string Unload = "unload";
    public const string ExportData = "export_data";
    public const string CetAs = "cet_as";
    public const string WriteNos = "write_nos";
    public const string DbmsCloud = "dbms_cloud";
    public const string CloudDirect = "cloud_direct";
    public const string Prestaged = "prestaged";

    public const string ObjectStoreS3 = "s3";
    public const string ObjectStoreGcs = "gcs";
    public const string ObjectStoreAzure = "azure";

    /// <summary>The placeholder written where the user must name the external stage.</summary>
    public const string ExternalStagePlaceholder = "<EXTERNAL_STAGE>";

    private const string DefaultMissingDialectHint =
        "The extraction strategy depends on the source platform; set the project's source dialect first.";

    /// <summary>The object stores --object-store accepts, in the order the messages list them.</summary>
    public static readonly IReadOnlyList<string> ObjectStores = [ObjectStoreS3, ObjectStoreGcs, ObjectStoreAzure];

    /// <summary>The cloud strategies, in the order the messages list them.</summary>
    private static readonly string[] CloudStrategies = [Unload, ExportData, CetAs, WriteNos, DbmsCloud, CloudDirect];

    /// <summary>The strategies that need --object-store; every other one implies its store or has none.</summary>
    private static readonly HashSet<string> ObjectStoreStrategies = new(StringComparer.Ordinal) { CloudDirect, WriteNos };

    /// <summary>The platform-specific strategy each source has besides cloud_direct.</summary>
    private static readonly Dictionary<SourceDialect, string[]> NativeCloudStrategies = new()
    {
        [SourceDialect.Redshift] = [Unload],
        [SourceDialect.BigQuery] = [ExportData],
        [SourceDialect.SqlServer] = [CetAs],
        [SourceDialect.AzureSynapse] = [CetAs],
        [SourceDialect.Teradata] = [WriteNos],
        [SourceDialect.Oracle] = [DbmsCloud],
    };

    /// <summary>
    /// The source keys of each strategy, written into the worker's
    /// <c>[connections.source.&lt;engine&gt;]</c> table. The values are placeholders the user fills
    /// in; write_nos's scheme is filled from the object store.
    /// </summary>
    private static readonly Dictionary<string, string[]> SourceKeysByStrategy = new(StringComparer.Ordinal)
    {
        [Unload] = ["unload_s3_bucket", "unload_iam_role_arn", "unload_s3_prefix"],
        [ExportData] = ["export_data_gcs_bucket", "export_data_gcs_prefix"],
        [CetAs] = ["cet_as_data_source", "cet_as_file_format", "cet_as_path_prefix"],
        [WriteNos] = ["write_nos_location_scheme", "write_nos_location_host", "write_nos_location_container", "write_nos_authorization"],
        [DbmsCloud] = ["dbms_cloud_credential_name", "dbms_cloud_file_uri_prefix"],
    };

    /// <summary>Key prefixes of the strategy keys under the source table that survive a regeneration.</summary>
    private static readonly string[] PreservedSourceKeyPrefixes = ["unload_", "export_data_", "cet_as_", "write_nos_", "dbms_cloud_"];

    /// <summary>What a key of a cloud_direct target table (<c>[connections.target.s3|gcs|blob]</c>) holds.</summary>
    public enum CloudDirectKeyKind
    {
        Other,
        Bucket,
        Prefix,
        Region,
        ProjectId,
        AccountName,
        AccessKeyId,
        SecretAccessKey,
        SessionToken,
        Anonymous,
        CredentialFile,
        ConnectionString,
        AccountKey,
        SasToken,
    }

    /// <summary>
    /// A validated strategy choice.
    /// </summary>
    /// <param name="Strategy">The canonical (trimmed, lowercase) strategy name.</param>
    /// <param name="ObjectStore">s3, gcs or azure; the implied store for unload/export_data/cet_as, null when none applies.</param>
    /// <param name="Dialect">The source the strategy was checked against.</param>
    /// <param name="UseCatalogDefaults">When false, the caller keeps workflow settings it inherited instead of the catalog's placeholders.</param>
    /// <param name="ProducesReceipts">True when the consumer records what was extracted (a data migration); such a run may not reuse another run's stage blindly.</param>
    /// <param name="Iceberg">True when the target tables are Iceberg tables.</param>
    /// <param name="LocalStore">A local path standing in for the object store, written as the extraction path.</param>
    public sealed record Resolved(
        string Strategy,
        string? ObjectStore,
        SourceDialect? Dialect,
        bool UseCatalogDefaults = true,
        bool ProducesReceipts = false,
        bool Iceberg = false,
        string? LocalStore = null)
    {
        public bool IsRegular => string.Equals(Strategy, Regular, StringComparison.Ordinal);

        public bool IsPrestaged => string.Equals(Strategy, Prestaged, StringComparison.Ordinal);
    }

    /// <summary>Trimmed and lowercased; blank reads as <c>regular</c>.</summary>
    public static string Normalize(string? strategy) =>
        string.IsNullOrWhiteSpace(strategy) ? Regular : strategy.Trim().ToLowerInvariant();

    /// <summary>True when the strategy names pre-staged files, which nothing extracts.</summary>
    public static bool IsPrestaged(string? strategy) =>
        !string.IsNullOrWhiteSpace(strategy) && Normalize(strategy) == Prestaged;

    /// <summary>True for a strategy that lands the rows in an object store first.</summary>
    public static bool IsCloudStrategy(string? strategy) => CloudStrategies.Contains(Normalize(strategy));

    /// <summary>
    /// The cloud strategies the source supports: its own platform strategy, then cloud_direct.
    /// Empty for no source and for sources the worker cannot extract from (such as Snowflake).
    /// </summary>
    public static IReadOnlyList<string> CloudStrategiesFor(SourceDialect? dialect)
    {
        if (dialect is not { } value || !value.SupportsDataExchangeWorker())
        {
            return Array.Empty<string>();
        }

        var strategies = new List<string>();
        if (NativeCloudStrategies.TryGetValue(value, out var native))
        {
            strategies.AddRange(native);
        }
        strategies.Add(CloudDirect);
        return strategies;
    }

    /// <summary>
    /// Checks a strategy (and its object store) against the source and returns the choice the
    /// config writers use. A blank strategy is <c>regular</c>.
    /// </summary>
    /// <param name="dialect">The project's source; null when the project has none.</param>
    /// <param name="strategy">The --extraction-strategy value.</param>
    /// <param name="objectStore">The --object-store value; only cloud_direct and write_nos take it.</param>
    /// <param name="missingDialectHint">What the user is told when a non-regular strategy is asked for without a source.</param>
    /// <param name="useCatalogDefaults">False keeps inherited workflow settings (see <see cref="Resolved.UseCatalogDefaults"/>).</param>
    /// <param name="canPrestage">Whether the caller accepts <c>prestaged</c>.</param>
    /// <param name="producesReceipts">See <see cref="Resolved.ProducesReceipts"/>.</param>
    /// <param name="iceberg">True when the target is Iceberg, which only cloud strategies can load.</param>
    /// <param name="localStore">See <see cref="Resolved.LocalStore"/>.</param>
    public static Result<Resolved> Resolve(
        SourceDialect? dialect,
        string? strategy,
        string? objectStore,
        string? missingDialectHint = null,
        bool useCatalogDefaults = true,
        bool canPrestage = false,
        bool producesReceipts = false,
        bool iceberg = false,
        string? localStore = null)
    {
        var name = Normalize(strategy);
        var store = string.IsNullOrWhiteSpace(objectStore) ? null : objectStore.Trim().ToLowerInvariant();
        var dialectName = dialect?.ToString() ?? "(none)";

        if (name == Regular)
        {
            if (store is not null)
            {
                return Result<Resolved>.Failure(ScErrors.DataMigration.InvalidExtractionObjectStore,
                    ("ObjectStore", objectStore!.Trim()),
                    ("Detail", "The regular strategy does not take an object store."));
            }
            if (iceberg)
            {
                return Result<Resolved>.Failure(ScErrors.DataMigration.IcebergRequiresCloudExtractionStrategy,
                    ("strategies", string.Join(", ", CloudStrategiesFor(dialect))));
            }
            return Result<Resolved>.Success(new Resolved(Regular, null, dialect, useCatalogDefaults, producesReceipts, iceberg, localStore));
        }

        if (name == Prestaged)
        {
            if (!canPrestage)
            {
                return InvalidStrategy(name, dialectName, "Pre-staged files can only be loaded by a data migration.");
            }
            if (iceberg)
            {
                return Result<Resolved>.Failure(PrestagedIcebergRefusal(dialect));
            }
            if (store is not null)
            {
                return Result<Resolved>.Failure(ScErrors.DataMigration.InvalidExtractionObjectStore,
                    ("ObjectStore", objectStore!.Trim()),
                    ("Detail", "The prestaged strategy reads the stage as it is and does not take an object store."));
            }
            return Result<Resolved>.Success(new Resolved(Prestaged, null, dialect, useCatalogDefaults, producesReceipts, false, localStore));
        }

        if (!CloudStrategies.Contains(name))
        {
            var known = string.Join(", ", new[] { Regular }.Concat(CloudStrategies).Concat(canPrestage ? [Prestaged] : []));
            return InvalidStrategy(strategy!.Trim(), dialectName, $"Known strategies: {known}.");
        }

        if (dialect is null)
        {
            return InvalidStrategy(name, dialectName, missingDialectHint ?? DefaultMissingDialectHint);
        }

        var supported = CloudStrategiesFor(dialect);
        if (!supported.Contains(name))
        {
            var detail = supported.Count == 0
                ? $"{dialectName} has no worker extract, so only the regular strategy applies."
                : $"{dialectName} supports: {string.Join(", ", supported)}.";
            return InvalidStrategy(name, dialectName, detail);
        }

        string? effectiveStore;
        if (ObjectStoreStrategies.Contains(name))
        {
            if (store is null)
            {
                return Result<Resolved>.Failure(ScErrors.DataMigration.ExtractionObjectStoreRequired, ("Strategy", name));
            }
            if (!ObjectStores.Contains(store))
            {
                return Result<Resolved>.Failure(ScErrors.DataMigration.InvalidExtractionObjectStore,
                    ("ObjectStore", objectStore!.Trim()),
                    ("Detail", $"Use one of: {string.Join(", ", ObjectStores)}."));
            }
            effectiveStore = store;
        }
        else
        {
            if (store is not null)
            {
                return Result<Resolved>.Failure(ScErrors.DataMigration.InvalidExtractionObjectStore,
                    ("ObjectStore", objectStore!.Trim()),
                    ("Detail", $"{name} implies its own object store."));
            }
            effectiveStore = ImpliedObjectStore(name);
        }

        return Result<Resolved>.Success(new Resolved(name, effectiveStore, dialect, useCatalogDefaults, producesReceipts, iceberg, localStore));
    }

    /// <summary>The refusal for a pre-staged Iceberg load, listing the cloud strategies the source can use instead.</summary>
    public static Error PrestagedIcebergRefusal(SourceDialect? dialect) =>
        Result.CreateError(ScErrors.DataMigration.InvalidExtractionStrategy,
            ("Strategy", Prestaged),
            ("Dialect", dialect?.ToString() ?? "(none)"),
            ("Detail", CloudStrategiesFor(dialect) is { Count: > 0 } strategies
                ? $"Iceberg tables are loaded from files a cloud strategy writes; use one of: {string.Join(", ", strategies)}."
                : "Iceberg tables are loaded from files a cloud strategy writes, and this source has none."));

    /// <summary>
    /// The workflow-config extraction block for a resolved strategy; null for <c>regular</c>,
    /// which writes no block.
    /// </summary>
    public static ExtractionConfigDto? ToMigrationExtraction(Resolved resolved)
    {
        if (resolved.IsRegular)
        {
            return null;
        }

        return new ExtractionConfigDto
        {
            Strategy = resolved.Strategy,
            ExternalStage = resolved.UseCatalogDefaults ? ExternalStagePlaceholder : null,
            Path = string.IsNullOrWhiteSpace(resolved.LocalStore) ? null : resolved.LocalStore,
        };
    }

    /// <summary>
    /// The external stage a validation config takes from the latest migration config: the
    /// migration's stage when it used the same strategy, otherwise the placeholder the user fills in.
    /// </summary>
    public static string CopyExternalStage(string strategy, string? migrationStrategy, string? migrationStage)
    {
        if (!string.IsNullOrWhiteSpace(migrationStage)
            && !string.IsNullOrWhiteSpace(migrationStrategy)
            && Normalize(migrationStrategy) == Normalize(strategy)
            && !IsPrestaged(migrationStrategy))
        {
            return migrationStage;
        }

        return ExternalStagePlaceholder;
    }

    /// <summary>
    /// The <c>key = value</c> lines a strategy adds to the worker's source table; empty for
    /// regular, prestaged and cloud_direct (which writes a target table instead).
    /// </summary>
    public static IReadOnlyList<string> WorkerSourceLines(Resolved? resolved)
    {
        if (resolved is null || !SourceKeysByStrategy.TryGetValue(resolved.Strategy, out var keys))
        {
            return Array.Empty<string>();
        }

        var lines = new List<string>(keys.Length);
        foreach (var key in keys)
        {
            var value = key == "write_nos_location_scheme"
                ? WriteNosScheme(resolved.ObjectStore)
                : Placeholder(key);
            lines.Add($"{key} = \"{value}\"");
        }
        return lines;
    }

    /// <summary>
    /// The <c>[connections.target.s3|gcs|blob]</c> table cloud_direct writes to, with placeholder
    /// values; null for every other strategy.
    /// </summary>
    public static string? WorkerTargetSection(Resolved? resolved)
    {
        if (resolved is null || resolved.Strategy != CloudDirect)
        {
            return null;
        }

        var builder = new StringBuilder();
        switch (resolved.ObjectStore)
        {
            case ObjectStoreS3:
                builder.AppendLine("[connections.target.s3]");
                builder.AppendLine("bucket_name = \"<BUCKET_NAME>\"");
                builder.AppendLine("prefix = \"<BUCKET_PREFIX>\"");
                builder.AppendLine("region_name = \"<AWS_REGION>\"");
                builder.AppendLine("access_key_id = \"<AWS_ACCESS_KEY_ID>\"");
                builder.AppendLine("secret_access_key = \"<AWS_SECRET_ACCESS_KEY>\"");
                break;
            case ObjectStoreGcs:
                builder.AppendLine("[connections.target.gcs]");
                builder.AppendLine("bucket_name = \"<GCS_BUCKET_NAME>\"");
                builder.AppendLine("prefix = \"<GCS_PREFIX>\"");
                builder.AppendLine("project_id = \"<GCP_PROJECT_ID>\"");
                builder.AppendLine("credential_file_path = \"<GCS_SERVICE_ACCOUNT_KEY_FILE>\"");
                break;
            case ObjectStoreAzure:
                builder.AppendLine("[connections.target.blob]");
                builder.AppendLine("container_name = \"<BLOB_CONTAINER_NAME>\"");
                builder.AppendLine("prefix = \"<BLOB_PREFIX>\"");
                builder.AppendLine("account_name = \"<STORAGE_ACCOUNT_NAME>\"");
                builder.AppendLine("connection_string = \"<STORAGE_CONNECTION_STRING>\"");
                break;
            default:
                return null;
        }
        return builder.ToString();
    }

    /// <summary>
    /// True for a strategy key under the worker's source table, which a regenerated source table
    /// carries over so the user does not type the extraction settings again.
    /// </summary>
    public static bool IsPreservedSourceKey(string? key) =>
        !string.IsNullOrWhiteSpace(key)
        && PreservedSourceKeyPrefixes.Any(prefix => key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The environment variable a worker running in SPCS reads a preserved source key from
    /// (the key in upper case, e.g. <c>EXPORT_DATA_GCS_BUCKET</c>); null for other keys.
    /// </summary>
    public static string? SpcsEnvNameFor(string? key) =>
        IsPreservedSourceKey(key) ? key!.Trim().ToUpperInvariant() : null;

    /// <summary>Classifies a key of a cloud_direct target table; matching ignores case.</summary>
    public static CloudDirectKeyKind ClassifyCloudDirectKey(string? key) =>
        (key ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "bucket_name" or "bucket" or "container_name" or "container" => CloudDirectKeyKind.Bucket,
            "prefix" => CloudDirectKeyKind.Prefix,
            "region_name" or "region" => CloudDirectKeyKind.Region,
            "project_id" => CloudDirectKeyKind.ProjectId,
            "account_name" => CloudDirectKeyKind.AccountName,
            "access_key_id" or "aws_access_key_id" => CloudDirectKeyKind.AccessKeyId,
            "secret_access_key" or "aws_secret_access_key" => CloudDirectKeyKind.SecretAccessKey,
            "session_token" or "aws_session_token" => CloudDirectKeyKind.SessionToken,
            "anonymous" => CloudDirectKeyKind.Anonymous,
            "credential_file_path" or "credentials_file" => CloudDirectKeyKind.CredentialFile,
            "connection_string" => CloudDirectKeyKind.ConnectionString,
            "account_key" => CloudDirectKeyKind.AccountKey,
            "sas_token" => CloudDirectKeyKind.SasToken,
            _ => CloudDirectKeyKind.Other,
        };

    /// <summary>
    /// The plain environment variable a non-secret cloud_direct key travels in to an SPCS worker.
    /// Credentials never do: the S3 keys and the GCS key file go through the metadata-database
    /// secrets, and the Azure credentials through <see cref="TryGetCloudDirectSecretEnvName"/>.
    /// </summary>
    public static bool TryGetCloudDirectEnvName(string? key, out string? envName)
    {
        envName = ClassifyCloudDirectKey(key) switch
        {
            CloudDirectKeyKind.Bucket => "CLOUD_DIRECT_BUCKET_NAME",
            CloudDirectKeyKind.Prefix => "CLOUD_DIRECT_PREFIX",
            CloudDirectKeyKind.Region => "CLOUD_DIRECT_REGION_NAME",
            CloudDirectKeyKind.ProjectId => "CLOUD_DIRECT_PROJECT_ID",
            CloudDirectKeyKind.AccountName => "CLOUD_DIRECT_ACCOUNT_NAME",
            CloudDirectKeyKind.Anonymous => "CLOUD_DIRECT_ANONYMOUS",
            _ => null,
        };
        return envName is not null;
    }

    /// <summary>
    /// The secret-backed variable an Azure Blob credential key of the cloud_direct target travels
    /// in; false for every other key.
    /// </summary>
    public static bool TryGetCloudDirectSecretEnvName(string? key, out string? envName)
    {
        envName = ClassifyCloudDirectKey(key) switch
        {
            CloudDirectKeyKind.ConnectionString => "CLOUD_DIRECT_BLOB_CONNECTION_STRING",
            CloudDirectKeyKind.AccountKey => "CLOUD_DIRECT_BLOB_ACCOUNT_KEY",
            CloudDirectKeyKind.SasToken => "CLOUD_DIRECT_BLOB_SAS_TOKEN",
            _ => null,
        };
        return envName is not null;
    }

    private static Result<Resolved> InvalidStrategy(string strategy, string dialect, string detail) =>
        Result<Resolved>.Failure(ScErrors.DataMigration.InvalidExtractionStrategy,
            ("Strategy", strategy),
            ("Dialect", dialect),
            ("Detail", detail));

    private static string? ImpliedObjectStore(string strategy) => strategy switch
    {
        Unload => ObjectStoreS3,
        ExportData => ObjectStoreGcs,
        CetAs => ObjectStoreAzure,
        _ => null,
    };

    /// <summary>
    /// The placeholder for a source key: the key in upper case without digits, so the
    /// <c>&lt;[A-Z_]+&gt;</c> placeholder check of the worker config sees it (unload_s3_bucket gives
    /// &lt;UNLOAD_BUCKET&gt;).
    /// </summary>
    private static string Placeholder(string key)
    {
        var parts = key.Split('_', StringSplitOptions.RemoveEmptyEntries)
            .Where(part => !part.Any(char.IsDigit))
            .Select(part => part.ToUpperInvariant());
        return "<" + string.Join("_", parts) + ">";
    }

    /// <summary>Teradata's NOS location scheme for the object store: /s3/, /gs/ or /az/.</summary>
    private static string WriteNosScheme(string? objectStore) => objectStore switch
    {
        ObjectStoreGcs => "/gs/",
        ObjectStoreAzure => "/az/",
        _ => "/s3/",
    };
}
