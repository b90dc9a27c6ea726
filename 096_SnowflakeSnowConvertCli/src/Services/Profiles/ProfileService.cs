/*
 * Reads and writes the project's local profiles YAML and picks the active profile. Loading trims
 * the default name and rebuilds the profile map with trimmed, case-insensitive keys, so later
 * lookups ignore case. The active profile is the explicitly requested name, or else the document's
 * default; a missing file is an error only when a name was requested explicitly. Saving creates
 * the directory, writes the YAML and then makes sure the project .gitignore lists the profiles
 * file. Connection checks use the credentials manager.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Writers;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Profiles;

/// <summary>
/// Loads, resolves, and validates profile definitions stored in profiles.local.yaml.
/// </summary>
public sealed class ProfileService : IProfileService
{
    // Derive the gitignore entry from ProjectPaths so it stays in sync with the profile file path.
    private static readonly string ProfilesGitIgnoreEntry =
        ProjectPaths.ProfilesLocalYaml.Replace('\\', '/');

    private readonly YamlReaderService _yamlReader;
    private readonly YamlWriterService _yamlWriter;
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly ILogger<ProfileService> _logger;

    public ProfileService(
        YamlReaderService yamlReader,
        YamlWriterService yamlWriter,
        ITomlCredentialsManager credentialsManager,
        ILogger<ProfileService> logger)
    {
        _yamlReader = yamlReader;
        _yamlWriter = yamlWriter;
        _credentialsManager = credentialsManager;
        _logger = logger;
    }

    /// <inheritdoc />
    public string GetProfilesPath(string projectRoot) =>
        Path.GetFullPath(ProjectPaths.ProfilesLocalYaml, projectRoot);

    /// <inheritdoc />
    public Result<ProfileDocument> LoadProfiles(string projectRoot, bool required)
    {
        var path = GetProfilesPath(projectRoot);
        // When the file is missing, the required flag decides between a PFL0009 failure and an
        // empty document.
        if (!File.Exists(path))
        {
            if (required)
            {
                return Result<ProfileDocument>.Failure("PFL0009");
            }

            return Result<ProfileDocument>.Success(new ProfileDocument());
        }

        // A file that cannot be parsed becomes PFL0002, carrying the path and the parser's
        // message.
        var readResult = _yamlReader.Read<ProfileDocument>(path);
        if (!readResult.Ok)
        {
            return Result<ProfileDocument>.Failure(
                "PFL0002",
                ("path", path),
                ("reason", readResult.Error?.Message ?? "Unknown parse error")
            );
        }

        // An empty file can produce null data, which is replaced by an empty document.
        var document = readResult.Data ?? new ProfileDocument();
        document.Default = Normalize(document.Default);
        document.Profiles = EnsureCaseInsensitiveProfiles(document.Profiles);
        return Result<ProfileDocument>.Success(document);
    }

    /// <inheritdoc />
    public Result Save(string projectRoot, ProfileDocument document)
    {
        var path = GetProfilesPath(projectRoot);
        try
        {
            // A failure here, from the writer or from the .gitignore update is turned into PFL0003
            // by the catch below.
            var directory = Path.GetDirectoryName(path)
                ?? throw new InvalidOperationException("Profile file path has no parent directory.");
            Directory.CreateDirectory(directory);
            var result = _yamlWriter.Write(document, path);
            if (!result.Ok)
            {
                return Result.Failure(
                    "PFL0003",
                    ("path", path),
                    ("reason", result.Error?.Message ?? "Unknown write error")
                );
            }

            // This runs only after a successful write. If it throws, Save reports PFL0003 even
            // though the YAML file was already written.
            EnsureProfilesFileGitIgnored(projectRoot);
            return Result.Success();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to save profile document to {Path}", path);
            return Result.Failure("PFL0003", ("path", path), ("reason", ex.Message));
        }
    }

    /// <inheritdoc />
    public Result<ActiveProfile?> ResolveActiveProfile(string projectRoot, string? explicitProfileName)
    {
        // Whitespace-only names are treated the same as no name.
        var requestedProfile = Normalize(explicitProfileName);

        // Without a project there is no profile document to read from. If the user still asked for a
        // specific profile, that's an unrecoverable error; otherwise we simply return null.
        if (string.IsNullOrEmpty(projectRoot))
        {
            if (!string.IsNullOrEmpty(requestedProfile))
            {
                return Result<ActiveProfile?>.Failure("PFL0009");
            }

            return Result<ActiveProfile?>.Success(null);
        }

        // The file is required only when a name was requested, so a project without the file and
        // without a request resolves to no profile.
        var loadResult = LoadProfiles(projectRoot, !string.IsNullOrEmpty(requestedProfile));
        if (!loadResult.Ok)
        {
            return Result<ActiveProfile?>.Failure(loadResult.Error!);
        }

        var document = loadResult.Data!;
        var selectedProfile = requestedProfile;
        if (string.IsNullOrEmpty(selectedProfile))
        {
            // With no explicit name, the document's default is used. With no default either, there
            // is no active profile, and that is not an error.
            selectedProfile = Normalize(document.Default);
            if (string.IsNullOrEmpty(selectedProfile))
            {
                return Result<ActiveProfile?>.Success(null);
            }
        }

        // The lookup ignores case, so a request for "Dev" matches a stored key "dev". A default
        // that names a profile that does not exist also fails with PFL0001.
        if (!document.Profiles.TryGetValue(selectedProfile, out var profile))
        {
            return Result<ActiveProfile?>.Failure("PFL0001", ("name", selectedProfile));
        }

        return Result<ActiveProfile?>.Success(new ActiveProfile(selectedProfile, profile));
    }

    /// <inheritdoc />
    public async Task<Result> ValidateConnectionExistsAsync(string profileName, string connectionName, DbType dbType)
    {
        var credentials = await _credentialsManager.LoadCredentialsAsync(
            new QualifiedCredentialsId { DbType = dbType, Id = connectionName });
        // Both a null credentials object and a null Id mean the connection was not found.
        if (credentials?.Id is null)
        {
            return Result.Failure(
                "PFL0006",
                ("conn", connectionName),
                ("name", profileName)
            );
        }

        return Result.Success();
    }

    /// <summary>
    /// For example, "  dev " becomes "dev", and null, "" or "   " become null.
    /// </summary>
    private static string? Normalize(string? value) =>
        string.IsNullOrWhiteSpace(value)
            ? null
            : value.Trim();

    private static Dictionary<string, ProfileEntry> EnsureCaseInsensitiveProfiles(
        Dictionary<string, ProfileEntry>? profiles)
    {
        if (profiles is null)
        {
            return new Dictionary<string, ProfileEntry>(StringComparer.OrdinalIgnoreCase);
        }

        var comparer = StringComparer.OrdinalIgnoreCase;
        var normalized = new Dictionary<string, ProfileEntry>(comparer);
        foreach (var pair in profiles)
        {
            // Entries whose key is blank after trimming are dropped.
            var key = Normalize(pair.Key);
            if (key is null)
            {
                continue;
            }

            // Keys that differ only in case or surrounding whitespace, such as "dev" and " DEV ",
            // collapse into one entry. The entry enumerated last wins.
            normalized[key] = pair.Value;
        }

        return normalized;
    }

    /// <summary>
    /// Ensures the project .gitignore contains an entry for the profiles.local.yaml file,
    /// preventing accidental commits of local profile settings.
    /// </summary>
    private static void EnsureProfilesFileGitIgnored(string projectRoot)
    {
        var gitIgnorePath = Path.Combine(projectRoot, ".gitignore");
        if (!File.Exists(gitIgnorePath))
        {
            // A project without a .gitignore gets a new one containing only this entry.
            File.WriteAllText(gitIgnorePath, ProfilesGitIgnoreEntry + Environment.NewLine);
            return;
        }

        var lines = File.ReadAllLines(gitIgnorePath);
        // Each existing line is normalized before the case-insensitive comparison, so forms like
        // "./a\b.yaml" and "a/b.yaml" count as the same entry.
        var alreadyIgnored = lines.Any(line =>
            string.Equals(
                NormalizeGitIgnoreEntry(line),
                ProfilesGitIgnoreEntry,
                StringComparison.OrdinalIgnoreCase));

        if (alreadyIgnored)
        {
            return;
        }

        using var writer = new StreamWriter(gitIgnorePath, append: true);
        // Writing a newline first keeps the entry from being joined onto the last line when the
        // file has no trailing newline. If the file already ends with one, a blank line is added
        // instead.
        if (lines.Length > 0 && !string.IsNullOrWhiteSpace(lines[^1]))
        {
            writer.WriteLine();
        }

        writer.WriteLine(ProfilesGitIgnoreEntry);
    }

    private static string NormalizeGitIgnoreEntry(string line)
    {
        var normalized = line.Trim().Replace('\\', '/');
        if (normalized.StartsWith("./", StringComparison.Ordinal))
        {
            // Strips a leading "./", so "./a/b" compares as "a/b".
            normalized = normalized[2..];
        }
        return normalized;
    }
}
