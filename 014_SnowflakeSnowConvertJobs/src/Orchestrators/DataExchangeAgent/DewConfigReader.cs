using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Tomlyn.Model;
using Tomlyn.Syntax;
using System.IO.Abstractions;
using Snowflake.DataMigrator.Core;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

/// <summary>
/// Reads values back out of a DEW config.toml. Each field is one tiny method; a missing or
/// unreadable file yields null, so callers degrade gracefully instead of throwing — a config
/// written by an older SCV simply lacks later keys and reads as null.
/// </summary>
public static class DewConfigReader
{
    // TOML literals for boolean values.
    private const string TrueValue = "true";
    private const string FalseValue = "false";
    private const string ConnectionsTable = "connections";
    private const string TargetTable = "target";
    private const string KeyEncrypt = "encrypt";
    private const string KeyMinTlsVersion = "min_tls_version";
    private const string EncryptStrict = "strict";
    private const string DefaultAzureEndpointSuffix = "core.windows.net";
    /// <summary>
    /// Storage account names are 3 to 24 lowercase letters or digits. The match runs after
    /// lowercasing, so "MyStore01" passes as "mystore01" and "ab" fails for being too short.
    /// </summary>
    private static readonly Regex AzureStorageAccountName = new(
        "^[a-z0-9]{3,24}$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Requires at least two dot-separated labels, such as "core.windows.net". A single label like
    /// "local", or anything holding a slash or port, fails the match, and the default suffix is
    /// used instead.
    /// </summary>
    private static readonly Regex AzureEndpointSuffix = new(
        @"^[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    // Cloud-direct target sections, in the order they are looked up.
    private static readonly string[] CloudDirectSections = ["s3", "gcs", "blob"];

    /// <summary>
    /// Reads and parses the config in one pass, or null when the file is missing or unreadable.
    /// Use this when you need several keys — it keeps the text around, which the source-key
    /// preservation needs — instead of paying for one file read per key.
    /// </summary>
    public static DewConfigFile? TryReadFile(string configPath, ILogger? logger = null)
    {
        // A missing path or file returns null without logging. Only read failures below are
        // logged.
        if (string.IsNullOrWhiteSpace(configPath) || !File.Exists(configPath))
        {
            return null;
        }

        string content;
        try
        {
            content = File.ReadAllText(configPath);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Could not read DEW config at {ConfigPath}", configPath);
            return null;
        }

        // The raw text is kept alongside the parsed source so preserved keys can be re-read later
        // without reading the file again.
        return new DewConfigFile(content, TryParseSource(content));
    }

    /// <summary>
    /// Reads [connections.source] from a config file, or null when the file is missing or the
    /// keys are absent/unreadable. Parsed with Tomlyn so quoting, escaped characters and
    /// single-quoted values are handled the way the file was actually written.
    /// </summary>
    public static DewSourceRef? TryRead(string configPath, ILogger? logger = null)
    {
        return TryReadFile(configPath, logger)?.Source;
    }

    internal static DewSourceRef? TryParseSource(string content)
    {
        TomlTable? source = TryGetSourceTable(content);
        if (source is null)
        {
            return null;
        }

        // Non-table entries under [connections.source] are skipped. Only the first engine table
        // counts, and its key is reported as the engine even when connection_name is blank.
        foreach (KeyValuePair<string, object?> engine in source)
        {
            if (engine.Value is TomlTable engineTable)
            {
                string? connectionName = engineTable.TryGetValue("connection_name", out object? value)
                    ? value as string
                    : null;
                return new DewSourceRef(
                    engine.Key,
                    string.IsNullOrWhiteSpace(connectionName) ? null : connectionName);
            }
        }

        return null;
    }

    internal static bool? TryParseSourcePreferNativeDriver(string content)
    {
        TomlTable? source = TryGetSourceTable(content);
        if (source is null)
        {
            return null;
        }

        foreach (KeyValuePair<string, object?> engine in source)
        {
            // Unlike the other source readers, this keeps scanning past engine tables that lack a
            // boolean prefer_native_driver. The first engine table that has one decides. A string
            // "true" is not a bool, so it is ignored.
            if (engine.Value is TomlTable engineTable
                && engineTable.TryGetValue("prefer_native_driver", out object? raw)
                && raw is bool preferNativeDriver)
            {
                return preferNativeDriver;
            }
        }

        return null;
    }

    /// <summary>
    /// The `key = value` lines for the preserved source keys (see
    /// <see cref="ExtractionStrategyCatalog.IsPreservedSourceKey"/>) in the first engine table of
    /// [connections.source], rendered as valid TOML so they can be re-emitted into a recomposed
    /// config. Empty when the content has no such keys.
    /// </summary>
    internal static IReadOnlyList<string> TryReadPreservedExtractionKeys(string content)
    {
        TomlTable? source = TryGetSourceTable(content);
        if (source is null)
        {
            return Array.Empty<string>();
        }

        foreach (KeyValuePair<string, object?> engine in source)
        {
            if (engine.Value is TomlTable engineTable)
            {
                List<string> lines = new();
                foreach (KeyValuePair<string, object?> entry in engineTable)
                {
                    string key = entry.Key;
                    object? raw = entry.Value;
                    if (!ExtractionStrategyCatalog.IsPreservedSourceKey(key))
                    {
                        continue;
                    }

                    // Only strings, booleans and integers are re-emitted. Floats, dates, arrays
                    // and inline tables under a preserved key are dropped without a line.
                    switch (raw)
                    {
                        case string s:
                            lines.Add($"{key} = {DewConfigBuilder.TomlString(s)}");
                            break;
                        case bool b:
                            // Written as the lowercase TOML literal, because bool.ToString()
                            // yields "True", which TOML would reject.
                            lines.Add($"{key} = {(b ? TrueValue : FalseValue)}");
                            break;
                        case long l:
                            lines.Add($"{key} = {l}");
                            break;
                    }
                }

                return lines;
            }
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// The source-extraction and cloud-direct environment variables held in a DEW config. Only
    /// the values the user filled in are emitted; absent or empty values are omitted.
    /// </summary>
    public static IReadOnlyDictionary<string, string> ReadSpcsExtractionEnvironment(string content)
    {
        var environment = new Dictionary<string, string>(StringComparer.Ordinal);
        if (string.IsNullOrWhiteSpace(content))
        {
            return environment;
        }

        DocumentSyntax document = TomlDocuments.Parse(content);
        if (document.HasErrors || TomlDocuments.ToModel(document) is not TomlTable model)
        {
            return environment;
        }

        // Source keys go in first, then cloud-direct keys. If both map to the same variable name,
        // the cloud-direct value wins.
        AppendPreservedSourceEnvironment(model, environment);
        AppendCloudDirectEnvironment(model, environment);
        return environment;
    }

    public static SpcsSynapseTlsSettings? ReadSpcsSynapseTlsSettings(string content)
    {
        if (string.IsNullOrWhiteSpace(content))
        {
            return null;
        }

        TomlTable? source = TryGetSourceTable(content);
        if (source is null || !source.TryGetValue("azure_synapse", out object? synapseRaw)
            || synapseRaw is not TomlTable synapse)
        {
            return null;
        }

        string? effectiveEncrypt = synapse.TryGetValue(KeyEncrypt, out object? encryptRaw)
            ? NormalizeSynapseEncrypt(encryptRaw)
            : null;
        string? effectiveMinTlsVersion = synapse.TryGetValue(KeyMinTlsVersion, out object? tlsRaw)
            ? NormalizeMinTlsVersion(tlsRaw)
            : null;
        // Settings are returned only when at least one of the two values is valid. A half-valid
        // pair keeps its valid side and leaves the other null.
        return effectiveEncrypt is null && effectiveMinTlsVersion is null
            ? null
            : new SpcsSynapseTlsSettings(effectiveEncrypt, effectiveMinTlsVersion);
    }

    private static string? NormalizeSynapseEncrypt(object? raw)
    {
        string? trimmed = raw switch
        {
            bool b => b ? TrueValue : FalseValue,
            string s => s.Trim().ToLowerInvariant(),
            _ => null,
        };

        // Only "true", "false" and "strict" survive, compared after trimming and lowercasing. "
        // Strict " becomes "strict", while "yes" or "1" read as unset.
        return trimmed is TrueValue or FalseValue or EncryptStrict ? trimmed : null;
    }

    private static string? NormalizeMinTlsVersion(object? raw)
    {
        // A bare TOML 1.2 parses as a double, so the exact comparisons match the same literal. A
        // string is only trimmed, so "1.20" or "TLS1.2" is rejected below.
        string? normalized = raw switch
        {
            string s => s.Trim(),
            double d when d == 1.2 => "1.2",
            double d when d == 1.3 => "1.3",
            _ => null,
        };

        return normalized is "1.2" or "1.3" ? normalized : null;
    }

    /// <summary>
    /// The concrete credentials the user pre-filled in the Azure Blob target, keyed by SECRET
    /// field name. Only actual values are returned; placeholders, empty strings and
    /// non-credential keys are skipped.
    /// </summary>
    public static IReadOnlyDictionary<string, string> ReadSpcsCloudDirectSecrets(string content)
    {
        var secrets = new Dictionary<string, string>(StringComparer.Ordinal);
        TomlTable? target = TryGetBlobTargetSection(content);
        if (target is null)
        {
            return secrets;
        }

        foreach ((string key, object? raw) in target)
        {
            // Placeholder and blank values are skipped. When two keys map to the same field, the
            // later one in table order overwrites the earlier.
            if (ExtractionStrategyCatalog.TryGetCloudDirectSecretEnvName(key, out string? field)
                && field is not null
                && raw is string value
                && !string.IsNullOrWhiteSpace(value)
                && CloudDirectSettings.IsConcreteSecret(value))
            {
                secrets[field] = value.Trim();
            }
        }

        return secrets;
    }

    /// <summary>
    /// The EXTERNAL ACCESS INTEGRATION egress hosts for the configured Azure Blob target,
    /// derived from its account and endpoint suffix: the account's blob endpoint and its DFS
    /// endpoint, both on the HTTPS port. Empty for unset or placeholder values.
    /// </summary>
    public static IReadOnlyList<string> ReadSpcsCloudDirectEgressHosts(string content)
    {
        TomlTable? target = TryGetBlobTargetSection(content);
        if (target is null)
        {
            return Array.Empty<string>();
        }

        // connection_string takes precedence over account_name; legacy configs with only
        // account_name fall back.
        string? connectionString = StringValue(target, "connection_string");
        // Storage account names are lowercase; a mixed-case configured value is lowercased, not
        // rejected.
        string? rawAccount = ConnectionStringPart(connectionString, "AccountName")
            ?? StringValue(target, "account_name");
        // Null here means there is neither a concrete connection-string AccountName nor a concrete
        // account_name, so no hosts are emitted.
        string? account = rawAccount?.ToLowerInvariant();
        if (account is null || !AzureStorageAccountName.IsMatch(account))
        {
            return Array.Empty<string>();
        }

        // An EndpointSuffix only counts when it comes from the connection string. Without one, or
        // when it fails the shape check, the public-cloud suffix is used.
        string? suffixPart = ConnectionStringPart(connectionString, "EndpointSuffix");
        string endpointSuffix = suffixPart is not null && AzureEndpointSuffix.IsMatch(suffixPart)
            ? suffixPart
            : DefaultAzureEndpointSuffix;

        // Example: account "mystore" with no usable EndpointSuffix gives
        // "mystore.blob.core.windows.net:443" and "mystore.dfs.core.windows.net:443". Both hosts
        // always share the same account and suffix.
        return
        [
            $"{account}.blob.{endpointSuffix}:443",
            $"{account}.dfs.{endpointSuffix}:443",
        ];
    }

    /// <summary>
    /// The [connections.target.blob] table, or null when the config does not declare an Azure
    /// Blob target.
    /// </summary>
    private static TomlTable? TryGetBlobTargetSection(string content)
    {
        if (string.IsNullOrWhiteSpace(content))
        {
            return null;
        }

        DocumentSyntax document = TomlDocuments.Parse(content);
        if (document.HasErrors || TomlDocuments.ToModel(document) is not TomlTable model)
        {
            return null;
        }

        // The empty-table fallback lets the chained lookup run without a separate null check. A
        // missing [connections] simply finds no target.
        return FindTable(FindTable(model, ConnectionsTable) ?? new TomlTable(), TargetTable) is { } target
            && FindTable(target, "blob") is { } section
            ? section
            : null;
    }

    private static string? StringValue(TomlTable table, string name)
    {
        foreach ((string k, object? v) in table)
        {
            // The key match ignores case, and the first concrete value wins. A placeholder under
            // one casing lets a later casing of the same key still match.
            if (k.Equals(name, StringComparison.OrdinalIgnoreCase)
                && v is string value
                && !string.IsNullOrWhiteSpace(value)
                && CloudDirectSettings.IsConcreteSecret(value))
            {
                return value.Trim();
            }
        }

        return null;
    }

    /// <summary>
    /// One part of a "Key=Value;..." connection string, trimmed; null when absent or empty.
    /// </summary>
    private static string? ConnectionStringPart(string? connectionString, string name)
    {
        if (connectionString is null)
        {
            return null;
        }

        foreach (string segment in connectionString.Split(';'))
        {
            int separator = segment.IndexOf('=', StringComparison.Ordinal);
            // Only the first '=' splits a segment, so values keep later '=' characters:
            // "AccountKey=abc==" yields "abc==". A segment starting with '=' or with no '=' is
            // skipped.
            if (separator > 0 && segment[..separator].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                string value = segment[(separator + 1)..].Trim();
                return value.Length == 0 ? null : value;
            }
        }

        return null;
    }

    /// <summary>
    /// The storage setup for an SPCS-hosted cloud-direct connector's S3 or GCS target. A
    /// configured but incomplete setup keeps its scheme and carries the finding in Problem.
    /// Returns null when no target is declared, or when it declares neither an S3 nor a GCS
    /// section.
    /// </summary>
    public static SpcsCloudDirectSetup? ReadSpcsCloudDirectSetup(string content, IFileSystem fileSystem)
    {
        if (string.IsNullOrWhiteSpace(content))
        {
            return null;
        }

        DocumentSyntax document = TomlDocuments.Parse(content);
        if (document.HasErrors || TomlDocuments.ToModel(document) is not TomlTable model)
        {
            return null;
        }

        TomlTable? target = FindTable(FindTable(model, ConnectionsTable) ?? new TomlTable(), TargetTable);
        if (target is null)
        {
            return null;
        }

        // An S3 section takes precedence over GCS. A target with only a blob section falls through
        // to null here.
        if (FindTable(target, "s3") is { } s3)
        {
            return S3Setup(s3);
        }

        return FindTable(target, "gcs") is { } gcs ? GcsSetup(gcs, fileSystem) : null;
    }

    private static SpcsCloudDirectSetup S3Setup(TomlTable section)
    {
        SpcsS3WriteSettings? settings = ReadS3Section(section);
        // With no concrete bucket, S3 counts as not configured and no problem is reported. Region
        // is checked before credentials, so only the first missing piece is reported.
        if (settings is null || settings.BucketName is null)
        {
            return new SpcsCloudDirectSetup("s3", settings, null, false, null);
        }

        if (settings.Region is null)
        {
            // The region can be null either because it is absent or because it failed the
            // concrete-region check. The same message covers both.
            return new SpcsCloudDirectSetup("s3", settings, null, false,
                "S3 cloud_direct region_name must be set to a valid lowercase AWS region such as us-west-2.");
        }

        if (settings.AccessKeyId is null)
        {
            return new SpcsCloudDirectSetup("s3", settings, null, false,
                "S3 cloud_direct on SPCS needs access_key_id and secret_access_key. The container has no AWS profile.");
        }

        // The AccessKeyId check below is enough: ReadS3Section clears the access key whenever the
        // secret is missing.
        return new SpcsCloudDirectSetup("s3", settings, null, false, null);
    }

    private static SpcsCloudDirectSetup GcsSetup(TomlTable section, IFileSystem fileSystem)
    {
        string? bucket = null;
        bool anonymous = false;
        string? credentialFilePath = null;

        foreach ((string key, object? raw) in section)
        {
            // Values are stringified first, so a boolean anonymous = true arrives as "true". Blank
            // strings and non-scalar values are skipped.
            string? value = FormatSpcsEnvValue(raw);
            if (value is null)
            {
                continue;
            }

            switch (ExtractionStrategyCatalog.ClassifyCloudDirectKey(key))
            {
                case ExtractionStrategyCatalog.CloudDirectKeyKind.Bucket:
                    if (CloudDirectSettings.IsConcreteSecret(value))
                    {
                        bucket = value;
                    }
                    break;
                case ExtractionStrategyCatalog.CloudDirectKeyKind.Anonymous:
                    if (value.Equals(TrueValue, StringComparison.OrdinalIgnoreCase))
                    {
                        anonymous = true;
                    }
                    break;
                case ExtractionStrategyCatalog.CloudDirectKeyKind.CredentialFile:
                    if (CloudDirectSettings.IsConcreteSecret(value))
                    {
                        credentialFilePath = value;
                    }
                    break;
            }
        }

        if (bucket is null)
        {
            // As with S3, a missing bucket means "not configured" rather than a problem.
            return new SpcsCloudDirectSetup("gcs", null, null, false, null);
        }

        // Anonymous access needs no credential file, so the path, even if set, is never checked.
        if (anonymous)
        {
            return new SpcsCloudDirectSetup("gcs", null, null, true, null);
        }

        if (credentialFilePath is null)
        {
            return new SpcsCloudDirectSetup("gcs", null, null, true,
                "GCS cloud_direct on SPCS needs credential_file_path or anonymous = true. The container has no GCP metadata server.");
        }

        string? credential;
        // The file is looked up through the injected file system, so existence and reads go
        // wherever that abstraction points.
        if (!fileSystem.File.Exists(credentialFilePath))
        {
            return new SpcsCloudDirectSetup("gcs", null, null, true, $"GCS credential file '{credentialFilePath}' does not exist.");
        }

        try
        {
            // A service-account key is a few KB of JSON; bound the read so an unrelated or
            // accidentally huge file becomes a finding rather than being read in full.
            const int MaxKeyFileBytes = 64 * 1024;
            // 64 * 1024 = 65,536 bytes. The size is checked before reading, so an oversized file
            // is never loaded.
            if (fileSystem.FileInfo.New(credentialFilePath).Length > MaxKeyFileBytes)
            {
                return new SpcsCloudDirectSetup("gcs", null, null, true,
                    $"GCS credential file '{credentialFilePath}' is larger than a service-account key.");
            }

            credential = fileSystem.File.ReadAllText(credentialFilePath);
        }
        catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
        {
            return new SpcsCloudDirectSetup("gcs", null, null, true,
                $"GCS credential file '{credentialFilePath}' could not be read: {ex.Message}");
        }

        if (string.IsNullOrWhiteSpace(credential))
        {
            return new SpcsCloudDirectSetup("gcs", null, null, true, $"GCS credential file '{credentialFilePath}' is empty.");
        }

        // An empty file gets its own message first, so this check only sees non-blank text.
        if (!GoogleServiceAccountKey.Matches(credential))
        {
            return new SpcsCloudDirectSetup("gcs", null, null, true,
                $"GCS credential file '{credentialFilePath}' is not a service-account key (its JSON type must be service_account).");
        }

        // Only this path carries the credential text out. Every other GCS result leaves it null.
        return new SpcsCloudDirectSetup("gcs", null, credential, true, null);
    }

    /// <summary>
    /// The S3 settings the user pre-filled, or null when none of region, access key and bucket is
    /// set. The access key and secret travel as a set — a partial set is dropped together with
    /// the session token rather than kept half-filled.
    /// </summary>
    private static SpcsS3WriteSettings? ReadS3Section(TomlTable section)
    {
        string? region = null;
        string? accessKeyId = null;
        string? secretAccessKey = null;
        string? sessionToken = null;
        string? bucket = null;

        foreach ((string key, object? raw) in section)
        {
            string? value = FormatSpcsEnvValue(raw);
            if (value is null)
            {
                continue;
            }

            switch (ExtractionStrategyCatalog.ClassifyCloudDirectKey(key))
            {
                case ExtractionStrategyCatalog.CloudDirectKeyKind.Bucket:
                    if (CloudDirectSettings.IsConcreteSecret(value))
                    {
                        bucket = value;
                    }
                    break;
                case ExtractionStrategyCatalog.CloudDirectKeyKind.Region:
                    if (CloudDirectSettings.IsConcreteAwsRegion(value))
                    {
                        region = value;
                    }
                    break;
                case ExtractionStrategyCatalog.CloudDirectKeyKind.AccessKeyId:
                    if (CloudDirectSettings.IsConcreteSecret(value))
                    {
                        accessKeyId = value;
                    }
                    break;
                case ExtractionStrategyCatalog.CloudDirectKeyKind.SecretAccessKey:
                    if (CloudDirectSettings.IsConcreteSecret(value))
                    {
                        secretAccessKey = value;
                    }
                    break;
                case ExtractionStrategyCatalog.CloudDirectKeyKind.SessionToken:
                    if (CloudDirectSettings.IsConcreteSecret(value))
                    {
                        sessionToken = value;
                    }
                    break;
            }
        }

        // A key ID without its secret, or the reverse, clears both plus the session token. A lone
        // session token never survives.
        if (accessKeyId is null || secretAccessKey is null)
        {
            // Partial credentials are dropped as a set rather than stitched across sources.
            accessKeyId = null;
            secretAccessKey = null;
            sessionToken = null;
        }

        // The session token does not count toward "something was set", and it is already cleared
        // without a full key pair.
        if (region is null && accessKeyId is null && bucket is null)
        {
            return null;
        }

        return new SpcsS3WriteSettings(region, accessKeyId, secretAccessKey, sessionToken, bucket);
    }

    private static void AppendPreservedSourceEnvironment(TomlTable model, Dictionary<string, string> environment)
    {
        if (FindTable(model, ConnectionsTable) is not { } connections
            || FindTable(connections, "source") is not { } source)
        {
            return;
        }

        foreach (KeyValuePair<string, object?> engine in source)
        {
            // Only the first engine table feeds the environment, matching the other first-engine
            // readers.
            if (engine.Value is TomlTable engineTable)
            {
                foreach ((string key, object? raw) in engineTable)
                {
                    string? envName = ExtractionStrategyCatalog.SpcsEnvNameFor(key);
                    if (envName is null)
                    {
                        continue;
                    }

                    string? value = FormatSpcsEnvValue(raw);
                    if (value is not null)
                    {
                        environment[envName] = value;
                    }
                }

                // Returns after the first engine table even when none of its keys mapped to a
                // variable.
                return;
            }
        }
    }

    private static void AppendCloudDirectEnvironment(TomlTable model, Dictionary<string, string> environment)
    {
        if (FindTable(model, ConnectionsTable) is not { } connections
            || FindTable(connections, TargetTable) is not { } target)
        {
            return;
        }

        foreach (string section in CloudDirectSections)
        {
            if (FindTable(target, section) is not { } table)
            {
                continue;
            }

            Dictionary<string, string> sectionEnv = new(StringComparer.Ordinal);
            foreach ((string key, object? raw) in table)
            {
                if (ExtractionStrategyCatalog.TryGetCloudDirectEnvName(key, out string? envName) && envName is not null)
                {
                    string? value = FormatSpcsEnvValue(raw);
                    if (value is not null)
                    {
                        sectionEnv[envName] = value;
                    }
                }
            }

            // A section whose keys map to no variables, or whose values are all blank, falls
            // through to the next section. The first section with any value wins.
            // CLOUD_DIRECT_OBJECT_STORE then names it, for example "s3".
            if (sectionEnv.Count > 0)
            {
                environment["CLOUD_DIRECT_OBJECT_STORE"] = section;
                foreach ((string k, string v) in sectionEnv)
                {
                    environment[k] = v;
                }

                return;
            }
        }
    }

    private static TomlTable? FindTable(TomlTable parent, string name)
    {
        foreach ((string k, object? v) in parent)
        {
            if (k.Equals(name, StringComparison.OrdinalIgnoreCase) && v is TomlTable t)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Whitespace-only strings, floats, dates, arrays and tables all return null, which callers
    /// treat as "not set". Integers use the invariant culture so the text is stable across locales.
    /// </summary>
    private static string? FormatSpcsEnvValue(object? raw)
        => raw switch
        {
            string s when !string.IsNullOrWhiteSpace(s) => s,
            bool b => b ? TrueValue : FalseValue,
            long n => n.ToString(CultureInfo.InvariantCulture),
            _ => null,
        };

    private static TomlTable? TryGetSourceTable(string content)
    {
        DocumentSyntax document = TomlDocuments.Parse(content);
        // These lookups match "connections" and "source" by exact case, whereas FindTable ignores
        // case.
        return !document.HasErrors
            && TomlDocuments.ToModel(document) is { } model
            && model.TryGetValue(ConnectionsTable, out object? connections)
            && connections is TomlTable connectionsTable
            && connectionsTable.TryGetValue("source", out object? source)
            && source is TomlTable sourceTable
                ? sourceTable
                : null;
    }

    /// <summary>[connections.target.snowflake_connection_name] connection_name, or null.</summary>
    public static string? TryParseTargetConnection(string content)
    {
        return TryReadNestedConnectionName(content, ConnectionsTable, TargetTable, "snowflake_connection_name");
    }

    /// <summary>
    /// The connection_name under a nested TOML table path (e.g. connections.target) from an
    /// archive side file, or null.
    /// </summary>
    private static string? TryReadNestedConnectionName(string content, params string[] tablePath)
    {
        DocumentSyntax document = TomlDocuments.Parse(content);
        if (document.HasErrors || TomlDocuments.ToModel(document) is not { } model)
        {
            return null;
        }

        TomlTable current = model;
        foreach (string key in tablePath)
        {
            // Each path segment must match exactly in case and must be a table. A scalar anywhere
            // on the path gives null.
            if (!current.TryGetValue(key, out object? value) || value is not TomlTable next)
            {
                return null;
            }
            current = next;
        }

        return current.TryGetValue("connection_name", out object? raw) && raw is string name
               && !string.IsNullOrWhiteSpace(name)
                ? name
                : null;
    }

    /// <summary>[application] snowflake_database_for_metadata, or null.</summary>
    public static string? TryParseMetadataDatabase(string content)
    {
        return TryReadApplicationString(content, "snowflake_database_for_metadata");
    }

    /// <summary>[application] snowflake_schema_for_data_migration_metadata, or null.</summary>
    public static string? TryParseMigrationSchema(string content)
    {
        return TryReadApplicationString(content, "snowflake_schema_for_data_migration_metadata");
    }

    /// <summary>[application] affinity, or null.</summary>
    public static string? TryParseAffinity(string content)
    {
        return TryReadApplicationString(content, "affinity");
    }

    /// <summary>[task_source.snowflake_stored_procedure] connection_name, or null.</summary>
    public static string? TryParseTaskSourceConnection(string content)
    {
        return TryReadNestedConnectionName(content, "task_source", "snowflake_stored_procedure");
    }

    /// <summary>
    /// A non-blank string value from [application], or null.
    /// </summary>
    internal static string? TryReadApplicationString(string content, string key)
    {
        DocumentSyntax document = TomlDocuments.Parse(content);
        if (document.HasErrors)
        {
            return null;
        }

        // HasErrors was already checked, so the model is built only from a clean parse.
        TomlTable model = TomlDocuments.ToModel(document);
        return model is not null
               && model.TryGetValue("application", out object? raw)
               && raw is TomlTable application
               && application.TryGetValue(key, out object? value)
               && value is string name
               && !string.IsNullOrWhiteSpace(name)
                ? name
                : null;
    }

    /// <summary>
    /// The unload bucket, IAM role and prefix from the first engine table of
    /// [connections.source], or null when there is no such table.
    /// </summary>
    internal static DewUnloadSettings? TryReadUnloadSettings(string content)
    {
        TomlTable? source = TryGetSourceTable(content);
        if (source is null)
        {
            return null;
        }

        foreach (KeyValuePair<string, object?> engine in source)
        {
            if (engine.Value is TomlTable engineTable)
            {
                // Each value is null when blank or absent. The record is still returned so callers
                // can tell "no engine table" from "engine table without unload keys".
                return new DewUnloadSettings(
                    ReadString(engineTable, "unload_s3_bucket"),
                    ReadString(engineTable, "unload_iam_role_arn"),
                    ReadString(engineTable, "unload_s3_prefix"));
            }
        }

        return null;
    }

    /// <summary>
    /// The Google Cloud Storage bucket the BigQuery export writes to, or null when the
    /// configured extraction method never wrote one (another scheme, or a config written
    /// before export support).
    /// </summary>
    internal static string? TryReadExportDataBucket(string content)
    {
        TomlTable? source = TryGetSourceTable(content);
        if (source is null)
        {
            return null;
        }

        foreach (KeyValuePair<string, object?> engine in source)
        {
            if (engine.Value is TomlTable engineTable)
            {
                return ReadString(engineTable, "export_data_gcs_bucket");
            }
        }

        return null;
    }

    /// <summary>
    /// The UNLOAD target from [connections.source] as an s3:// URL, plus whether its prefix is
    /// a placeholder pending customer edit. Null when the config has no unload section, or no
    /// concrete bucket or IAM role.
    /// </summary>
    public static UnloadS3Location? TryReadUnloadS3Location(string content)
    {
        if (string.IsNullOrWhiteSpace(content)
            || TryReadUnloadSettings(content) is not { } settings)
        {
            return null;
        }

        // Without both a bucket and a role there is nothing usable to point at.
        if (!IsConfiguredUnloadValue(settings.Bucket)
            || !IsConfiguredUnloadValue(settings.IamRoleArn))
        {
            return null;
        }

        string? prefix = settings.Prefix;

        // A placeholder prefix means the folder is unknown, so no URL is built.
        if (prefix is not null && prefix.Contains('<', StringComparison.Ordinal))
        {
            return new UnloadS3Location(null, true);
        }

        return new UnloadS3Location(
            BuildUnloadS3Url(settings.Bucket, settings.Prefix),
            false);
    }

    /// <summary>
    /// Whether a value from the config is a real value rather than an empty value, a template
    /// echo or angle-bracket guidance.
    /// </summary>
    internal static bool IsConfiguredUnloadValue([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? value)
        => CloudDirectSettings.IsConcreteSecret(value);

    /// <summary>
    /// Where the given extraction strategy puts the extracted data, read straight from the
    /// config. Null when the config holds nothing usable or the strategy is unknown.
    /// </summary>
    public static ExtractionLocation? TryReadExtractionLocation(string content, string strategy)
    {
        if (string.IsNullOrWhiteSpace(content) || string.IsNullOrWhiteSpace(strategy))
        {
            return null;
        }

        // " Cloud_Direct " and "cloud_direct" pick the same reader.
        string scheme = strategy.Trim().ToLowerInvariant();

        // UNLOAD's locator is a placeholder-tolerant s3:// URL, so it goes through its own
        // helper rather than a bucket/prefix pair.
        if (scheme == "unload")
        {
            UnloadS3Location? location = TryReadUnloadS3Location(content);
            return location is null
                ? null
                : new ExtractionLocation(location.Value.Url, location.Value.PrefixIsPlaceholder);
        }

        DocumentSyntax document = TomlDocuments.Parse(content);
        if (document is null || document.HasErrors || TomlDocuments.ToModel(document) is not { } model)
        {
            return null;
        }

        // An unrecognised strategy yields null rather than a guess.
        return scheme switch
        {
            "export_data" => ReadExportDataLocation(model),
            "dbms_cloud" => ReadDbmsCloudLocation(model),
            "write_nos" => ReadWriteNosLocation(model),
            "cet_as" => ReadCetasLocation(model),
            "cloud_direct" => ReadCloudDirectLocation(model),
            _ => null,
        };
    }

    private static ExtractionLocation? ReadExportDataLocation(TomlTable model)
    {
        if (FirstEngineTable(model) is not { } engine)
        {
            return null;
        }

        return BucketPrefixLocation("gcs://",
            ReadString(engine, "export_data_gcs_bucket"),
            ReadString(engine, "export_data_gcs_prefix"));
    }

    private static ExtractionLocation? ReadDbmsCloudLocation(TomlTable model)
    {
        string? prefix = FirstEngineTable(model) is { } engine
            ? ReadString(engine, "dbms_cloud_file_uri_prefix")
            : null;
        // This prefix is used as-is apart from trimming, so it must already be a full URI.
        if (string.IsNullOrWhiteSpace(prefix))
        {
            return null;
        }

        // The prefix already carries its scheme; only a placeholder is left unresolved.
        return prefix.Contains('<', StringComparison.Ordinal)
            ? new ExtractionLocation(null, true)
            : new ExtractionLocation(prefix.Trim(), false);
    }

    private static ExtractionLocation? ReadWriteNosLocation(TomlTable model)
    {
        if (FirstEngineTable(model) is not { } engine)
        {
            return null;
        }

        string? scheme = ReadString(engine, "write_nos_location_scheme");
        string? host = ReadString(engine, "write_nos_location_host");
        string? container = ReadString(engine, "write_nos_location_container");
        if (string.IsNullOrWhiteSpace(scheme) || string.IsNullOrWhiteSpace(host))
        {
            return null;
        }

        // A '<' in any part marks the whole location as a placeholder, even if other parts are
        // concrete.
        if (scheme.Contains('<', StringComparison.Ordinal)
            || host.Contains('<', StringComparison.Ordinal)
            || (container is not null && container.Contains('<', StringComparison.Ordinal)))
        {
            return new ExtractionLocation(null, true);
        }

        // Example: container "/exports/" gives path "exports/". A blank container gives "", so the
        // location ends at the host.
        string path = string.IsNullOrWhiteSpace(container) ? "" : container.Trim().Trim('/') + "/";
        string cleanHost = host.Trim().Trim('/');
        string cleanScheme = scheme.Trim().Trim('/');
        if (cleanScheme.Equals("s3", StringComparison.OrdinalIgnoreCase))
        {
            return WriteNosS3(cleanHost, path);
        }
        // These scheme comparisons are case-sensitive after trimming, unlike the S3 check above.
        if (cleanScheme is "gs" or "gcs")
        {
            return WriteNosGcs(cleanHost, path);
        }
        if (cleanScheme is "az" or "azure")
        {
            return new ExtractionLocation("azure://" + cleanHost + "/" + path, false);
        }

        // Any other scheme has no location.
        return null;
    }

    // A bucket-addressed S3 endpoint (bucket.s3.region.amazonaws.com) yields its bucket; a bare
    // bucket host maps to s3:// directly; any other dotted host keeps only the path, relative to
    // the data area.
    private static ExtractionLocation? WriteNosS3(string host, string path)
    {
        int insertion = host.IndexOf(".s3.", StringComparison.OrdinalIgnoreCase);
        if (insertion > 0)
        {
            return new ExtractionLocation("s3://" + host[..insertion] + "/" + path, false);
        }

        // A dotted host with an empty path has nothing relative to return, so it yields null.
        return host.Contains('.', StringComparison.Ordinal)
            ? path.Length > 0 ? new ExtractionLocation(ExtractionRelativePrefix.Format(path), false) : null
            : new ExtractionLocation("s3://" + host + "/" + path, false);
    }

    // A bare bucket host maps to gcs://<host>/<path>; an endpoint host (containing dots) is
    // dropped and the path alone follows the gcs:// scheme.
    private static ExtractionLocation? WriteNosGcs(string host, string path)
    {
        return host.Contains('.', StringComparison.Ordinal)
            ? path.Length > 0 ? new ExtractionLocation("gcs://" + path, false) : null
            : new ExtractionLocation("gcs://" + host + "/" + path, false);
    }

    private static ExtractionLocation? ReadCetasLocation(TomlTable model)
    {
        string? path = FirstEngineTable(model) is { } engine
            ? ReadString(engine, "cet_as_path_prefix")
            : null;
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        // Example: "/Data/Out/" gives the relative prefix formatted from "data/out/". A path that
        // is only slashes gives null.
        return path.Contains('<', StringComparison.Ordinal)
            ? new ExtractionLocation(null, true)
            : path.Trim().Trim('/').ToLowerInvariant() is var clean && clean.Length > 0
                ? new ExtractionLocation(ExtractionRelativePrefix.Format(clean + "/"), false)
                : null;
    }

    // The first of the s3, gcs and blob sections the user filled in wins.
    private static ExtractionLocation? ReadCloudDirectLocation(TomlTable model)
    {
        if (FindTable(FindTable(model, ConnectionsTable) ?? new TomlTable(), TargetTable) is not { } target)
        {
            return null;
        }

        foreach (string section in CloudDirectSections)
        {
            if (FindTable(target, section) is not { } table)
            {
                continue;
            }

            // The landing container is named bucket_name for s3/gcs but container_name for
            // blob. Blob is the only section whose location is relative to the data area;
            // s3/gcs locations are absolute URLs.
            string? bucket = ReadString(table, "bucket_name") ?? ReadString(table, "container_name");
            string? prefix = ReadString(table, "prefix");
            // A section holding neither a bucket nor a prefix is passed over, so a later section
            // can still win.
            if (string.IsNullOrWhiteSpace(bucket) && string.IsNullOrWhiteSpace(prefix))
            {
                continue;
            }

            if ((bucket is not null && bucket.Contains('<', StringComparison.Ordinal))
                || (prefix is not null && prefix.Contains('<', StringComparison.Ordinal)))
            {
                return new ExtractionLocation(null, true);
            }

            if (section == "blob")
            {
                // Example: container "Raw" with prefix "/Exports/" gives "raw/exports/". Both
                // parts are lowercased here.
                string containerName = bucket?.Trim().Trim('/') ?? "";
                string blobPrefix = string.IsNullOrWhiteSpace(prefix) ? "" : prefix.Trim().Trim('/').ToLowerInvariant();
                string containerPath = string.IsNullOrEmpty(blobPrefix)
                    ? containerName.ToLowerInvariant()
                    : containerName.ToLowerInvariant() + "/" + blobPrefix;
                return containerPath.Length > 0
                    ? new ExtractionLocation(ExtractionRelativePrefix.Format(containerPath.Trim('/') + "/"), false)
                    : null;
            }

            // For S3 and GCS, a prefix alone with no bucket returns null from
            // BucketPrefixLocation, and the remaining sections are not tried.
            return BucketPrefixLocation(section == "gcs" ? "gcs://" : "s3://", bucket, prefix);
        }

        return null;
    }

    private static ExtractionLocation? BucketPrefixLocation(string scheme, string? bucket, string? prefix)
    {
        if (string.IsNullOrWhiteSpace(bucket))
        {
            return null;
        }

        // A placeholder bucket yields null, but a concrete bucket with a placeholder prefix is
        // reported as a placeholder location.
        if (bucket.Contains('<', StringComparison.Ordinal))
        {
            return null;
        }

        if (prefix is not null && prefix.Contains('<', StringComparison.Ordinal))
        {
            return new ExtractionLocation(null, true);
        }

        // A scheme the user pasted (a bucket is never a URL) is stripped rather than doubled
        // into gs://gs://<host> downstream.
        string cleanBucket = bucket.Trim().Trim('/');
        int schemeEnd = cleanBucket.IndexOf("://", StringComparison.Ordinal);
        if (schemeEnd >= 0)
        {
            cleanBucket = cleanBucket[(schemeEnd + 3)..].Trim('/');
        }

        string path = string.IsNullOrWhiteSpace(prefix) ? "" : prefix.Trim().Trim('/') + "/";
        return new ExtractionLocation(scheme + cleanBucket + "/" + path, false);
    }

    private static TomlTable? FirstEngineTable(TomlTable model)
    {
        if (FindTable(FindTable(model, ConnectionsTable) ?? new TomlTable(), "source") is not { } source)
        {
            return null;
        }

        foreach (KeyValuePair<string, object?> engine in source)
        {
            if (engine.Value is TomlTable engineTable)
            {
                return engineTable;
            }
        }

        return null;
    }

    private static string BuildUnloadS3Url(string bucket, string? prefix)
    {
        string cleanBucket = bucket.Trim().Trim('/');
        // Some DEW templates carry the scheme inside the bucket value itself; strip it so the
        // URL doesn't end up as s3://s3://<bucket>/.
        if (cleanBucket.StartsWith("s3://", StringComparison.OrdinalIgnoreCase))
        {
            cleanBucket = cleanBucket["s3://".Length..].Trim('/');
        }

        string cleanPrefix = string.IsNullOrWhiteSpace(prefix) ? "" : prefix.Trim().Trim('/') + "/";
        return "s3://" + cleanBucket + "/" + cleanPrefix;
    }

    private static string? ReadString(TomlTable table, string key)
    {
        // Blank strings read as absent, but the value is not trimmed. Callers trim where it
        // matters.
        return table.TryGetValue(key, out object? raw) && raw is string s && !string.IsNullOrWhiteSpace(s) ? s : null;
    }
}
