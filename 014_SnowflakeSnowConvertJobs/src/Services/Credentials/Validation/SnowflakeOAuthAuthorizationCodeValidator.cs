using Snowflake.Data.Client;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Validation;

/// <summary>
/// Validates the shared <see cref="SnowflakeOAuthAuthCodeCredentials"/> fields that are specific to
/// OAuth Authorization Code authentication, together with the Snowflake connector version and the runtime
/// environment available in this process. This runs before the Snowflake connection is opened so the
/// interactive authorization ceremony starts only after local configuration is known to be usable.
/// </summary>
internal static class SnowflakeOAuthAuthorizationCodeValidator
{
    private const string UserTomlKey = "user";
    private const string ClientIdTomlKey = "oauth_client_id";
    private const string ClientSecretTomlKey = "oauth_client_secret";
    private const string ScopeTomlKey = "oauth_scope";
    private const string AuthorizationUrlTomlKey = "oauth_authorization_url";
    private const string TokenRequestUrlTomlKey = "oauth_token_request_url";
    private const string RedirectUriTomlKey = "oauth_redirect_uri";
    private const string ContainerEnvironmentVariable = "DOTNET_RUNNING_IN_CONTAINER";
    private const string X11DisplayEnvironmentVariable = "DISPLAY";
    private const string WaylandDisplayEnvironmentVariable = "WAYLAND_DISPLAY";

    /// <summary>
    /// The minimum Snowflake .NET connector version required for <see cref="SnowflakeAuthMethod.OAuthAuthorizationCode"/>.
    /// </summary>
    internal static readonly Version MinimumConnectorVersion = new(4, 8, 0);

    /// <summary>
    /// Validates an OAuth Authorization Code credential set using the loaded connector assembly version and
    /// the current runtime environment. See <see cref="Validate(SnowflakeOAuthAuthCodeCredentials, Version, OAuthInteractiveRuntimeStatus)"/> for the rule set.
    /// </summary>
    internal static void Validate(SnowflakeOAuthAuthCodeCredentials credentials)
        => Validate(credentials, ResolveConnectorVersion(), DetectInteractiveRuntimeStatus());

    /// <summary>
    /// Verifies that <paramref name="credentials"/> carries everything OAuth Authorization Code authentication
    /// requires: a resolved Snowflake user (<c>user</c> / <c>SNOWFLAKE_USER</c>), <see cref="SnowflakeOAuthAuthCodeCredentials.OAuthClientId"/>, <see cref="SnowflakeOAuthAuthCodeCredentials.OAuthClientSecret"/>,
    /// both-or-neither <see cref="SnowflakeOAuthAuthCodeCredentials.OAuthAuthorizationUrl"/> and <see cref="SnowflakeOAuthAuthCodeCredentials.OAuthTokenRequestUrl"/> (with an HTTPS requirement and a
    /// required <see cref="SnowflakeOAuthAuthCodeCredentials.OAuthScope"/> for external endpoints), and any explicit <see cref="SnowflakeOAuthAuthCodeCredentials.OAuthRedirectUri"/> loopback override.
    /// It also checks the loaded Snowflake connector version and this process's interactive runtime so an
    /// unsupported command stays local, non-interactive, and easy to correct.
    /// </summary>
    internal static void Validate(SnowflakeOAuthAuthCodeCredentials credentials, Version connectorVersion, OAuthInteractiveRuntimeStatus runtimeStatus)
    {
        // Only the reference arguments are null-checked; runtimeStatus is an enum, and any value
        // other than Container or HeadlessLinux is treated as interactive.
        ArgumentNullException.ThrowIfNull(credentials);
        ArgumentNullException.ThrowIfNull(connectorVersion);

        // Checks run cheapest-to-fix first and stop at the first failure, so the user sees one
        // actionable message at a time, starting with missing fields.
        ValidateUsername(credentials.Username);
        ValidateClientRegistration(credentials);
        // The returned flag feeds the redirect check, so endpoints must be validated before the
        // redirect URI: with external endpoints the redirect becomes mandatory and its error text
        // changes.
        bool usesExternalEndpoints = ValidateExternalEndpointsAndScope(credentials);
        ValidateRedirectUri(credentials.OAuthRedirectUri, usesExternalEndpoints);
        ValidateConnectorVersion(connectorVersion);
        ValidateInteractiveRuntime(runtimeStatus);
    }

    /// <summary>
    /// Resolves the Snowflake connector version once at the SnowConvert composition edge. The validator and
    /// verification service receive the resulting number directly instead of searching for connector
    /// assemblies in domain code.
    /// </summary>
    internal static Version ResolveConnectorVersion()
        => typeof(SnowflakeDbConnection).Assembly.GetName().Version ?? new Version(0, 0, 0);

    /// <summary>
    /// Classifies the current process environment once at the SnowConvert composition edge. The validator and
    /// verification service receive the resulting value directly instead of reading environment variables in
    /// domain code.
    /// </summary>
    internal static OAuthInteractiveRuntimeStatus DetectInteractiveRuntimeStatus()
        => DetectInteractiveRuntimeStatus(OperatingSystem.IsLinux(), Environment.GetEnvironmentVariable);

    /// <summary>
    /// Classifies whether this process has any form of a display for the interactive part of authentication.
    /// On Windows and macOS a desktop session is always present. On Linux a container runtime never is, while
    /// a plain Linux process needs either X11 (<c>DISPLAY</c>) or Wayland (<c>WAYLAND_DISPLAY</c>). Values are
    /// injected for environment detection tests without changing the current process.
    /// </summary>
    internal static OAuthInteractiveRuntimeStatus DetectInteractiveRuntimeStatus(
        bool isLinux,
        Func<string, string?> getEnvironmentVariable)
    {
        // The container check comes before the display check, so a container reports Container
        // even when DISPLAY or WAYLAND_DISPLAY is set. Only "true" in any casing counts; "1" or
        // "yes" does not.
        if (string.Equals(getEnvironmentVariable(ContainerEnvironmentVariable), "true", StringComparison.OrdinalIgnoreCase))
        {
            return OAuthInteractiveRuntimeStatus.Container;
        }

        // On non-Linux platforms the display variables are never consulted, so Windows and macOS
        // are always Interactive unless flagged as a container.
        if (isLinux
            && string.IsNullOrEmpty(getEnvironmentVariable(X11DisplayEnvironmentVariable))
            && string.IsNullOrEmpty(getEnvironmentVariable(WaylandDisplayEnvironmentVariable)))
        {
            return OAuthInteractiveRuntimeStatus.HeadlessLinux;
        }

        return OAuthInteractiveRuntimeStatus.Interactive;
    }

    private static void ValidateUsername(string? username)
    {
        // Whitespace-only counts as missing, the same as null or empty.
        if (string.IsNullOrWhiteSpace(username))
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"OAuth Authorization Code authentication requires '{UserTomlKey}' for connector-managed token caching. ") +
                $"Set it to the Snowflake user that completes the browser sign-in.");
        }
    }

    private static void ValidateClientRegistration(SnowflakeOAuthAuthCodeCredentials credentials)
    {
        if (string.IsNullOrWhiteSpace(credentials.OAuthClientId))
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"OAuth Authorization Code authentication requires '{ClientIdTomlKey}'. ") +
                $"Set it to the application (client) ID registered with your identity provider.");
        }

        if (string.IsNullOrWhiteSpace(credentials.OAuthClientSecret))
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"OAuth Authorization Code authentication requires '{ClientSecretTomlKey}'. ") +
                $"Set it to the client secret issued for that registered application.");
        }
    }

    private static bool ValidateExternalEndpointsAndScope(SnowflakeOAuthAuthCodeCredentials credentials)
    {
        // Whitespace-only URLs count as absent, so a blank pair means the built-in endpoints are
        // used rather than raising an HTTPS error.
        bool hasAuthorizationUrl = !string.IsNullOrWhiteSpace(credentials.OAuthAuthorizationUrl);
        bool hasTokenRequestUrl = !string.IsNullOrWhiteSpace(credentials.OAuthTokenRequestUrl);
        if (!hasAuthorizationUrl && !hasTokenRequestUrl)
        {
            return false;
        }

        // Exactly one endpoint set is rejected; after this point both are non-blank, which is what
        // makes the null-forgiving operators below hold.
        if (hasAuthorizationUrl != hasTokenRequestUrl)
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"'{AuthorizationUrlTomlKey}' and '{TokenRequestUrlTomlKey}' must be set together. ") +
                $"Set the missing endpoint, or remove both to use the Snowflake built-in OAuth endpoints.");
        }

        RequireHttpsEndpoint(credentials.OAuthAuthorizationUrl!, AuthorizationUrlTomlKey, "authorization");
        RequireHttpsEndpoint(credentials.OAuthTokenRequestUrl!, TokenRequestUrlTomlKey, "token");

        // Scope is required only on the external-endpoint path; with built-in endpoints it is
        // never checked.
        if (string.IsNullOrWhiteSpace(credentials.OAuthScope))
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"OAuth Authorization Code authentication requires '{ScopeTomlKey}' when external 'oauth_authorization_url' and '{TokenRequestUrlTomlKey}' endpoints are configured. ") +
                $"Set it to the scope string your identity provider expects for the Snowflake application.");
        }

        return true;
    }

    private static void RequireHttpsEndpoint(string value, string tomlKey, string endpointDescription)
    {
        // A relative URL fails TryCreate with UriKind.Absolute, and an absolute http URL fails the
        // scheme check; both produce the same message.
        if (!Uri.TryCreate(value, UriKind.Absolute, out Uri? endpointUri)
            || endpointUri.Scheme != Uri.UriSchemeHttps)
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"'{tomlKey}' must be an absolute HTTPS URL. ") +
                $"Set it to the {endpointDescription} endpoint of your identity provider.");
        }
    }

    private static void ValidateRedirectUri(string? redirectUri, bool usesExternalEndpoints)
    {
        // With external endpoints, null and blank are both errors here; without them, null means
        // "use the default" and returns below.
        if (usesExternalEndpoints && string.IsNullOrWhiteSpace(redirectUri))
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"OAuth Authorization Code authentication requires a non-empty fixed loopback '{RedirectUriTomlKey}' when external 'oauth_authorization_url' and '{TokenRequestUrlTomlKey}' endpoints are configured. Set it to the exact loopback URI registered with your identity provider, such as http://127.0.0.1:8080/."));
        }

        if (redirectUri is null)
        {
            return;
        }

        // Reached only when the value is non-null: an explicitly blank override is rejected rather
        // than treated as unset.
        if (string.IsNullOrWhiteSpace(redirectUri))
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"'{RedirectUriTomlKey}' cannot be empty or whitespace. Remove it to use the Snowflake-hosted OAuth default, or set an absolute loopback URI."));
        }

        if (!Uri.TryCreate(redirectUri, UriKind.Absolute, out Uri? redirectUriParsed)
            || (redirectUriParsed.Scheme != Uri.UriSchemeHttp && redirectUriParsed.Scheme != Uri.UriSchemeHttps))
        {
            string remediation = usesExternalEndpoints
                ? "Set it to the exact absolute loopback URI registered with your identity provider, such as http://127.0.0.1:8080/."
                : "Remove the override to use the Snowflake-hosted OAuth loopback address automatically.";
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"'{RedirectUriTomlKey}' must be an absolute HTTP or HTTPS URL. ") + remediation);
        }

        if (!redirectUriParsed.IsLoopback)
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"'{RedirectUriTomlKey}' must point at a loopback address such as http://127.0.0.1:8080/ or http://localhost:8080/. ") +
                $"Register that exact URI on your identity provider application.");
        }
    }

    private static void ValidateConnectorVersion(Version connectorVersion)
    {
        // Version comparison is component-wise, so 4.7.9 fails and 4.8.0 or 4.10.0 pass. The 0.0.0
        // fallback from ResolveConnectorVersion always fails this check.
        if (connectorVersion < MinimumConnectorVersion)
        {
            throw new NotSupportedException(
                FormattableString.Invariant(
                    $"OAuth Authorization Code authentication requires Snowflake.Data {MinimumConnectorVersion} ") +
                $"or newer, but version {connectorVersion} is loaded. Upgrade the Snowflake .NET connector.");
        }
    }

    private static void ValidateInteractiveRuntime(OAuthInteractiveRuntimeStatus runtimeStatus)
    {
        // Any status not listed maps to null and passes, so a newly added enum member is treated
        // as interactive unless a case is added here.
        string? reason = runtimeStatus switch
        {
            OAuthInteractiveRuntimeStatus.Container => "this container runtime provides neither",
            OAuthInteractiveRuntimeStatus.HeadlessLinux => "no graphical session was detected (neither DISPLAY nor WAYLAND_DISPLAY is set)",
            _ => null
        };

        if (reason is null)
        {
            return;
        }

        throw new NotSupportedException(
            FormattableString.Invariant(
                $"The '{EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.OAuthAuthorizationCode)}' authenticator opens a browser ") +
            $"and listens on a loopback address, but {reason}. Run the command from a desktop session, or switch " +
            $"to a non-interactive authenticator such as 'programmatic_access_token' or 'snowflake_jwt'.");
    }
}
