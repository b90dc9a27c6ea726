using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Cli.Services.Connection;

public class ConnectionResolver : IConnectionResolver
{
    /// <summary>
    /// Fallback display name used in resolution-failure messages when no connection
    /// name was given and the default connection is unusable.
    /// </summary>
    private const string DefaultConnectionDisplayName = "default";

    /// <summary>
    /// Placeholder rendered into failure and diagnostic messages when a Snowflake
    /// credential field is missing.
    /// </summary>
    private const string MissingCredentialValuePlaceholder = "unknown";

    /// <summary>
    /// Final fallback for the failure message when the connection test returned no
    /// description, so consumers of <see cref="IConnectionResolver.TestConnectionAsync"/>
    /// never see a null message.
    /// </summary>
    private const string ConnectionTestFailedFallbackMessage = "Connection test failed";

    #region Error context keys

    /// <summary>
    /// Error-context key for the database type attached to connection-test failure messages.
    /// </summary>
    private const string ErrorContextKeyDatabaseType = "Database Type";

    /// <summary>
    /// Error-context key for the connection being tested, attached to the
    /// connection-test failure messages.
    /// </summary>
    private const string ErrorContextKeyConnectionName = "Connection Name";

    /// <summary>
    /// Error-context key for the error message returned by the connection test.
    /// </summary>
    private const string ErrorContextKeyErrorMessage = "Error Message";

    /// <summary>
    /// Error-context key for the connection name in connection-resolution failures.
    /// </summary>
    private const string ErrorContextKeyConnectionNameParam = "connectionName";

    /// <summary>
    /// Error-context key for the database type in connection-resolution failures.
    /// Pairs with <see cref="ErrorContextKeyConnectionNameParam"/>.
    /// </summary>
    private const string ErrorContextKeyDatabaseTypeParam = "DatabaseType";

    /// <summary>
    /// Error-context key bound by <see cref="TryBuildWarehouseNotAuthorizedAsync"/> so the
    /// CNX0038 message can name the warehouse the user attempted to connect through.
    /// </summary>
    private const string ErrorContextKeyWarehouseParam = "warehouse";

    /// <summary>
    /// Error-context key bound by <see cref="TryBuildWarehouseNotAuthorizedAsync"/> so the
    /// CNX0038 message can name the role the user attempted to connect through. Falls back to
    /// <see cref="MissingCredentialValuePlaceholder"/> when the credentials carry no role.
    /// </summary>
    private const string ErrorContextKeyRoleParam = "role";

    /// <summary>
    /// Vendor error code emitted by Snowflake when the connecting role is not authorized
    /// to use the warehouse. This is an access problem rather than a driver defect, so it
    /// is reported distinctly from a genuine driver failure.
    /// </summary>
    private const string SnowflakeWarehouseNotAuthorizedVendorCode = "390201";

    /// <summary>
    /// Credential field name for the Snowflake warehouse, used in override logging.
    /// </summary>
    private const string SnowflakeCredentialFieldWarehouse = "warehouse";

    /// <summary>
    /// Credential field name for the Snowflake schema. See
    /// <see cref="SnowflakeCredentialFieldWarehouse"/>.
    /// </summary>
    private const string SnowflakeCredentialFieldSchema = "schema";

    /// <summary>
    /// Credential field name for the Snowflake role. See
    /// <see cref="SnowflakeCredentialFieldWarehouse"/>.
    /// </summary>
    private const string SnowflakeCredentialFieldRole = "role";

    /// <summary>
    /// Credential field name for the Snowflake database. See
    /// <see cref="SnowflakeCredentialFieldWarehouse"/>.
    /// </summary>
    private const string SnowflakeCredentialFieldDatabase = "database";

    #endregion

    #region Log messages

    /// <summary>
    /// Debug log fired when an explicitly named connection is loaded. Matches
    /// <c>LogDebug</c> argument binding (<b>dbType</b>, <b>connectionName</b>).
    /// </summary>
    private const string LogUsingNamedConnection = "Using {DbType} connection: {Name}";

    /// <summary>
    /// Debug log fired when resolution falls through to the default connection.
    /// Matches <c>LogDebug</c> argument binding (<b>dbType</b>).
    /// </summary>
    private const string LogUsingDefaultConnection = "Using default {DbType} connection";

    /// <summary>
    /// Debug log fired by TestConnectionAsync after a successful test. Matches
    /// <c>LogDebug</c> argument binding (<b>dbType</b>, <b>connectionId</b>).
    /// </summary>
    private const string LogConnectionTestPassed = "Connection test passed for {DbType} connection: {Id}";

    /// <summary>
    /// Debug log fired when the Snowflake driver rejects the connection because the
    /// configured warehouse is not authorized for the configured role. Emitted alongside
    /// the CNX0038 failure. Matches <c>LogDebug</c> argument binding
    /// (<b>warehouse</b>, <b>role</b>, <b>id</b>).
    /// </summary>
    private const string LogWarehouseNotAuthorized = "Connection test failed on warehouse authorization: warehouse {Warehouse}, role {Role}, connection {Id}";

    /// <summary>
    /// Debug log emitted whenever Snowflake connection info is built. Uses
    /// <see cref="MissingCredentialValuePlaceholder"/> when a credential field is absent.
    /// Matches <c>LogDebug</c> argument binding (<b>connectionId</b>,
    /// <b>account</b>, <b>username</b>).
    /// </summary>
    private const string LogResolvedSnowflakeMetadata = "Resolved Snowflake connection metadata: {Id}, account: {AccountId}, user: {Username}";

    /// <summary>
    /// Warning log fired when the credentials manager cannot register an overridden
    /// credential set. Non-fatal: the resolver proceeds with the credentials anyway.
    /// Matches <c>LogWarning</c> argument binding (<b>error</b>).
    /// </summary>
    private const string LogRegisterTemporaryCredentialsFailed = "Failed to register temporary credentials: {Error}";

    /// <summary>
    /// Information log emitted after the registration of an overridden credential set
    /// has been attempted. Matches <c>LogInformation</c> argument binding (<b>connectionId</b>).
    /// </summary>
    private const string LogTemporaryOverridesApplied = "Temporary credential overrides applied for connection {ConnectionId}";

    /// <summary>
    /// Per-field override log message (<b>fieldName</b>, <b>value</b>).
    /// </summary>
    private const string LogAppliedFieldOverride = "Applied temporary {FieldName} override: {Value}";

    #endregion

    private readonly ITomlCredentialsManager credentialsManager;
    private readonly SnowflakeConnectionsProvider snowflakeConnectionsProvider;
    private readonly IKerberosPreflightService kerberosPreflight;
    private readonly IProjectService projectService;
    private readonly IProfileService profileService;
    private readonly GlobalOptions globalOptions;
    private readonly ILogger<ConnectionResolver> logger;

    public ConnectionResolver(
        ITomlCredentialsManager credentialsManager,
        SnowflakeConnectionsProvider snowflakeConnectionsProvider,
        IKerberosPreflightService kerberosPreflight,
        IProjectService projectService,
        IProfileService profileService,
        GlobalOptions globalOptions,
        ILogger<ConnectionResolver> logger)
    {
        this.credentialsManager = credentialsManager;
        this.snowflakeConnectionsProvider = snowflakeConnectionsProvider;
        this.kerberosPreflight = kerberosPreflight;
        this.projectService = projectService;
        this.profileService = profileService;
        this.globalOptions = globalOptions;
        this.logger = logger;
    }

    /// <inheritdoc />
    public async Task<Result<string>> ResolveConnectionIdAsync(string connectionName, DbType dbType)
    {
        var credentialsResult = dbType == DbType.Snowflake
            ? await LoadSnowflakeCredentialsByNameOrDefaultAsync(connectionName)
            : await LoadSourceCredentialsByNameOrDefaultAsync(connectionName, dbType);

        if (!credentialsResult.Ok)
        {
            return Result<string>.Failure(credentialsResult.Error);
        }

        // The caller receives the credential Id, not the name that was looked up.
        return Result<string>.Success(credentialsResult.Data.Id);
    }

    private async Task<Result<DbCredentials>> LoadSnowflakeCredentialsByNameOrDefaultAsync(string? connectionName)
    {
        if (!string.IsNullOrEmpty(connectionName))
        {
            return await LoadNamedCredentialsAsync(connectionName, DbType.Snowflake, ScErrors.Connection.SnowflakeConnectionNameNotFound, ScErrors.Connection.SnowflakeConnectionIdNotFound);
        }

        var defaultCredentialsInstance = await credentialsManager.GetDefaultCredentials(DbType.Snowflake);
        // SFA0003 takes precedence whenever a connection file exists. This holds both when no
        // default was found and when the default has no Id.
        if (defaultCredentialsInstance?.Id == null)
        {
            // When a connection file exists, point the failure at that file (SFA0003)
            // rather than reporting that no connections are defined.
            if (snowflakeConnectionsProvider.AnyConnectionFileExists())
            {
                return Result<DbCredentials>.Failure(ScErrors.SnowflakeAuthentication.NoDefaultConnectionSelected);
            }

            // No connection file at all — the generic defaults failure is accurate.
            var connectionIdNotFoundContext = new (string, object)[]
            {
                (ErrorContextKeyConnectionNameParam, DefaultConnectionDisplayName),
                (ErrorContextKeyDatabaseTypeParam, DbType.Snowflake),
            };
            // A missing record maps to CNX0010, while a record without an Id maps to CNX0011. The
            // same split is used by the source path with CNX0012 and CNX0013.
            string connectionIdNotFoundCodeName = defaultCredentialsInstance == null ? ScErrors.Connection.SnowflakeConnectionNameNotFound : ScErrors.Connection.SnowflakeConnectionIdNotFound;
            return Result<DbCredentials>.Failure(connectionIdNotFoundCodeName, connectionIdNotFoundContext);
        }

        logger.LogDebug(LogUsingDefaultConnection, DbType.Snowflake);
        return Result<DbCredentials>.Success(defaultCredentialsInstance);
    }

    private async Task<Result<DbCredentials>> LoadSourceCredentialsByNameOrDefaultAsync(string? connectionName, DbType dbType)
    {
        if (!string.IsNullOrEmpty(connectionName))
        {
            return await LoadNamedCredentialsAsync(connectionName, dbType, ScErrors.Connection.SourceConnectionNameNotFound, ScErrors.Connection.SourceConnectionIdNotFound);
        }

        var defaultCredentialsInstance = await credentialsManager.GetDefaultCredentials(dbType);
        if (defaultCredentialsInstance?.Id == null)
        {
            var connectionIdNotFoundContext = new (string, object)[]
            {
                (ErrorContextKeyConnectionNameParam, DefaultConnectionDisplayName),
                (ErrorContextKeyDatabaseTypeParam, dbType),
            };
            string connectionIdNotFoundCodeName = defaultCredentialsInstance == null ? ScErrors.Connection.SourceConnectionNameNotFound : ScErrors.Connection.SourceConnectionIdNotFound;
            return Result<DbCredentials>.Failure(connectionIdNotFoundCodeName, connectionIdNotFoundContext);
        }

        logger.LogDebug(LogUsingDefaultConnection, dbType);

        return Result<DbCredentials>.Success(defaultCredentialsInstance);
    }

    /// <summary>
    /// Resolves a non-empty <paramref name="connectionName"/> against the named-credentials
    /// store, returning the matching credential set or a failure:
    /// <paramref name="nameNotFoundError"/> when no credential set is registered under the
    /// name, and <paramref name="idNotFoundError"/> when the record exists but carries no
    /// usable Id. Shared by the Snowflake and source-dialect resolution paths.
    /// </summary>
    private async Task<Result<DbCredentials>> LoadNamedCredentialsAsync(
        string connectionName,
        DbType dbType,
        string nameNotFoundError,
        string idNotFoundError)
    {
        var credentials = await credentialsManager.LoadCredentialsAsync(Qualify(connectionName, dbType));
        if (credentials?.Id == null)
        {
            var connectionNotFoundContext = new (string, object)[]
            {
                (ErrorContextKeyConnectionNameParam, connectionName),
                (ErrorContextKeyDatabaseTypeParam, dbType),
            };
            // null means nothing is registered under the name. A non-null record with a null Id is
            // the "record exists but unusable" case.
            string connectionNotFoundCodeName = credentials == null ? nameNotFoundError : idNotFoundError;
            return Result<DbCredentials>.Failure(connectionNotFoundCodeName, connectionNotFoundContext);
        }

        logger.LogDebug(LogUsingNamedConnection, dbType, connectionName);
        return Result<DbCredentials>.Success(credentials);
    }

    /// <inheritdoc />
    public Task<Result<string>> ResolveSnowflakeConnectionAsync(string? connectionName)
    {
        return ResolveConnectionIdAsync(connectionName, DbType.Snowflake);
    }

    /// <inheritdoc />
    public async Task<Result<(string ConnectionId, DbType DbType)>> ResolveSourceConnectionAsync(
        string? connectionName,
        SourceDialect? sourceDialect,
        ProjectMetadata? projectMetadata = null,
        string? projectRoot = null)
    {
        // Step 1: resolve the active profile. The profile supplies the source connection only when
        // no connection was given or when it names the same connection that was requested.
        ActiveProfile? activeProfile = null;
        bool profileProvidedConnection = false;
        // The profile is resolved when no connection name was given, or when a profile was named
        // explicitly. In the second case an unresolvable profile fails the command even though a
        // connection name was supplied.
        if (string.IsNullOrEmpty(connectionName) || !string.IsNullOrWhiteSpace(globalOptions.ProfileName))
        {
            var profileResult = ResolveActiveProfile(projectRoot);
            if (!profileResult.Ok)
            {
                return Result<(string, DbType)>.Failure(profileResult.Error);
            }

            activeProfile = profileResult.Data;
            // A profile's source connection is adopted only when nothing was requested or it
            // equals the request. If a different name was requested, that name wins, and the
            // profile check in step 4 is skipped.
            if (!string.IsNullOrWhiteSpace(activeProfile?.Profile.SourceConnection)
                && (string.IsNullOrEmpty(connectionName) || connectionName == activeProfile.Profile.SourceConnection))
            {
                connectionName = activeProfile.Profile.SourceConnection;
                profileProvidedConnection = true;
            }
        }

        // Step 2: fall back to project metadata source-connection when the user supplied neither
        // --connection nor a profile — preserves the priority order: CLI flag > profile > project metadata > DB-type default
        if (string.IsNullOrEmpty(connectionName))
        {
            connectionName = projectMetadata?.SourceConnection;
        }

        // Step 3: normalize the SourceDialect into a DbType — fail fast when we cannot determine the
        // database type before touching credentials
        DbType? dbType = sourceDialect?.ToDbType();
        // This fails with PRJ0009 before any profile validation or credential lookup, because both
        // need a concrete database type.
        if (dbType == null)
        {
            return Result<(string, DbType)>.Failure(ScErrors.Project.InvalidSourceLanguage);
        }

        // Step 4: verify the connection actually exists in the profile's section; validated here
        // because by now dbType is known
        if (profileProvidedConnection && activeProfile != null)
        {
            var validationResult = await profileService.ValidateConnectionExistsAsync(
                activeProfile.Name,
                activeProfile.Profile.SourceConnection,
                dbType.Value);
            if (!validationResult.Ok)
            {
                return Result<(string, DbType)>.Failure(validationResult.Error!);
            }

            logger.LogDebug(
                "Source connection '{ConnectionName}' resolved from: profile '{ProfileName}'",
                connectionName,
                activeProfile.Name);
        }
        else if (!string.IsNullOrEmpty(connectionName))
        {
            logger.LogDebug(
                "Source connection '{ConnectionName}' resolved from: command/project defaults",
                connectionName);
        }

        // An empty name here makes the lookup fall back to the default connection for the resolved
        // database type.
        var connectionResult = await ResolveConnectionIdAsync(connectionName, dbType.Value);
        if (!connectionResult.Ok)
        {
            return Result<(string, DbType)>.Failure(connectionResult.Error);
        }

        return Result<(string, DbType)>.Success((connectionResult.Data, dbType.Value));
    }

    /// <inheritdoc />
    public async Task<Result> ResolveAndTestSourceConnectionAsync(
        string? connectionName,
        SourceDialect? sourceDialect,
        ProjectMetadata? projectMetadata = null,
        string? projectRoot = null)
    {
        var resolveResult = await ResolveSourceConnectionAsync(connectionName, sourceDialect, projectMetadata, projectRoot);
        if (!resolveResult.Ok)
        {
            return Result.Failure(resolveResult.Error);
        }

        return await TestConnectionAsync(resolveResult.Data.ConnectionId, resolveResult.Data.DbType);
    }

    /// <inheritdoc />
    public async Task<Result> TestConnectionAsync(string credentialsId, DbType dbType)
    {
        // Source connections run the Kerberos preflight check before the driver round-trip.
        bool isSnowflake = dbType == DbType.Snowflake;
        // The Kerberos preflight runs only for source connections, and only when the credentials
        // load. Missing credentials go straight to the driver test, which reports the generic
        // failure.
        if (!isSnowflake)
        {
            var credentials = await credentialsManager.LoadCredentialsAsync(Qualify(credentialsId, dbType));
            if (credentials != null)
            {
                var unreadablePrecheckResult = kerberosPreflight.Check(credentials, credentialsId);
                if (!unreadablePrecheckResult.Ok)
                {
                    return unreadablePrecheckResult;
                }
            }
        }

        // Ask the adapter for its verdict; its Error channel carries the failure description
        // that is surfaced to the user.
        var testResult = await credentialsManager.TestCredentialsByIdAsync(Qualify(credentialsId, dbType));

        if (!testResult.Ok)
        {
            // Snowflake-only: a vendor 390201 ("not authorized to connect to WAREHOUSE") means
            // the role lacks usage on the warehouse. Translate it into the dedicated CNX0038 with
            // the warehouse and role pulled from the credentials, before the generic failure.
            if (isSnowflake)
            {
                // Order matters here. The warehouse-authorization check runs first, then the
                // unreadable-private-key check, then the generic CNX0021 or CNX0025.
                var notAuthorized = await TryBuildWarehouseNotAuthorizedAsync(credentialsId, testResult.Error);
                if (notAuthorized != null)
                {
                    return notAuthorized;
                }

                // A private key the driver cannot read is reported as the dedicated CNX0045.
                if (SnowflakePrivateKeyUnreadable.IsPrivateKeyUnreadable(testResult.Error))
                {
                    var privateKeyUnreadableContext = new (string, object)[]
                    {
                        (ErrorContextKeyConnectionName, credentialsId),
                        (ErrorContextKeyErrorMessage, testResult.Error ?? ConnectionTestFailedFallbackMessage),
                    };
                    return Result.Failure(ScErrors.Connection.SnowflakePrivateKeyUnreadable, privateKeyUnreadableContext);
                }
            }

            var genericCode = isSnowflake ? ScErrors.Connection.TestSnowflakeCredentialsFailed : ScErrors.Connection.TestSourceCredentialsFailed;
            var extraContext = new (string, object)[]
            {
                (ErrorContextKeyDatabaseType, dbType),
                (ErrorContextKeyConnectionName, credentialsId),
                (ErrorContextKeyErrorMessage, testResult.Error ?? ConnectionTestFailedFallbackMessage),
            };
            return Result.Failure(genericCode, extraContext);
        }

        logger.LogDebug(LogConnectionTestPassed, dbType, credentialsId);
        return Result.Success();
    }

    /// <summary>
    /// Reclassifies a Snowflake driver failure as CNX0038 when the engine rejects the
    /// connection because the role configured on the credential set lacks USAGE on the
    /// configured warehouse (vendor code 390201). That is an access problem — the account
    /// is reachable, but the role cannot use the warehouse it was pointed at — not a driver
    /// defect.
    ///
    /// The check looks at the <paramref name="driverError"/> for the vendor code. The
    /// warehouse and role are pulled from the credential set so the translated message
    /// can name the exact pair that needs USAGE granted.
    /// </summary>
    /// <param name="credentialsId">Identifier the credential set is registered under.</param>
    /// <param name="driverError">
    /// Message returned by <c>TestCredentialsByIdAsync</c>, carrying the vendor
    /// code that identifies the root cause.
    /// </param>
    private async Task<Result?> TryBuildWarehouseNotAuthorizedAsync(string credentialsId, string? driverError)
    {
        if (!IndicatesWarehouseNotAuthorized(driverError))
        {
            return null;
        }

        // The "as" cast yields null for any credential shape that is not Snowflake. That returns
        // null, so the caller falls through to the generic code.
        var snowflakeCredentials = await credentialsManager.LoadCredentialsAsync(Qualify(credentialsId, DbType.Snowflake)) as BaseSnowflakeCredentials;

        // Without a warehouse on record we cannot build a meaningful CNX0038 — fall through
        // to the generic CNX0021 so the user still sees the upstream driver message.
        if (snowflakeCredentials == null || string.IsNullOrWhiteSpace(snowflakeCredentials.Warehouse))
        {
            return null;
        }

        // A missing role is rendered as the placeholder so the CNX0038 message and the log always
        // have a value to show.
        string connectedRole = string.IsNullOrWhiteSpace(snowflakeCredentials.Role)
            ? MissingCredentialValuePlaceholder
            : snowflakeCredentials.Role;
        logger.LogDebug(
            LogWarehouseNotAuthorized,
            snowflakeCredentials.Warehouse,
            connectedRole,
            credentialsId);

        var notAuthorizedContext = new (string, object)[]
        {
            (ErrorContextKeyWarehouseParam, snowflakeCredentials.Warehouse),
            (ErrorContextKeyRoleParam, connectedRole),
            (ErrorContextKeyConnectionName, credentialsId),
            (ErrorContextKeyErrorMessage, driverError ?? ConnectionTestFailedFallbackMessage),
        };
        return Result.Failure(ScErrors.Connection.SnowflakeWarehouseNotAuthorized, notAuthorizedContext);
    }

    /// <summary>
    /// Detects Snowflake's "role not authorized to use warehouse" driver error by
    /// looking for the vendor code (390201) in the message, and also requires that
    /// "warehouse" appears (case-insensitively) so an unrelated error that happens to
    /// contain "390201" does not trigger this branch.
    /// </summary>
    private static bool IndicatesWarehouseNotAuthorized(string? driverError)
    {
        // The vendor code is matched ordinally, while "warehouse" is matched case-insensitively.
        // The field-name constant doubles as the keyword, so renaming it changes this check.
        return driverError != null
               && driverError.Contains(SnowflakeWarehouseNotAuthorizedVendorCode, StringComparison.Ordinal)
               && driverError.Contains(SnowflakeCredentialFieldWarehouse, StringComparison.OrdinalIgnoreCase);
    }

    /// <inheritdoc />
    public async Task<Result<string>> ResolveAndTestConnectionAsync(string? connectionName, DbType dbType)
    {
        var connectionResult = await ResolveConnectionIdAsync(connectionName, dbType);
        if (!connectionResult.Ok)
        {
            return connectionResult;
        }

        var testResult = await TestConnectionAsync(connectionResult.Data, dbType);
        if (!testResult.Ok)
        {
            return Result<string>.Failure(testResult.Error);
        }

        return connectionResult;
    }

    /// <inheritdoc />
    public async Task<Result<SnowflakeConnectionInfo>> ResolveAndTestSnowflakeConnectionAsync(string? connectionName)
    {
        var credentialsResult = await LoadSnowflakeCredentialsByNameOrDefaultAsync(connectionName);
        if (!credentialsResult.Ok)
        {
            return Result<SnowflakeConnectionInfo>.Failure(credentialsResult.Error);
        }

        return await TestAndBuildSnowflakeInfoAsync(credentialsResult.Data);
    }

    /// <inheritdoc />
    public async Task<Result<SnowflakeConnectionInfo>> ResolveAndTestSnowflakeConnectionAsync<TSettings>(
        TSettings settings,
        ProjectMetadata projectMetadata,
        DbCredentials? preparedCredentials = null,
        string? projectRoot = null)
    {
        var credentialsResult = await ResolveSnowflakeCredentialsForCommandAsync(settings, projectMetadata, preparedCredentials, projectRoot);
        if (!credentialsResult.Ok)
        {
            return Result<SnowflakeConnectionInfo>.Failure(credentialsResult.Error);
        }

        return await TestAndBuildSnowflakeInfoAsync(credentialsResult.Data);
    }

    /// <inheritdoc />
    public async Task<Result<SnowflakeConnectionInfo>> ResolveSnowflakeConnectionMetadataAsync<TSettings>(
        TSettings settings,
        ProjectMetadata projectMetadata,
        string? projectRoot = null)
    {
        var credentialsResult = await ResolveSnowflakeCredentialsForCommandAsync(settings, projectMetadata, null, projectRoot);
        if (!credentialsResult.Ok)
        {
            return Result<SnowflakeConnectionInfo>.Failure(credentialsResult.Error);
        }

        return BuildSnowflakeConnectionInfo(credentialsResult.Data);
    }

    /// <inheritdoc />
    public async Task<Result<SnowflakeLocalResolution>> ResolveSnowflakeLocalResolutionAsync<TSettings>(
        TSettings settings,
        ProjectMetadata projectMetadata,
        string? projectRoot = null)
    {
        var credentialsResult = await PrepareSnowflakeCredentialsFromSettingsAsync(settings, projectMetadata, projectRoot);
        if (!credentialsResult.Ok)
        {
            return Result<SnowflakeLocalResolution>.Failure(credentialsResult.Error);
        }

        var credentials = credentialsResult.Data;
        var metadataResult = BuildSnowflakeConnectionInfo(credentials);
        if (!metadataResult.Ok)
        {
            return Result<SnowflakeLocalResolution>.Failure(metadataResult.Error);
        }

        // typed is null when the credentials are not a Snowflake subclass. The untyped set is
        // passed as well so callers still have it.
        var typed = credentials as BaseSnowflakeCredentials;
        return Result<SnowflakeLocalResolution>.Success(new SnowflakeLocalResolution(metadataResult.Data, typed, credentials));
    }

    private async Task<Result<DbCredentials>> ResolveSnowflakeCredentialsForCommandAsync<TSettings>(
        TSettings settings,
        ProjectMetadata projectMetadata,
        DbCredentials? preparedCredentials,
        string? projectRoot = null)
    {
        // Prepared credentials bypass profile, project-default and override handling entirely.
        // They are used exactly as passed in.
        if (preparedCredentials != null)
        {
            return Result<DbCredentials>.Success(preparedCredentials);
        }

        return await PrepareSnowflakeCredentialsFromSettingsAsync(settings, projectMetadata, projectRoot);
    }

    private async Task<Result<DbCredentials>> PrepareSnowflakeCredentialsFromSettingsAsync<TSettings>(
        TSettings settings,
        ProjectMetadata projectMetadata,
        string? projectRoot = null)
    {
        string connectionName = string.Empty;
        ActiveProfile? activeProfile = null;
        bool profileProvidedConnection = false;

        // Profile is needed both for connection resolution AND for credential overrides
        var explicitConnection = (settings as ISnowflakeConnectionSettings)?.Connection;
        // The profile is loaded even when "--connection" is given if a profile was named
        // explicitly. This follows the existing note that the profile also feeds credential
        // overrides.
        if (string.IsNullOrEmpty(explicitConnection) || !string.IsNullOrWhiteSpace(globalOptions.ProfileName))
        {
            var profileResult = ResolveActiveProfile(projectRoot);
            if (!profileResult.Ok)
            {
                return Result<DbCredentials>.Failure(profileResult.Error);
            }

            activeProfile = profileResult.Data;
        }

        if (!string.IsNullOrEmpty(explicitConnection))
        {
            connectionName = explicitConnection;

            // Check if it was resolved from command line or profile
            profileProvidedConnection = activeProfile?.Profile.SnowflakeConnection == connectionName;

            if (profileProvidedConnection)
            {
                logger.LogDebug(
                    "Snowflake connection '{ConnectionName}' resolved from: profile '{ProfileName}'",
                    connectionName,
                    activeProfile!.Name);
            }
            else
            {
                logger.LogDebug(
                    "Snowflake connection '{ConnectionName}' resolved from: command line",
                    connectionName);
            }
        }
        else if (!string.IsNullOrWhiteSpace(activeProfile?.Profile.SnowflakeConnection))
        {
            connectionName = activeProfile.Profile.SnowflakeConnection;
            profileProvidedConnection = true;
            logger.LogDebug(
                "Snowflake connection '{ConnectionName}' resolved from: profile '{ProfileName}'",
                connectionName,
                activeProfile.Name);
        }

        // Fall back to the project metadata's Snowflake connection name when the user
        // supplied neither --connection nor a profile — preserves the priority order:
        // CLI flag > profile > project metadata > TOML default.
        if (string.IsNullOrEmpty(connectionName))
        {
            if (!string.IsNullOrEmpty(projectMetadata?.SnowflakeConnection))
            {
                connectionName = projectMetadata.SnowflakeConnection;
                logger.LogDebug(
                    "Snowflake connection '{ConnectionName}' resolved from: project defaults",
                    connectionName);
            }
        }

        // Final step: fall through to the default TOML connection only when neither the user
        // nor the project configured a connection name
        if (string.IsNullOrEmpty(connectionName))
        {
            var defaultResult = snowflakeConnectionsProvider.GetDefaultConnection();
            if (!defaultResult.Ok)
            {
                return Result<DbCredentials>.Failure(defaultResult.Error);
            }

            // The default result can succeed with null Data. connectionName is then null, and the
            // empty-name check further down reports SFA0003 or CNX0010.
            connectionName = defaultResult.Data?.Id;
            logger.LogDebug(
                "Snowflake connection '{ConnectionName}' resolved from: default TOML connection",
                connectionName);
        }

        // Verify the connection actually exists in the profile's section, so
        // users see a clear failure instead of a downstream lookup miss
        if (profileProvidedConnection && activeProfile != null)
        {
            var validationResult = await profileService.ValidateConnectionExistsAsync(
                activeProfile.Name,
                activeProfile.Profile.SnowflakeConnection,
                DbType.Snowflake);
            if (!validationResult.Ok)
            {
                return Result<DbCredentials>.Failure(validationResult.Error!);
            }
        }

        // Reached when no name came from the command line, profile, project or default connection.
        // The SFA0003-over-CNX0010 choice mirrors the default-connection path.
        if (string.IsNullOrEmpty(connectionName))
        {
            // When a connection file exists, point the failure at that file (SFA0003)
            // instead of reporting that no connections are defined.
            return Result<DbCredentials>.Failure(snowflakeConnectionsProvider.AnyConnectionFileExists() ? ScErrors.SnowflakeAuthentication.NoDefaultConnectionSelected : ScErrors.Connection.SnowflakeConnectionNameNotFound);
        }

        // connectionName is non-empty at this point, so this always takes the named-lookup path
        // and never the default one.
        var credentialsResult = await LoadSnowflakeCredentialsByNameOrDefaultAsync(connectionName);
        if (!credentialsResult.Ok)
        {
            return Result<DbCredentials>.Failure(credentialsResult.Error);
        }

        var credentials = credentialsResult.Data;

        // STEP 1: Project defaults overwrite the loaded values for every field the project sets.
        bool projectDefaultsApplied = ApplyProjectDefaults(credentials, projectMetadata);

        // STEP 2: CLI overrides then assign every non-empty command-line value.
        if (settings is ISnowflakeCredentialOverrideSettings overrides && overrides.HasAnyOverrides)
        {
            // A schema coming from the project metadata must survive a --database override.
            bool schemaFromProject = !string.IsNullOrWhiteSpace(projectMetadata?.SnowflakeSchema);
            // Use "|=" rather than "||" so the override pass always runs and its result is merged
            // with the project pass. Registration then happens if either pass changed a field.
            projectDefaultsApplied |= ApplyCredentialOverrides(credentials, overrides, schemaFromProject);
        }

        // STEP 3: Register the changed credentials only when a value was applied.
        if (projectDefaultsApplied)
        {
            RegisterOverriddenCredentials(credentials);
        }

        return Result<DbCredentials>.Success(credentials);
    }

    /// <summary>
    /// Resolves the active profile via the project service (for project-local
    /// sections) and profile service (for project selection).
    /// </summary>
    private Result<ActiveProfile?> ResolveActiveProfile(string? projectRoot)
    {
        // Without an explicit root, the project root is searched for. The result may be null,
        // which is passed on to the profile service as is.
        string? effectiveProjectRoot = projectRoot ?? projectService.FindProjectRoot(null);
        return profileService.ResolveActiveProfile(effectiveProjectRoot, globalOptions.ProfileName);
    }

    /// <summary>
    /// Builds a Snowflake connection info result from credentials without testing.
    /// </summary>
    private Result<SnowflakeConnectionInfo> BuildSnowflakeConnectionInfo(DbCredentials credentials)
    {
        string? account = (credentials as BaseSnowflakeCredentials)?.Account;
        string? username = (credentials as BaseSnowflakeCredentials)?.Username;
        logger.LogDebug(
            LogResolvedSnowflakeMetadata,
            credentials.Id,
            account ?? MissingCredentialValuePlaceholder,
            username ?? MissingCredentialValuePlaceholder);
        // account and username can be null in the returned info. The placeholder is used only in
        // the log line.
        return Result<SnowflakeConnectionInfo>.Success(new SnowflakeConnectionInfo(credentials.Id, @account, @username));
    }

    /// <summary>
    /// Tests the credentials and returns connection info on success.
    /// </summary>
    private async Task<Result<SnowflakeConnectionInfo>> TestAndBuildSnowflakeInfoAsync(DbCredentials credentials)
    {
        var testResult = await TestConnectionAsync(credentials.Id, DbType.Snowflake);

        if (!testResult.Ok)
        {
            return Result<SnowflakeConnectionInfo>.Failure(testResult.Error);
        }

        return BuildSnowflakeConnectionInfo(credentials);
    }

    /// <summary>
    /// Applies the project's Snowflake warehouse, database, schema and role onto the
    /// credential set; every non-empty project value overwrites the loaded one.
    /// Returns true if any field was applied.
    /// </summary>
    private bool ApplyProjectDefaults(DbCredentials credentials, ProjectMetadata? projectMetadata)
    {
        // changed is always false here, so the result is decided only by the field applications
        // below.
        bool changed = false;
        if (projectMetadata == null
            || credentials is not BaseSnowflakeCredentials sf)
        {
            return false;
        }

        // Single "|" is deliberate: all four project fields are always applied. With "||" the
        // chain would stop at the first field that returns true, and the later fields would
        // silently keep their loaded values.
        return changed
               | ApplyOverrideField(SnowflakeCredentialFieldWarehouse, projectMetadata.SnowflakeWarehouse,
                   sf.Warehouse, v => sf.Warehouse = v, "project")
               | ApplyOverrideField(SnowflakeCredentialFieldDatabase, projectMetadata.SnowflakeDatabase,
                   sf.Database, v => sf.Database = v, "project")
               | ApplyOverrideField(SnowflakeCredentialFieldSchema, projectMetadata.SnowflakeSchema,
                   sf.Schema, v => sf.Schema = v, "project")
               | ApplyOverrideField(SnowflakeCredentialFieldRole, projectMetadata.SnowflakeRole,
                   sf.Role, v => sf.Role = v, "project");
    }

    /// <summary>
    /// Applies command-line overrides to the credentials for Snowflake connections.
    /// Only sets fields that are explicitly provided via CLI options.
    /// </summary>
    private bool ApplyCredentialOverrides(
        DbCredentials credentials,
        ISnowflakeCredentialOverrideSettings overrides,
        bool schemaFromProject = false)
    {
        if (credentials is not BaseSnowflakeCredentials snowflakeCredentials)
        {
            return false;
        }

        // A configured schema is dropped when --database switches to another database,
        // unless --schema is given as well or the schema comes from the project metadata.
        bool dropTomlSchemaOnDatabaseSwitch = !string.IsNullOrEmpty(overrides.Database)
            && !string.Equals(overrides.Database, snowflakeCredentials.Database, StringComparison.OrdinalIgnoreCase)
            && !schemaFromProject
            && string.IsNullOrEmpty(overrides.Schema)
            && !string.IsNullOrEmpty(snowflakeCredentials.Schema);

        bool result = false;
        result |= ApplyOverrideField(SnowflakeCredentialFieldWarehouse, overrides.Warehouse,
            snowflakeCredentials.Warehouse, v => snowflakeCredentials.Warehouse = v, "command");
        result |= ApplyOverrideField(SnowflakeCredentialFieldSchema, overrides.Schema,
            snowflakeCredentials.Schema, v => snowflakeCredentials.Schema = v, "command");
        result |= ApplyOverrideField(SnowflakeCredentialFieldRole, overrides.Role,
            snowflakeCredentials.Role, v => snowflakeCredentials.Role = v, "command");
        result |= ApplyOverrideField(SnowflakeCredentialFieldDatabase, overrides.Database,
            snowflakeCredentials.Database, v => snowflakeCredentials.Database = v, "command");

        // The drop happens after the setters and never clashes with a schema override, because the
        // flag requires "--schema" to be empty. It counts as a change, so the credentials get
        // registered.
        if (dropTomlSchemaOnDatabaseSwitch)
        {
            logger.LogDebug(
                "Dropping schema {Schema}: it was configured for another database, and the command overrides the database without one",
                snowflakeCredentials.Schema);
            snowflakeCredentials.Schema = null;
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Registers a temporary credential set produced by overrides.
    /// </summary>
    private void RegisterOverriddenCredentials(DbCredentials credentials)
    {
        // A registration failure is only logged as a warning. The credentials are still returned
        // and used, and the information log below is written in both cases.
        var registerResult = credentialsManager.RegisterTemporaryCredentials(credentials);
        if (!registerResult.Ok)
        {
            logger.LogWarning(LogRegisterTemporaryCredentialsFailed, registerResult.Error?.Message);
        }

        logger.LogInformation(LogTemporaryOverridesApplied, credentials.Id);
    }

    /// <summary>
    /// Applies a field override through the setter if the value is not null or empty.
    /// Returns true if the override was applied.
    /// </summary>
    private bool ApplyOverrideField(string fieldName, string? newValue, string currentValue, Action<string> setter, string source)
    {
        // An empty override counts as not supplied. This means neither the project nor the command
        // line can clear a field to empty through this path.
        if (string.IsNullOrEmpty(newValue))
        {
            return false;
        }

        setter(newValue);

        // currentValue only decides which debug message is written. It is captured before the
        // setter ran, so it holds the old value.
        if (!string.IsNullOrEmpty(currentValue))
        {
            logger.LogDebug(
                "Overriding {FieldName} from {Source} (was: {OldValue}, now: {NewValue})",
                fieldName, source, currentValue, newValue);
        }
        else
        {
            logger.LogDebug(
                "Applied {FieldName} from {Source}: {Value}",
                fieldName, source, newValue);
        }

        return true;
    }

    /// <inheritdoc />
    public async Task<string?> GetDatabaseFromConnectionAsync(string credentialsId, DbType dbType)
    {
        var credentials = await LoadCredentialsByQualifiedIdAsync(credentialsId, dbType);
        return TryGetDatabaseName(credentials);
    }

    /// <inheritdoc />
    public async Task<string?> GetServerFromConnectionAsync(string credentialsId, DbType dbType)
    {
        var credentials = await LoadCredentialsByQualifiedIdAsync(credentialsId, dbType);
        return TryGetServerIdentifier(credentials);
    }

    /// <inheritdoc />
    public async Task<string?> GetAccountFromConnectionAsync(string credentialsId, DbType dbType)
    {
        var credentials = await LoadCredentialsByQualifiedIdAsync(credentialsId, dbType);
        // Non-Snowflake credentials, or no credentials at all, yield null.
        return (credentials as BaseSnowflakeCredentials)?.Account;
    }

    /// <summary>
    /// Reads the connection-level default database name off a <see cref="DbCredentials"/>
    /// instance. Maps each DB-type-specific credentials subclass to its own field name
    /// because Snowflake/Redshift/Postgres/SQL Server use <c>Database</c>, while Oracle
    /// uses <c>ServiceName</c> and BigQuery uses <c>Project</c>. Returns null for any
    /// other credential shape.
    /// </summary>
    private static string? TryGetDatabaseName(DbCredentials credentials)
    {
        // Credential shapes not listed here return null rather than failing, so callers must
        // handle a missing database name.
        return credentials switch
        {
            BaseSnowflakeCredentials s => s.Database,
            BaseSqlServerCredentials ss => ss.Database,
            BaseAzureSynapseCredentials syn => syn.Database,
            RedshiftStandardCredentials r => r.Database,
            RedshiftIamProvisionedClusterCredentials ric => ric.Database,
            RedshiftIamServerlessCredentials ris => ris.Database,
            PostgresqlStandardCredentials p => p.Database,
            BaseOracleCredentials o => o.ServiceName,
            BaseBigQueryCredentials b => b.Project,
            _ => null,
        };
    }

    /// <summary>
    /// Reads the source server identifier — the connection target — off a
    /// <see cref="DbCredentials"/> instance. Each subclass stores it in a different field
    /// (account, URL, host, cluster id, or workgroup). Returns null when the credential
    /// shape does not expose a connection-identifying field.
    /// </summary>
    private static string? TryGetServerIdentifier(DbCredentials credentials)
    {
        return credentials switch
        {
            BaseSnowflakeCredentials s => s.Account,
            BaseSqlServerCredentials ss => ss.ServerUrl,
            BaseAzureSynapseCredentials syn => syn.ServerUrl,
            RedshiftStandardCredentials r => r.Host,
            RedshiftIamProvisionedClusterCredentials ric => ric.ClusterId,
            RedshiftIamServerlessCredentials ris => ris.Workgroup,
            PostgresqlStandardCredentials p => p.Host,
            // Oracle picks the identifier by net service mode: the TNS alias, the descriptor
            // host, or the plain host.
            BaseOracleCredentials o => o.NetServiceMode switch
            {
                OracleNetServiceMode.Alias => o.TnsAlias?.Trim(),
                OracleNetServiceMode.ConnectDescriptor => o.DescriptorHost,
                _ => o.Host,
            },
            _ => null,
        };
    }

    #region DbType-scoped credential operations

    /// <summary>
    /// Wraps a raw connection Id in the <see cref="QualifiedCredentialsId"/> envelope
    /// that <see cref="ITomlCredentialsManager"/> consumes, pinning the lookup to the
    /// supplied database type.
    /// </summary>
    private static QualifiedCredentialsId Qualify(string id, DbType dbType)
        => new() { DbType = dbType, Id = id };

    /// <summary>
    /// Loads the credentials manager's entry for the supplied database type + Id pair, or
    /// returns <c>null</c> when nothing is registered under it.
    /// </summary>
    private Task<DbCredentials?> LoadCredentialsByQualifiedIdAsync(string credentialsId, DbType dbType)
        => credentialsManager.LoadCredentialsAsync(Qualify(credentialsId, dbType));

    #endregion
}
