using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Cli.Services.Connectivity;

/// <summary>
/// Probes the active Snowflake connection's own host (licensing/backend traffic) with a GET.
/// When that host is not shown reachable, or no connection host is configured, falls back to
/// the licensing health probe and then the Snowflake app host. With no network adapter up,
/// no probe is made.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Thin HTTP orchestration; probe-URI derivation is covered by SnowflakeProbeEndpointProvider tests. TTL cache covered by NetworkConnectivityCheckerTests.")]
public sealed class NetworkConnectivityChecker : INetworkConnectivityChecker
{
    internal const string HttpClientName = "connectivity-probe";

    /// <summary>Client for the connection's own host.</summary>
    internal const string ConnectionHttpClientName = "connection-connectivity-probe";

    /// <summary>
    /// Only the connection-host probe tells Unusable apart from NoResponse; the fallback probes
    /// need Reachable to count.
    /// </summary>
    private enum ProbeOutcome
    {
        /// <summary>The host answered with a usable HTTP response.</summary>
        Reachable,

        /// <summary>The host answered, but the response says little about connectivity — try the next probe.</summary>
        Unusable,

        /// <summary>The host did not answer.</summary>
        NoResponse,
    }

    /// <summary>
    /// Settings (environment variables) that give the licensing health endpoint and the Snowflake
    /// app host fallback. An unset or invalid variable skips that probe.
    /// </summary>
    internal const string PrimaryProbeUrlVariable = "SCAI_LICENSING_HEALTH_URL";
    internal const string FallbackProbeUrlVariable = "SCAI_SNOWFLAKE_APP_URL";

    /// <summary>Licensing health endpoint.</summary>
    private static Uri? PrimaryProbeUri => ProbeUriSetting(PrimaryProbeUrlVariable);

    /// <summary>Snowflake app host fallback.</summary>
    private static Uri? FallbackProbeUri => ProbeUriSetting(FallbackProbeUrlVariable);

    private static Uri? ProbeUriSetting(string variable) =>
        Uri.TryCreate(Environment.GetEnvironmentVariable(variable)?.Trim(), UriKind.Absolute, out var uri) ? uri : null;

    /// <summary>Per-attempt budget for the connection host only. Reachability needs the TCP
    /// handshake, not a response body, so any HTTP status other than 404 counts as reached.</summary>
    private static readonly TimeSpan ConnectionProbeTimeout = TimeSpan.FromSeconds(4);

    /// <summary>Verdicts are reused this long, keyed by connection, so repeated consults
    /// within one run do not re-probe.</summary>
    internal static readonly TimeSpan CacheTtl = TimeSpan.FromSeconds(30);

    private readonly IHttpClientFactory httpClientFactory;
    private readonly ISnowflakeProbeEndpointProvider probeEndpointProvider;
    private readonly ILogger<NetworkConnectivityChecker> logger;
    private readonly TimeSpan cacheTtl;
    private readonly object cacheLock = new();
    private string? cachedConnectionKey;
    private bool cachedResult;
    /// <summary>
    /// MinValue makes the first age check huge, so nothing reads as cached before the first store.
    /// </summary>
    private long cachedAtTickMs = long.MinValue;

    /// <summary>Snowflake hosts whose probe saw no response (Authority form), recorded from
    /// connection-host probes. A later probe of the same host that gets any other outcome
    /// removes the entry.</summary>
    private readonly System.Collections.Generic.HashSet<string> unreachableHosts =
        new(StringComparer.OrdinalIgnoreCase);

    public NetworkConnectivityChecker(
        IHttpClientFactory httpClientFactory,
        ISnowflakeProbeEndpointProvider probeEndpointProvider,
        ILogger<NetworkConnectivityChecker> logger)
        : this(httpClientFactory, probeEndpointProvider, logger, CacheTtl)
    {
    }

    internal NetworkConnectivityChecker(
        IHttpClientFactory httpClientFactory,
        ISnowflakeProbeEndpointProvider probeEndpointProvider,
        ILogger<NetworkConnectivityChecker> logger,
        TimeSpan cacheTtl)
    {
        this.httpClientFactory = httpClientFactory;
        this.probeEndpointProvider = probeEndpointProvider;
        this.logger = logger;
        this.cacheTtl = cacheTtl;
    }

    public Task<bool> IsInternetAvailableAsync(CancellationToken cancellationToken = default)
    {
        return IsInternetAvailableAsync(cancellationToken, snowflakeConnectionName: null);
    }

    public async Task<bool> IsInternetAvailableAsync(CancellationToken cancellationToken, string? snowflakeConnectionName)
    {
        // null and "" resolve to the same default connection, so they must share one cache entry.
        var cacheKey = snowflakeConnectionName ?? string.Empty;

        if (TryGetCachedResult(cacheKey, out var cached))
        {
            logger.LogDebug("Reusing connectivity probe result ({Result}) for connection key '{Key}' within {Ttl}s TTL.", cached, cacheKey, cacheTtl.TotalSeconds);
            return cached;
        }

        // The probe runs outside the lock, so two concurrent misses may both probe; the later
        // store wins.
        var result = await IsInternetAvailableCoreAsync(cancellationToken, snowflakeConnectionName);
        // A verdict from a probe the caller cancelled is not kept.
        if (!cancellationToken.IsCancellationRequested)
        {
            StoreCachedResult(cacheKey, result);
        }

        return result;
    }

    private bool TryGetCachedResult(string cacheKey, out bool result)
    {
        lock (cacheLock)
        {
            // Only one verdict is held; asking about another connection misses and replaces it on
            // the next store.
            if (cachedConnectionKey != null
                && string.Equals(cachedConnectionKey, cacheKey, StringComparison.Ordinal)
                && Environment.TickCount64 - cachedAtTickMs < cacheTtl.TotalMilliseconds)
            {
                result = cachedResult;
                return true;
            }
        }

        result = false;
        return false;
    }

    private void StoreCachedResult(string cacheKey, bool result)
    {
        lock (cacheLock)
        {
            cachedConnectionKey = cacheKey;
            cachedResult = result;
            cachedAtTickMs = Environment.TickCount64;
        }
    }

    private async Task<bool> IsInternetAvailableCoreAsync(CancellationToken cancellationToken, string? snowflakeConnectionName)
    {
        // OS-level adapter-down check: false means no adapter is up, so
        // both probes are skipped.
        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            return false;
        }

        // First choice: the connection's own host. It is the endpoint that
        // proves the network path that licensing/backend calls will use.
        // Any outcome other than reachable falls through to the generic probes.
        var connectionProbe = probeEndpointProvider.TryGetConnectionProbeUri(snowflakeConnectionName);
        if (connectionProbe is not null)
        {
            using var connectionClient = httpClientFactory.CreateClient(ConnectionHttpClientName);
            using var probeCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            // The 4s limit applies only to the connection probe; the fallback probes use the
            // caller's token alone.
            probeCts.CancelAfter(ConnectionProbeTimeout);

            var outcome = await ProbeAsync(connectionClient, connectionProbe, "connection-host", probeCts.Token, treatAnyResponseAsReachable: true);

            // Recorded from direct host probes only — the licensing/app fallback below answers
            // its own question and says nothing about this host.
            if (!cancellationToken.IsCancellationRequested)
            {
                RecordConnectionHostOutcome(connectionProbe, outcome);
            }

            if (outcome == ProbeOutcome.Reachable)
            {
                return true;
            }
        }

        // Reached when no connection host is configured or its probe was not Reachable.
        using var client = httpClientFactory.CreateClient(HttpClientName);

        if (PrimaryProbeUri is { } primaryProbeUri
            && await ProbeAsync(client, primaryProbeUri, "licensing-health", cancellationToken) == ProbeOutcome.Reachable)
        {
            return true;
        }

        logger.LogDebug("Primary connectivity probe did not succeed; trying fallback endpoint.");

        return FallbackProbeUri is { } fallbackProbeUri
            && await ProbeAsync(client, fallbackProbeUri, "app-snowflake", cancellationToken) == ProbeOutcome.Reachable;
    }

    private async Task<ProbeOutcome> ProbeAsync(
        HttpClient client,
        Uri uri,
        string probeName,
        CancellationToken cancellationToken,
        bool treatAnyResponseAsReachable = false)
    {
        try
        {
            // Cancellation or a timeout also ends in the general catch, so it reports NoResponse
            // rather than throwing.
            using var response = await client.GetAsync(uri, cancellationToken);

            logger.LogDebug("Connectivity probe ({ProbeName}) returned HTTP {StatusCode}.", probeName, (int)response.StatusCode);

            // Any 2xx is reachable; when any response counts, every status
            // other than 404 counts as reached too.
            return response.IsSuccessStatusCode ||
                         (treatAnyResponseAsReachable &&
                             response.StatusCode != HttpStatusCode.NotFound)
                ? ProbeOutcome.Reachable
                : ProbeOutcome.Unusable;
        }
        // TLS validation rejected the host's certificate. The host answered, so the network
        // path works — the TLS problem is not a no-internet case.
        catch (HttpRequestException e) when (treatAnyResponseAsReachable && e.InnerException is AuthenticationException)
        {
            logger.LogDebug(e, "Connectivity probe ({ProbeName}) reached the host but TLS validation failed; treating the network as reachable.", probeName);
            return ProbeOutcome.Reachable;
        }
        catch (Exception e)
        {
            logger.LogDebug(e, "Connectivity probe ({ProbeName}) failed after retries.", probeName);
            return ProbeOutcome.NoResponse;
        }
    }

    public bool IsSnowflakeHostUnreachable(Uri? probeUri)
    {
        lock (cacheLock)
        {
            // A null URI means no connection host is configured, so it is not unreachable.
            return probeUri is not null && unreachableHosts.Contains(probeUri.Authority);
        }
    }

    private void RecordConnectionHostOutcome(Uri probeUri, ProbeOutcome outcome)
    {
        lock (cacheLock)
        {
            if (outcome == ProbeOutcome.NoResponse)
            {
                // Keyed by Authority, which includes a non-default port, so the same host on
                // another port is tracked separately.
                unreachableHosts.Add(probeUri.Authority);
            }
            else
            {
                // Reachable or an inconclusive application/proxy response: the same host is
                // no longer unreachable.
                unreachableHosts.Remove(probeUri.Authority);
            }
        }
    }
}
