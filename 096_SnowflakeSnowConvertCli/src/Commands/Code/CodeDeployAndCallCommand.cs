/*
 * Deploys one generated procedure file into a target database and schema, runs a given CALL
 * statement, and reports the outcome as a process exit code. ExecuteAsync runs a fixed chain of
 * gates: internet check, argument and project checks, language support, connection resolution,
 * then account or terms. Any failing gate returns 1 without deploying. After the gates pass,
 * DeployAndReportAsync hands all work to the injected IEtlDeploymentExecutor and maps its result
 * to exit code 0 only when the procedure was called. Results go to the JSON envelope when it is
 * active, otherwise to stdout as one JSON line.
 */
using System.Diagnostics;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Newtonsoft.Json;
using Spectre.Console.Cli;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Orchestrators;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using ValidationResult = Spectre.Console.ValidationResult;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Deploys a single generated Snowflake procedure to a target database/schema and then calls it.
/// </summary>
public class CodeDeployAndCallCommand : CommandBase<CodeDeployAndCallSettings>
{
    /// <summary>
    /// The injected executor does the deploy and call. This class only chooses inputs and turns the
    /// outcome into output.
    /// </summary>
    private readonly IEtlDeploymentExecutor executor;

    public CodeDeployAndCallCommand(CommandDependencies dependencies, IEtlDeploymentExecutor executor)
        : base(dependencies)
    {
        this.executor = executor;
    }

    /// <summary>
    /// CommandName becomes the prefix of the telemetry event names, giving
    /// "CodeDeployAndCallStarted" and "CodeDeployAndCallCompleted".
    /// </summary>
    protected override string CommandName => "CodeDeployAndCall";

    /// <summary>
    /// This command runs without a project.
    /// </summary>
    protected override bool RequiresProject => false;

    public override async Task<int> ExecuteAsync(CommandContext context, CodeDeployAndCallSettings settings, CancellationToken cancellationToken)
    {
        // The stopwatch covers the whole run, validation included, and feeds the Duration value of
        // the Completed event.
        var stopwatch = Stopwatch.StartNew();
        // result starts at 1, so every early return and every exception report failure. Only
        // DeployAndReportAsync can make it 0.
        var result = 1;

        try
        {
            // CancellationToken.None means a cancellation request does not stop the connectivity
            // check.
            var hasInternet = await IsInternetAvailableAsync(settings, CancellationToken.None);
            if (!hasInternet && !SupportsOfflineMode)
            {
                DisplayAndLogError(Result.CreateError("INT0004"));
                return result;
            }

            // Both checks short-circuit. Unknown arguments are rejected before the project check
            // runs.
            if (!ValidateNoUnknownArguments(context) || !ValidateProjectIfRequired(null))
            {
                return result;
            }

            if (!ValidateSupportedLanguage())
            {
                return result;
            }

            if (!await ResolveSnowflakeConnectionAsync(settings, hasInternet))
            {
                return result;
            }

            if (!await ValidateAccountOrTermsIfRequiredAsync(settings, hasInternet))
            {
                return result;
            }

            // The Started event is sent only after every gate passes. A failed validation
            // therefore produces a Completed event with no Started event.
            TelemetryService.TrackEvent($"{CommandName}Started", new Dictionary<string, object>());

            result = await DeployAndReportAsync(settings, cancellationToken);
            return result;
        }
        catch (Exception e)
        {
            // Any exception thrown inside DeployAndReportAsync leaves result at 1, because the
            // assignment never happens.
            DisplayAndLogError(e, CommandName);
            return result;
        }
        finally
        {
            stopwatch.Stop();
            // The finally block runs on every path. For example, an early return after a failed
            // gate records Success = false together with the elapsed milliseconds.
            TelemetryService.TrackEvent($"{CommandName}Completed", new Dictionary<string, object>
            {
                { "Success", result == 0 },
                { "Duration", stopwatch.ElapsedMilliseconds },
            });
            JsonEnvelope.Flush(result == 0);
            DisplayLogFileLocationOnError();
            await FinalizeTelemetryAsync();
        }
    }

    /// <summary>
    /// Runs DeployProcedureAndCall and reports the result as an envelope row or a single
    /// stdout line. Deploy failures, call failures and executor errors map to the same
    /// non-zero exit.
    /// </summary>
    private async Task<int> DeployAndReportAsync(CodeDeployAndCallSettings settings, CancellationToken cancellationToken)
    {
        // This guard protects the null-forgiving use of ResolvedSnowflakeConnectionId below.
        // Without a connection it reports a failure row instead of calling the executor.
        if (!HasResolvedSnowflakeConnectionId)
        {
            return ReportAndExit(new ProcCallResult
            {
                Deployed = false,
                Called = false,
                ErrorText = "No Snowflake connection could be resolved.",
            });
        }

        // Validate has already rejected a blank Database, ProcedureFile or CallSql, which
        // justifies the null-forgiving operators. Schema may be null.
        var executorResult = await executor.DeployProcedureAndCallAsync(
            ResolvedSnowflakeConnectionId!,
            settings.Database!,
            settings.Schema,
            settings.ProcedureFile!,
            settings.CallSql!,
            cancellationToken);

        // An executor-level failure is reported as neither deployed nor called. ErrorText becomes
        // null when the result carries no Error.
        if (!executorResult.Ok)
        {
            return ReportAndExit(new ProcCallResult
            {
                Deployed = false,
                Called = false,
                ErrorText = executorResult.Error?.Message,
            });
        }

        var proc = executorResult.Data;

        // Only a successful call exits 0.
        var exitCode = proc.Called ? 0 : 1;
        // The row is emitted before returning, so a deployed procedure whose call failed still
        // shows Deployed and ErrorText.
        EmitResult(proc);
        return exitCode;
    }

    /// <summary>
    /// Both callers pass Called = false, so this method returns 1 in practice.
    /// </summary>
    private int ReportAndExit(ProcCallResult proc)
    {
        EmitResult(proc);
        return proc.Called ? 0 : 1;
    }

    private void EmitResult(ProcCallResult proc)
    {
        // With the envelope active, the row is only stored. The Flush call in ExecuteAsync's
        // finally block writes it out.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                Deployed = (bool?)proc.Deployed,
                Called = (bool?)proc.Called,
                Error = proc.ErrorText,
                Rows = proc.Rows,
            });
        }
        else
        {
            // SerializeObject with no formatting argument produces one unindented line of the full
            // ProcCallResult.
            System.Console.Out.WriteLine(JsonConvert.SerializeObject(proc));
        }
    }
}

[ExcludeFromCodeCoverage]
public class CodeDeployAndCallSettings : SnowflakeConnectionSettings
{
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("-d|--database")]
    [Description("Target (test) database the procedure deploys into and is CALLed against.")]
    public string? Database { get; set; }

    [CommandOption("--schema <SCHEMA>")]
    [Description("Target (test) schema. Falls back to the connection's schema, then PUBLIC, when omitted.")]
    public string? Schema { get; set; }

    [CommandOption("--proc-file <PATH>")]
    [Description("Absolute path to the single procedure .sql file to deploy, then CALL.")]
    public string? ProcedureFile { get; set; }

    [CommandOption("--call <SQL>")]
    [Description("The CALL statement to run once the procedure deploys, e.g. \"CALL MY_PROC()\".")]
    public string? CallSql { get; set; }

    /// <summary>
    /// The checks run in order and report only the first missing value. Whitespace counts as
    /// missing, so --call " " fails with "--call is required.". Schema and Connection are never
    /// checked.
    /// </summary>
    public override ValidationResult Validate()
    {
        if (string.IsNullOrWhiteSpace(Database))
        {
            return ValidationResult.Error("--database is required.");
        }

        if (string.IsNullOrWhiteSpace(ProcedureFile))
        {
            return ValidationResult.Error("--proc-file is required.");
        }

        if (string.IsNullOrWhiteSpace(CallSql))
        {
            return ValidationResult.Error("--call is required.");
        }

        return ValidationResult.Success();
    }
}
