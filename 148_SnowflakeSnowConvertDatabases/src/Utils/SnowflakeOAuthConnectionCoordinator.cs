using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Databases.Utils;

// Serializes connection opens that use the oauth_authorization_code authenticator, one at a
// time per identity (account, user, host, authenticator and OAuth client id). Each identity's
// gate is reference-counted and removed from the table once no open is using it.
public static class SnowflakeOAuthConnectionCoordinator
{
    private const string AuthorizationCodeAuthenticator = "oauth_authorization_code";
    private const string AccountKey = "account";
    private const string UserKey = "user";
    private const string HostKey = "host";
    private const string AuthenticatorKey = "authenticator";
    private const string OAuthClientIdKey = "oauthClientId";

    private static readonly Dictionary<string, Gate> Gates =
        new(StringComparer.OrdinalIgnoreCase);

    private static readonly object GatesLock = new();

    public static async Task OpenAsync(
        string connectionString,
        Func<CancellationToken, Task> openAsync,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(openAsync);

        var key = BuildCoordinationKey(connectionString);
        if (key is null)
        {
            // Not an authorization-code OAuth connection, or not parseable: open without coordination.
            await openAsync(cancellationToken).ConfigureAwait(false);
            return;
        }

        var gate = Rent(key);
        try
        {
            await gate.Semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await openAsync(cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                gate.Semaphore.Release();
            }
        }
        finally
        {
            Return(key, gate);
        }
    }

    // The key is built from account, user, host, the authenticator and the OAuth client id.
    // Null means the connection string is empty, cannot be parsed, or does not use the
    // authorization-code authenticator.
    internal static string? BuildCoordinationKey(string? connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            return null;
        }

        DbConnectionStringBuilder parsed;
        try
        {
            parsed = new DbConnectionStringBuilder { ConnectionString = connectionString };
        }
        catch (ArgumentException)
        {
            return null;
        }

        var authenticator = Read(parsed, AuthenticatorKey);
        if (!string.Equals(authenticator, AuthorizationCodeAuthenticator, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // Length-prefixed so ("ab", "c") can never collide with ("a", "bc").
        var key = new StringBuilder();
        AppendSegment(key, Read(parsed, AccountKey));
        AppendSegment(key, Read(parsed, UserKey));
        AppendSegment(key, Read(parsed, HostKey));
        AppendSegment(key, AuthorizationCodeAuthenticator);
        AppendSegment(key, Read(parsed, OAuthClientIdKey));
        return key.ToString();
    }

    internal static bool IsKeyTracked(string key)
    {
        lock (GatesLock)
        {
            return Gates.ContainsKey(key);
        }
    }

    private static string Read(DbConnectionStringBuilder parsed, string key)
        => parsed.TryGetValue(key, out var value) ? value?.ToString()?.Trim() ?? string.Empty : string.Empty;

    private static void AppendSegment(StringBuilder key, string value)
        => key.Append(value.Length).Append(':').Append(value).Append(';');

    private static Gate Rent(string key)
    {
        lock (GatesLock)
        {
            if (!Gates.TryGetValue(key, out var gate))
            {
                gate = new Gate();
                Gates.Add(key, gate);
            }

            gate.References++;
            return gate;
        }
    }

    private static void Return(string key, Gate gate)
    {
        lock (GatesLock)
        {
            if (--gate.References <= 0)
            {
                Gates.Remove(key);
                gate.Semaphore.Dispose();
            }
        }
    }

    private sealed class Gate
    {
        public SemaphoreSlim Semaphore { get; } = new(1, 1);

        // Only ever adjusted under GatesLock.
        public int References { get; set; }
    }
}
