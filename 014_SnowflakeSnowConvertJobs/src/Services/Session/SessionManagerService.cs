using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Licensing;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using IHttpClient = Miberia.Common.TelemetryMonitor.Interfaces.IHttpClient;

namespace Snowflake.SnowConvert.Jobs.Services.Session;

/// <summary>
/// Implementation of session management that resolves the launch credential
/// and tracks the current session mode.
/// </summary>
public class SessionManagerService : ISessionManagerService
{
    private readonly ICredentialsManager _credentialsManager;
    private readonly ILicensingService _licensingService;
    private readonly ITelemetryService _telemetryService;
    private readonly ILogger<SessionManagerService> _logger;

    /// <summary>
    /// Credential-scoped Snowflake driver telemetry connection.
    /// Optional so the service still works in host configurations that
    /// don't provide it.
    /// </summary>
    private readonly ISnowflakeTelemetryConnection? _snowflakeTelemetryConnection;

    /// <summary>
    /// Switchable uploader wrapper. Used when switching to the license-key flow
    /// so telemetry flows to the license-key API.
    /// </summary>
    private readonly SwitchableTelemetryUploader? _switchableUploader;

    /// <summary>
    /// License-key transport endpoint.
    /// Set from configuration; null when not configured.
    /// </summary>
    private readonly string? _telemetryApiUrl;

    /// <summary>
    /// Starts as None so GetCurrentSession returns a usable state before any login or resolve call
    /// has run; the field is replaced whole, never mutated.
    /// </summary>
    private SessionState _currentSession = new() { Mode = SessionMode.None };
    /// <summary>
    /// Guards only the swap of _currentSession; the async login steps run outside it, so two
    /// concurrent logins can finish in either order and the last SetCurrentSession wins.
    /// </summary>
    private readonly object _sessionLock = new();

    public SessionManagerService(
        ICredentialsManager credentialsManager,
        ILicensingService licensingService,
        ITelemetryService telemetryService,
        ILogger<SessionManagerService> logger,
        ISnowflakeTelemetryConnection? snowflakeTelemetryConnection = null,
        SwitchableTelemetryUploader? switchableUploader = null,
        LicensingConfiguration? licensingConfiguration = null)
    {
        _credentialsManager = credentialsManager;
        _licensingService = licensingService;
        _telemetryService = telemetryService;
        _logger = logger;
        _snowflakeTelemetryConnection = snowflakeTelemetryConnection;
        _switchableUploader = switchableUploader;
        _telemetryApiUrl = licensingConfiguration?.TelemetryApiUrl;
    }

    /// <inheritdoc />
    public async Task<Result<SessionState>> LoginAsync(QualifiedCredentialsId credentialsId, string? passcode = null)
    {
        _logger.LogInformation(
            "LoginAsync started for {DbType} credential '{Id}' (passcode={HasPasscode})",
            credentialsId.DbType,
            credentialsId.Id,
            passcode != null);

        // 1. Test the connection (for Snowflake, passcode is applied inside credentials before testing)
        var testResult = string.IsNullOrEmpty(passcode)
            ? await _credentialsManager.TestCredentialsByIdAsync(credentialsId)
            : await TestWithPasscodeAsync(credentialsId, passcode);

        if (!testResult.Ok)
        {
            _logger.LogWarning(
                "Connection test failed for credential '{Id}': {Error}",
                credentialsId.Id,
                testResult.Error);
            // Only the error text is inspected: a message containing a known MFA driver code
            // yields CNX0026 so the caller can prompt for a passcode, anything else CNX0023.
            var errorCode = IsTotpError(testResult.Error)
                ? "CNX0026"
                : "CNX0023";
            return Result<SessionState>.Failure(errorCode,
                ("credentialId", credentialsId.Id),
                ("error", testResult.Error ?? "Connection test failed"));
        }

        // Runs only after a successful test, so telemetry tags and the Snowflake transport are
        // never set from a credential that failed to connect.
        await SetTelemetryMetadataIfSnowflake(credentialsId);

        // 2. Set session to Online
        var session = new SessionState
        {
            Mode = SessionMode.Online,
            ActiveCredentialId = credentialsId.Id
        };
        // The session is published only after telemetry setup completes; a failed login leaves the
        // previous session untouched.
        SetCurrentSession(session);

        _logger.LogInformation(
            "LoginAsync succeeded — session is now Online with credential '{Id}'",
            credentialsId.Id);

        return Result<SessionState>.Success(session);
    }

    /// <summary>
    /// Merges passcode into credential-specific fields before testing. Currently only Snowflake standard
    /// auth supports passcode; other credential types ignore it.
    /// </summary>
    private async Task<MaybeError<string>> TestWithPasscodeAsync(
        QualifiedCredentialsId credentialsId,
        string passcode)
    {
        var loaded = await _credentialsManager.LoadCredentialsAsync(credentialsId);
        // Any other credential type falls back to the plain test, so a supplied passcode is
        // silently dropped rather than failing the login.
        if (loaded is not SnowflakeStandardCredentials sf)
        {
            _logger.LogWarning(
                "Passcode provided but credential '{Id}' is not SnowflakeStandardCredentials",
                credentialsId.Id);
            return await _credentialsManager.TestCredentialsByIdAsync(credentialsId);
        }

        // Mutates only the loaded instance for this test; the passcode is not saved back through
        // CreateOrEditCredentials here.
        sf.Passcode = passcode;
        return await _credentialsManager.TestCredentialsAsync(sf);
    }

    /// <inheritdoc />
    public async Task<Result<SessionState>> LoginWithNewCredentialsAsync(
        DbCredentialsToSave credentials)
    {
        _logger.LogInformation(
            "LoginWithNewCredentialsAsync started for {DbType} credential '{Id}'",
            credentials.Credentials.DbType,
            credentials.Id);

        // 1. Save credentials (the connection is tested below via LoginAsync)
        var saveResult = await _credentialsManager.CreateOrEditCredentials(credentials, null);

        if (!saveResult.Ok)
        {
            _logger.LogWarning(
                "Failed to save credential '{Id}': {Error}",
                credentials.Id,
                saveResult.Error);
            return Result<SessionState>.Failure("CNX0024",
                ("credentialId", credentials.Id),
                ("error", saveResult.Error ?? "Failed to save credentials"));
        }

        // 2. Delegate to LoginAsync with the freshly saved credential id
        var qualifiedId = new QualifiedCredentialsId(credentials.Credentials.DbType, credentials.Id);
        // LoginAsync is called without a passcode, so a newly saved credential that needs MFA
        // fails with CNX0026 even though it stays saved.
        return await LoginAsync(qualifiedId);
    }

    /// <inheritdoc />
    public async Task<SessionState> ResolveSessionAsync(DbType dbType, string? lastUsedCredentialId)
    {
        _logger.LogInformation(
            "ResolveSessionAsync started for {DbType}, lastUsedCredentialId='{Id}'",
            dbType,
            lastUsedCredentialId);

        // 1. Try the last used credential
        if (!string.IsNullOrEmpty(lastUsedCredentialId))
        {
            var qualifiedId = new QualifiedCredentialsId(dbType, lastUsedCredentialId);
            var loginResult = await LoginAsync(qualifiedId);

            if (loginResult.Ok)
            {
                // Data is non-null on success because LoginAsync always builds the session before
                // returning Success.
                return loginResult.Data!;
            }

            _logger.LogInformation(
                "Auto-login with last-used credential failed, checking offline license");
        }

        // 2. Check for a valid offline license
        var licenseResult = _licensingService.GetActiveLicense();

        if (licenseResult.Ok)
        {
            _logger.LogInformation("Valid offline license found — session is Offline");
            // Transport is switched before the session becomes Offline, so events raised after the
            // mode change already go to the licence-key endpoint.
            await SwitchToAzureTelemetryTransportAsync();
            var offlineSession = new SessionState { Mode = SessionMode.Offline };
            SetCurrentSession(offlineSession);
            return offlineSession;
        }

        // 3. Fall back to no session
        _logger.LogInformation("No valid credential or license — session is None");
        // Reaching here replaces any earlier Online session with None, even if a previous login
        // had succeeded.
        var noneSession = new SessionState { Mode = SessionMode.None };
        SetCurrentSession(noneSession);
        return noneSession;
    }

    /// <inheritdoc />
    public SessionState GetCurrentSession()
    {
        lock (_sessionLock)
        {
            return _currentSession;
        }
    }

    /// <summary>
    /// Thread-safe setter for the current session state.
    /// </summary>
    private void SetCurrentSession(SessionState session)
    {
        lock (_sessionLock)
        {
            _currentSession = session;
        }
    }

    /// <summary>
    /// Snowflake driver error codes that indicate a TOTP/MFA passcode is needed.
    /// </summary>
    private static readonly string[] TotpErrorCodes =
    [
        "394508",
        "394512",
        "394633",
    ];

    /// <summary>
    /// Detects whether a test-connection error stems from Snowflake requiring an
    /// MFA / TOTP passcode, by looking for known driver error codes in the message.
    /// </summary>
    private static bool IsTotpError(string? errorMessage)
    {
        if (string.IsNullOrEmpty(errorMessage))
            return false;
        // Plain substring match on the whole message, so any text containing one of these digit
        // runs counts as a TOTP error.
        return TotpErrorCodes.Any(errorMessage.Contains);
    }

    /// <summary>
    /// Loads the credential profile and sets SnowConvert telemetry metadata from
    /// the credential (account/username) when the DB is Snowflake. This runs on
    /// every successful login.
    /// </summary>
    private async Task SetTelemetryMetadataIfSnowflake(QualifiedCredentialsId credentialsId)
    {
        if (credentialsId.DbType != DbType.Snowflake)
        {
            return;
        }

        var loaded = await _credentialsManager.LoadCredentialsAsync(credentialsId);
        if (loaded is not BaseSnowflakeCredentials sfCredentials)
        {
            return;
        }

        // CommonTags is locked because logins and telemetry uploads may touch the shared tag
        // dictionary concurrently.
        lock (_telemetryService.CommonTags)
        {
            // Empty values are skipped, so tags from an earlier credential remain in place rather
            // than being cleared.
            if (!string.IsNullOrEmpty(sfCredentials.Account))
            {
                _telemetryService.CommonTags["snowflakeAccountId"] = sfCredentials.Account;
            }

            if (!string.IsNullOrEmpty(sfCredentials.Username))
            {
                _telemetryService.CommonTags["snowflakeUser"] = sfCredentials.Username;
            }
        }

        _logger.LogInformation(
            "Telemetry metadata set — Account: '{Account}', User: '{User}'",
            sfCredentials.Account,
            sfCredentials.Username);

        await ConfigureSnowflakeTelemetryTransportAsync(sfCredentials);
    }

    /// <summary>
    /// Configures the Snowflake driver telemetry connection with the credential's
    /// connection string and flushes queued events. Deliberately tolerates
    /// failures — they are logged and the current transport stays in place.
    /// </summary>
    private async Task ConfigureSnowflakeTelemetryTransportAsync(
        BaseSnowflakeCredentials credentials)
    {
        if (_snowflakeTelemetryConnection == null)
        {
            return;
        }

        try
        {
            // Any failure, including building the connection string, is caught below so a login
            // never fails because of telemetry.
            var connectionString = await credentials.ToConnectionString();
            await _snowflakeTelemetryConnection.ConfigureAsync(connectionString);
            // Flush queued (pre-authentication) events to Snowflake
            await _telemetryService.FlushAsync();
            _logger.LogInformation(
                "Snowflake driver telemetry configured — queued events will flush via TelemetryClient");
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Failed to configure Snowflake driver telemetry connection");
        }
    }

    /// <summary>
    /// Switches telemetry to the license-key API transport when a license key is active.
    /// Releases the Snowflake driver telemetry connection first,
    /// then swaps the switchable uploader.
    /// </summary>
    private async Task SwitchToAzureTelemetryTransportAsync()
    {
        // Step 1: Release the Snowflake driver telemetry connection first.
        if (_snowflakeTelemetryConnection != null)
        {
            // Released even when no uploader or URL is configured, so a licence session never
            // keeps the Snowflake driver transport.
            await _snowflakeTelemetryConnection.ReleaseAsync();
        }

        // Step 2: Swap the uploader — license-key events now use a fresh HTTP client.
        if (_switchableUploader == null || string.IsNullOrEmpty(_telemetryApiUrl))
        {
            return;
        }

        var newUploader = new TelemetryUploader(new Miberia.Common.TelemetryMonitor.Wrappers.HttpClient(), _telemetryApiUrl);
        _switchableUploader.SwitchTo(newUploader);

        _logger.LogInformation(
            "Telemetry transport switched to Azure API for license-key session");
    }
}
