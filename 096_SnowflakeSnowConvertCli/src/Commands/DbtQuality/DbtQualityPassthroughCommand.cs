using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.DbtQuality;

/// <summary>
/// Generic passthrough for every `dbt-quality` subcommand: the
/// `scai dbt-quality <subcommand>` form. It hands the whole invocation to the
/// standalone binary via <see cref="DbtQualityCommand.RunChild"/>, with the
/// subcommand (and its arguments) forwarded first.
///
/// It has NO typed per-subcommand settings on purpose: the binary re-parses
/// whatever is forwarded, so this definition cannot drift out of sync with the
/// binary's flags.
/// </summary>
public class DbtQualityPassthroughCommand : SimpleCommandBase<DbtQualityPassthroughCommandSettings>
{
    /// <summary>
    /// Used as the telemetry command name, so renaming it splits event history across two names.
    /// </summary>
    internal const string TelemetryCommandName = "DbtQuality";
    /// <summary>
    /// Fixed bucket for unclassified first tokens, so arbitrary user text never becomes a telemetry
    /// value.
    /// </summary>
    internal const string OtherSubcommand = "other";

    /// <summary>
    /// Held as delegates rather than called directly, so the internal constructor can substitute
    /// both.
    /// </summary>
    private readonly Func<ProcessStartInfo, Process> _startProcess;
    private readonly Func<IDisposable> _instanceLease;
    private int? _childExitCode;

    public DbtQualityPassthroughCommand(CommandDependencies dependencies)
        : this(
            dependencies,
            Process.Start,
            () => Program.InstanceLease)
    {
    }

    // Test/DI seam: callers that need to intercept the child process pass their own
    // launcher and lease factory. Production uses the constructor above, which
    // forwards Process.Start and the Program-level lease.
    internal DbtQualityPassthroughCommand(
        CommandDependencies dependencies,
        Func<ProcessStartInfo, Process> startProcess,
        Func<IDisposable> instanceLease) : base(dependencies)
    {
        _startProcess = startProcess;
        _instanceLease = instanceLease;
    }

    protected override string CommandName => TelemetryCommandName;
    // launches `dbt-quality` and never touches Snowflake — offline-safe.
    protected override bool RequiresProject => false;
    protected override bool SupportsOfflineMode => true;
    protected override bool RequiresSnowflakeAccount => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;
    /// <summary>
    /// Returning true lets offline runs proceed, because the child needs no Snowflake access.
    /// </summary>
    protected override bool HandleOfflineMode() => true;

    // Pure passthrough (launches the standalone binary, no Snowflake); hence
    // strict parsing is explicitly disabled.
    protected override bool ShouldUseStrictParsing => false;

    /// <summary>
    /// The set of subcommands the real `dbt-quality` binary defines. A first
    /// token in this set is the subcommand; anything else is not.
    /// </summary>
    internal static readonly IReadOnlySet<string> KnownSubcommands = new HashSet<string>(StringComparer.Ordinal)
    {
        "audit", "lint", "rules", "validate",
        "setup-tasks", "annotate", "fix-columns", "repair",
    };

    /// <summary>Builds the binary's full argv from the trailing tokens of
    /// `scai dbt-quality …`. When the first token IS a known subcommand the result
    /// is `dbt-quality <sub> -- <rest…>`; otherwise every token goes to the binary
    /// untouched after `dbt-quality --`, where it surfaces the binary's own
    /// usage/“unknown subcommand” error. Internal for unit coverage.</summary>
    internal static string[] ToSpectreArgs(string[] args)
    {
        // argv[0] is the `dbt-quality` route token; drop it.
        var rest = args.Skip(1).ToArray();
        // An empty token list or an unrecognised first token gets no subcommand slot, so the
        // binary sees the tokens as positional input and reports its own usage or
        // unknown-subcommand error.
        if (rest.Length == 0 || !KnownSubcommands.Contains(rest[0]))
        {
            return new List<string>(2 + rest.Length) { "dbt-quality", "--", }
                .Concat(rest)
                .ToArray();
        }

        // Example: ["dbt-quality", "lint", "models", "--strict"] becomes ["dbt-quality", "lint",
        // "--", "models", "--strict"]. The "--" stops any flag in the rest from being parsed on
        // this side.
        var result = new List<string>(1 + rest.Length) { "dbt-quality", rest[0], "--", };
        result.AddRange(rest.Skip(1));
        return result.ToArray();
    }

    /// <summary>The known subcommand when <see cref="DbtQualityPassthroughCommandSettings.Subcommand"/>
    /// is one, otherwise <see cref="OtherSubcommand"/>. Drives the telemetry
    /// `subcommand` property: the bound first positional is an unvalidated
    /// free-form string, so unclassed tokens are aggregated rather than leaked.</summary>
    internal static string SubcommandOf(DbtQualityPassthroughCommandSettings settings)
        => settings.Subcommand is { } s && KnownSubcommands.Contains(s) ? s : OtherSubcommand;

    /// <summary>
    /// The Result reports only whether the child could be launched. A nonzero child exit code still
    /// yields Success here and reaches the shell through ExitCodeFor.
    /// </summary>
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        DbtQualityPassthroughCommandSettings settings,
        CancellationToken cancellationToken)
    {
        // Build the argv: route token, optional bound subcommand, then the raw
        // remaining tokens, forwarded verbatim.
        string[] childArgs = settings.Subcommand is { } subcommand
            ? ["dbt-quality", subcommand, .. context.Remaining.Raw]
            : ["dbt-quality", .. context.Remaining.Raw];
        // The lease is taken just before launch and handed to RunChild with the launcher, so a
        // test seam can swap both without a real process.
        var run = DbtQualityCommand.RunChild(childArgs, _instanceLease(), _startProcess);
        // This is recorded even when launch fails, so ExitCodeFor and the completed telemetry
        // event both see the same value. When it stays null, the exit code comes from the base
        // translation of the failure Result.
        _childExitCode = run.ExitCode;
        return Task.FromResult(run.LaunchError is null
            ? Result.Success()
            : Result.Failure("INT0002", run.LaunchError));
    }

    // Forward the child's own exit code, not the generic 0. The binary signals
    // an actionable outcome through it (notably lint's CI-gate 1), which
    // `scai dbt-quality …` must preserve. Without a child exit code it falls back
    // to the base failure translation.
    protected override int ExitCodeFor(Result result)
        => _childExitCode ?? base.ExitCodeFor(result);

    // Telemetry carries only the classified `subcommand` token — never raw argv,
    // which can hold table names, paths, or Snowflake identifiers. `other`
    // aggregates absent, unrecognised or dash-prefixed first tokens.
    protected override object? GetTelemetryPayloadForStartedEvent(DbtQualityPassthroughCommandSettings settings)
        => new StepPayload<string>(SubcommandOf(settings));

    /// <summary>
    /// Reports the child's exit code next to the classified subcommand, null when no child code was
    /// recorded. Raw argv is still kept out of the event.
    /// </summary>
    protected override object? GetTelemetryPayloadForCompletedEvent(DbtQualityPassthroughCommandSettings settings, Result result)
        => new StepPayload<string, int?>(SubcommandOf(settings), _childExitCode);
}

/// <summary>
/// Settings for the generic `scai dbt-quality` passthrough. Intentionally minimal:
/// only the first positional token is bound to <see cref="Subcommand"/>; the rest
/// is forwarded verbatim to the binary. This side deliberately mirrors none of
/// the binary's flags — see the class note for why.
/// </summary>
[ExcludeFromCodeCoverage]
public class DbtQualityPassthroughCommandSettings : CommandSettings
{
    /// <summary>First positional token. Absent for `scai dbt-quality` (bare);
    /// when present it is either a known subcommand or an invalid one, forwarded
    /// verbatim either way.</summary>
    [CommandArgument(0, "[subcommand]")]
    public string? Subcommand { get; set; }
}
