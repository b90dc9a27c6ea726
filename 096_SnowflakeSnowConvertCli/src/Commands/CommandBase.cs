using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Services.Connectivity;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Cli.Services.TermsConditions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Licensing;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using System.Text.RegularExpressions;
using DbType = Snowflake.SnowConvert.Databases.Abstractions.DbType;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Abstract base class for all CLI commands that provides shared output, logging
/// and error handling.
/// </summary>
/// <typeparam name="TSettings">The command settings type</typeparam>
public abstract class CommandBase<TSettings> : AsyncCommand<TSettings>
    where TSettings : CommandSettings
{
    /// <summary>
    /// This is the time allowed for the user to finish a browser sign-in. It is added to the
    /// connection's own timeout when waiting on the interactive login lock.
    /// </summary>
    internal static readonly TimeSpan DriverBrowserResponseTimeout = TimeSpan.FromSeconds(120);

    protected readonly Spectre.Console.IAnsiConsole Console;
    protected readonly ILogger Logger;
    protected readonly ITelemetryService TelemetryService;
    protected readonly IProjectService ProjectService;
    protected readonly INetworkConnectivityChecker NetworkConnectivityChecker;
    protected readonly IConnectionResolver ConnectionResolver;
    protected readonly ILicensingService LicensingService;
    protected readonly ITermsConditionsService TermsConditionsService;
    protected readonly StartupOptions StartupOptions;
    protected readonly IJsonEnvelopeWriter JsonEnvelope;

    private readonly ICodeUnitTelemetryEmitterFactory _telemetryEmitterFactory;
    private readonly ISnowflakeTelemetryConnection _snowflakeTelemetryConnection;
    private readonly IInteractiveLoginLock _interactiveLoginLock;
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly IProfileService _profileService;
    private readonly GlobalOptions _globalOptions;
    private bool _hasErrors;
    private DateTimeOffset? _codeUnitTrackingStartTime;
    private string? _resolvedSnowflakeConnectionId;
    private bool _useExplicitSnowflakeConnection;
    private bool _connectionResolutionCompleted;
    private BaseSnowflakeCredentials? _resolvedSnowflakeCredentials;
    private bool _snowflakeConnectionTested;
    private string? _knownSnowflakeAccountId;
    private bool _snowflakeTelemetryConfigured;

    /// <summary>
    /// Warehouse and role from the failed check, set when the command succeeded on the
    /// account's default warehouse because its own was not usable.
    /// </summary>
    protected (string Warehouse, string Role)? WarehouseAuthorizationFailure { get; private set; }

    internal const string NoAccountContinuingOnOfflineLicenseLogMessage =
        "No Snowflake account configured; continuing on the installed offline license";

    internal const string NoAccountCommandBlockedLogMessage =
        "No Snowflake account configured, command execution blocked";

    internal const string LocalConfigAccountReadFailedLogMessage =
        "Could not read a Snowflake account from local connection config";

    /// <summary>
    /// The command name for telemetry, logging, and error messages.
    /// For subcommands, this should be "parent child" (e.g., "migration init", "migration deploy")
    /// </summary>
    protected abstract string CommandName { get; }

    /// <summary>
    /// Whether this command requires a SnowConvert project context.
    /// Override to return false for commands that can run outside a project (e.g., migration init).
    /// </summary>
    protected virtual bool RequiresProject => true;

    /// <summary>
    /// When false, unknown CLI arguments are ignored instead of failing.
    /// Commands that pass flags through to native tools can read the remaining
    /// arguments themselves when this is false.
    /// </summary>
    protected virtual bool ShouldUseStrictParsing => true;

    /// <summary>
    /// Gets the project root path if a project was detected, otherwise null.
    /// </summary>
    protected string? ProjectRoot { get; private set; }

    /// <summary>
    /// Gets the loaded project metadata if a project was detected, otherwise null.
    /// </summary>
    protected ProjectMetadata? ProjectMetadata { get; private set; }

    /// <summary>
    /// When <see langword="true"/>, the command can run on an installed offline license
    /// without a Snowflake connection.
    /// </summary>
    protected virtual bool SupportsOfflineMode => false;

    /// <summary>
    /// Defines how this command should resolve Snowflake connections and authentication.
    /// </summary>
    protected virtual SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.Required;

    /// <summary>
    /// When true, the CLI requires a Snowflake account to execute this command
    /// (see <see cref="ValidateAccountOrTermsIfRequiredAsync"/>).
    /// Set to false for commands that don't touch Snowflake at all to skip this check.
    /// </summary>
    protected virtual bool RequiresSnowflakeAccount => true;

    /// <summary>
    /// Whether this command opts into per-code-unit telemetry.
    /// </summary>
    protected virtual bool TracksCodeUnits => false;

    /// <summary>
    /// When true, a failed Snowflake connection test is explained with extra context.
    /// </summary>
    protected virtual bool ShouldExplainSnowflakeAuthenticationRequirement => false;

    /// <summary>
    /// When true, a role that cannot use the configured warehouse is retried on the account's default warehouse.
    /// </summary>
    protected virtual bool TolerateWarehouseAuthorizationFailure => false;

    /// <summary>
    /// When true, the command continues without a connection after a failed Snowflake connection test.
    /// </summary>
    protected virtual bool TolerateSnowflakeConnectionTestFailure => false;

    /// <summary>
    /// Gets the <see cref="BaseSnowflakeCredentials.CredentialsId"/> of the Snowflake connection chosen by
    /// <see cref="ResolveSnowflakeConnectionAsync"/>. Only populated when the command's <see cref="SnowflakePolicy"/>
    /// requires Snowflake resolution (i.e. is not <see cref="SnowflakeResolutionPolicy.None"/>); check
    /// <see cref="HasResolvedSnowflakeConnectionId"/> first to avoid exceptions.
    /// </summary>
    /// <returns>The <see cref="BaseSnowflakeCredentials.CredentialsId"/> of the resolved connection.</returns>
    protected string ResolvedSnowflakeConnectionId
    {
        get
        {
            if (!_connectionResolutionCompleted)
            {
                throw new InvalidOperationException(
                    $"{nameof(ResolvedSnowflakeConnectionId)} accessed before {nameof(ResolveSnowflakeConnectionAsync)} was called in {GetType().Name}. " +
                    $"Ensure {nameof(SnowflakePolicy)} requires resolution or call {nameof(ResolveSnowflakeConnectionAsync)} manually.");
            }

            // Resolution can finish with no id, for example on a policy skip, offline, or a
            // tolerated test failure. This check separates "not yet resolved" from "resolved to
            // nothing".
            if (string.IsNullOrEmpty(_resolvedSnowflakeConnectionId))
            {
                throw new InvalidOperationException(
                    $"No Snowflake connection id was resolved in {GetType().Name} " +
                    $"(policy skip, offline, or optional local metadata miss).");
            }

            return _resolvedSnowflakeConnectionId;
        }
    }

    /// <summary>
    /// Credentials resolved alongside <see cref="ResolvedSnowflakeConnectionId"/>.
    /// </summary>
    protected BaseSnowflakeCredentials ResolvedSnowflakeCredentials
    {
        get
        {
            if (!_connectionResolutionCompleted)
            {
                throw new InvalidOperationException(
                    $"{nameof(ResolvedSnowflakeCredentials)} accessed before {nameof(ResolveSnowflakeConnectionAsync)} was called in {GetType().Name}. " +
                    $"Ensure {nameof(SnowflakePolicy)} requires resolution or call {nameof(ResolveSnowflakeConnectionAsync)} manually.");
            }

            // This can be null even after completion, when no connection was resolved.
            return _resolvedSnowflakeCredentials!;
        }
    }

    /// <summary>
    /// Whether the connection was explicitly provided via --connection flag
    /// vs. read from config.toml default.
    /// </summary>
    protected bool UseExplicitSnowflakeConnection
    {
        get
        {
            if (!_connectionResolutionCompleted)
            {
                throw new InvalidOperationException(
                    $"{nameof(UseExplicitSnowflakeConnection)} accessed before {nameof(ResolveSnowflakeConnectionAsync)} was called in {GetType().Name}. " +
                    $"Ensure {nameof(SnowflakePolicy)} requires resolution or call {nameof(ResolveSnowflakeConnectionAsync)} manually.");
            }

            // With no resolved id, the explicit flag is reported as false even if one was recorded
            // earlier.
            if (string.IsNullOrEmpty(_resolvedSnowflakeConnectionId))
                return false;

            return _useExplicitSnowflakeConnection;
        }
    }

    /// <summary>
    /// True when resolution has run to completion for this command execution.
    /// </summary>
    protected bool IsSnowflakeConnectionResolutionCompleted => _connectionResolutionCompleted;

    /// <summary>
    /// True when resolution finished with a non-null connection id.
    /// </summary>
    protected bool HasResolvedSnowflakeConnectionId =>
        _connectionResolutionCompleted && !string.IsNullOrEmpty(_resolvedSnowflakeConnectionId);

    protected CommandBase(CommandDependencies dependencies)
    {
        Console = dependencies.Console;
        Logger = dependencies.LoggerFactory.CreateLogger(GetType().FullName ?? GetType().Name);
        TelemetryService = dependencies.TelemetryService;
        ProjectService = dependencies.ProjectService;
        NetworkConnectivityChecker = dependencies.NetworkConnectivityChecker;
        ConnectionResolver = dependencies.ConnectionResolver;
        LicensingService = dependencies.LicensingService;
        TermsConditionsService = dependencies.TermsConditionsService;
        StartupOptions = dependencies.StartupOptions;
        _profileService = dependencies.ProfileService;
        _globalOptions = dependencies.GlobalOptions;
        JsonEnvelope = dependencies.JsonEnvelopeWriter;
        _telemetryEmitterFactory = dependencies.TelemetryEmitterFactory;
        _snowflakeTelemetryConnection = dependencies.SnowflakeTelemetryConnection;
        _interactiveLoginLock = dependencies.InteractiveLoginLock;
        _credentialsManager = dependencies.CredentialsManager;
    }

    protected void EmitCommandInvokedTelemetry()
    {
        // Only flag names from the effective arguments are recorded, not their values.
        var flagsSet = CommandFlagExtractor.ExtractSetFlagNames(typeof(TSettings), _globalOptions.EffectiveArgs);

        TelemetryService.TrackEvent("commandInvoked", new Dictionary<string, object?>
        {
            ["command"] = CommandName,
            ["flagsSet"] = flagsSet,
        });
    }

    /// <summary>
    /// Displays log file location if errors occurred during execution.
    /// </summary>
    protected void DisplayLogFileLocationOnError()
    {
        if (!_hasErrors)
        {
            return;
        }

        Console.Spacing(1);
        var logDirectory = Path.GetDirectoryName(ProjectPathUtils.ResolveLogFilePath(StartupOptions));
        Console.DimLine($"Log files at: \n\"{logDirectory}\"");
        Console.Spacing(1);
    }

    /// <summary>
    /// Emits a consistent Warning that reaches both the terminal and the <c>--json</c> envelope's <c>warnings</c>.
    /// </summary>
    protected void EmitWarning(string code, string message)
    {
        Console.Warning(message);
        JsonEnvelope.AddWarning(code, message);
    }

    /// <summary>
    /// Merges active profile / project-named connections into <paramref name="settings"/> before
    /// <see cref="ValidateNoUnknownArguments"/> runs, so injected <c>--connection</c> args are not unknown flags.
    /// </summary>
    protected bool ApplyProfileConnections(TSettings settings)
    {
        // The project root found by validation is reused. Otherwise the project is looked up again
        // from the command's start directory, which may be null.
        var startDir = ProjectRoot ?? ProjectService.FindProjectRoot(GetProjectLookupStartDirectory(settings));
        var result = ProfileConnectionApplicator.Apply(settings, _globalOptions.ProfileName, startDir, _profileService);
        if (!result.Ok)
        {
            DisplayAndLogError(result.Error!, "Invalid profile");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Validates that no unknown CLI arguments were passed.
    /// Displays an error and returns false when unknown arguments are found.
    /// </summary>
    protected bool ValidateNoUnknownArguments(CommandContext context)
    {
        if (!ShouldUseStrictParsing)
        {
            return true;
        }

        var remaining = context.Remaining;
        if (remaining.Raw.Count == 0 && remaining.Parsed.Count == 0)
        {
            return true;
        }

        // Flags SCAI injected itself (e.g. --connection ... by ProfileArgsExpander). They
        // must not count toward the unknown-argument guard, or every command that resolves
        // a Snowflake connection from a profile would fail.
        var forgiven = ProfileArgsExpander.InjectedConnectionFlags;
        // Injected connection flags are filtered out by key, ignoring case. Each remaining option
        // is shown with its values, for example "--foo a b".
        var parsedOptions = remaining.Parsed
            .Where(group => !forgiven.Contains(group.Key, StringComparer.OrdinalIgnoreCase))
            .Select(group =>
        {
            var values = group.ToList();
            return values.Count > 0 ? $"{group.Key} {string.Join(" ", values)}" : group.Key;
        }).ToList();
        var rawToken = remaining.Raw.ToList();

        var unknownArguments = parsedOptions.Concat(rawToken).ToList();
        if (unknownArguments.Count == 0)
        {
            return true;
        }

        DisplayAndLogError(
            Result.CreateError("INT0003", ("options", string.Join(", ", unknownArguments))),
            "Unknown options");
        return false;
    }

    /// <summary>
    /// Handles the workflow when network connectivity fails.
    /// Default implementation displays a warning and attempts to use offline mode.
    /// Override to bypass offline mode and customize behavior.
    /// </summary>
    /// <returns>True to continue with offline mode, false to abort</returns>
    protected virtual bool HandleOfflineMode()
    {
        Console.MarkupLine(ConsoleFormatters.BoldColored("Network connection could not be established", AnsiColor.Yellow));
        Console.MarkupLine(ConsoleFormatters.Bold("Attempting to use offline mode"));
        var license = GetActiveLicenseAndReport("Using offline license");
        if (!license.Ok || license.Data is null)
        {
            DisplayAndLogError(license.Error);
            return false;
        }

        Console.Spacing(1);
        Console.DisplayLicenseInformation(license.Data);
        return true;
    }

    /// <summary>
    /// Resolves the active license and, when found, surfaces it the same way whether the command
    /// runs online or offline (information log + "... GUID" success line), prefixed by
    /// <paramref name="usageMessage"/>.
    /// </summary>
    protected Result<Miberia.Common.Contracts.Licensing.ILicenseModel?> GetActiveLicenseAndReport(string usageMessage)
    {
        var result = LicensingService.GetActiveLicense();
        if (result is { Ok: true, Data: not null })
        {
            Logger.LogInformation("Active license found: {License}", result.Data.ToString());
            Console.Success($"{usageMessage} {result.Data.GUID}");
        }

        return result;
    }

    /// <summary>
    /// If the configured source requires an external JDBC driver, resolve and register it.
    /// Skips resolution when <paramref name="dbType"/> needs no external driver or when
    /// its driver is already registered.
    /// </summary>
    protected static Result ResolveExternalDriverIfRequired(
        DbType dbType,
        string? driverPath,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache)
    {
        // Nothing is resolved again when the cache already holds a driver for this type. Repeated
        // calls in one process therefore register a driver only once.
        if (!DatabaseCapabilities.RequiresExternalDriver(dbType) || driverLoaderCache.IsRegistered(dbType))
        {
            return Result.Success();
        }

        var driverResult = driverResolver.Resolve(dbType, driverPath);
        if (!driverResult.Ok)
        {
            return Result.Failure(driverResult.Error!);
        }

        driverLoaderCache.Register(dbType, driverResult.Data!);
        return Result.Success();
    }

    /// <summary>
    /// May override to determine where to start searching for the project.
    /// By default returns null (uses current directory).
    /// </summary>
    protected virtual string? GetProjectLookupStartDirectory(TSettings settings) => null;

    /// <summary>
    /// Validates that a SnowConvert project exists if required by the command.
    /// If RequiresProject is true and no project is found, displays an error and returns false.
    /// If RequiresProject is false, attempts a best-effort metadata load (scans for a project, silently
    /// continues if none is found) so commands can still benefit from project defaults when one exists.
    /// </summary>
    /// <param name="startDirectory">Optional directory to start searching from (defaults to current directory)</param>
    /// <returns>True if validation passes, false otherwise (caller should return)</returns>
    protected bool ValidateProjectIfRequired(string? startDirectory = null)
    {
        if (!RequiresProject)
        {
            TryLoadOptionalProjectMetadata();
            return true;
        }

        ProjectRoot = ProjectService.FindProjectRoot(startDirectory);
        if (ProjectRoot == null)
        {
            DisplayAndLogError(Result.CreateError("PRJ0003"), "Project validation");
            return false;
        }

        var projectMetadataResult = ProjectService.LoadProjectMetadata(ProjectRoot);
        if (!projectMetadataResult.Ok)
        {
            DisplayAndLogError(projectMetadataResult.Error!, "Project validation");
            return false;
        }

        ProjectMetadata = projectMetadataResult.Data;
        // Only a non-empty project id becomes a telemetry tag.
        SetMigrationProjectTelemetry(ProjectMetadata.ProjectId);
        return true;
    }

    private void SetMigrationProjectTelemetry(string? projectId)
    {
        if (string.IsNullOrEmpty(projectId)) return;
        TelemetryService.CommonTags["migrationProjectId"] = projectId;
    }

    private void TryLoadOptionalProjectMetadata()
    {
        // A best-effort load never fails the command. Exceptions and unreadable metadata are only
        // logged at debug level.
        try
        {
            var projectRoot = ProjectService.FindProjectRoot(startDirectory: null);
            if (projectRoot is null) return;

            var metadataResult = ProjectService.LoadProjectMetadata(projectRoot);
            if (!metadataResult.Ok || metadataResult.Data is null)
            {
                Logger.LogDebug(
                    "Project detected at {Root} but metadata could not be loaded; continuing without project defaults. Reason: {Reason}",
                    projectRoot,
                    metadataResult.Error?.Message ?? "unknown");
                return;
            }

            // ProjectRoot is set only when metadata loaded. A project found with broken metadata
            // leaves both properties null.
            ProjectRoot = projectRoot;
            ProjectMetadata = metadataResult.Data;
            SetMigrationProjectTelemetry(ProjectMetadata.ProjectId);
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Optional project metadata load failed; continuing without project defaults.");
        }
    }

    /// <summary>
    /// Supported source languages for this command. Return null to bypass the language check.
    /// Commands that override this <b>must</b> also override <see cref="UnsupportedLanguageError"/>.
    /// </summary>
    protected virtual IReadOnlySet<SourceDialect>? SupportedLanguages => null;

    /// <summary>
    /// The error reported when the project's language is not in <see cref="SupportedLanguages"/>.
    /// Must be overridden by every command that overrides <see cref="SupportedLanguages"/>;
    /// <see cref="ValidateSupportedLanguage"/> throws when the override is missing.
    /// </summary>
    protected virtual string? UnsupportedLanguageError => null;

    /// <summary>
    /// Returns a human-readable, comma-separated string of supported languages for this command.
    /// </summary>
    protected virtual string SupportedLanguagesDisplayString =>
        SupportedLanguages is not null
            ? string.Join(", ", SupportedLanguages.Select(d => d.ToString()))
            : string.Empty;

    /// <summary>
    /// Validates that the project's source language is among the commands <see cref="SupportedLanguages"/>.
    /// If <see cref="SupportedLanguages"/> is null the check is skipped entirely.
    /// If the project language is not in the supported set an error is displayed and false is returned.
    /// Call this after <see cref="ValidateProjectIfRequired"/> so that <see cref="ProjectMetadata"/> is populated.
    /// </summary>
    protected bool ValidateSupportedLanguage()
    {
        if (SupportedLanguages is null)
        {
            return true;
        }

        // The order matters: without loaded metadata there is no language to compare, so the check
        // passes.
        if (ProjectMetadata is null)
        {
            // No project loaded (commands that don't require a project) — nothing to validate.
            return true;
        }

        var language = ProjectMetadata.SourceDialect;
        if (SupportedLanguages.Contains(language))
        {
            return true;
        }

        // The throw is reached only when the language is unsupported. A missing override goes
        // unnoticed until that case happens.
        DisplayAndLogError(
            Result.CreateError(
                UnsupportedLanguageError
                ?? throw new InvalidOperationException(
                    $"{GetType().Name} must override {nameof(UnsupportedLanguageError)} when {nameof(SupportedLanguages)} is set"),
                ("SourceLanguage", language.ToString()),
                ("SupportedLanguages", SupportedLanguagesDisplayString)));
        return false;
    }

    /// <summary>
    /// Marks Snowflake resolution as finished without a resolved connection.
    /// </summary>
    protected void MarkSnowflakeResolutionFinishedWithoutConnection()
    {
        _connectionResolutionCompleted = true;
    }

    /// <summary>
    /// May override to determine how to handle an optional Snowflake connection. 
    /// By default it avoids attempting to connect if there's a lack of connectivity 
    /// and will check the connection in any other case.
    /// Subclasses can use the settings argument to form "more complex" rule sets.
    /// </summary>
    /// <param name="settings">The command's own settings, so a subclass can apply
    /// command-specific rules when resolving the connection.</param>
    /// <param name="hasInternet">Whether network connectivity is available.</param>
    /// <returns>True when resolution has been handled (including deliberate offline skips),
    /// false to stop command execution (errors already displayed).</returns>
    protected virtual async Task<bool> ResolveSnowflakeConnectionAsync(TSettings settings, bool hasInternet)
    {
        // The policy decides how far resolution goes. None finishes at once with no connection.
        // MetadataPreferred and LocalMetadataOptional try local config first and may finish
        // without a live test. Required, and any unknown value, always runs a live test when
        // online. Every path that continues ends in FinalizeSnowflakeResolutionAsync, so the
        // telemetry connection is configured in one place.
        switch (SnowflakePolicy)
        {
            case SnowflakeResolutionPolicy.None:
                MarkSnowflakeResolutionFinishedWithoutConnection();
                return await FinalizeSnowflakeResolutionAsync(settings);
            case SnowflakeResolutionPolicy.MetadataPreferred:
            case SnowflakeResolutionPolicy.LocalMetadataOptional:
                var localResult = await ConnectionResolver.ResolveSnowflakeLocalResolutionAsync(
                    settings, ProjectMetadata, ProjectRoot);
                // The account is remembered even when the rest of the local metadata is unusable.
                // That way a later account check can pass on the cached account without another
                // lookup.
                if (localResult.Ok && localResult.Data?.Info is { AccountId: { } cachedAccount })
                {
                    RememberSnowflakeAccount(cachedAccount);
                }

                // Local metadata is used without a live test only when all three hold: the lookup
                // succeeded, the credentials are Snowflake credentials, and the identity fields
                // are present.
                if (localResult.Ok && localResult.Data is { Info: { } local }
                    && localResult.Data.Credentials is { } credentials
                    && HasUsableSnowflakeMetadata(localResult.Data))
                {
                    SetResolvedSnowflakeConnection(local.CredentialsId,
                        !string.IsNullOrEmpty(GetConnectionNameFromSettings(settings)),
                        credentials);
                    return await FinalizeSnowflakeResolutionAsync(settings);
                }

                // Here Data is assumed non-null after Ok. A null Data with Ok true would throw at
                // this point.
                if (localResult.Ok && localResult.Data.Credentials is null)
                {
                    Logger.LogDebug(
                        "Resolved credentials for {Id} are not BaseSnowflakeCredentials; cannot use local Snowflake resolution result.",
                        localResult.Data.Info.CredentialsId);
                }

                // When offline, the command always continues without a connection, whatever the
                // local lookup returned. The live test would fail anyway.
                if (!hasInternet)
                {
                    if (!localResult.Ok || !HasUsableSnowflakeMetadata(localResult.Data))
                    {
                        Logger.LogDebug("Snowflake metadata not available from local config while offline.");
                    }

                    MarkSnowflakeResolutionFinishedWithoutConnection();
                    return await FinalizeSnowflakeResolutionAsync(settings);
                }

                // This runs only after the offline branch, so the license shortcut is considered
                // only while online.
                if (CanContinueOnOfflineLicenseWithoutSnowflakeConnection(settings, localResult))
                {
                    MarkSnowflakeResolutionFinishedWithoutConnection();
                    return await FinalizeSnowflakeResolutionAsync(settings);
                }

                // LocalMetadataOptional never runs a live test. Insufficient local metadata just
                // leaves the command without a connection.
                if (SnowflakePolicy == SnowflakeResolutionPolicy.LocalMetadataOptional)
                {
                    if (!localResult.Ok || !HasUsableSnowflakeMetadata(localResult.Data))
                    {
                        Logger.LogDebug(
                            "Snowflake local metadata insufficient or unavailable; continuing without live connection test.");
                    }

                    MarkSnowflakeResolutionFinishedWithoutConnection();
                    return await FinalizeSnowflakeResolutionAsync(settings);
                }

                {
                    // This block is reached only under MetadataPreferred. The prepared credentials
                    // from the local lookup are handed to the live test so it can reuse them
                    // instead of loading from config again.
                    var preparedCredentials = localResult.Ok ? localResult.Data.PreparedCredentials : null;
                    if (!await ResolveAndTestSnowflakeConnectionCoreAsync(
                            settings,
                            liveTestAfterInsufficientLocalSnowflakeConfig: true,
                            preparedSnowflakeCredentials: preparedCredentials))
                    {
                        return false;
                    }

                    return await FinalizeSnowflakeResolutionAsync(settings);
                }

            case SnowflakeResolutionPolicy.Required:
            default:
                if (!hasInternet)
                {
                    MarkSnowflakeResolutionFinishedWithoutConnection();
                    return await FinalizeSnowflakeResolutionAsync(settings);
                }

                if (!await ResolveAndTestSnowflakeConnectionCoreAsync(settings, liveTestAfterInsufficientLocalSnowflakeConfig: false))
                {
                    return false;
                }

                return await FinalizeSnowflakeResolutionAsync(settings);
        }
    }

    /// <summary>
    /// A command skips the live test on an offline license only when all of these hold. The command
    /// supports offline mode. The local lookup failed with one of the two "nothing configured"
    /// codes. No --connection name was given. Any other failure, or an explicit connection name,
    /// still goes to the live test.
    /// </summary>
    private bool CanContinueOnOfflineLicenseWithoutSnowflakeConnection(
        TSettings settings,
        Result<SnowflakeLocalResolution?> localResult)
    {
        if (!SupportsOfflineMode
            || localResult.Ok
            || !string.IsNullOrEmpty(GetConnectionNameFromSettings(settings))
            || localResult.Error?.Code is not ("CNX0010" or "SFA0003"))
        {
            return false;
        }

        Logger.LogInformation("No Snowflake connection configured; looking for an offline license to continue without a connection test");
        var license = GetActiveLicenseAndReport("No Snowflake connection configured; using offline license");
        // Success requires a license object, not just an Ok result.
        return license is { Ok: true, Data: not null };
    }

    /// <summary>
    /// May override to perform work after Snowflake resolution succeeds.
    /// </summary>
    /// <param name="settings">The command's own settings.</param>
    /// <returns>True continue, false to stop process execution (errors already should have been displayed).</returns>
    protected virtual async Task<bool> FinalizeSnowflakeResolutionAsync(TSettings settings)
    {
        await ConfigureSnowflakeTelemetryConnectionAsync();
        return true;
    }

    /// <summary>
    /// Flushes the telemetry queued during the command and then releases the Snowflake telemetry
    /// connection. Failures in either step are logged and do not stop the command.
    /// </summary>
    protected async Task FinalizeTelemetryAsync()
    {
        try
        {
            await TelemetryService.FlushAsync();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Telemetry flush failed; continuing without uploading telemetry");
        }

        try
        {
            await _snowflakeTelemetryConnection.ReleaseAsync();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Releasing the Snowflake telemetry connection failed");
        }
    }

    /// <summary>
    /// Configures the dedicated Snowflake telemetry connection using the resolved Snowflake
    /// connection credentials. A connection test may leave a driver session authenticated, but this
    /// dedicated connection is still the one responsible for queue ownership and uploads.
    /// No-op when no Snowflake connection was established.
    /// </summary>
    private async Task ConfigureSnowflakeTelemetryConnectionAsync()
    {
        // A connection id is present only after a successful resolution. Commands that finished
        // without a connection never open a telemetry connection.
        if (!HasResolvedSnowflakeConnectionId)
        {
            return;
        }

        // Finalize can be reached more than once per command. This flag keeps a second sign-in
        // from being attempted.
        if (_snowflakeTelemetryConfigured)
        {
            Logger.LogDebug("Snowflake telemetry connection already configured for this command; skipping duplicate ConfigureAsync");
            return;
        }

        try
        {
            // Credentials come from the cached copy set during resolution when there is one.
            // Otherwise they are loaded from the store by id.
            var credentials = _resolvedSnowflakeCredentials
                              ?? await LoadSnowflakeCredentialsAsync(ResolvedSnowflakeConnectionId);
            if (credentials is null)
            {
                Logger.LogDebug("Resolved credentials are not BaseSnowflakeCredentials; skipping telemetry connection configuration");
                return;
            }

            // A password-plus-MFA sign-in would prompt the user a second time just for telemetry,
            // so it is skipped.
            if (credentials.AuthMethod.PromptsForMfaOnEveryLogin())
            {
                Logger.LogInformation(
                    "Snowflake connection {ConnectionId} signs in with a password and MFA; skipping the telemetry connection so it sends no MFA prompt",
                    ResolvedSnowflakeConnectionId);
                return;
            }

            var probeUri = SnowflakeProbeEndpointProvider.ProbeUriFor(credentials);
            // An unreachable host is skipped before any sign-in, so the command does not block on
            // a timeout. Queued events stay queued.
            if (probeUri is not null && NetworkConnectivityChecker.IsSnowflakeHostUnreachable(probeUri))
            {
                Logger.LogInformation(
                    "Snowflake host {Host} did not answer the connectivity check; skipping the telemetry connection for this run. Queued events are sent by a later command",
                    probeUri.Host);
                return;
            }

            if (_snowflakeConnectionTested)
            {
                Logger.LogDebug(
                    "Opening dedicated Snowflake telemetry connection after connection test already validated credentials for {ConnectionId}",
                    ResolvedSnowflakeConnectionId);
            }

            // The connection string is built before the lock is taken. This keeps the time spent
            // holding the lease as short as possible.
            var connectionString = await credentials.ToConnectionString();

            // Only a sign-in through the browser waits for the lock; any other sign-in gets its lease at once.
            using (var lease = await AcquireInteractiveLoginLockAsync(credentials))
            {
                // If the lease was not acquired, another process is still in a browser sign-in for
                // the same key. Waiting longer would stall this command.
                if (!lease.Acquired)
                {
                    Logger.LogInformation(
                        "Another scai process is still signing in to Snowflake; skipping the telemetry connection for this run. Queued events are sent by a later command");
                    return;
                }

                await _snowflakeTelemetryConnection.ConfigureAsync(connectionString);
            }

            // The flag is set only after ConfigureAsync succeeds, so a failed attempt can be
            // retried on a later call. The flush then sends events queued before the connection
            // existed.
            _snowflakeTelemetryConfigured = true;
            await TelemetryService.FlushAsync();
            
            Logger.LogDebug("Snowflake telemetry connection configured — queued events will flush via TelemetryClient");
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to configure Snowflake telemetry connection");
        }
    }

    /// <summary>
    /// Only a sign-in through the browser needs the lock. The key is made of the account,
    /// the username and the sign-in method, so different accounts never wait on one another and
    /// two connections that sign in differently are not pooled into the same lane.
    /// </summary>
    private Task<InteractiveLoginLease> AcquireInteractiveLoginLockAsync(BaseSnowflakeCredentials credentials)
    {
        // Non-browser sign-ins get an already-held lease with no lock file, so the caller's using
        // block still works.
        if (!credentials.AuthMethod.SignsInThroughBrowser())
        {
            return Task.FromResult(InteractiveLoginLease.Holding(handle: null));
        }

        // The account and username are trimmed and lowercased so that differently cased spellings
        // of the same identity share one lock. For example, " MyOrg " and "myorg" give the same
        // key part.
        var key = string.Join('|',
            credentials.Account.Trim().ToLowerInvariant(),
            credentials.Username.Trim().ToLowerInvariant(),
            credentials.AuthMethod.GetEnumMemberValue());

        // The wait covers the driver's browser timeout plus the connection's own timeout. With a
        // ConnectionTimeout of 60, the wait is 120 + 60 = 180 seconds. With no timeout set, it is
        // 120 seconds.
        return _interactiveLoginLock.AcquireAsync(
            key,
            DriverBrowserResponseTimeout + TimeSpan.FromSeconds(credentials.ConnectionTimeout ?? 0));
    }

    /// <summary>
    /// The resolved role cannot use the warehouse, so the connection is retried on the account's
    /// default warehouse to let the command proceed.
    /// </summary>
    private async Task<Result<SnowflakeConnectionInfo>> RetryWithoutWarehouseAsync(
        TSettings settings,
        Error warehouseError)
    {
        try
        {
            // Every early exit returns the original warehouse error, not the retry's error. The
            // user then sees why the configured warehouse failed.
            var idResult = await ConnectionResolver.ResolveConnectionIdAsync(
                GetConnectionNameFromSettings(settings), DbType.Snowflake);
            if (!idResult.Ok)
            {
                return Result<SnowflakeConnectionInfo>.Failure(warehouseError);
            }

            var loaded = await _credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
            {
                DbType = DbType.Snowflake,
                Id = idResult.Data!,
            });

            // The retry only makes sense when a warehouse was actually configured. Without one
            // there is nothing to drop.
            if (loaded is not BaseSnowflakeCredentials configured ||
                string.IsNullOrWhiteSpace(configured.Warehouse))
            {
                return Result<SnowflakeConnectionInfo>.Failure(warehouseError);
            }

            var failedWarehouse = configured.Warehouse;
            // "unknown" stands in for an empty role so the failure tuple always has text to show.
            var failedRole = string.IsNullOrWhiteSpace(configured.Role) ? "unknown" : configured.Role!;
            var retryCredentials = CloneWithoutWarehouse(configured);

            // The warehouse-less copy is registered temporarily so the resolver can load it by the
            // same id during the retry.
            _credentialsManager.RegisterTemporaryCredentials(retryCredentials);
            var retry = await ConnectionResolver.ResolveAndTestSnowflakeConnectionAsync(
                settings,
                ProjectMetadata,
                retryCredentials,
                ProjectRoot);

            if (!retry.Ok)
            {
                return Result<SnowflakeConnectionInfo>.Failure(warehouseError);
            }

            // This is set only when the retry succeeded. Callers can then report that the command
            // ran on the default warehouse.
            WarehouseAuthorizationFailure = (failedWarehouse, failedRole);
            Logger.LogDebug(
                "Continuing without warehouse {Warehouse}: role {Role} cannot use it, and no check here needs compute",
                failedWarehouse, failedRole);
            return retry;
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Retry without warehouse failed; keeping the original warehouse error");
            return Result<SnowflakeConnectionInfo>.Failure(warehouseError);
        }
    }

    internal static BaseSnowflakeCredentials CloneWithoutWarehouse(BaseSnowflakeCredentials source) =>
        SnowflakeCredentialsCopy.WithWarehouse(source, null);

    private async Task<bool> ResolveAndTestSnowflakeConnectionCoreAsync(
        TSettings settings,
        bool liveTestAfterInsufficientLocalSnowflakeConfig,
        DbCredentials? preparedSnowflakeCredentials = null)
    {
        var explicitConnectionName = GetConnectionNameFromSettings(settings);

        Result<SnowflakeConnectionInfo>? connectionResult = null;
        // The result variable is assigned inside the spinner callback. It is non-null after
        // StartAsync returns, because the callback is awaited.
        await Console
            .Status()
            .Spinner(Spectre.Console.Spinner.Known.Default)
            .StartAsync("Authenticating in Snowflake...", async _ =>
            {
                connectionResult = await ConnectionResolver.ResolveAndTestSnowflakeConnectionAsync(
                    settings, ProjectMetadata, preparedSnowflakeCredentials, ProjectRoot);
            });

        // Only the warehouse-authorization code triggers the fallback, and only for commands that
        // opt in. A failed fallback keeps the original result.
        if (!connectionResult.Ok && TolerateWarehouseAuthorizationFailure &&
            connectionResult.Error!.Code == "CNX0038")
        {
            var fallback = await RetryWithoutWarehouseAsync(settings, connectionResult.Error);
            if (fallback.Ok)
            {
                connectionResult = fallback;
            }
        }

        if (!connectionResult.Ok)
        {
            var context = string.Empty;
            if (ShouldExplainSnowflakeAuthenticationRequirement)
            {
                var connectionsTarget = string.IsNullOrEmpty(explicitConnectionName)
                    ? "the default connection read from config.toml"
                    : $"the provided connection '{Regex.Replace(explicitConnectionName, "^\"|\"$", "")}'";
                context = liveTestAfterInsufficientLocalSnowflakeConfig
                    ? $"Local Snowflake CLI configuration for {connectionsTarget} was not enough to continue on its own. "
                        + "That can be caused by different issues—for example the connection failing to load from disk, "
                        + "an empty account or user in config, credentials this command cannot use as Snowflake, "
                        + "or the need to confirm the session online. "
                        + "A live Snowflake connection test was attempted next, and that test did not succeed."
                    : $"SnowConvert AI CLI requires an active Snowflake connection to be used, but the connection test for {connectionsTarget} did not succeed.";
            }

            var title = connectionResult.Error!.Code == "CNX0038"
                ? "Warehouse not authorized"
                : connectionResult.Error.Code == "CNX0045"
                    ? "Private key could not be read"
                    : "Connection authentication failed";

            DisplayAndLogError(connectionResult.Error, title, context);

            // For a tolerated failure the error is still displayed and recorded. Resolution is
            // then marked finished with no id, so the command continues offline-like.
            if (!TolerateSnowflakeConnectionTestFailure)
            {
                return false;
            }

            MarkSnowflakeResolutionFinishedWithoutConnection();
            return true;
        }

        _resolvedSnowflakeConnectionId = connectionResult.Data!.CredentialsId;
        _useExplicitSnowflakeConnection = !string.IsNullOrEmpty(explicitConnectionName);
        _connectionResolutionCompleted = true;
        _snowflakeConnectionTested = true;
        // Prepared credentials take priority over anything cached. Credentials are loaded from the
        // store only when nothing is available yet.
        if (preparedSnowflakeCredentials is BaseSnowflakeCredentials preparedBase)
        {
            _resolvedSnowflakeCredentials = preparedBase;
        }
        else if (_resolvedSnowflakeCredentials is null)
        {
            _resolvedSnowflakeCredentials =
                await LoadSnowflakeCredentialsAsync(_resolvedSnowflakeConnectionId);
        }

        // The account is remembered from the server's answer first, then from the credentials.
        // Each call ignores blank values, so a non-blank credentials account overrides the
        // server's.
        RememberSnowflakeAccount(connectionResult.Data!.AccountId);
        RememberSnowflakeAccount(_resolvedSnowflakeCredentials?.Account);
        SetSnowflakeAccountTelemetry(connectionResult.Data.AccountId, connectionResult.Data.Username);
        return true;
    }

    private async Task<BaseSnowflakeCredentials?> LoadSnowflakeCredentialsAsync(string connectionId) =>
        await _credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
        {
            DbType = DbType.Snowflake,
            Id = connectionId,
        }) as BaseSnowflakeCredentials;

    /// <summary>
    /// Metadata is usable only with an account id. Beyond that, a user-based method needs a
    /// username. A userless method needs its own identity material: an OAuth token, or a client id
    /// plus secret.
    /// </summary>
    private static bool HasUsableSnowflakeMetadata(SnowflakeLocalResolution? resolution)
    {
        var info = resolution?.Info;
        if (info is null || string.IsNullOrWhiteSpace(info.AccountId))
        {
            return false;
        }

        if (resolution!.Credentials is { } credentials
            && !credentials.AuthMethod.RequiresUser())
        {
            return HasUserlessIdentityMaterial(credentials);
        }

        // Methods that need a user must find it in the local config.
        return !string.IsNullOrWhiteSpace(info.Username);
    }

    private static bool HasUserlessIdentityMaterial(BaseSnowflakeCredentials credentials) =>
        credentials switch
        {
            SnowflakeOAuthCredentials oauth => !string.IsNullOrWhiteSpace(oauth.Token),
            SnowflakeOAuthClientCredentialsCredentials clientCredentials =>
                !string.IsNullOrWhiteSpace(clientCredentials.OAuthClientId) &&
                !string.IsNullOrWhiteSpace(clientCredentials.OAuthClientSecret),
            _ => false,
        };

    protected static string? GetConnectionNameFromSettings(TSettings settings) =>
        settings is ISnowflakeConnectionSettings snowflakeSettings &&
        !string.IsNullOrEmpty(snowflakeSettings.Connection)
            ? snowflakeSettings.Connection
            : null;

    /// <summary>
    /// Check internet availability using the settings's connection (if any)
    /// so check can be tailored to the target host.
    /// </summary>
    protected Task<bool> IsInternetAvailableAsync(TSettings settings, CancellationToken cancellationToken)
    {
        var connectionName = GetConnectionNameFromSettings(settings);
        return !string.IsNullOrEmpty(connectionName)
            ? NetworkConnectivityChecker.IsInternetAvailableAsync(cancellationToken, connectionName)
            : NetworkConnectivityChecker.IsInternetAvailableAsync(cancellationToken);
    }

    /// <summary>
    /// This sets the same state a successful live test would, except that
    /// _snowflakeConnectionTested stays false.
    /// </summary>
    protected void SetResolvedSnowflakeConnection(
        string credentialsId,
        bool useExplicitSnowflakeConnection,
        BaseSnowflakeCredentials credentials)
    {
        _resolvedSnowflakeConnectionId = credentialsId;
        _useExplicitSnowflakeConnection = useExplicitSnowflakeConnection;
        _connectionResolutionCompleted = true;
        _resolvedSnowflakeCredentials = credentials;
        RememberSnowflakeAccount(credentials.Account);
        SetSnowflakeAccountTelemetry(credentials.Account, credentials.Username);
    }

    private void RememberSnowflakeAccount(string? accountId)
    {
        if (!string.IsNullOrWhiteSpace(accountId))
        {
            _knownSnowflakeAccountId = accountId;
        }
    }

    protected void SetSnowflakeAccountTelemetry(string? accountId, string? username)
    {
        var commonTags = TelemetryService.CommonTags;
        if (commonTags is null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(accountId))
        {
            commonTags["snowflakeAccountId"] = accountId;
        }

        if (!string.IsNullOrEmpty(username))
        {
            commonTags["snowflakeUser"] = username;
        }
    }

    /// <summary>
    /// Best-effort local Snowflake account/user resolution for telemetry when
    /// <see cref="ResolveSnowflakeConnectionAsync"/> did not run.
    /// </summary>
    protected void TryApplySnowflakeTelemetryTagsFromLocalConfig(TSettings settings)
    {
        var commonTags = TelemetryService.CommonTags;
        // The tag check skips the local lookup once resolution has already tagged the account.
        if (commonTags is null || commonTags.ContainsKey("snowflakeAccountId"))
        {
            return;
        }

        try
        {
            // This call blocks synchronously on the async lookup. Any failure only costs the
            // telemetry tags.
            _ = ResolveSnowflakeAccountFromLocalConfigAsync(settings).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Skipping Snowflake telemetry tags from local config");
        }
    }

    /// <summary>
    /// Resolves &amp; surfaces account and user id from config/connections metadata only—no live Snowflake login.
    /// </summary>
    private async Task<Result<SnowflakeConnectionInfo>> ResolveSnowflakeAccountFromLocalConfigAsync(TSettings settings)
    {
        var localResult = await ConnectionResolver.ResolveSnowflakeConnectionMetadataAsync(
            settings, ProjectMetadata, ProjectRoot);

        if (localResult is { Ok: true, Data: { } local })
        {
            SetSnowflakeAccountTelemetry(local.AccountId, local.Username);
        }

        return localResult;
    }

    /// <summary>
    /// Adopts a project context that a command resolved on its own, so the project root, metadata
    /// and migration project telemetry tag are set as if <see cref="ValidateProjectIfRequired"/> had run.
    /// </summary>
    protected void AdoptProjectContext(string projectRoot, ProjectMetadata metadata)
    {
        ProjectRoot = projectRoot;
        ProjectMetadata = metadata;
        SetMigrationProjectTelemetry(metadata.ProjectId);
    }

    /// <summary>
    /// Resolves the DataSourcePlatform a project command should validate or operate against
    /// from the <c>--source-language</c> flag, the project's stored value and the project's
    /// source connection in the credential store.
    /// </summary>
    protected Result<string> ResolveProjectSourcePlatform(
        string? sourceLanguageFlag,
        string? yamlSourcePlatform,
        ICredentialsManager? credentialsManager)
    {
        return DataSourcePlatformResolver.ResolveForProject(
            sourceLanguageFlag,
            yamlSourcePlatform,
            ProjectMetadata,
            credentialsManager,
            ex => Logger.LogWarning(ex, "Could not read the project's source connection to resolve its platform"));
    }

    /// <summary>
    /// Resolves the source platform the orchestrator doctor validates against: the
    /// <c>--source-language</c> flag, then the project's connection. A failure is non-fatal:
    /// when a flag was given, resolution is retried without it; otherwise null is returned.
    /// </summary>
    protected string? ResolveOrchestratorDoctorSourcePlatform(
        string? sourceLanguageFlag,
        ICredentialsManager? credentialsManager)
    {
        // The stored YAML platform is deliberately passed as null. Only the flag and the project's
        // connection are considered.
        var connectionAndFlag = ResolveProjectSourcePlatform(sourceLanguageFlag, yamlSourcePlatform: null, credentialsManager);
        if (connectionAndFlag.Ok)
        {
            return connectionAndFlag.Data;
        }

        Logger.LogWarning(
            "Could not resolve the orchestrator doctor's source platform ({Error}); using the project's",
            connectionAndFlag.Error?.Message);

        // The retry drops the flag, so a bad --source-language value falls back to the connection.
        // With no flag there is nothing left to retry.
        return sourceLanguageFlag is not null
            ? ResolveProjectSourcePlatform(null, null, credentialsManager).Data
            : null;
    }

    protected void PersistProjectType(ProjectType? projectType, string? projectRoot)
    {
        var updateResult = ProjectService.UpdateSharedProjectMetadata(
            projectRoot,
            shared => shared.ProjectType = projectType);
        // A null result counts as failure, the same as Ok false.
        if (updateResult?.Ok != true)
        {
            Logger.LogWarning("Unable to persist project metadata. Reason: {Reason}",
                updateResult?.Error?.Message ?? "Unknown error");
        }
    }

    protected bool HandleResult(Result result, string? context = null)
    {
        if (result.Ok)
        {
            return true;
        }

        DisplayAndLogError(result.Error!, context);
        return false;
    }

    protected T? HandleResult<T>(Result<T> result, string? context = null) where T : class
    {
        if (result.Ok)
        {
            return result.Data;
        }

        DisplayAndLogError(result.Error!, context);
        return default;
    }

    /// <summary>
    /// Every error path sets _hasErrors, so DisplayLogFileLocationOnError prints the log folder at
    /// the end.
    /// </summary>
    protected void DisplayAndLogError(Error error, string? title = null, string? context = null)
    {
        _hasErrors = true;
        Logger.LogError(error);
        JsonEnvelope.CaptureError(error.Code, error.Message, error.Suggestion, error.Context);
        Console.ErrorPanel(error, title, context);
    }

    protected void DisplayAndLogError(string message, string? context = null, IReadOnlyDictionary<string, object>? details = null)
    {
        _hasErrors = true;
        Logger.LogError("{Context}: {Message}", context ?? CommandName, message);
        JsonEnvelope.CaptureError("INT0002", message, details: details);
        Console.ErrorPanel(message, context);
    }

    /// <summary>
    /// Displays a panel and sets the error flag but does NOT call JsonEnvelope.CaptureError.
    /// Use this when the error was already captured in a child context (e.g., after the Console.Status() spinner block).
    /// </summary>
    protected void DisplayErrorWithoutCapture(string message, string? context = null)
    {
        // A blank message is ignored entirely and does not set the error flag.
        if (string.IsNullOrWhiteSpace(message)) return;
        _hasErrors = true;
        Logger.LogError("{Context}: {Message}", context ?? CommandName, message);
        Console.ErrorPanel(message, context);
    }

    protected void DisplayAndLogError(Exception ex, string? context = null)
    {
        _hasErrors = true;
        Logger.LogError(ex, "{Context}: {Message}", context ?? CommandName, ex.Message);
        JsonEnvelope.CaptureError("INT0002", ex.Message);
        Console.ErrorPanel(ex.Message, context);
    }

    /// <summary>
    /// Validates that a Snowflake account is configured (unless <see cref="RequiresSnowflakeAccount"/> is false).
    /// Offline runs only require accepted terms and conditions. Online runs without a known account
    /// may continue on an installed license once terms and conditions are accepted.
    /// Runs after connectivity checks and before expensive setup/file operations.
    /// </summary>
    /// <param name="settings">The command's own settings (used resolving the local Snowflake account when online).</param>
    /// <param name="hasInternet">Whether network connectivity is available.</param>
    protected async Task<bool> ValidateAccountOrTermsIfRequiredAsync(TSettings settings, bool hasInternet)
    {
        if (!RequiresSnowflakeAccount)
        {
            return true;
        }

        // Without connectivity the account cannot be checked; only the terms are required.
        if (!hasInternet)
        {
            return ValidateTermsAccepted();
        }

        // An account remembered during connection resolution satisfies the check without another
        // lookup.
        if (_knownSnowflakeAccountId is not null)
        {
            return true;
        }

        if (await TryRememberSnowflakeAccountFromLocalConfigAsync(settings))
        {
            return true;
        }

        // An installed license lets the command run without an account once terms are accepted.
        var activeLicense = LicensingService.GetActiveLicense();
        if (activeLicense is { Ok: true, Data: not null })
        {
            Logger.LogInformation(NoAccountContinuingOnOfflineLicenseLogMessage);
            // Even with a license, terms acceptance is still required.
            return ValidateTermsAccepted();
        }

        Logger.LogWarning(NoAccountCommandBlockedLogMessage);
        DisplayAndLogError(Result.CreateError("SFA0004"), "Snowflake account");
        return false;
    }

    private bool ValidateTermsAccepted()
    {
        if (TermsConditionsService.IsAccepted())
        {
            return true;
        }

        Logger.LogWarning("Terms and conditions not accepted, command execution blocked");
        DisplayAndLogError(Result.CreateError("TRM0001"), "Terms and conditions");
        return false;
    }

    private async Task<bool> TryRememberSnowflakeAccountFromLocalConfigAsync(TSettings settings)
    {
        try
        {
            var localResult = await ResolveSnowflakeAccountFromLocalConfigAsync(settings);

            if (localResult is { Ok: true, Data: { } localConnection } &&
                !string.IsNullOrWhiteSpace(localConnection.AccountId))
            {
                RememberSnowflakeAccount(localConnection.AccountId);
                return true;
            }

            Logger.LogDebug(
                "No Snowflake account in local connection config: {Reason}",
                localResult.Error?.Message ?? "no account set");
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, LocalConfigAccountReadFailedLogMessage);
        }

        return false;
    }

    /// <summary>
    /// Captures a start timestamp for a tracked command. Call near the start of
    /// <see cref="AsyncCommand{TSettings}.ExecuteAsync"/> in commands that opt into per-code-unit
    /// telemetry via <see cref="TracksCodeUnits"/>.
    /// </summary>
    protected void MarkCodeUnitTrackingStartTime() => _codeUnitTrackingStartTime = DateTimeOffset.UtcNow;

    /// <summary>
    /// Wall-clock start timestamp captured by <see cref="MarkCodeUnitTrackingStartTime"/>.
    /// Throws if <see cref="MarkCodeUnitTrackingStartTime"/> was not called, guarding against
    /// silently wrong event timestamps.
    /// </summary>
    protected DateTimeOffset CodeUnitTrackingStartTime => _codeUnitTrackingStartTime
        ?? throw new InvalidOperationException(
            $"{nameof(CodeUnitTrackingStartTime)} accessed before {nameof(MarkCodeUnitTrackingStartTime)} was called in {GetType().Name}.");

    /// <summary>
    /// Wall-clock elapsed milliseconds from the captured <see cref="CodeUnitTrackingStartTime"/>.
    /// </summary>
    protected long CodeUnitTrackingElapsedMs =>
        (long)(DateTimeOffset.UtcNow - CodeUnitTrackingStartTime).TotalMilliseconds;

    /// <summary>
    /// Project root path for telemetry emission. Override to supply a root discovered from command targets
    /// (e.g., a single <c>--path</c> target) when <see cref="ProjectRoot"/> is not resolved at execution time.
    /// Returns empty string by default so emitters can be constructed before command-specific path resolution.
    /// </summary>
    protected virtual string TelemetryProjectRoot => ProjectRoot ?? string.Empty;

    /// <summary>
    /// Creates a populated <see cref="CodeUnitTelemetryEmitter"/> ready for the command's
    /// per-batch emit logic. Wires project root and metadata (when available), and shares
    /// the captured <see cref="CodeUnitTrackingStartTime"/>.
    /// </summary>
    /// <param name="command">Command identifier embedded in each event.</param>
    /// <param name="durationMs">Total command wall-clock duration in milliseconds.</param>
    protected CodeUnitTelemetryEmitter CreateTelemetryEmitter(string command, long durationMs) =>
        _telemetryEmitterFactory.Create(
            TelemetryProjectRoot,
            command,
            durationMs,
            projectId: ProjectMetadata?.ProjectId ?? "",
            projectName: ProjectMetadata?.Name ?? "",
            trackingSince: CodeUnitTrackingStartTime);

    /// <summary>
    /// Override to populate source/target language and action fields on the emitter.
    /// </summary>
    protected virtual void PopulateCodeUnitTelemetry(CodeUnitTelemetryEmitter emitter)
    {
    }

    /// <summary>
    /// Wraps the common "have we tracked? · create emitter · populate ·
    /// call <c>Emit(outcome, errorMessage)</c>" sequence so per-command
    /// bodies only handle the per-command populate step. No-op when
    /// <see cref="MarkCodeUnitTrackingStartTime"/> has not been called.
    /// </summary>
    /// <param name="exitCode">Final exit code of the command.</param>
    /// <param name="exception">Exception captured inside the catch block, or null on success.</param>
    /// <param name="errorMessage">Service-level error message captured during the run, or null.</param>
    /// <param name="populate">Command-specific telemetry population (wires mappings, action, language, etc.).</param>
    protected void EmitCodeUnitTelemetryIfTracked(
        int exitCode,
        Exception? exception,
        string? errorMessage,
        Action<CodeUnitTelemetryEmitter> populate)
    {
        // If the start time was never marked, the command did not opt in, and nothing is emitted.
        // This also avoids the throw from CodeUnitTrackingStartTime.
        if (_codeUnitTrackingStartTime is null)
        {
            return;
        }

        // Cancellation is checked before other exceptions, so a canceled run is reported as
        // Canceled, not Exception. The exit code matters only when there is no exception.
        var (outcome, outcomeMessage) = ResolveCommandOutcome(exitCode, exception, errorMessage);
        var emitter = CreateTelemetryEmitter(CommandName, CodeUnitTrackingElapsedMs);
        populate(emitter);
        emitter.Emit(outcome, outcomeMessage);
    }

    private static (CommandOutcome Outcome, string? Message) ResolveCommandOutcome(int exitCode, Exception? exception, string? errorMessage)
    {
        if (exception is OperationCanceledException ce)
        {
            return (CommandOutcome.Cancelled, ce.Message);
        }
        if (exception is not null)
        {
            return (CommandOutcome.FailedWithException, exception.Message);
        }
        if (exitCode == 0)
        {
            return (CommandOutcome.CompletedWithSuccess, null);
        }
        return (CommandOutcome.CompletedWithErrors, errorMessage);
    }
}
