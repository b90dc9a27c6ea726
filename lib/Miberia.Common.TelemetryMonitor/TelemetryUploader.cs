using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.TelemetryProcessor;

namespace Miberia.Common.TelemetryMonitor;

/// <summary>
/// Uploads telemetry items to the telemetry API: one POST of a JSON object
/// <c>{"items":[...]}</c> to the configured URL per batch. The whole batch arrives or not.
/// </summary>
public class TelemetryUploader : ITelemetryUploader
{
    private readonly IHttpClient httpClient;
    private readonly string telemetryApiUrl;
    private readonly string? telemetryApiToken;

    public TelemetryUploader(IHttpClient httpClient, string telemetryApiUrl, string? telemetryApiToken = null)
    {
        this.httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        this.telemetryApiUrl = telemetryApiUrl ?? throw new ArgumentNullException(nameof(telemetryApiUrl));
        this.telemetryApiToken = telemetryApiToken;
    }

    /// <summary>True when <paramref name="url"/> is an absolute http or https address.</summary>
    public static bool IsUsableUrl(string? url)
        => Uri.TryCreate(url, UriKind.Absolute, out var uri)
           && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);

    public async Task<List<TelemetryUploadResult>> UploadItems(IEnumerable<TelemetryDataItem<IEvent>> items)
    {
        var batch = items.ToList();
        if (batch.Count == 0)
            return new List<TelemetryUploadResult>();
        if (!IsUsableUrl(telemetryApiUrl))
            return TelemetryUploadResult.ForAll(batch, false, $"The telemetry API URL '{telemetryApiUrl}' is not an http(s) address.");

        var array = new JsonArray();
        foreach (var item in batch)
            array.Add(JsonNode.Parse(item.Item.ToJson()));
        var body = new JsonObject { ["items"] = array }.ToJsonString();

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, telemetryApiUrl)
            {
                Content = new StringContent(body, Encoding.UTF8, "application/json")
            };
            if (!string.IsNullOrEmpty(telemetryApiToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", telemetryApiToken);

            using var response = await httpClient.SendAsync(request).ConfigureAwait(false);
            return response.IsSuccessStatusCode
                ? TelemetryUploadResult.ForAll(batch, true)
                : TelemetryUploadResult.ForAll(batch, false, $"The telemetry API returned {(int)response.StatusCode}.");
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or OperationCanceledException or InvalidOperationException)
        {
            return TelemetryUploadResult.ForAll(batch, false, ex.Message);
        }
    }

    public ValueTask DisposeAsync()
    {
        httpClient.Dispose();
        return ValueTask.CompletedTask;
    }
}
