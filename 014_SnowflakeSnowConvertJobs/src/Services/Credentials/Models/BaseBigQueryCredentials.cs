/*
 * Carries the BigQuery project, dataset and location shared by the service-account and ADC
 * variants. It converts them to a data-validation source record, a connection info object and
 * TOML. Reading back from JSON or TOML selects the concrete subclass by auth method, and the TOML
 * path also requires a non-blank project. Subclasses build their TOML on top of BuildBaseToml and
 * their connection string through ToConnectionInfo, passing their own auth method string.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.BigQuery.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

[ExcludeFromCodeCoverage]
public abstract class BaseBigQueryCredentials : DbCredentials, IDataValidationSourceConnection
{
    public override DbType DbType => DbType.BigQuery;

    public abstract BigQueryAuthMethod AuthMethod { get; }

    public required string Project { get; set; }

    public string? Dataset { get; set; }

    public string? Location { get; set; }

    /// <summary>
    /// Here the project fills Host, Port is 0 and a missing dataset becomes an empty Database; the
    /// result is always a success.
    /// </summary>
    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        return Task.FromResult(Result<SourceConnection>.Success(new SourceConnection
        {
            Platform = "bigquery",
            Host = Project,
            Port = 0,
            Database = Dataset ?? string.Empty,
            Username = Username
        }));
    }

    public static BaseBigQueryCredentials DeserializeSubclass(JObject json)
    {
        // A missing authMethod throws InvalidOperationException at once, and an unhandled value
        // reaches the NotSupportedException arm.
        var authMethod = json["authMethod"]?.ToObject<BigQueryAuthMethod>()
            ?? throw new InvalidOperationException("Missing 'authMethod' in BigQuery credentials JSON");

        return authMethod switch
        {
            BigQueryAuthMethod.ServiceAccount => json.ToObject<BigQueryServiceAccountCredentials>()
                ?? throw new InvalidOperationException("Failed to deserialize BigQuery service account credentials."),
            BigQueryAuthMethod.Adc => json.ToObject<BigQueryAdcCredentials>()
                ?? throw new InvalidOperationException("Failed to deserialize BigQuery ADC credentials."),
            _ => throw new NotSupportedException($"Unsupported BigQuery auth method: {authMethod}")
        };
    }

    /// <summary>
    /// Dataset, location and timeout are written only when set; auth_method and user are added by
    /// the subclass ToToml.
    /// </summary>
    protected TomlTable BuildBaseToml()
    {
        var table = new TomlTable
        {
            ["project"] = Project
        };

        if (!string.IsNullOrWhiteSpace(Dataset))
            table["dataset"] = Dataset;

        if (!string.IsNullOrWhiteSpace(Location))
            table["location"] = Location;

        if (ConnectionTimeout.HasValue)
            table["connection_timeout"] = ConnectionTimeout.Value;

        return table;
    }

    /// <summary>
    /// A null ConnectionTimeout becomes 30 seconds here, while the stored credentials and TOML keep
    /// it null.
    /// </summary>
    protected BigQueryConnectionInfo ToConnectionInfo(string authMethod, string? credentialsFile = null)
    {
        return new BigQueryConnectionInfo
        {
            Project = Project,
            Dataset = Dataset,
            Location = Location,
            AuthMethod = authMethod,
            CredentialsFile = credentialsFile,
            ConnectionTimeoutSeconds = ConnectionTimeout ?? 30
        };
    }

    public static BaseBigQueryCredentials? FromToml(TomlTable table)
    {
        try
        {
            // An unconvertible connection_timeout throws in Convert.ToInt32 and the catch turns
            // that into null, as happens for an unknown auth method or a blank project.
            var authMethodString = table["auth_method"]?.ToString();
            var project = table["project"]?.ToString() ?? string.Empty;
            int? connectionTimeout = table.TryGetValue("connection_timeout", out var ctVal)
                ? Convert.ToInt32(ctVal)
                : null;

            var dataset = table.TryGetValue("dataset", out var datasetVal) ? datasetVal?.ToString() : null;
            var location = table.TryGetValue("location", out var locationVal) ? locationVal?.ToString() : null;

            if (!EnumMemberParser.TryParse<BigQueryAuthMethod>(authMethodString, true, out var authMethod))
                return null;

            if (string.IsNullOrWhiteSpace(project))
                return null;

            return authMethod switch
            {
                BigQueryAuthMethod.ServiceAccount => CreateServiceAccountCredentials(table, project, dataset, location, connectionTimeout),
                BigQueryAuthMethod.Adc => CreateAdcCredentials(project, dataset, location, connectionTimeout),
                _ => null
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static BigQueryServiceAccountCredentials CreateServiceAccountCredentials(TomlTable table, string project, string? dataset, string? location, int? connectionTimeout)
    {
        // user and credentials_file each default to an empty string when absent or null.
        var credentialsFile = table.TryGetValue("credentials_file", out var file) ? file?.ToString() ?? string.Empty : string.Empty;

        return new BigQueryServiceAccountCredentials
        {
            Username = table.TryGetValue("user", out var username) ? username?.ToString() ?? string.Empty : string.Empty,
            ConnectionTimeout = connectionTimeout,
            Project = project,
            Dataset = dataset,
            Location = location,
            CredentialsFile = credentialsFile
        };
    }

    /// <summary>
    /// The user in the table is ignored; ADC credentials always get the fixed username adc, which
    /// ToToml writes back.
    /// </summary>
    private static BigQueryAdcCredentials CreateAdcCredentials(string project, string? dataset, string? location, int? connectionTimeout)
    {
        return new BigQueryAdcCredentials
        {
            Username = "adc",
            ConnectionTimeout = connectionTimeout,
            Project = project,
            Dataset = dataset,
            Location = location
        };
    }

    /// <summary>
    /// Returns the key file's client_email, or an empty string when that value is JSON null. File
    /// or JSON errors propagate, and a missing property throws InvalidOperationException.
    /// </summary>
    public static string ResolveServiceAccountEmail(string credentialsFilePath)
    {
        using var stream = System.IO.File.OpenRead(credentialsFilePath);
        using var doc = JsonDocument.Parse(stream);
        if (doc.RootElement.TryGetProperty("client_email", out var el))
        {
            return el.GetString() ?? string.Empty;
        }

        throw new InvalidOperationException("BigQuery service account JSON is missing 'client_email'.");
    }
}
