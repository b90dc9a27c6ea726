using System.Runtime.ExceptionServices;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Results;
using Result = Snowflake.SnowConvert.Results.Result;
using Spectre.Console.Cli;
using System.Diagnostics;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Base class for simple SnowConvert CLI commands that execute quick, bounded operations.
///
/// Implements the Template Method pattern to standardize:
/// - Telemetry event tracking (CommandNameStarted and CommandNameCompleted)
/// - Exception handling with consistent telemetry on failure
///
/// Use this base class for commands that:
/// - Complete in seconds or minutes (not suitable for long-running jobs)
/// - Do not require progress tracking, pausing, or resume capability
/// - Are primarily informational (config, version, credentials management)
///
/// Only implement ExecuteCommandAsync() - telemetry and error handling are automatic.
/// For commands requiring custom telemetry, override GetTelemetryPayloadForStartedEvent/CompletedEvent.
/// </summary>
/// <typeparam name="TSettings">The command settings type (must derive from CommandSettings)</typeparam>
public abstract class SimpleCommandBase<TSettings> : CommandBase<TSettings>
    where TSettings : CommandSettings
{
    /// <summary>
    /// Executes the command-specific logic.
    /// Implement this method in derived classes to define what the command does.
    /// Telemetry and error handling are handled by the base class.
    /// </summary>
    /// <param name="context">The command context</param>
    /// <param name="settings">The command settings</param>
    /// <param name="cancellationToken">Cancellation token for graceful shutdown</param>
    /// <returns>Result containing success status or error information</returns>
    protected abstract Task<Result?> ExecuteCommandAsync(
        CommandContext context,
        TSettings settings,
        CancellationToken cancellationToken);

    protected SimpleCommandBase(CommandDependencies dependencies) : base(dependencies)
    {
    }

    /// <summary>
    /// Gets the telemetry payload for the CommandNameStarted event.
    /// Override this method to send rich telemetry data (e.g., settings, project metadata).
    /// The base implementation returns an empty payload.
    /// </summary>
    /// <param name="settings">The command settings</param>
    /// <returns>An object containing the telemetry payload</returns>
    protected virtual object GetTelemetryPayloadForStartedEvent(TSettings settings)
    {
        return new { };
    }

    /// <summary>
    /// Gets the telemetry payload for the CommandNameCompleted event.
    /// Override this method to send rich telemetry data (e.g., result statistics, language breakdown).
    /// The base implementation returns an empty payload.
    /// </summary>
    /// <param name="settings">The command settings</param>
    /// <param name="result">The command execution result</param>
    /// <returns>An object containing the telemetry payload</returns>
    protected virtual object GetTelemetryPayloadForCompletedEvent(TSettings settings, Result result)
    {
        return new { };
    }

    /// <summary>
    /// Maps a completed command result to its process exit code. The default is 1 on failure and 0 on
    /// success; derived classes override it to summarize a multi-step result into a single exit value.
    /// </summary>
    protected virtual int ExitCodeFor(Result result)
    {
        return result.Ok ? 0 : 1;
    }

    /// <summary>
    /// Resolves a secret taken from the environment when <paramref name="givenValue"/> was not supplied on the command line
    /// (<c>--option ${ENV_VAR}</c> lets the shell expand the variable into the flag). If
    /// <paramref name="variableName"/> is empty, the secret is not environment-backed and there is nothing to do. If
    /// <paramref name="givenValue"/> was also supplied the flag wins and a warning is emitted; if neither a flag nor the named
    /// variable is set, the run fails. <paramref name="assign"/> receives the environment value when it is used.
    /// </summary>
    protected Result ReadSecretFromEnvironment(
        string? variableName,
        string? givenValue,
        string valueOption,
        string environmentOption,
        string bothGivenWarningCode,
        Action<string> assign)
    {
        // A blank name counts as not set; an empty or whitespace-only name is never looked up.
        if (string.IsNullOrWhiteSpace(variableName))
        {
            return Result.Success();
        }

        // The check on the given value treats an empty string as absent, so passing an empty flag
        // value still falls through to the environment variable.
        if (!string.IsNullOrEmpty(givenValue))
        {
            var flag = CommandOptionTemplate.FlagName(valueOption);
            EmitWarning(bothGivenWarningCode,
                $"{flag} and {CommandOptionTemplate.FlagName(environmentOption)} were both given; " +
                $"using {flag} and ignoring {variableName}.");
            return Result.Success();
        }

        var value = Environment.GetEnvironmentVariable(variableName);
        // A variable that exists but is empty is treated the same as one that is missing: the run
        // fails with CNX0047.
        if (string.IsNullOrEmpty(value))
        {
            return Result.Failure("CNX0047", ("name", variableName));
        }

        assign(value);
        return Result.Success();
    }

    /// <summary>
    /// Gets the job type tag value for telemetry (e.g., "Convert", "Migrate", "Deploy").
    /// When set, InitializeTelemetryTags sets the common "jobType" tag on every telemetry
    /// event so the type is queryable as a tag and accounts for empty commands too.
    /// The base implementation returns null.
    /// </summary>
    protected virtual string? TelemetryJobType => null;

    /// <summary>
    /// Initializes telemetry tags with common properties available across all commands:
    /// the job type, the project type and, when not already present, the Snowflake
    /// account tags taken from the local connection config.
    /// </summary>
    /// <param name="settings">The command settings</param>
    protected virtual void InitializeTelemetryTags(TSettings settings)
    {
        var tags = TelemetryService.CommonTags;
        if (tags is null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(TelemetryJobType))
        {
            tags["jobType"] = TelemetryJobType;
        }

        if (ProjectMetadata is not null)
        {
            tags["projectType"] = ProjectMetadata.EffectiveProjectType.ToString();
        }

        // Local account tags are applied only when no account id tag is present yet, so earlier
        // resolution is not overwritten.
        if (!tags.ContainsKey("snowflakeAccountId"))
        {
            TryApplySnowflakeTelemetryTagsFromLocalConfig(settings);
        }
    }

    /// <summary>
    /// Executes the command with automatic telemetry tracking and error handling.
    /// This method is sealed to enforce the template pattern - derived classes cannot override it.
    /// Instead, they should implement ExecuteCommandAsync to define command-specific logic.
    /// </summary>
    /// <param name="context">The command context</param>
    /// <param name="settings">The command settings</param>
    /// <param name="cancellationToken">Cancellation token for graceful shutdown</param>
    /// <returns>Exit code (0 for success, 1 for error)</returns>
    public sealed override async Task<int> ExecuteAsync(
        CommandContext context,
        TSettings settings,
        CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        // Starts at 1 so every early return below, and an exception thrown before a result exists,
        // reports failure; only a completed result replaces it through ExitCodeFor.
        int exitCode = 1;
        Result? result = null;
        // Kept outside the catch so the finally block can pass the exception on to code unit
        // telemetry.
        Exception? pendingException = null;

        try
        {
            // Connectivity is checked first because the offline handling further down depends on
            // it; a command without offline support stops here with INT0004 before any argument or
            // project validation.
            var isInternetAvailable = await IsInternetAvailableAsync(settings, cancellationToken);
            if (!isInternetAvailable && !SupportsOfflineMode)
            {
                DisplayAndLogError(Result.CreateError("INT0004"));
                return exitCode;
            }

            // Unknown arguments are rejected before the project lookup, and both checks run before
            // connections are applied, so a bad invocation fails without touching profiles or the
            // warehouse.
            if (!ValidateNoUnknownArguments(context) || !ValidateProjectIfRequired(GetProjectLookupStartDirectory(settings)))
            {
                return exitCode;
            }

            if (!ApplyProfileConnections(settings))
            {
                return exitCode;
            }

            if (!ValidateSupportedLanguage())
            {
                return exitCode;
            }

            // Offline handling runs only after validation has passed, so a run that cannot be
            // accepted never reaches the offline path.
            if (!isInternetAvailable && !HandleOfflineMode())
            {
                return exitCode;
            }

            // A false value means resolution already reported its own outcome or chose to stop, so
            // the command returns the failing exit code without displaying anything more.
            var shouldExecuteCommand = await ResolveSnowflakeConnectionAsync(settings, isInternetAvailable);
            if (!shouldExecuteCommand)
            {
                return exitCode;
            }

            if (!await ValidateAccountOrTermsIfRequiredAsync(settings, isInternetAvailable))
            {
                return exitCode;
            }

            // The start time is marked only after all pre-checks pass, so time spent on validation
            // and prompts is left out of code unit timing.
            if (TracksCodeUnits)
            {
                MarkCodeUnitTrackingStartTime();
            }

            // Initialize common telemetry tags BEFORE tracking started event
            // This resolves account/organization from local connection config
            InitializeTelemetryTags(settings);

            // Emitted after the tags are initialized, so the invoked event carries the same job,
            // project and account tags as the started event.
            EmitCommandInvokedTelemetry();

            TrackStartedEvent(settings);

            Logger.LogDebug("Executing {CommandName}",CommandName);
            // The abstract method returns Result?, but the next line dereferences the result
            // without a null check. A derived command that returns null therefore lands in the
            // catch block as an exception rather than as a failed result.
            result = await ExecuteCommandAsync(context, settings, cancellationToken);

            stopwatch.Stop();

            // Both branches call ExitCodeFor, so an override can give a non-zero code to a
            // successful multi-step result or a custom code to a failed one.
            if (result!.Ok)
            {
                Logger.LogDebug("Command completed successfully. Sending telemetry event {CommandName}Completed",CommandName);
                TrackCompletedEvent(settings, result, stopwatch.ElapsedMilliseconds, true);
                Logger.LogDebug("Telemetry event {CommandName}Completed sent",CommandName);
                exitCode = ExitCodeFor(result);
            }
            else
            {
                Logger.LogDebug("Command completed with errors. Sending telemetry event {CommandName}Completed",CommandName);
                // Only the error code and message are passed; ErrorType is set only by the
                // exception path.
                TrackCompletedEvent(settings, result, stopwatch.ElapsedMilliseconds, false,
                    errorCode: result.Error?.Code,
                    errorMessage: result.Error?.Message);
                Logger.LogDebug("Telemetry event {CommandName}Completed sent",CommandName);
                DisplayAndLogError(result.Error,CommandName);
                exitCode = ExitCodeFor(result);
            }
        }
        catch (Exception ex)
        {
            stopwatch.Stop();

            // The exit code stays 1 here because the caught exception is reported and never
            // rethrown.
            pendingException = ex;
            Logger.LogDebug("Tracking completed event on exception");
            TrackCompletedEventOnException(settings, stopwatch.ElapsedMilliseconds, ex);
            Logger.LogDebug("Completed event on exception tracked");
            DisplayAndLogError(ex, CommandName);
        }
        finally
        {
            // Code unit telemetry is emitted once for the overall command run, AFTER ExecuteCommandAsync
            // has run, so fields a command fills during execution (e.g. Publish Data's status, data source,
            // requested unit) are available. Deliberately run BEFORE the telemetry flush below so it is part of
            // the same final flush.
            EmitCodeUnitTelemetryIfTracked(
                exitCode,
                pendingException,
                result?.Error?.Message,
                PopulateCodeUnitTelemetry);

            // Ensure JSON envelope is flushed to stdout exactly once and always,
            // even if an exception was thrown. For non-JSON runs this is a no-op.
            JsonEnvelope.Flush(exitCode == 0);

            Logger.LogDebug("Cleaning up logs");
            DisplayLogFileLocationOnError();
            Logger.LogDebug("Logs cleaned up");

            Logger.LogDebug("Flushing telemetry");
            // Runs after all other telemetry in this method has been emitted, so events sent here
            // are included in the flush; nothing sent after this point is guaranteed to be
            // flushed.
            await FinalizeTelemetryAsync();
            Logger.LogDebug("Telemetry flushed");

            // Runs last, after the telemetry flush. Its exceptions are swallowed, so the return
            // value is always the exitCode computed above.
            RunAfterCommandFinished(exitCode);
        }

        return exitCode;
    }

    /// <summary>
    /// Called once after the command finished and trailing bookkeeping is done, whatever the
    /// outcome. Override for a small post-command step (e.g. closing an interactive prompt).
    /// Exceptions thrown by the override are caught and logged; they never change the
    /// command's exit code.
    /// </summary>
    /// <param name="exitCode">The command's exit code</param>
    protected virtual void OnCommandFinished(int exitCode)
    {
    }

    private void RunAfterCommandFinished(int exitCode)
    {
        try
        {
            OnCommandFinished(exitCode);
        }
        catch (Exception ex)
        {
            // Logged as a warning instead of being rethrown, because throwing from inside the
            // finally block would replace the exit code.
            Logger.LogWarning(ex, "Post-command step of {CommandName} failed", CommandName);
        }
    }

    /// <summary>
    /// Tracks the CommandNameStarted telemetry event.
    /// </summary>
    private void TrackStartedEvent(TSettings settings)
    {
        var eventName = $"{CommandName}Started";
        // The payload starts empty, so every field of the started event comes from the subclass
        // override.
        var payload = new Dictionary<string, object>();

        // Merge the subclass-provided payload into the existing payload
        var customPayload = GetTelemetryPayloadForStartedEvent(settings);
        // Custom properties are merged after the Success and Duration keys, so a property with the
        // same name in the override replaces the base value.
        MergePayload(payload, customPayload);

        TelemetryService.TrackEvent(eventName, payload);
    }

    /// <summary>
    /// Tracks the CommandNameCompleted telemetry event based on Result.
    /// </summary>
    private void TrackCompletedEvent(TSettings settings, Result result, long durationMs, bool success,
        string? errorCode = null, string? errorType = null, string? errorMessage = null)
    {
        var eventName = $"{CommandName}Completed";
        var payload = new Dictionary<string, object>
        {
            ["Success"] = success,
            ["Duration"] = durationMs
        };

        if (!success)
        {
            if (!string.IsNullOrEmpty(errorCode))
            {
                payload["ErrorCode"] = errorCode;
            }

            if (!string.IsNullOrEmpty(errorType))
            {
                payload["ErrorType"] = errorType;
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                // Messages are sanitized before they go into telemetry. The exception path below
                // does the same.
                payload["ErrorMessage"] = ErrorMessageSanitizer.Sanitize(errorMessage);
            }
        }

        var customPayload = GetTelemetryPayloadForCompletedEvent(settings, result);
        MergePayload(payload, customPayload);

        TelemetryService.TrackEvent(eventName, payload);
    }

    /// <summary>
    /// Tracks the CommandNameCompleted telemetry event when an exception occurs.
    /// </summary>
    private void TrackCompletedEventOnException(TSettings settings, long durationMs, Exception ex)
    {
        var eventName = $"{CommandName}Completed";
        // No custom completed payload is merged on this path, because no Result exists to pass to
        // the override.
        var payload = new Dictionary<string, object>
        {
            ["Success"] = false,
            ["Duration"] = durationMs,
            ["ErrorType"] = ex.GetType().Name,
            ["ErrorMessage"] = ErrorMessageSanitizer.Sanitize(ex.Message),
        };

        TelemetryService.TrackEvent(eventName, payload);
    }

    /// <summary>
    /// Merges properties from source object into target dictionary.
    /// </summary>
    private static void MergePayload(Dictionary<string, object> target, object? source)
    {
        if (source is null)
        {
            return;
        }

        // Reads only public instance properties by reflection, which fits the anonymous objects
        // the overrides return. Properties whose value is null are skipped, so they never
        // overwrite an existing key.
        var properties = source.GetType().GetProperties();
        foreach (var prop in properties)
        {
            var value = prop.GetValue(source);
            if (value is not null)
            {
                target[prop.Name] = value;
            }
        }
    }
}
