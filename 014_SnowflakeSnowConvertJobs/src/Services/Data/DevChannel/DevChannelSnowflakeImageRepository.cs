/*
 * Issues Snowflake CLI commands for the Dev channel image repository of one metadata database:
 * three SQL statements that create whatever is missing, a URL lookup, and a tag search over the
 * image listing. Every command line goes through Args, which appends the credentials' connection
 * id and role when they are set. Creation failures come back as DMG0050 and URL failures as
 * DMG0049, while the listing logs its failures at information level instead.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// The Dev channel image repository (<c>{metadataDb}.PUBLIC.IMAGES</c>) through the Snowflake CLI,
/// with the saved connection the credentials name (their <see cref="DbCredentials.Id"/>).
/// </summary>
public sealed class DevChannelSnowflakeImageRepository : IDevChannelSnowflakeImageRepository
{
    private readonly ISnowCliInvoker snowCli;
    private readonly ILogger<DevChannelSnowflakeImageRepository> logger;

    public DevChannelSnowflakeImageRepository(ISnowCliInvoker snowCli, ILogger<DevChannelSnowflakeImageRepository> logger)
    {
        this.snowCli = snowCli;
        this.logger = logger;
    }

    /// <summary>
    /// Creates the metadata database, its PUBLIC schema and the repository where any is missing
    /// (DMG0050 when the role cannot).
    /// </summary>
    public async Task<Result> EnsureRepositoryExistsAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        CancellationToken cancellationToken = default)
    {
        var database = Identifier(metadataDatabase);
        var schema = $"{database}.{Identifier(DevChannelConstants.ImageRepositorySchema)}";
        // Order matters: the database must exist before its schema, and the schema before the
        // repository. The loop returns at the first failed statement, so no later statement runs
        // against a missing parent.
        foreach (var sql in new[]
                 {
                     $"CREATE DATABASE IF NOT EXISTS {database}",
                     $"CREATE SCHEMA IF NOT EXISTS {schema}",
                     $"CREATE IMAGE REPOSITORY IF NOT EXISTS {schema}.{Identifier(DevChannelConstants.ImageRepositoryName)}",
                 })
        {
            var run = await snowCli.InvokeAsync(Args(credentials, ["sql", "-q", sql]), cancellationToken);
            if (!run.Ok)
            {
                // The failing SQL text serves as the message when the CLI reports none.
                return Result.Failure("DMG0050", ("message", run.ErrorMessage ?? sql));
            }
        }

        return Result.Success();
    }

    /// <summary>The repository's pull host and path (<c>host/db/schema/repo</c>), as the CLI reports it.</summary>
    public async Task<Result<string>> ResolveRepositoryUrlAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        CancellationToken cancellationToken = default)
    {
        // These names go to the CLI as option values, so they are passed as given rather than
        // through Identifier.
        var run = await snowCli.InvokeAsync(
            Args(credentials, ["spcs", "image-repository", "url", DevChannelConstants.ImageRepositoryName,
                "--database", metadataDatabase, "--schema", DevChannelConstants.ImageRepositorySchema]),
            cancellationToken);
        if (!run.Ok)
        {
            return Result<string>.Failure("DMG0049", ("message", run.ErrorMessage ?? "snow spcs image-repository url failed"));
        }

        // The URL is the last non-blank line; any scheme is dropped.
        var url = run.Output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).LastOrDefault();
        // Output that is empty or only whitespace leaves url null and fails here.
        if (string.IsNullOrWhiteSpace(url))
        {
            return Result<string>.Failure("DMG0049", ("message", "snow spcs image-repository url returned no URL."));
        }

        var schemeEnd = url.IndexOf("://", StringComparison.Ordinal);
        return Result<string>.Success((schemeEnd >= 0 ? url[(schemeEnd + 3)..] : url).TrimEnd('/'));
    }

    /// <summary>
    /// The names of the images in the repository that carry <paramref name="tag"/>; null when the
    /// repository cannot be read, so callers treat it as "push needed".
    /// </summary>
    public async Task<IReadOnlySet<string>> TryListImagesTaggedAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        string tag,
        CancellationToken cancellationToken = default)
    {
        var repository = DevChannelImagePathBuilder.BuildQualifiedRepository(metadataDatabase);
        var run = await snowCli.InvokeAsync(
            Args(credentials, ["sql", "-q", $"SHOW IMAGES IN IMAGE REPOSITORY {repository}", "--format", "JSON"]),
            cancellationToken);
        if (!run.Ok)
        {
            logger.LogInformation("Could not list the images of {Repository}: {Error}", repository, run.ErrorMessage);
            // Callers must test for null even though the declared return type is non-nullable.
            return null!;
        }

        try
        {
            var names = new HashSet<string>(StringComparer.Ordinal);
            // Blank output parses as an empty array, giving an empty set rather than null: a
            // readable repository with no matching images.
            using var document = JsonDocument.Parse(string.IsNullOrWhiteSpace(run.Output) ? "[]" : run.Output);
            var rows = document.RootElement;
            // When the root is an array of arrays, only the last inner array is read as the rows;
            // for example, [[a],[b,c]] reads [b,c].
            if (rows.ValueKind == JsonValueKind.Array && rows.GetArrayLength() > 0 && rows[0].ValueKind == JsonValueKind.Array)
            {
                rows = rows[rows.GetArrayLength() - 1];
            }

            foreach (var row in rows.EnumerateArray().Where(row => row.ValueKind == JsonValueKind.Object))
            {
                var name = Text(row, "image_name");
                // Rows without a string image_name are skipped, and the tag must match exactly,
                // case included.
                if (name is not null && Tags(row).Contains(tag, StringComparer.Ordinal))
                {
                    names.Add(name);
                }
            }
            return names;
        }
        catch (JsonException ex)
        {
            logger.LogInformation(ex, "Could not read the image list of {Repository}", repository);
            return null!;
        }
    }

    /// <summary>
    /// Appends to and returns the list it is given, so the connection and role options follow the
    /// command's own arguments.
    /// </summary>
    private static List<string> Args(BaseSnowflakeCredentials credentials, List<string> args)
    {
        if (!string.IsNullOrWhiteSpace(credentials.Id))
        {
            args.Add("-c");
            args.Add(credentials.Id);
        }
        if (!string.IsNullOrWhiteSpace(credentials.Role))
        {
            args.Add("--role");
            args.Add(credentials.Role);
        }
        return args;
    }

    /// <summary>A bare upper-case name stays bare; anything else is quoted.</summary>
    private static string Identifier(string name)
    {
        var trimmed = name.Trim();
        // A name stays bare only if it is non-empty, made of A-Z, 0-9, _ and $, and does not start
        // with a digit. So IMAGES stays bare, my_db becomes "my_db", an embedded quote is doubled,
        // and an empty name becomes "".
        return trimmed.All(c => char.IsAsciiLetterUpper(c) || char.IsAsciiDigit(c) || c is '_' or '$') && trimmed.Length > 0 && !char.IsAsciiDigit(trimmed[0])
            ? trimmed
            : "\"" + trimmed.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
    }

    private static string? Text(JsonElement row, string name) =>
        row.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>The image's tags: a JSON array, or a JSON array held in a string.</summary>
    private static IEnumerable<string> Tags(JsonElement row)
    {
        if (!row.TryGetProperty("tags", out var tags))
        {
            return [];
        }

        // A string is first parsed as JSON. ["x","y"] gives x and y; a JSON value that is not an
        // array keeps the whole text as one tag; text that is not JSON, like "x, y", is split on
        // commas and trimmed.
        if (tags.ValueKind == JsonValueKind.String)
        {
            var text = tags.GetString() ?? string.Empty;
            try
            {
                using var parsed = JsonDocument.Parse(text);
                return parsed.RootElement.ValueKind == JsonValueKind.Array
                    ? parsed.RootElement.EnumerateArray().Select(tag => tag.ToString()).ToList()
                    : [text];
            }
            catch (JsonException)
            {
                return text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            }
        }

        // Any other value kind, such as null or an object, yields no tags.
        return tags.ValueKind == JsonValueKind.Array
            ? tags.EnumerateArray().Select(tag => tag.ToString()).ToList()
            : [];
    }
}
