using System.Text;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Immutable snapshot of Snowflake proxy settings read from the process environment.
/// </summary>
public sealed record SnowflakeEnvironmentProxySettings(
    string SourceEnvironmentVariable,
    string Host,
    int Port,
    bool HasAuthentication,
    string? NonProxyHosts,
    string? ProxyUser,
    string? ProxyPassword);

/// <summary>
/// Reads HTTP(S) proxy settings from the same environment variables that the Snowflake .NET connector uses.
/// </summary>
public static class SnowflakeProxyEnvironmentReader
{
    /// <summary>
    /// Reads proxy settings when an explicit HTTP/HTTPS proxy URL is present in the environment.
    /// </summary>
    public static SnowflakeEnvironmentProxySettings? TryRead()
    {
        // Variables are tried in this order, so an HTTPS proxy wins over an HTTP one and the
        // upper-case name wins over the lower-case one; empty values are skipped.
        var (proxyUrl, sourceVariable) = ReadProxyEnv("HTTPS_PROXY", "https_proxy", "HTTP_PROXY", "http_proxy");
        if (string.IsNullOrEmpty(proxyUrl) || sourceVariable is null)
        {
            return null;
        }

        // A value without a scheme, such as "host:8080", is not a valid absolute URI here and
        // fails loudly instead of being silently ignored.
        if (!Uri.TryCreate(proxyUrl, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.Host))
        {
            throw new InvalidOperationException(
                $"Invalid proxy URL set in environment variable {sourceVariable}: {proxyUrl}");
        }

        string? proxyUser = null;
        string? proxyPassword = null;

        if (!string.IsNullOrEmpty(uri.UserInfo))
        {
            // Split on the first colon only, so a password may itself contain colons; "user:pa:ss"
            // gives user "user" and password "pa:ss".
            var userInfoParts = uri.UserInfo.Split(':', 2);
            // User info stays percent-encoded in the URI, so "p%40ss" becomes "p@ss" after
            // unescaping.
            proxyUser = Uri.UnescapeDataString(userInfoParts[0]);
            if (userInfoParts.Length == 2)
            {
                proxyPassword = Uri.UnescapeDataString(userInfoParts[1]);
            }
        }

        string? nonProxyHosts = null;
        // The name of the variable NO_PROXY came from is not needed, only its value.
        var (noProxy, _) = ReadProxyEnv("NO_PROXY", "no_proxy");
        if (!string.IsNullOrEmpty(noProxy))
        {
            nonProxyHosts = ConvertNoProxyToNonProxyHosts(noProxy);
        }

        return new SnowflakeEnvironmentProxySettings(
            sourceVariable,
            uri.Host,
            uri.Port,
            HasAuthentication: !string.IsNullOrEmpty(proxyUser),
            NonProxyHosts: string.IsNullOrEmpty(nonProxyHosts) ? null : nonProxyHosts,
            ProxyUser: proxyUser,
            ProxyPassword: proxyPassword);
    }

    /// <summary>
    /// Appends Snowflake connector proxy keywords to a connection string.
    /// </summary>
    public static void AppendToConnectionString(StringBuilder builder, SnowflakeEnvironmentProxySettings settings)
    {
        // Each keyword ends with ';' so further keywords can follow; the builder must already end
        // at a keyword boundary.
        builder.Append("useproxy=true;");
        builder.Append($"proxyhost={settings.Host};");
        builder.Append($"proxyport={settings.Port};");

        if (!string.IsNullOrEmpty(settings.ProxyUser))
        {
            builder.Append($"proxyuser={settings.ProxyUser};");
            // A password is written only together with a user name.
            if (!string.IsNullOrEmpty(settings.ProxyPassword))
            {
                builder.Append($"proxypassword={settings.ProxyPassword};");
            }
        }

        if (!string.IsNullOrEmpty(settings.NonProxyHosts))
        {
            builder.Append($"nonproxyhosts={settings.NonProxyHosts};");
        }
    }

    /// <summary>
    /// Logs Snowflake proxy settings for diagnostics (without logging raw passwords).
    /// </summary>
    public static void LogEnvironmentProxySettings(ILogger logger, SnowflakeEnvironmentProxySettings settings)
    {
        logger.LogInformation(
            "Snowflake HTTP proxy enabled from {EnvVar}: {ProxyHost}:{ProxyPort}. "
            + "Proxy authentication: {HasAuth}. Bypass hosts: {NonProxyHosts}",
            settings.SourceEnvironmentVariable,
            settings.Host,
            settings.Port,
            settings.HasAuthentication ? "configured" : "none",
            settings.NonProxyHosts ?? "(none)");
    }

    /// <summary>
    /// Returns the first non-empty variable with its name, or (null, null) when all are unset or
    /// empty.
    /// </summary>
    private static (string? Value, string? SourceVariable) ReadProxyEnv(params string[] names)
    {
        foreach (var name in names)
        {
            var value = Environment.GetEnvironmentVariable(name);
            if (!string.IsNullOrEmpty(value))
            {
                return (value, name);
            }
        }

        return (null, null);
    }

    /// <summary>
    /// Translates NO_PROXY/no_proxy into .NET HttpClient NonProxyHosts format.
    /// </summary>
    /// <remarks>
    /// Entries starting with '.' are prefixed with '*' so they match as wildcards; see
    /// https://learn.microsoft.com/dotnet/api/system.net.webproxy.bypasslist#remarks
    /// </remarks>
    private static string? ConvertNoProxyToNonProxyHosts(string noProxy)
    {
        // Example: " .corp.local, localhost,," becomes "*.corp.local|localhost"; blank entries are
        // dropped.
        var converted = noProxy
            .Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(s => s.Trim())
            .Where(s => !string.IsNullOrEmpty(s))
            .Select(s => s.StartsWith('.') ? "*" + s : s);

        return string.Join("|", converted);
    }
}
