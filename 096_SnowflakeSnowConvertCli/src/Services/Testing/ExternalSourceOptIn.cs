using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Services.Testing;

/// <summary>
/// Detects whether the customer opted into running their own SOURCE system for data
/// validation via the <c>test-config.yaml</c> <c>external_command</c> section
/// (<c>side: source</c> + a runner <c>command:</c> list).
/// </summary>
/// <remarks>
/// This is the SAME section the CLI runner consumes
/// (<see cref="ProjectService.LoadExternalCommandConfig"/>) and the SAME side decision drives the
/// runner invocation (<see cref="ProjectPaths.FromSide"/> /
/// <c>ExternalCommandStep.Should</c>), so this detection is symmetric: it replaces the source
/// exactly when the runner step does for the data-validation pipeline. It is read from
/// <c>validation/test-config.yaml</c> — the same file the CLI runner is wired to
/// (<c>--test-config validation/test-config.yaml</c>, see
/// <see cref="DataValidationCommand"/>.TestConfigYamlOverride).
/// </remarks>
public static class ExternalSourceOptIn
{
    private const string SectionKey = "external_command";
    private const string SideKey = "side";
    private const string CommandKey = "command";
    private const string SourceSide = "source";

    private static readonly YamlDotNet.Serialization.IDeserializer Deserializer =
        new YamlDotNet.Serialization.DeserializerBuilder().Build();

    /// <summary>
    /// <c>true</c> when <paramref name="projectRoot"/>'s <c>test-config.yaml</c> declares
    /// <c>external_command.side = source</c> with a non-empty <c>command</c> list — i.e. the
    /// customer is running their own source system and SnowConvert must NOT execute the source
    /// validations. <c>false</c> when the file is missing, the section is absent, or the section
    /// targets the target side (<c>side: target*</c>) — SnowConvert validates the source then.
    /// </summary>
    public static bool ReplacesSource(
        string projectRoot,
        System.IO.Abstractions.IFileSystem? fileSystem = null)
    {
        if (string.IsNullOrWhiteSpace(projectRoot))
        {
            return false;
        }

        // With no file system passed in, the real disk is used; tests supply an in-memory
        // IFileSystem.
        fileSystem ??= new System.IO.Abstractions.FileSystem();

        var path = fileSystem.Path.Combine(projectRoot, ProjectPaths.TestConfigYaml);
        if (!fileSystem.File.Exists(path))
        {
            return false;
        }

        try
        {
            // The content is deserialized as an untyped map, so nested mappings arrive as
            // Dictionary<object, object> and sequences as List<object>; the type checks below
            // depend on that shape.
            Dictionary<object, object>? document = Deserializer.Deserialize<Dictionary<object, object>>(
                fileSystem.File.ReadAllText(path));
            // An empty file deserializes to null, and a non-mapping external_command section fails
            // the pattern match; both mean no opt-in.
            if (document == null ||
                !document.TryGetValue(SectionKey, out object? section) ||
                section is not Dictionary<object, object> external)
            {
                return false;
            }

            // Any scalar side value is turned into a trimmed string, so "side: Source " still
            // matches case-insensitively.
            string? side = external.TryGetValue(SideKey, out object? sideValue)
                ? sideValue?.ToString()?.Trim()
                : null;
            // Only an exact "source" value opts in; a missing side or any other value, including
            // target variants, returns false.
            if (!string.Equals(side, SourceSide, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The command must be a YAML sequence with at least one non-blank entry; a single
            // command string is not a List<object> and gives false.
            return external.TryGetValue(CommandKey, out object? commandValue) &&
                   commandValue is System.Collections.Generic.List<object> commands &&
                   commands.Any(arg => !string.IsNullOrWhiteSpace(arg?.ToString()));
        }
        catch (Exception ex)
            when (ex is System.IO.IOException or UnauthorizedAccessException or YamlDotNet.Core.YamlException)
        {
            // Unreadable/malformed config → cannot prove replacement; validate the source with
            // SnowConvert (the conservative default; the CLI runner fails fast on a bad config).
            return false;
        }
    }
}
