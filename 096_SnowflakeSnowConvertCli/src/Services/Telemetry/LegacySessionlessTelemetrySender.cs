/*
 * Sends one telemetry record for a completed legacy conversion to a Snowflake account's
 * sessionless telemetry endpoint, and only when the connection carries an OAuth token. The send
 * method checks the token, derives an HTTPS endpoint from the connection's host or account, builds
 * the payload through BuildPayload and BuildTags, and posts it with a bearer header. Every failure
 * is logged and swallowed, so a conversion never fails because telemetry did. The payload is
 * serialized twice: the inner event becomes a Newtonsoft JSON string, which is then wrapped in a
 * camelCase System.Text.Json envelope.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.TelemetryMonitor.Models;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Services.Telemetry;

public sealed class LegacySessionlessTelemetrySender : ILegacySessionlessTelemetrySender
{
    /// <summary>
    /// Name passed to the factory so the send picks up whatever configuration is registered for
    /// this named client.
    /// </summary>
    internal const string HttpClientName = "legacy-sessionless-telemetry";

    private const string SessionlessTelemetryPath = "/telemetry/send/sessionless";
    private const string SnowflakeHostSuffix = ".snowflakecomputing.com";
    private const string MessageType = "scai_legacy_conversion";
    private const string MessageSource = "scai";
    internal const string CortexSnowsightCaller = "cortex-snowsight";
    internal const string AppType = "aim-snowsight";

    /// <summary>
    /// Outer-envelope options only: camelCase names and null properties omitted; the inner event
    /// string uses Newtonsoft's own rules instead.
    /// </summary>
    private static readonly JsonSerializerOptions SerializerOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    private readonly IHttpClientFactory httpClientFactory;
    private readonly ILogger<LegacySessionlessTelemetrySender> logger;

    public LegacySessionlessTelemetrySender(
        IHttpClientFactory httpClientFactory,
        ILogger<LegacySessionlessTelemetrySender> logger)
    {
        this.httpClientFactory = httpClientFactory;
        this.logger = logger;
    }

    public async Task SendLegacyConversionCompletedAsync(
        BaseSnowflakeCredentials credentials,
        IReadOnlyDictionary<string, string> commonTags,
        SourceDialect platform,
        ControllerExecutionResult executionResult,
        CancellationToken cancellationToken = default)
    {
        // The property pattern rejects non-OAuth credentials and a null token; the second test
        // also rejects an empty or whitespace token, so no request goes out without a usable
        // bearer value.
        if (credentials is not SnowflakeOAuthCredentials {Token: { } token} || string.IsNullOrWhiteSpace(token))
        {
            logger.LogDebug(
                "Skipping legacy sessionless telemetry because connection '{ConnectionId}' is not OAuth token-based.",
                credentials.Id);
            return;
        }

        // Returns false when neither Host nor Account yields a parseable host ending in the
        // Snowflake suffix, which keeps the token from being sent to any other domain.
        if (!TryBuildEndpointUri(credentials, out var endpointUri))
        {
            logger.LogWarning(
                "Skipping legacy sessionless telemetry because connection '{ConnectionId}' does not resolve to a *{HostSuffix} host.",
                credentials.Id,
                SnowflakeHostSuffix);
            return;
        }

        var payload = BuildPayload(credentials, commonTags, platform, executionResult);
        var payloadJson = JsonSerializer.Serialize(payload, SerializerOptions);
        // Payload building sits outside the try, so only the HTTP part is guarded; the catch below
        // also takes OperationCanceledException, so cancellation ends the send quietly instead of
        // propagating.
        try
        {
            using var client = httpClientFactory.CreateClient(HttpClientName);
            using var request = new HttpRequestMessage(HttpMethod.Post, endpointUri);
            // The token is trimmed here as well, because the earlier check only rejected
            // all-whitespace values and stray padding would corrupt the header.
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token.Trim());
            request.Headers.TryAddWithoutValidation("X-Snowflake-Authorization-Token-Type", "OAUTH");
            request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            request.Content = new StringContent(payloadJson, Encoding.UTF8, "application/json");

            using var response = await client.SendAsync(request, cancellationToken);
            // Only the status code and body length are logged, not the body text itself.
            if (!response.IsSuccessStatusCode)
            {
                var responseBody = await response.Content.ReadAsStringAsync(cancellationToken);
                logger.LogWarning(
                    "Legacy sessionless telemetry POST to {Host} returned HTTP {StatusCode}. Response body length: {BodyLength}.",
                    endpointUri!.GetLeftPart(UriPartial.Authority),
                    (int)response.StatusCode,
                    responseBody.Length);
                return;
            }

            logger.LogDebug(
                "Legacy sessionless telemetry accepted by {Host}.",
                endpointUri!.GetLeftPart(UriPartial.Authority));
        }
        catch (Exception ex)
        {
            logger.LogWarning(
                ex,
                "Legacy sessionless telemetry POST to {Host} failed; continuing without telemetry.",
                endpointUri!.GetLeftPart(UriPartial.Authority));
        }
    }

    // Envelope + tag construction are factored out as internal helpers so tests can
    // assert the mappings directly without faking the HTTP client.
    internal static SessionlessTelemetryEnvelope BuildPayload(
        BaseSnowflakeCredentials credentials,
        IReadOnlyDictionary<string, string> commonTags,
        SourceDialect platform,
        ControllerExecutionResult executionResult)
    {
        // Success is always true because this event is only reported for completed conversions;
        // Duration truncates, so 1234.9 ms becomes 1234. NumberOfLines is null (and then written
        // as null by Newtonsoft) unless UnitsType is Line or Lines.
        var value = new LegacyConversionTelemetryValue
        {
            SourceDialect = platform.ToString(),
            Success = true,
            Duration = (long)executionResult.ExecutionTime.TotalMilliseconds,
            NumberOfFiles = executionResult.Files,
            NumberOfLines = IsLineUnitsType(executionResult.UnitsType) ? executionResult.Units : null,
            Units = executionResult.Units,
            UnitsType = executionResult.UnitsType,
        };

        // The same MessageType names both the inner event and the outer message.
        var telemetryEvent = new TelemetryOOBEvent(MessageType, value)
        {
            Tags = BuildTags(credentials, commonTags)
        };

        return new SessionlessTelemetryEnvelope
        {
            Logs =
            [
                new SessionlessTelemetryLogEntry
                {
                    // Payload holds the whole event as a JSON string, so the outer serializer
                    // escapes it as a string value rather than nesting an object.
                    Message = new SessionlessTelemetryMessage
                    {
                        Type = MessageType,
                        Source = MessageSource,
                        Data = new SessionlessTelemetryData
                        {
                            Payload = Newtonsoft.Json.JsonConvert.SerializeObject(telemetryEvent)
                        }
                    },
                    Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString()
                }
            ]
        };
    }

    internal static Dictionary<string, string> BuildTags(
        BaseSnowflakeCredentials credentials,
        IReadOnlyDictionary<string, string> commonTags)
    {
        // The copy leaves the caller's dictionary untouched; TryAdd below means a
        // snowflakeAccountId or snowflakeUser already in commonTags wins over the credential
        // values.
        var tags = new Dictionary<string, string>(commonTags);
        if (!string.IsNullOrWhiteSpace(credentials.Account))
        {
            tags.TryAdd("snowflakeAccountId", credentials.Account);
        }

        if (!string.IsNullOrWhiteSpace(credentials.Username))
        {
            tags.TryAdd("snowflakeUser", credentials.Username);
        }

        // Default appCaller to "unspecified" when the embedding app did not
        // supply one; Cortex Snowsight callers report the dedicated app type.
        if (!tags.TryGetValue("appCaller", out var resolvedCaller) ||
            string.IsNullOrWhiteSpace(resolvedCaller))
        {
            // A missing, empty or whitespace appCaller is replaced; in that case no appType is
            // added.
            tags["appCaller"] = "unspecified";
        }
        else if (string.Equals(resolvedCaller, CortexSnowsightCaller, StringComparison.Ordinal))
        {
            // Only an exact, case-sensitive match with "cortex-snowsight" sets appType, and it
            // overwrites any appType supplied in commonTags.
            tags["appType"] = AppType;
        }
        return tags;
    }

    // Surfaces the line count only when the controller reported its units as lines.
    internal static bool IsLineUnitsType(string? unitsType) =>
        string.Equals(unitsType, "Line", StringComparison.OrdinalIgnoreCase)
        || string.Equals(unitsType, "Lines", StringComparison.OrdinalIgnoreCase);

    private static bool TryBuildEndpointUri(
        BaseSnowflakeCredentials credentials,
        out Uri? endpointUri)
    {
        endpointUri = null;
        var resolvedHost = ResolveHost(credentials);
        if (string.IsNullOrWhiteSpace(resolvedHost))
        {
            return false;
        }

        if (!Uri.TryCreate(
                resolvedHost.Contains("://", StringComparison.Ordinal) ? resolvedHost : $"https://{resolvedHost}",
                UriKind.Absolute,
                out var parsedHost)
            || !IsSnowflakeHost(parsedHost.Host))
        {
            return false;
        }

        var builder = new UriBuilder(Uri.UriSchemeHttps, parsedHost.Host)
        {
            Path = SessionlessTelemetryPath
        };

        if (!parsedHost.IsDefaultPort)
        {
            builder.Port = parsedHost.Port;
        }

        endpointUri = builder.Uri;
        return true;
    }

    // Host-suffix check only. Module-internal so unit tests can exercise edge cases without a real
    // BaseSnowflakeCredentials instance.
    internal static bool IsSnowflakeHost(string host) =>
        host.Length > SnowflakeHostSuffix.Length
        && host.EndsWith(SnowflakeHostSuffix, StringComparison.OrdinalIgnoreCase);

    private static string? ResolveHost(BaseSnowflakeCredentials credentials)
    {
        // An explicit Host takes precedence over Account; the account form is only a fallback
        // built by appending the suffix.
        if (!string.IsNullOrWhiteSpace(credentials.Host))
        {
            return credentials.Host.Trim();
        }

        var account = credentials.Account.Trim();
        return !string.IsNullOrEmpty(account) ? $"{account}{SnowflakeHostSuffix}" : null;
    }

    /// <summary>
    /// Serializes to {"logs":[{"message":{"type","source","data":{"payload"}},"timestamp"}]} under
    /// the camelCase options; timestamp is Unix milliseconds as a string.
    /// </summary>
    internal sealed class SessionlessTelemetryEnvelope
    {
        public required SessionlessTelemetryLogEntry[] Logs { get; init; }
    }

    internal sealed class SessionlessTelemetryLogEntry
    {
        public required SessionlessTelemetryMessage Message { get; init; }
        public required string Timestamp { get; init; }
    }

    internal sealed class SessionlessTelemetryMessage
    {
        public required string Type { get; init; }
        public required string Source { get; init; }
        public required SessionlessTelemetryData Data { get; init; }
    }

    internal sealed class SessionlessTelemetryData
    {
        public required string Payload { get; init; }
    }

    /// <summary>
    /// Serialized by Newtonsoft inside the event; the explicit names fix those four keys in
    /// camelCase, and ErrorCode is never set by BuildPayload.
    /// </summary>
    internal sealed class LegacyConversionTelemetryValue
    {
        public required string SourceDialect { get; init; }
        public required bool Success { get; init; }
        public required long Duration { get; init; }
        public string? ErrorCode { get; init; }

        [Newtonsoft.Json.JsonProperty("numberOfFiles")]
        public required int NumberOfFiles { get; init; }

        [Newtonsoft.Json.JsonProperty("numberOfLines")]
        public int? NumberOfLines { get; init; }

        [Newtonsoft.Json.JsonProperty("units")]
        public required int Units { get; init; }

        [Newtonsoft.Json.JsonProperty("unitsType")]
        public required string UnitsType { get; init; }
    }
}
