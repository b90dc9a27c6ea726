namespace Snowflake.SnowConvert.Databases.BigQuery.Utils;

/// <summary>
/// Parsed BigQuery connection configuration.
/// </summary>
public sealed class BigQueryConnectionInfo
{
    private const string ProjectKey = "Project";
    private const string AuthKey = "Auth";
    private const string ConnectionTimeoutKey = "ConnectionTimeout";
    private const string DatasetKey = "Dataset";
    private const string LocationKey = "Location";
    private const string CredentialsFileKey = "CredentialsFile";

    public required string Project { get; init; }
    /// <summary>
    /// Optional default dataset. When set, unqualified non-project INFORMATION_SCHEMA
    /// views (TABLES, ROUTINES, PARAMETERS) resolve against this dataset. When left
    /// null, those views resolve against the region-level INFORMATION_SCHEMA using
    /// <see cref="Location"/>. INFORMATION_SCHEMA.SCHEMATA always resolves against the
    /// region-level INFORMATION_SCHEMA.
    /// </summary>
    public string? Dataset { get; init; }
    public string? Location { get; init; }
    public required string AuthMethod { get; init; }
    public string? CredentialsFile { get; init; }

    /// <summary>
    /// Serializes this connection info back to a connection string.
    /// </summary>
    public string ToConnectionString()
    {
        // Project, Auth and ConnectionTimeout are always written; optional keys are emitted only
        // when non-blank, which matches how Parse turns blank values into null.
        var parts = new List<string>
        {
            $"{ProjectKey}={Project}",
            $"{AuthKey}={AuthMethod}",
            $"{ConnectionTimeoutKey}={ConnectionTimeoutSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture)}"
        };

        if (!string.IsNullOrWhiteSpace(Dataset))
        {
            parts.Add($"{DatasetKey}={Dataset}");
        }

        if (!string.IsNullOrWhiteSpace(Location))
        {
            parts.Add($"{LocationKey}={Location}");
        }

        if (!string.IsNullOrWhiteSpace(CredentialsFile))
        {
            parts.Add($"{CredentialsFileKey}={CredentialsFile}");
        }

        return string.Join(';', parts);
    }

    /// <summary>
    /// Parses a BigQuery connection string into structured connection info.
    /// </summary>
    /// <param name="connectionString">The connection string in BigQuery format.</param>
    /// <returns>The parsed connection info.</returns>
    public static BigQueryConnectionInfo Parse(string connectionString)
    {
        // Entries split on the first '=' only, so values may contain '='. Entries without '=' are
        // dropped. A repeated key (in any casing) makes ToDictionary throw. Values cannot contain
        // ';', since that is the separator.
        var values = connectionString
            .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(part => part.Split('=', 2))
            .Where(parts => parts.Length == 2)
            .ToDictionary(
                parts => parts[0],
                parts => parts[1],
                StringComparer.OrdinalIgnoreCase);

        // Project and Auth are the only required keys; everything else may be absent.
        if (!values.TryGetValue(ProjectKey, out var project) || string.IsNullOrWhiteSpace(project))
        {
            throw new InvalidOperationException("BigQuery connection string is missing Project.");
        }

        if (!values.TryGetValue(AuthKey, out var authMethod) || string.IsNullOrWhiteSpace(authMethod))
        {
            throw new InvalidOperationException("BigQuery connection string is missing Auth.");
        }

        values.TryGetValue(DatasetKey, out var dataset);
        values.TryGetValue(LocationKey, out var location);
        values.TryGetValue(CredentialsFileKey, out var credentialsFile);

        // Falls back to 30 when the timeout is missing, not an integer, zero or negative. For
        // example "ConnectionTimeout=-5" yields 30.
        var timeout = 30;
        if (values.TryGetValue(ConnectionTimeoutKey, out var timeoutValue)
            && int.TryParse(timeoutValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var parsedTimeout)
            && parsedTimeout > 0)
        {
            timeout = parsedTimeout;
        }

        // Blank optional values become null, so callers only need a null check instead of also
        // testing for whitespace.
        return new BigQueryConnectionInfo
        {
            Project = project,
            Dataset = string.IsNullOrWhiteSpace(dataset) ? null : dataset,
            Location = string.IsNullOrWhiteSpace(location) ? null : location,
            AuthMethod = authMethod,
            CredentialsFile = string.IsNullOrWhiteSpace(credentialsFile) ? null : credentialsFile,
            ConnectionTimeoutSeconds = timeout
        };
    }

    /// <summary>
    /// The same 30-second default as Parse, for instances built with an object initializer.
    /// </summary>
    public int ConnectionTimeoutSeconds { get; init; } = 30;
}
