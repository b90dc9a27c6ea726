/*
 * Binds the command-line options of the code adopt subcommands into Spectre.Console.Cli settings
 * classes and runs them through command classes that call an injected ICodeAdoptService. Settings
 * classes can override Validate to reject flag combinations before a command executes. A command
 * picks one service call from its action argument or from mode flags, passes it values from the
 * settings and the base class's ProjectRoot, and hands the returned Result to
 * CodeAdoptOutput.Write. The inventory and mappings commands first parse their --var values with
 * CodeAdoptVariables.Parse and stop with that failure if any entry is malformed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Services.CodeAdopt;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code.Adopt;

/// <summary>
/// Options for building a dbt inventory. Array options collect one entry per repeated flag and
/// default to empty arrays, so the command always gets a non-null sequence; with no --var, Parse
/// returns an empty dictionary.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeAdoptInventorySettings : CommandSettings
{
    [CommandOption("--out <FILE>")]
    [Description("Inventory JSON to write")]
    public string? Out { get; set; }

    [CommandOption("--dbt <DIR>")]
    [Description("dbt project directory. Repeat for more than one project.")]
    public string[] Dbt { get; set; } = System.Array.Empty<string>();

    [CommandOption("--var <NAME=VALUE>")]
    [Description("Override a dbt var, NAME=VALUE. Repeatable.")]
    public string[] Var { get; set; } = System.Array.Empty<string>();
}

/// <summary>
/// Options for the params command, which runs in one of two modes: collecting values (--list-needed
/// or a non-blank --out) or resolving references (the remaining flags). Validate keeps the flags of
/// the two modes apart.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeAdoptParamsSettings : CommandSettings
{
    [CommandOption("--param-file <FILE>")]
    [Description("Informatica parameter file. Later files win. Repeatable.")]
    public string[] ParamFile { get; set; } = System.Array.Empty<string>();

    [CommandOption("--set <PAIRS>")]
    [Description("NAME=VALUE pairs separated by ';'. Repeatable.")]
    public string[] Set { get; set; } = System.Array.Empty<string>();

    [CommandOption("--list-needed")]
    [Description("List parameter tokens on parameterizedReference units")]
    public bool ListNeeded { get; set; }

    [CommandOption("--as-json")]
    [Description("Print --list-needed as JSON")]
    public bool Json { get; set; }

    /// <summary>
    /// A non-blank value alone switches ExecuteCommandAsync to CollectParameters; a whitespace-only
    /// value counts as absent both in Validate and there.
    /// </summary>
    [CommandOption("--out <FILE>")]
    [Description("Only collect values into JSON; omit this option to resolve CUR references directly")]
    public string? Out { get; set; }

    [CommandOption("--decisions <FILE>")]
    [Description("Optional JSON of ref id to unit:<id> or skip")]
    public string? Decisions { get; set; }

    [CommandOption("--keep-units")]
    [Description("Mark resolved references out of scope instead of deleting them")]
    public bool KeepUnits { get; set; }

    [CommandOption("--dry-run")]
    [Description("Calculate and display changes without writing the registry")]
    public bool DryRun { get; set; }

    public override ValidationResult Validate()
    {
        // --as-json only changes how --list-needed prints, so it is rejected on its own or with
        // --out alone.
        if (Json && !ListNeeded) return ValidationResult.Error("--as-json applies only with --list-needed.");
        // Uses the same collect-mode test as ExecuteCommandAsync, so a run that reaches execution
        // carries either collect flags or resolve flags, never both. Example: --out vals.json
        // --dry-run fails here, while --dry-run alone passes and resolves. FlagName trims the
        // placeholder so the message shows --decisions and --out.
        if ((ListNeeded || !string.IsNullOrWhiteSpace(Out)) && (Decisions is not null || KeepUnits || DryRun)) return ValidationResult.Error($"{CodeAdoptVariables.FlagName("--decisions <FILE>")}, --keep-units, and --dry-run resolve references, so they cannot be combined with {CodeAdoptVariables.FlagName("--out <FILE>")} or --list-needed, which only collect values.");
        return ValidationResult.Success();
    }
}

/// <summary>
/// Options for the references command. Action is a required positional argument whose value is
/// compared with exact lowercase strings at execution, and Params is read only by propose.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeAdoptReferencesSettings : CommandSettings
{
    [CommandArgument(0, "<ACTION>")]
    [Description("propose or apply")]
    public string Action { get; set; } = "";

    [CommandOption("--params <FILE>")]
    [Description("Parameter JSON from 'code adopt params'")]
    public string? Params { get; set; }

    [CommandOption("--decisions <FILE>")]
    [Description("JSON of ref id to unit:<id> or skip")]
    public string? Decisions { get; set; }

    [CommandOption("--keep-units")]
    [Description("Mark resolved references out of scope instead of deleting them")]
    public bool KeepUnits { get; set; }

    [CommandOption("--work <DIR>")]
    [Description("Review directory. Default: <project>/.midway")]
    public string? Work { get; set; }

    [CommandOption("--dry-run")]
    [Description("Show what apply would write and leave the registry unchanged")]
    public bool DryRun { get; set; }

    public override ValidationResult Validate()
    {
        // Only propose is restricted: it rejects --decisions, --keep-units and --dry-run. Any
        // other action passes here, so an unknown value such as Propose (different case) is
        // reported later by ExecuteCommandAsync with ADO0002.
        return Action != "propose" || (Decisions is null && !KeepUnits && !DryRun) ? ValidationResult.Success() : ValidationResult.Error($"{CodeAdoptVariables.FlagName("--decisions <FILE>")}, --keep-units, and --dry-run apply only to apply.");
    }
}

/// <summary>
/// Options for the mappings command; Action is optional and null selects the direct
/// calculate-and-apply path.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeAdoptMappingsSettings : CommandSettings
{
    [CommandArgument(0, "[ACTION]")]
    [Description("Legacy propose or apply action. Omit to calculate and apply directly.")]
    public string? Action { get; set; }

    [CommandOption("--inventory <FILE>")]
    [Description("dbt inventory JSON")]
    public string? Inventory { get; set; }

    [CommandOption("--dbt <DIR>")]
    [Description("dbt project directory. Repeatable. Inventoried in memory.")]
    public string[] Dbt { get; set; } = System.Array.Empty<string>();

    [CommandOption("--var <NAME=VALUE>")]
    [Description("Override a dbt var, NAME=VALUE. Repeatable.")]
    public string[] Var { get; set; } = System.Array.Empty<string>();

    /// <summary>
    /// Passed to the request unchanged; the listed strategy names are not checked in this class.
    /// </summary>
    [CommandOption("--strategy <STRATEGY>")]
    [Description("mapping_file, query_tag, or parent_dir")]
    public string Strategy { get; set; } = "mapping_file";

    [CommandOption("--mapping-file <FILE>")]
    [Description("CSV relating dbt models to Informatica mappings")]
    public string? MappingFile { get; set; }

    [CommandOption("--columns <SPEC>")]
    [Description("logical=COLUMN pairs for the mapping file")]
    public string? Columns { get; set; }

    [CommandOption("--delimiter <CHAR>")]
    [Description("Field delimiter. Default: detected")]
    public string? Delimiter { get; set; }

    /// <summary>
    /// Inverted into MappingAdoptRequest.Header, so leaving the flag off means the file is treated
    /// as having a header row.
    /// </summary>
    [CommandOption("--no-header")]
    [Description("The relation file has no header row")]
    public bool NoHeader { get; set; }

    /// <summary>
    /// Default pattern for query_tag, forwarded as-is to the request; its named groups are mapping
    /// and model.
    /// </summary>
    [CommandOption("--query-tag-regex <REGEX>")]
    [Description("Named-group regex for query_tag strategy")]
    public string QueryTagRegex { get; set; } = "^DBT_(?P<mapping>[^.]+)\\.(?P<model>.+)$";

    [CommandOption("--dbt-path-in-project <PATH>")]
    [Description("dbt project path relative to the SnowConvert project")]
    public string? DbtPathInProject { get; set; }

    [CommandOption("--link-dbt <PATH>")]
    [Description("Relative path from this project to the dbt directory. Creates snowflake/_etl/midway/<project> as a symlink to that path.")]
    public string? LinkDbt { get; set; }

    [CommandOption("--skip-mapping <NAME>")]
    [Description("Mapping to leave excluded. Repeatable.")]
    public string[] SkipMapping { get; set; } = System.Array.Empty<string>();

    [CommandOption("--deployed")]
    [Description("The dbt code is already deployed to Snowflake. Marks the mapping and workflow parts deployed.")]
    public bool Deployed { get; set; }

    [CommandOption("--work <DIR>")]
    [Description("Review directory. Default: <project>/.midway")]
    public string? Work { get; set; }

    [CommandOption("--dry-run")]
    [Description("Show what apply would write and leave the registry unchanged")]
    public bool DryRun { get; set; }

    public override ValidationResult Validate()
    {
        // Rejects only propose together with --dry-run; a null action or apply may use --dry-run,
        // and unknown actions pass here and fail at execution.
        return Action == "propose" && DryRun ? ValidationResult.Error("--dry-run does not apply to propose, which never writes the registry.") : ValidationResult.Success();
    }
}

[ExcludeFromCodeCoverage]
public class CodeAdoptWorkflowSettings : CommandSettings
{
    [CommandArgument(0, "<ACTION>")]
    [Description("propose or apply")]
    public string Action { get; set; } = "";

    [CommandOption("--work <DIR>")]
    [Description("Review directory. Default: <project>/.midway")]
    public string? Work { get; set; }

    [CommandOption("--dry-run")]
    [Description("Show what apply would write and leave the registry unchanged")]
    public bool DryRun { get; set; }

    public override ValidationResult Validate()
    {
        // Same rule as the mappings settings: only propose combined with --dry-run is an error,
        // and any other action value passes this check.
        return Action == "propose" && DryRun ? ValidationResult.Error("--dry-run does not apply to propose, which never writes the registry.") : ValidationResult.Success();
    }
}

/// <summary>
/// Options for the names step. This class overrides no Validate, so flag combinations are accepted
/// as bound; the two dialects default to fixed strings while every path option defaults to null.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeAdoptNamesSettings : CommandSettings
{
    [CommandArgument(0, "[ACTION]")]
    [Description("Legacy propose or apply action. Omit to calculate and apply directly.")]
    public string? Action { get; set; }

    [CommandOption("--names-file <FILE>")]
    [Description("CSV mapping source database objects to target database, schema, and name")]
    public string? NamesFile { get; set; }

    [CommandOption("--columns <SPEC>")]
    [Description("logical=COLUMN pairs for the database object file")]
    public string? Columns { get; set; }

    [CommandOption("--delimiter <CHAR>")]
    [Description("Field delimiter. Default: detected")]
    public string? Delimiter { get; set; }

    [CommandOption("--no-header")]
    [Description("The database object file has no header row")]
    public bool NoHeader { get; set; }

    [CommandOption("--names-file-fallback")]
    [Description("Database objects missing from the file use DDL and dbt evidence")]
    public bool NamesFileFallback { get; set; }

    [CommandOption("--source-ddl <DIR>")]
    [Description("Source DDL directory")]
    public string? SourceDdl { get; set; }

    [CommandOption("--target-ddl <DIR>")]
    [Description("Target DDL directory")]
    public string? TargetDdl { get; set; }

    [CommandOption("--renaming <FILE>")]
    [Description("Schema renaming CSV or JSON")]
    public string? Renaming { get; set; }

    [CommandOption("--source-dialect <DIALECT>")]
    [Description("Source DDL dialect for DATABASE/USE context. Default: teradata")]
    public string SourceDialect { get; set; } = "teradata";

    [CommandOption("--target-dialect <DIALECT>")]
    [Description("Target DDL dialect for DATABASE/USE context. Default: snowflake")]
    public string TargetDialect { get; set; } = "snowflake";

    [CommandOption("--inventory <FILE>")]
    [Description("dbt inventory JSON used as name evidence")]
    public string? Inventory { get; set; }

    [CommandOption("--include-missing")]
    [Description("Propose re-pointing missing name-only units. Apply still needs an explicit decision.")]
    public bool IncludeMissing { get; set; }

    [CommandOption("--decisions <FILE>")]
    [Description("JSON of unit id to target name, unit:<id>, or skip")]
    public string? Decisions { get; set; }

    [CommandOption("--work <DIR>")]
    [Description("Review directory. Default: <project>/.midway")]
    public string? Work { get; set; }

    [CommandOption("--dry-run")]
    [Description("Show what apply would write and leave the registry unchanged")]
    public bool DryRun { get; set; }
}

/// <summary>
/// Options for the adoption status report; with no Validate override, each switch is bound
/// independently.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeAdoptStatusSettings : CommandSettings
{
    [CommandOption("--work <DIR>")]
    [Description("Review directory. Default: <project>/.midway")]
    public string? Work { get; set; }

    [CommandOption("--as-json")]
    [Description("Print the report as JSON")]
    public bool Json { get; set; }

    [CommandOption("--details")]
    [Description("List pending items")]
    public bool Details { get; set; }

    [CommandOption("--html")]
    [Description("Write an HTML summary")]
    public bool Html { get; set; }

    [CommandOption("--output <FILE>")]
    [Description("HTML path. Implies --html.")]
    public string? Output { get; set; }
}

/// <summary>
/// Builds a dbt inventory without a project: RequiresProject is false and ProjectRoot is never read
/// here, since the service receives only the dbt directories, the output path and the variables.
/// </summary>
public class CodeAdoptInventoryCommand(CommandDependencies dependencies, ICodeAdoptService adopt) : SimpleCommandBase<CodeAdoptInventorySettings>(dependencies)
{
    readonly ICodeAdoptService _adopt = adopt;
    protected override string CommandName => "CodeAdoptInventory";
    protected override bool SupportsOfflineMode => true;
    protected override bool RequiresProject => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, CodeAdoptInventorySettings settings, CancellationToken cancellationToken)
    {
        Result<IReadOnlyDictionary<string, string>> variables = CodeAdoptVariables.Parse(settings.Var);
        // A malformed --var stops the command before any inventory work; Task.FromResult wraps the
        // synchronous result because the base method is asynchronous.
        if (!variables.Ok) return Task.FromResult<Result>(Result.Failure(variables.Error!));
        // A missing --out is passed to WriteInventory as an empty string rather than null.
        return Task.FromResult(CodeAdoptOutput.Write(_adopt.WriteInventory(settings.Dbt, settings.Out ?? "", variables.Data!)));
    }
}

/// <summary>
/// Runs the params step against ProjectRoot; TracksCodeUnits is true here, as in the references and
/// mappings commands.
/// </summary>
public class CodeAdoptParamsCommand(CommandDependencies dependencies, ICodeAdoptService adopt) : SimpleCommandBase<CodeAdoptParamsSettings>(dependencies)
{
    readonly ICodeAdoptService _adopt = adopt;
    protected override string CommandName => "CodeAdoptParams";
    protected override bool TracksCodeUnits => true;
    protected override bool SupportsOfflineMode => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, CodeAdoptParamsSettings settings, CancellationToken cancellationToken)
    {
        // Collect mode when --list-needed is set or --out is non-blank, otherwise resolve mode.
        // Validate has already rejected resolve-only flags in collect mode and --as-json outside
        // --list-needed, so each call receives only flags meaningful to it. Example: --param-file
        // a.txt --set X=1 runs RunParameters; adding --out v.json runs CollectParameters instead.
        Result<CodeAdoptRun> result = settings.ListNeeded || !string.IsNullOrWhiteSpace(settings.Out) ?
            _adopt.CollectParameters(ProjectRoot, settings.ParamFile, settings.Set, settings.ListNeeded, settings.Json, settings.Out) :
            _adopt.RunParameters(ProjectRoot, settings.ParamFile, settings.Set, settings.Decisions, settings.KeepUnits, settings.DryRun);
        return Task.FromResult(CodeAdoptOutput.Write(result));
    }
}

public class CodeAdoptReferencesCommand(CommandDependencies dependencies, ICodeAdoptService adopt) : SimpleCommandBase<CodeAdoptReferencesSettings>(dependencies)
{
    readonly ICodeAdoptService _adopt = adopt;
    protected override string CommandName => "CodeAdoptReferences";
    protected override bool SupportsOfflineMode => true;
    protected override bool TracksCodeUnits => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, CodeAdoptReferencesSettings settings, CancellationToken cancellationToken)
    {
        // Exact, case-sensitive comparisons; a missing --params is sent to ProposeReferences as an
        // empty string, and Work may be null.
        if (settings.Action == "propose") return Task.FromResult(CodeAdoptOutput.Write(_adopt.ProposeReferences(ProjectRoot, settings.Work, settings.Params ?? "")));
        if (settings.Action == "apply") return Task.FromResult(CodeAdoptOutput.Write(_adopt.ApplyReferences(ProjectRoot, settings.Work, settings.Decisions, settings.KeepUnits, settings.DryRun)));
        // Any other action, including the empty default, returns ADO0002 without calling the
        // service.
        return Task.FromResult(Result.Failure("ADO0002", ("Detail", "action must be propose or apply")));
    }
}

public class CodeAdoptMappingsCommand(CommandDependencies dependencies, ICodeAdoptService adopt) : SimpleCommandBase<CodeAdoptMappingsSettings>(dependencies)
{
    readonly ICodeAdoptService _adopt = adopt;
    protected override string CommandName => "CodeAdoptMappings";
    protected override bool SupportsOfflineMode => true;
    protected override bool TracksCodeUnits => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, CodeAdoptMappingsSettings settings, CancellationToken cancellationToken)
    {
        // Variables are parsed before the request is built, so a bad --var fails every action,
        // propose included.
        Result<IReadOnlyDictionary<string, string>> variables = CodeAdoptVariables.Parse(settings.Var);
        if (!variables.Ok) return Task.FromResult<Result>(Result.Failure(variables.Error!));
        // One request object serves all three paths; propose also receives DryRun, which Validate
        // guarantees is false for it.
        MappingAdoptRequest request = new()
        {
            ProjectPath = ProjectRoot,
            WorkDirectory = settings.Work,
            DbtDirectories = settings.Dbt,
            Variables = variables.Data!,
            InventoryPath = settings.Inventory,
            Strategy = settings.Strategy,
            MappingFile = settings.MappingFile,
            Columns = settings.Columns,
            Delimiter = settings.Delimiter,
            Header = !settings.NoHeader,
            QueryTagRegex = settings.QueryTagRegex,
            DbtPathInProject = settings.DbtPathInProject,
            LinkDbt = settings.LinkDbt,
            SkipMappings = settings.SkipMapping,
            Deployed = settings.Deployed,
            DryRun = settings.DryRun
        };
        if (settings.Action == "propose") return Task.FromResult(CodeAdoptOutput.Write(_adopt.ProposeMappings(request)));
        if (settings.Action == "apply") return Task.FromResult(CodeAdoptOutput.Write(_adopt.ApplyMappings(request)));
        // No action selects RunMappings, the single-step path; an unrecognised value falls through
        // to ADO0002.
        if (settings.Action is null) return Task.FromResult(CodeAdoptOutput.Write(_adopt.RunMappings(request)));
        return Task.FromResult(Result.Failure("ADO0002", ("Detail", "action must be propose, apply, or omitted")));
    }
}
