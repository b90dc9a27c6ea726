/*
 * Clears selected project defaults. Snowflake fields and the source connection are cleared in one
 * local-scope ApplyDefaults call, which always runs even when none of those flags is set. The
 * affinity is cleared in the shared scope only when --affinity is given. A shared flag records
 * whether any field actually held a value. After the writes, the command prints the current
 * defaults summary tables and then either a success message or a warning.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Defaults;

/// <summary>
/// Unsets project defaults.
/// </summary>
public class ProjectDefaultsUnsetCommand : SimpleCommandBase<ProjectDefaultsUnsetSettings>
{
    public ProjectDefaultsUnsetCommand(CommandDependencies dependencies) : base(dependencies)
    {
    }

    protected override string CommandName => "unset";
    protected override bool RequiresProject => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;
    protected override bool SupportsOfflineMode => true;

    protected override Task<Results.Result> ExecuteCommandAsync(CommandContext context, ProjectDefaultsUnsetSettings settings, CancellationToken cancellationToken)
    {
        // The lambdas below capture this flag; it becomes true once any selected field actually
        // held a value and was cleared.
        var anyUnset = false;

        var snowflakeResult = ProjectService.ApplyDefaults(ProjectRoot, DefaultsScope.Local, target =>
        {
            // Plain assignment is correct here because this lambda is the first place that can set
            // the flag.
            anyUnset = ApplyUnsetFlags(settings, target);
        });
        if (!snowflakeResult.Ok)
        {
            return Task.FromResult(snowflakeResult);
        }

        // Comparing a nullable bool with == true treats both an absent option (null) and false as
        // "not selected".
        if (settings.Affinity == true)
        {
            var affinityResult = ProjectService.ApplyDefaults(ProjectRoot, DefaultsScope.Shared, target =>
            {
                if (TryUnset(
                    () => target.DefaultAffinity,
                    value => target.DefaultAffinity = value))
                {
                    // The affinity result can only set the flag to true; it never resets a true
                    // value set by the local fields.
                    anyUnset = true;
                }
            });
            if (!affinityResult.Ok)
            {
                return Task.FromResult(affinityResult);
            }
        }

        // The summary is printed after the writes. A failure here returns an error even though the
        // defaults have already been changed.
        var summaryResult = this.Console.WriteProjectConnectionDefaultsSummaryTables(ProjectService, ProjectRoot, showLocalYamlFootnote: true);
        if (!summaryResult.Ok)
        {
            return Task.FromResult(Results.Result.Failure(summaryResult.Error));
        }

        WriteUnsetOutcome(anyUnset);

        return Task.FromResult(Results.Result.Success());
    }

    private void WriteUnsetOutcome(bool anyUnset)
    {
        if (anyUnset)
        {
            this.Console.Success("Project defaults unset");
        }
        else
        {
            // The warning appears when every selected field was already blank, and also when no
            // flag was given at all.
            this.Console.Warning("No project defaults were unset because selected values were already empty.");
        }
    }

    private static bool ApplyUnsetFlags(
        ProjectDefaultsUnsetSettings settings,
        IProjectDefaultsTarget target)
    {
        // Each selected field is handled on its own. Because |= always evaluates its right side,
        // every selected field is cleared even after an earlier one returned true.
        var anyUnset = false;
        if (settings.Warehouse == true)
        {
            anyUnset |= TryUnset(
                () => target.SnowflakeWarehouse,
                value => target.SnowflakeWarehouse = value);
        }

        if (settings.Database == true)
        {
            anyUnset |= TryUnset(
                () => target.SnowflakeDatabase,
                value => target.SnowflakeDatabase = value);
        }

        if (settings.Schema == true)
        {
            anyUnset |= TryUnset(
                () => target.SnowflakeSchema,
                value => target.SnowflakeSchema = value);
        }

        if (settings.Connection == true)
        {
            anyUnset |= TryUnset(
                () => target.SnowflakeConnection,
                value => target.SnowflakeConnection = value);
        }

        if (settings.SourceConnection == true)
        {
            anyUnset |= TryUnset(
                () => target.SourceConnection,
                value => target.SourceConnection = value);
        }

        if (settings.Role == true)
        {
            anyUnset |= TryUnset(
                () => target.SnowflakeRole,
                value => target.SnowflakeRole = value);
        }

        return anyUnset;
    }

    /// <summary>
    /// A value that is null, empty or whitespace-only is left as it is and reported as not unset.
    /// For example, a warehouse of "  " returns false and keeps "  ". Any other value is set to
    /// null and reported as unset.
    /// </summary>
    private static bool TryUnset(Func<string?> getter, Action<string?> setter)
    {
        if (string.IsNullOrWhiteSpace(getter()))
        {
            return false;
        }

        setter(null);
        return true;
    }
}

/// <summary>
/// Options are nullable flags: null when the option is absent and true when it is given.
/// </summary>
[ExcludeFromCodeCoverage]
public class ProjectDefaultsUnsetSettings : CommandSettings
{
    [CommandOption("--warehouse")]
    [Description("Snowflake warehouse to unset as the project default.")]
    public bool? Warehouse { get; set; }

    [CommandOption("--database")]
    [Description("Snowflake database to unset as the project default.")]
    public bool? Database { get; set; }

    [CommandOption("--schema")]
    [Description("Snowflake schema to unset as the project default.")]
    public bool? Schema { get; set; }

    [CommandOption("--connection|-c")]
    [Description("Snowflake default connection to unset as the project default.")]
    public bool? Connection { get; set; }

    [CommandOption("--source-connection|-s")]
    [Description("Source default connection to unset as the project default.")]
    public bool? SourceConnection { get; set; }

    [CommandOption("--role")]
    [Description("Snowflake role to unset as the project default.")]
    public bool? Role { get; set; }

    [CommandOption("--affinity")]
    [Description("Default affinity to unset as the project default.")]
    public bool? Affinity { get; set; }
}
