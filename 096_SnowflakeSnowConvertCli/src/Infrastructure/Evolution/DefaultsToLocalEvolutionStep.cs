using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Evolution;

/// <summary>
/// Moves machine-specific settings out of the shared project file. A value is copied into the local
/// file only where the local file has none, so an existing local value is never overwritten.
/// </summary>
public class DefaultsToLocalEvolutionStep : IProjectEvolutionStep
{
    // Fields that are machine-specific (each developer has their own credential or workspace path).
    private static readonly IReadOnlyList<DefaultFieldDefinition> FieldDefinitions =
    [
        new(
            YamlKey: "source_connection",
            GetSharedValue: shared => shared.SourceConnection,
            GetLocalValue: local => local.SourceConnection,
            SetTargetValue: (target, value) => target.SourceConnection = value),
        new(
            YamlKey: "snowflake_connection",
            GetSharedValue: shared => shared.SnowflakeConnection,
            GetLocalValue: local => local.SnowflakeConnection,
            SetTargetValue: (target, value) => target.SnowflakeConnection = value),
        new(
            YamlKey: "snowflake_warehouse",
            GetSharedValue: shared => shared.SnowflakeWarehouse,
            GetLocalValue: local => local.SnowflakeWarehouse,
            SetTargetValue: (target, value) => target.SnowflakeWarehouse = value),
        new(
            YamlKey: "snowflake_database",
            GetSharedValue: shared => shared.SnowflakeDatabase,
            GetLocalValue: local => local.SnowflakeDatabase,
            SetTargetValue: (target, value) => target.SnowflakeDatabase = value),
        new(
            YamlKey: "snowflake_schema",
            GetSharedValue: shared => shared.SnowflakeSchema,
            GetLocalValue: local => local.SnowflakeSchema,
            SetTargetValue: (target, value) => target.SnowflakeSchema = value),
        new(
            YamlKey: "snowflake_role",
            GetSharedValue: shared => shared.SnowflakeRole,
            GetLocalValue: local => local.SnowflakeRole,
            SetTargetValue: (target, value) => target.SnowflakeRole = value),
    ];
    private readonly IProjectService _projectService;
    private readonly IAnsiConsole _console;
    private readonly ILogger<DefaultsToLocalEvolutionStep> _logger;

    /// <summary>
    /// Steps run in ascending Order, and a lower value runs earlier.
    /// </summary>
    public int Order => 100;

    public DefaultsToLocalEvolutionStep(
        IProjectService projectService,
        IAnsiConsole console,
        ILogger<DefaultsToLocalEvolutionStep> logger)
    {
        _projectService = projectService;
        _console = console;
        _logger = logger;
    }

    public bool IsApplicable(ProjectEvolutionContext context)
    {
        // The defaults are loaded here and loaded again in Apply. A load failure makes the step
        // report itself as not applicable rather than fail.
        var result = _projectService.LoadProjectDefaults(context.ProjectRoot);
        if (!result.Ok)
            return false;

        // The step applies as soon as any tracked field holds a non-empty value in the shared
        // file. An empty string counts as absent.
        return GetFieldsInShared(result.Data.Item1).Count > 0;
    }

    public Result Apply(ProjectEvolutionContext context)
    {
        var result = _projectService.LoadProjectDefaults(context.ProjectRoot);
        if (!result.Ok)
            return Result.Failure(result.Error);

        var (shared, local) = result.Data;

        var fieldsInShared = GetFieldsInShared(shared);
        if (fieldsInShared.Count == 0)
            return Result.Success();

        // Only fields missing or empty locally are copied. A non-empty local value, whether equal
        // or different, is kept as is.
        var fieldsToCopy = fieldsInShared
            .Where(field => string.IsNullOrEmpty(field.GetLocalValue(local)))
            .ToList();

        // Copy to project.local.yml first (recovery-safe order)
        if (fieldsToCopy.Count > 0)
        {
            // The local write happens before the shared clear. If the clear fails, the values
            // exist in both files and nothing is lost, and the next run skips the copy because
            // local now holds them.
            var copyResult = _projectService.ApplyDefaults(
                context.ProjectRoot,
                DefaultsScope.Local,
                target =>
                {
                    foreach (var field in fieldsToCopy)
                        field.SetTargetValue(target, field.GetSharedValue(shared));
                });

            // Returning here leaves the shared file untouched, so the next run retries the whole
            // step.
            if (!copyResult.Ok)
                return copyResult;
        }

        // Clear ALL fields that are present in project.yml.
        // This includes fields where local already holds the correct value and fields the developer
        // overrode locally with a different value — in both cases the local value takes precedence
        // and project.yml should no longer hold the field.
        var clearResult = _projectService.ApplyDefaults(
            context.ProjectRoot,
            DefaultsScope.Shared,
            target =>
            {
                // Setting a field to null removes it from the shared file. This covers every
                // shared field, including those not copied.
                foreach (var field in fieldsInShared)
                    field.SetTargetValue(target, null);
            });

        if (!clearResult.Ok)
            return clearResult;

        // Fields that were cleared but not copied are the ones local already held. With
        // source_connection copied and snowflake_role already local, the first line lists
        // source_connection and the second lists snowflake_role.
        EmitOutput(fieldsToCopy, fieldsInShared.Except(fieldsToCopy));
        return Result.Success();
    }

    /// <summary>
    /// Each group prints nothing when it is empty, and the console line and the log entry always
    /// carry the same key list.
    /// </summary>
    private void EmitOutput(IEnumerable<DefaultFieldDefinition> migrated, IEnumerable<DefaultFieldDefinition> cleared)
    {
        var migratedKeys = migrated.Select(f => f.YamlKey).ToList();
        if (migratedKeys.Count > 0)
        {
            var keys = string.Join(", ", migratedKeys);
            _console.DimLine($"Evolution: {keys} migrated from project.yml to project.local.yml");
            _logger.LogInformation("Evolution: {Keys} migrated from project.yml to project.local.yml", keys);
        }

        var clearedKeys = cleared.Select(f => f.YamlKey).ToList();
        if (clearedKeys.Count > 0)
        {
            var keys = string.Join(", ", clearedKeys);
            _console.DimLine($"Evolution: {keys} removed from project.yml (project.local.yml value preserved)");
            _logger.LogInformation("Evolution: {Keys} removed from project.yml (project.local.yml value preserved)", keys);
        }
    }

    /// <summary>
    /// The result keeps the FieldDefinitions order, so the reported keys follow that order.
    /// </summary>
    private static IReadOnlyList<DefaultFieldDefinition> GetFieldsInShared(ProjectMetadata shared)
        => FieldDefinitions.Where(field => !string.IsNullOrEmpty(field.GetSharedValue(shared))).ToList();

    /// <summary>
    /// Each entry binds the YAML key to its shared getter, local getter and setter. The setter
    /// works on either scope's target, so the same one both copies and clears.
    /// </summary>
    private sealed record DefaultFieldDefinition(
        string YamlKey,
        Func<ProjectMetadata, string?> GetSharedValue,
        Func<ProjectLocalMetadata, string?> GetLocalValue,
        Action<IProjectDefaultsTarget, string?> SetTargetValue);
}
