using Miberia.Common.TelemetryMonitor.Interfaces;

namespace Miberia.Common.TelemetryMonitor.Wrappers;

/// <summary>An <see cref="IHttpClient"/> over a <see cref="System.Net.Http.HttpClient"/>.</summary>
public sealed class HttpClient : IHttpClient
{
    private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(10);

    private readonly System.Net.Http.HttpClient client;

    public HttpClient()
        : this(new System.Net.Http.HttpClient { Timeout = DefaultTimeout })
    {
    }

    public HttpClient(System.Net.Http.HttpClient client)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken = default)
        => client.SendAsync(request, cancellationToken);

    public void Dispose() => client.Dispose();
}
