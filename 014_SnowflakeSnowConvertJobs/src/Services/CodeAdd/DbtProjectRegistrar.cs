using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Registers the staged <c>source/dbt_project.yml</c> as a first-class custom source in
/// the project registry so dbt migration conversion can bind to it.
/// </summary>
internal static class DbtProjectRegistrar
{
    private const string DbtCustomKind = "dbt";
    private const string FallbackProjectName = "dbt_project";
    private const string NameKeyPrefix = "name:";

    /// <summary>
    /// Writes a registry entry for a staged <c>source/dbt_project.yml</c>, dialect-agnostic and
    /// idempotent. No-op when the file is absent or an entry already carries the dbt
    /// customKind; a malformed entry file is skipped (not parseable, not registrable here).
    /// </summary>
    public static void TryRegisterDbtProject(string registryDir, string sourceDir, ILogger logger)
    {
        // Only a dbt_project.yml directly under the source directory counts; one in a subfolder is
        // never registered.
        string dbtProjectFilePath = Path.Combine(sourceDir, "dbt_project.yml");
        if (!File.Exists(dbtProjectFilePath)) return;

        // Created before the lookup so the scan and the write below always have a directory to
        // work in.
        Directory.CreateDirectory(registryDir);
        // Checked before any write, so a second run with the same project leaves the single
        // existing entry alone.
        if (FindExistingDbtEntry(registryDir) is not null)
        {
            logger.LogDebug("dbt project already registered in {RegistryDir}", registryDir);
            return;
        }

        string projectName = ReadDbtProjectName(dbtProjectFilePath, logger);
        // A fresh id names the file, so the new entry never overwrites another registry file.
        string entryId = Guid.NewGuid().ToString();
        // Round-trip "O" format, shared by createdAt and the conversion updatedAt so both carry
        // the same instant.
        string now = DateTime.UtcNow.ToString("O");
        string repoSubpath = "source/dbt_project.yml";
        string entryJson = JsonSerializer.Serialize(
            new
            {
                schemaVersion = 1,
                id = entryId,
                kind = "custom",
                isRoot = true,
                primitiveToken = false,
                createdAt = now,
                source = new { name = projectName, customKind = DbtCustomKind },
                locations = new { repository = new { repoSubpath } },
                status = new { conversion = new { state = "completed", updatedAt = now } },
                children = new { }
            },
            EntrySerializerOptions
        );
        File.WriteAllText(Path.Combine(registryDir, entryId + ".json"), entryJson);
        logger.LogInformation("dbt project '{Name}' registered in CUR (id: {Id})", projectName, entryId);
    }

    /// <summary>
    /// Best-effort reader for the top-level (column-0) <c>name:</c> value in a
    /// <c>dbt_project.yml</c>; indentation disambiguates it from nested keys. Falls back to
    /// the first nested <c>name:</c> scalar and finally to
    /// <see cref="FallbackProjectName"/>, so a readable project file never yields a garbage
    /// name.
    /// </summary>
    private static string ReadDbtProjectName(string dbtProjectFilePath, ILogger logger)
    {
        try
        {
            string? nestedName = null;
            foreach (string line in File.ReadLines(dbtProjectFilePath))
            {
                // Only a key at column 0 is top level; an empty value such as "name:" alone falls
                // through to the nested check.
                if (line.StartsWith(NameKeyPrefix, StringComparison.Ordinal))
                {
                    string topLevelName = CleanYamlScalar(line[NameKeyPrefix.Length..]);
                    if (topLevelName.Length > 0)
                        return topLevelName;
                }
                // Keeps just the first non-empty nested name, e.g. one under a models block, used
                // only if no top-level name turns up later in the file.
                if (nestedName is null)
                {
                    string trimmed = line.TrimStart();
                    if (trimmed.StartsWith(NameKeyPrefix, StringComparison.Ordinal))
                    {
                        string name = CleanYamlScalar(trimmed[NameKeyPrefix.Length..]);
                        if (name.Length > 0)
                            nestedName = name;
                    }
                }
            }

            if (nestedName is not null)
                return nestedName;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            logger.LogDebug(ex, "Could not read a project name from {DbtProjectFile}; falling back to '{FallbackName}'", dbtProjectFilePath, FallbackProjectName);
        }
        return FallbackProjectName;
    }

    /// <summary>
    /// Strips surrounding spaces, then any mix of outer quotes, so "name: 'shop'" yields shop.
    /// </summary>
    private static string CleanYamlScalar(string raw) => raw.Trim().Trim('"', '\'');

    /// <summary>
    /// Scans registry entry files for an existing entry carrying the dbt customKind so
    /// repeated runs never duplicate it; unreadable or non-custom files are skipped.
    /// </summary>
    private static string? FindExistingDbtEntry(string registryDir)
    {
        try
        {
            foreach (string entryFile in Directory.EnumerateFiles(registryDir, "*.json"))
            {
                try
                {
                    using JsonDocument document = JsonDocument.Parse(
                        File.ReadAllText(entryFile).TrimStart('\uFEFF')
                    );
                    if (document.RootElement.ValueKind == JsonValueKind.Object
                        && document.RootElement.TryGetProperty("source", out JsonElement sourceElement)
                        && sourceElement.ValueKind == JsonValueKind.Object
                        && sourceElement.TryGetProperty("customKind", out JsonElement customKindElement)
                        && customKindElement.ValueKind == JsonValueKind.String
                        && customKindElement.ValueEquals(DbtCustomKind))
                    {
                        return entryFile;
                    }
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
                {
                    // Ignore unreadable or malformed entry files
                }
            }
        }
        catch (DirectoryNotFoundException)
        {
        }
        return null;
    }

    private static readonly JsonSerializerOptions EntrySerializerOptions = new()
    {
        WriteIndented = true
    };
}
