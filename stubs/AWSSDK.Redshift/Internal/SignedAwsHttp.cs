// Part of the replacements for the AWSSDK.Redshift and AWSSDK.RedshiftServerless packages (not
// served by any registry); compiled into both. Resolves a service endpoint and sends one
// SigV4-signed POST, signing with AWSSDK.Core's AWS4Signer.
using System.Net;
using System.Text;
using Amazon.Runtime;
using Amazon.Runtime.Internal.Auth;
using Amazon.Util;

namespace Amazon.Internal;

internal sealed record AwsHttpResponse(HttpStatusCode StatusCode, string Body, string? RequestId, string? ErrorTypeHeader);

internal static class SignedAwsHttp
{
    /// <summary>
    /// The endpoint to call, first found of: the client's ServiceURL; the environment variable
    /// AWS_ENDPOINT_URL_&lt;SERVICE&gt; (e.g. AWS_ENDPOINT_URL_REDSHIFT); AWS_ENDPOINT_URL; the
    /// regional endpoint https://&lt;prefix&gt;.&lt;region&gt;.&lt;partition DNS suffix&gt;.
    /// </summary>
    public static Uri ResolveEndpoint(string? serviceUrl, RegionEndpoint? region, string endpointPrefix, string serviceEnvironmentId)
    {
        var configured = !string.IsNullOrWhiteSpace(serviceUrl)
            ? serviceUrl
            : Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_" + serviceEnvironmentId)
              ?? Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL");
        if (!string.IsNullOrWhiteSpace(configured))
        {
            return new Uri(configured, UriKind.Absolute);
        }

        if (region is null)
        {
            throw new AmazonClientException("No RegionEndpoint or ServiceURL is configured for the client.");
        }

        var dnsSuffix = string.IsNullOrEmpty(region.PartitionDnsSuffix) ? "amazonaws.com" : region.PartitionDnsSuffix;
        return new Uri($"https://{endpointPrefix}.{region.SystemName}.{dnsSuffix}/");
    }

    /// <summary>
    /// POSTs <paramref name="body"/> to <paramref name="endpoint"/>, signed with Signature Version 4
    /// for <paramref name="signingService"/> in <paramref name="signingRegion"/>.
    /// </summary>
    public static async Task<AwsHttpResponse> PostAsync(
        HttpClient http,
        Uri endpoint,
        AWSCredentials credentials,
        string signingRegion,
        string signingService,
        string contentType,
        string body,
        string? target,
        CancellationToken cancellationToken)
    {
        var immutable = await credentials.GetCredentialsAsync().ConfigureAwait(false);
        var signedAt = DateTime.UtcNow;
        var amzDate = signedAt.ToString("yyyyMMdd'T'HHmmss'Z'", System.Globalization.CultureInfo.InvariantCulture);
        var payload = Encoding.UTF8.GetBytes(body);

        // Canonical headers: lower-case names, sorted, each "name:value".
        var headers = new SortedDictionary<string, string>(StringComparer.Ordinal)
        {
            ["content-type"] = contentType,
            ["host"] = endpoint.Authority,
            ["x-amz-date"] = amzDate,
        };
        if (immutable.UseToken)
        {
            headers["x-amz-security-token"] = immutable.Token;
        }

        if (target is not null)
        {
            headers["x-amz-target"] = target;
        }

        var signedHeaders = string.Join(";", headers.Keys);
        var canonicalRequest = new StringBuilder()
            .Append("POST\n")
            .Append(CanonicalPath(endpoint)).Append('\n')
            .Append(CanonicalQuery(endpoint)).Append('\n')
            .Append(string.Concat(headers.Select(header => $"{header.Key}:{header.Value.Trim()}\n"))).Append('\n')
            .Append(signedHeaders).Append('\n')
            .Append(AWSSDKUtils.ToHex(AWS4Signer.ComputeHash(payload), true))
            .ToString();
        var signature = AWS4Signer.ComputeSignature(
            immutable, signingRegion, signedAt, signingService, signedHeaders, canonicalRequest);

        // No User-Agent header is added here, whereas the AWS SDK clients send their own
        // User-Agent on every request.
        using var request = new HttpRequestMessage(HttpMethod.Post, endpoint);
        request.Content = new ByteArrayContent(payload);
        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
        request.Headers.TryAddWithoutValidation("X-Amz-Date", amzDate);
        if (immutable.UseToken)
        {
            request.Headers.TryAddWithoutValidation("X-Amz-Security-Token", immutable.Token);
        }

        if (target is not null)
        {
            request.Headers.TryAddWithoutValidation("X-Amz-Target", target);
        }

        request.Headers.TryAddWithoutValidation("Authorization", signature.ForAuthorizationHeader);

        // Each call makes exactly one attempt, whereas the AWS SDK clients retry throttled and
        // transient failures by default.
        using var response = await http.SendAsync(request, cancellationToken).ConfigureAwait(false);
        var responseBody = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        return new AwsHttpResponse(
            response.StatusCode,
            responseBody,
            FirstHeader(response, "x-amzn-RequestId") ?? FirstHeader(response, "x-amz-request-id"),
            FirstHeader(response, "x-amzn-ErrorType"));
    }

    /// <summary>The URI path, each segment encoded once (RFC 3986), "/" when empty.</summary>
    private static string CanonicalPath(Uri endpoint)
    {
        var path = endpoint.AbsolutePath;
        if (string.IsNullOrEmpty(path))
        {
            return "/";
        }

        return string.Join("/", path.Split('/').Select(segment => AWSSDKUtils.UrlEncode(Uri.UnescapeDataString(segment), false)));
    }

    /// <summary>Query parameters of the endpoint (normally none), encoded and sorted.</summary>
    private static string CanonicalQuery(Uri endpoint)
    {
        var query = endpoint.Query.TrimStart('?');
        if (query.Length == 0)
        {
            return string.Empty;
        }

        return string.Join("&", query.Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(pair =>
            {
                var parts = pair.Split('=', 2);
                var name = AWSSDKUtils.UrlEncode(Uri.UnescapeDataString(parts[0]), false);
                var value = parts.Length > 1 ? AWSSDKUtils.UrlEncode(Uri.UnescapeDataString(parts[1]), false) : string.Empty;
                return (name, value);
            })
            .OrderBy(pair => pair.name, StringComparer.Ordinal)
            .ThenBy(pair => pair.value, StringComparer.Ordinal)
            .Select(pair => pair.name + "=" + pair.value));
    }

    private static string? FirstHeader(HttpResponseMessage response, string name) =>
        response.Headers.TryGetValues(name, out var values) ? values.FirstOrDefault() : null;
}
