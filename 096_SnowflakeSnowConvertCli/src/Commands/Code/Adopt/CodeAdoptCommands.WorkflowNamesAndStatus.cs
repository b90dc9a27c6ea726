/*
 * Three commands drive the code adopt stages for workflows and names and report adopt status. Each
 * delegates to an injected ICodeAdoptService, passing the project root and the work directory from
 * its settings. The workflow and name commands choose a service call from the Action string, and
 * an unrecognized action fails with ADO0002. The status command calls Status unconditionally.
 * Every service result passes through CodeAdoptOutput.Write, which turns it into a plain Result
 * and prints the run's lines.
 */
using Snowflake.SnowConvert.Jobs.Services.CodeAdopt;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Code.Adopt;

/// <summary>Runs the workflows stage: propose, then apply.</summary>
public class CodeAdoptWorkflowCommand : SimpleCommandBase<CodeAdoptWorkflowSettings>
{
    private readonly ICodeAdoptService _adopt;

    public CodeAdoptWorkflowCommand(CommandDependencies dependencies, ICodeAdoptService adopt)
        : base(dependencies)
    {
        _adopt = adopt;
    }

    /// <summary>Supplies the command name.</summary>
    protected override string CommandName => "CodeAdoptWorkflow";

    /// <summary>Allows local adopt work without Snowflake authentication.</summary>
    protected override bool SupportsOfflineMode => true;

    /// <summary>Keeps generated workflows outside ordinary file metrics.</summary>
    protected override bool TracksCodeUnits => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.None;

    /// <summary>Runs propose or apply for workflows.</summary>
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        CodeAdoptWorkflowSettings settings,
        CancellationToken cancellationToken)
    {
        // Action is compared with ==, an ordinal case-sensitive match, so "Propose" or an omitted
        // action falls through to the ADO0002 failure.
        if (settings.Action == "propose")
            return Task.FromResult(CodeAdoptOutput.Write(_adopt.ProposeWorkflows(ProjectRoot, settings.Work)));
        if (settings.Action == "apply")
            return Task.FromResult(CodeAdoptOutput.Write(_adopt.ApplyWorkflows(
                ProjectRoot,
                settings.Work,
                settings.DryRun)));
        return Task.FromResult(Result.Failure("ADO0002", ("Detail", "action must be propose or apply")));
    }
}

/// <summary>Runs name propose, apply, or single entry.</summary>
public class CodeAdoptNamesCommand : SimpleCommandBase<CodeAdoptNamesSettings>
{
    private readonly ICodeAdoptService _adopt;

    public CodeAdoptNamesCommand(CommandDependencies dependencies, ICodeAdoptService adopt)
        : base(dependencies)
    {
        _adopt = adopt;
    }

    /// <summary>Supplies the command name.</summary>
    protected override string CommandName => "CodeAdoptNames";

    /// <summary>Allows local adopt work without Snowflake authentication.</summary>
    protected override bool SupportsOfflineMode => true;

    /// <summary>Keeps generated map and DDL files outside ordinary file metrics.</summary>
    protected override bool TracksCodeUnits => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.None;

    /// <summary>Runs propose, apply, or single entry for names.</summary>
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        CodeAdoptNamesSettings settings,
        CancellationToken cancellationToken)
    {
        // The request is built before the action is checked. The propose path and the
        // omitted-action path use it, while apply takes only the root, the work directory, the
        // decisions file and the dry-run flag. Header is the inverse of NoHeader.
        var request = new NameAdoptRequest
        {
            ProjectPath = ProjectRoot,
            WorkDirectory = settings.Work,
            NamesFile = settings.NamesFile,
            Columns = settings.Columns,
            Delimiter = settings.Delimiter,
            Header = !settings.NoHeader,
            NamesFileFallback = settings.NamesFileFallback,
            SourceDdl = settings.SourceDdl,
            TargetDdl = settings.TargetDdl,
            SourceDialect = settings.SourceDialect,
            TargetDialect = settings.TargetDialect,
            Renaming = settings.Renaming,
            InventoryPath = settings.Inventory,
            IncludeMissing = settings.IncludeMissing
        };
        if (settings.Action == "propose")
            return Task.FromResult(CodeAdoptOutput.Write(_adopt.ProposeNames(request)));
        if (settings.Action == "apply")
            return Task.FromResult(CodeAdoptOutput.Write(_adopt.ApplyNames(
                ProjectRoot,
                settings.Work,
                settings.Decisions,
                settings.DryRun)));
        // A null Action is the only case routed to RunNames, which receives the request together
        // with the decisions file and the dry-run flag.
        if (settings.Action == null)
            return Task.FromResult(CodeAdoptOutput.Write(_adopt.RunNames(
                request,
                settings.Decisions,
                settings.DryRun)));
        // Unlike the workflow command, an omitted action is valid here, so only a non-null unknown
        // action reaches this failure.
        return Task.FromResult(Result.Failure(
            "ADO0002",
            ("Detail", "action must be propose, apply, or omitted")));
    }
}

/// <summary>Shows adopt progress from disk.</summary>
public class CodeAdoptStatusCommand : SimpleCommandBase<CodeAdoptStatusSettings>
{
    private readonly ICodeAdoptService _adopt;

    public CodeAdoptStatusCommand(CommandDependencies dependencies, ICodeAdoptService adopt)
        : base(dependencies)
    {
        _adopt = adopt;
    }

    /// <summary>Supplies the command name.</summary>
    protected override string CommandName => "CodeAdoptStatus";

    /// <summary>Allows local adopt status without Snowflake authentication.</summary>
    protected override bool SupportsOfflineMode => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.None;

    /// <summary>Writes status text or JSON.</summary>
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        CodeAdoptStatusSettings settings,
        CancellationToken cancellationToken)
        => Task.FromResult(CodeAdoptOutput.Write(_adopt.Status(
            ProjectRoot,
            settings.Work,
            settings.Json,
            settings.Details,
            settings.Html,
            settings.Output)));
}

/// <summary>
/// Shared by all three adopt commands so every adopt result is reported the same way.
/// </summary>
internal static class CodeAdoptOutput
{
    /// <summary>
    /// A failed result returns its Error without printing anything. A successful result with null
    /// Data succeeds silently. Otherwise each line is written with AnsiConsole.WriteLine, which
    /// prints it as plain text rather than markup, and success is returned.
    /// </summary>
    public static Result Write(Result<CodeAdoptRun> result)
    {
        if (!result.Ok)
            return Result.Failure(result.Error);
        if (result.Data == null)
            return Result.Success();
        foreach (var line in result.Data.Lines)
            AnsiConsole.WriteLine(line);
        return Result.Success();
    }
}
