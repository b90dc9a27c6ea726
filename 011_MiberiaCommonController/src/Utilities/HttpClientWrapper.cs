using System.Net.Http;
using Miberia.Common.Controller.Interfaces;

namespace Miberia.Common.Controller.Utilities;

/// <summary>
/// <see cref="IHttpClient"/> over one shared <see cref="HttpClient"/>. The timeout applies per
/// request (a client's own timeout can't change once it has sent), 100 seconds until set.
/// </summary>
public class HttpClientWrapper : IHttpClient
{
    private static readonly HttpClient Client = new() { Timeout = Timeout.InfiniteTimeSpan };

    private TimeSpan timeout = TimeSpan.FromSeconds(100);

    public void SetTimeout(TimeSpan timeSpan)
    {
        timeout = timeSpan;
    }

    public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
    {
        using var cancellation = new CancellationTokenSource(timeout);
        try
        {
            return await Client.SendAsync(request, cancellation.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException ex) when (cancellation.IsCancellationRequested)
        {
            throw new TimeoutException($"The request to {request.RequestUri} timed out after {timeout}.", ex);
        }
    }
}
