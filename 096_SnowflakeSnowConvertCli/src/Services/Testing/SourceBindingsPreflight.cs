using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;

namespace Snowflake.SnowConvert.Cli.Services.Testing;

/// <summary>
/// Builds the ORIGINAL (source) database bindings for SOURCE-side data validation and fails fast
/// when a <c>seed</c>-bound (source-bindable) project's bindings file is missing.
/// </summary>
/// <remarks>
/// Source bindings are read from the project's <c>database-bindings.yaml</c> through
/// <see cref="DatabaseBindingsFileReader"/>. <b>Target</b> bindings are built elsewhere — this class
/// only supplies the source side.
/// </remarks>
public static class SourceBindingsPreflight
{
    /// <summary>Wizard-maintained flag: source uses <c>seed:</c> bindings (source-bindable data validation).</summary>
    internal const string SourceBindableSettingKey = "generate-source-bindable-format";

    internal const string DatabaseBindingsFileName = "database-bindings.yaml";

    internal static string GetDefaultBindingsPath(string projectRoot) =>
        Path.Combine(projectRoot, ProjectPaths.Bindings, DatabaseBindingsFileName);

    /// <summary>
    /// TST0012 gate for source-bindable (seed-bound) validation: the source bindings file
    /// must exist when the project is source-bindable.
    /// </summary>
    public static Snowflake.SnowConvert.Results.Result Check(
        IProjectService projectService,
        string projectRoot,
        System.IO.Abstractions.IFileSystem? fileSystem = null)
    {
        if (string.IsNullOrWhiteSpace(projectRoot))
        {
            // A blank project root is treated as passing instead of failing the gate.
            return global::Snowflake.SnowConvert.Results.Result.Success();
        }

        // Settings come from the code-conversion config, not from the bindings file whose presence
        // is checked below.
        var config = projectService.LoadCodeConversionConfig(projectRoot);
        if (config is null || !config.Ok || config.Data is null)
        {
            // Missing/unreadable config: the earlier config-existence check surfaces this; nothing to gate.
            return global::Snowflake.SnowConvert.Results.Result.Success();
        }

        // The bindings file is required only when the source-bindable setting parses as true.
        if (!IsSourceBindable(config.Data.Settings))
        {
            // Crossdb (and no-bindings) projects validate the source in original table space.
            return global::Snowflake.SnowConvert.Results.Result.Success();
        }

        fileSystem ??= new System.IO.Abstractions.FileSystem();
        var path = GetDefaultBindingsPath(projectRoot);
        if (!fileSystem.File.Exists(path))
        {
            // The failure carries the expected full path so the message can tell the user where
            // the file must be.
            return global::Snowflake.SnowConvert.Results.Result.Failure(
                "TST0012",
                ("Path", path));
        }

        return global::Snowflake.SnowConvert.Results.Result.Success();
    }

    /// <summary>
    /// Original DB name → object type catalog for SOURCE data validation, read from the ORIGINAL
    /// half of the project's bindings file. Empty when the project root is blank, the file is
    /// missing, or it cannot be read.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyDictionary<string, string> LoadSourceBindings(
        string projectRoot,
        Microsoft.Extensions.Logging.ILogger logger,
        System.IO.Abstractions.IFileSystem? fileSystem = null)
    {
        // Every failure path returns an empty map rather than null, so callers can iterate the
        // result directly.
        var empty = new Dictionary<string, string>();
        if (string.IsNullOrWhiteSpace(projectRoot))
        {
            return empty;
        }

        fileSystem ??= new System.IO.Abstractions.FileSystem();
        var path = GetDefaultBindingsPath(projectRoot);
        if (!fileSystem.File.Exists(path))
        {
            return empty;
        }

        // A null logger is given to the reader, so its own diagnostics are discarded here; the
        // YAML reader still logs through the logger passed in.
        var reader = new DatabaseBindingsFileReader(
            fileSystem,
            new YamlReaderService(fileSystem, logger),
            Microsoft.Extensions.Logging.Abstractions.NullLogger<DatabaseBindingsFileReader>.Instance,
            null);
        // Only the Original half of the file is read; target bindings are not loaded here.
        var result = reader.ReadOptionalSection(path, DeployTarget.Source);
        if (result is null || !result.Ok || result.Data is null)
        {
            return empty;
        }

        return result.Data;
    }

    private static bool IsSourceBindable(IReadOnlyDictionary<string, string>? settings)
    {
        if (settings is null)
        {
            return false;
        }

        // The key is matched case-insensitively by scanning, because the settings dictionary may
        // use an ordinal comparer.
        foreach (var (key, value) in settings)
        {
            if (string.Equals(key, SourceBindableSettingKey, StringComparison.OrdinalIgnoreCase))
            {
                // The first matching key decides; a value that does not parse as a boolean counts
                // as false.
                return bool.TryParse(value?.Trim(), out var parsed) && parsed;
            }
        }

        return false;
    }
}
