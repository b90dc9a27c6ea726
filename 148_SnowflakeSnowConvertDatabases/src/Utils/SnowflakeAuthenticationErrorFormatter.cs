using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Utils;

/// <summary>
/// Produces a sanitized authentication failure message and appends guidance for the
/// authenticator in use when the cause is recognizable.
/// </summary>
public static partial class SnowflakeAuthenticationErrorFormatter
{
    private static readonly string[] RedirectFailureMarkers =
    [
        "redirect_uri",
        "redirect uri",
        "reply url",
        "aadsts50011",
        "redirect mismatch",
        "redirect_mismatch",
        "redirect-mismatch",
        "redirect-uri-mismatch"
    ];

    private const string Redacted = "***REDACTED***";
    private const string ExternalBrowserAuthenticator = "externalbrowser";
    private const string AuthorizationCodeAuthenticator = "oauth_authorization_code";

    private const string ExternalBrowserGuidance =
        "The 'externalbrowser' authenticator completes SAML browser single sign-on, which does not " +
        "complete an OIDC federated sign-in. If this account federates to an OIDC identity provider " +
        "such as Microsoft Entra ID, select the 'oauth_authorization_code' authenticator and " +
        "configure its OAuth client registration.";

    private const string RedirectRegistrationGuidance =
        "This failure involves the OAuth browser callback. Register the exact loopback redirect URI " +
        "this connection uses — the 'oauth_redirect_uri' value, for example http://127.0.0.1:8080/ — " +
        "on the identity provider application, matching its scheme, host, port and path exactly.";

    /// <summary>
    /// Renders the full driver error with credentials, tokens, URL user info and URL query strings
    /// redacted, adds the Snowflake error code and SQL state when available, and appends guidance
    /// when the cause is recognizable.
    /// </summary>
    public static string Format(string? authenticator, Exception exception)
    {
        ArgumentNullException.ThrowIfNull(exception);

        var flattened = ExceptionUtils.FlattenException(exception);
        var mentionsRedirectFailure = MentionsRedirectFailure(flattened);

        var message = new StringBuilder(Sanitize(flattened));

        if (ExceptionUtils.GetInnermostSnowflakeDbException(exception) is { } sfDbException)
        {
            message.Append(
                $" (Snowflake Error Code: {sfDbException.ErrorCode}, " +
                $"SQL State: {sfDbException.SqlState})");
        }

        var guidance = ResolveGuidance(authenticator, mentionsRedirectFailure);
        if (guidance is not null)
        {
            message.Append(' ').Append(guidance);
        }

        return message.ToString();
    }

    /// <summary>
    /// Reports whether the authenticator is one of the browser-based sign-in flows
    /// (oauth_authorization_code or externalbrowser).
    /// </summary>
    public static bool RequiresSafeHandling(string? authenticator)
    {
        var normalized = authenticator?.Trim() ?? string.Empty;
        return string.Equals(normalized, AuthorizationCodeAuthenticator, StringComparison.OrdinalIgnoreCase)
            || string.Equals(normalized, ExternalBrowserAuthenticator, StringComparison.OrdinalIgnoreCase);
    }

    // SAML browser single sign-on (externalbrowser) and the native OAuth browser flow
    // (oauth_authorization_code) are different mechanisms that are easy to mix up; only a failure
    // that actually involves the redirect warrants the redirect-registration advice.
    private static string? ResolveGuidance(string? authenticator, bool mentionsRedirectFailure)
    {
        var normalized = authenticator?.Trim() ?? string.Empty;

        if (string.Equals(normalized, ExternalBrowserAuthenticator, StringComparison.OrdinalIgnoreCase))
        {
            return ExternalBrowserGuidance;
        }

        if (string.Equals(normalized, AuthorizationCodeAuthenticator, StringComparison.OrdinalIgnoreCase)
            && mentionsRedirectFailure)
        {
            return RedirectRegistrationGuidance;
        }

        return null;
    }

    private static bool MentionsRedirectFailure(string text)
        => RedirectFailureMarkers.Any(marker => text.Contains(marker, StringComparison.OrdinalIgnoreCase));

    private static string Sanitize(string text)
    {
        var sanitized = HttpUrlPattern().Replace(text, match => ReduceToEndpoint(match.Value));
        sanitized = PemPrivateKeyAssignmentPattern().Replace(
            sanitized,
            match => match.Groups["prefix"].Value + match.Groups["assignment"].Value + Redacted);
        sanitized = CredentialAssignmentPattern().Replace(
            sanitized,
            match => match.Groups["assignment"].Value + Redacted);
        sanitized = BearerTokenPattern().Replace(
            sanitized,
            match => match.Groups["prefix"].Value + Redacted);
        return JsonWebTokenPattern().Replace(sanitized, Redacted);
    }

    [GeneratedRegex(@"https?://[^\s""'<>\\]+", RegexOptions.IgnoreCase)]
    private static partial Regex HttpUrlPattern();

    // A PEM value is the only credential the assignment pattern's value alternation cannot capture:
    // the key arrives with literal newlines, and the value alternation stops at any whitespace. An
    // unterminated block, for example a connection string truncated before its END marker, runs to
    // the end of the text.
    [GeneratedRegex(
        """
        (?<prefix>^|[^A-Za-z0-9])
        (?<assignment>
            private[_-]?key"?\s*[:=]\s*
        )
        -----BEGIN\s+(?:RSA\s+|EC\s+|ENCRYPTED\s+|OPENSSH\s+)?PRIVATE\s+KEY-----
        [\s\S]*?
        (?:
            -----END\s+(?:RSA\s+|EC\s+|ENCRYPTED\s+|OPENSSH\s+)?PRIVATE\s+KEY-----
          | \z
        )
        """,
        RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.NonBacktracking)]
    private static partial Regex PemPrivateKeyAssignmentPattern();

    // Each assignment's value is a single delimited token: whitespace, ';', ',' and '&' end an
    // unquoted value, and a quoted value is captured through its closing quote. A bare code= is
    // accepted only at the start of the text or after a separator, and a "code" key only in its
    // quoted JSON form.
    [GeneratedRegex(
        """
        (?<assignment>
            (?:
                (?<![A-Za-z0-9])
                (?:
                    (?:oauth[_-]?)?client[_-]?secret
                  | secret
                  | (?:proxy[_-]?)?password
                  | passcode
                  | (?:private[_-]?key[_-]?)?passphrase
                  | private[_-]?key[_-]?pwd
                  | (?:access|refresh|id|bearer)[_-]?token
                  | (?:session|master)[_-]?token
                  | token
                  | pwd
                  | private[_-]?key
                  | authorization[_-]?code
                  | auth[_-]?code
                )
                "?\s*[:=]\s*
              | (?<=^|[\s;,?&])code=
              | (?<=")code"\s*:\s*
            )
        )
        (?<value>"[^"]*"|'[^']*'|[^\s;,&"')\]]+)
        """,
        RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace)]
    private static partial Regex CredentialAssignmentPattern();

    // Redacts the token that follows a Bearer scheme, keeping the scheme word itself.
    [GeneratedRegex(
        @"(?<prefix>\bBearer\s+)[A-Za-z0-9._~+/=-]+",
        RegexOptions.IgnoreCase)]
    private static partial Regex BearerTokenPattern();

    // A JWT starts with its base64url-encoded header, which begins with "eyJ".
    [GeneratedRegex(@"\beyJ[A-Za-z0-9._~+/=-]{10,}")]
    private static partial Regex JsonWebTokenPattern();

    // Any URL is reduced to its endpoint: scheme, authority and path. The query string and
    // fragment are dropped, and user info in the authority is redacted.
    private static string ReduceToEndpoint(string url)
    {
        var querySeparator = url.AsSpan().IndexOfAny('?', '#');
        var endpoint = querySeparator < 0 ? url : url[..querySeparator];

        var schemeEnd = endpoint.IndexOf("//", StringComparison.Ordinal) + 2;
        var pathStart = endpoint.IndexOf('/', schemeEnd);
        var authorityEnd = pathStart < 0 ? endpoint.Length : pathStart;
        var userinfoSeparator = endpoint.LastIndexOf('@', authorityEnd - 1);
        if (userinfoSeparator >= schemeEnd)
        {
            return $"{endpoint.AsSpan(0, schemeEnd)}{Redacted}{endpoint.AsSpan(userinfoSeparator)}";
        }

        return endpoint;
    }
}
