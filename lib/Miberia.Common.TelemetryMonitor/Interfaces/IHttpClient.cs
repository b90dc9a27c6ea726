namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>The HTTP sending the telemetry uploader needs, so it can be replaced.</summary>
public interface IHttpClient : IDisposable
{
    Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken = default);
}
