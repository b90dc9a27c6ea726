/*
 * Fetches the Dev channel JSON catalog over HTTP and turns every outcome into a Result. A
 * non-success status or any exception becomes a DMG0045 failure, and a body without a sha or
 * version becomes DMG0046; only cancellation requested by the caller escapes as an exception. Each
 * call creates a named HttpClient from the injected factory, gives it a 60-second timeout, and
 * disposes it after the fetch.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Default implementation of <see cref="IDevChannelImageCatalog"/> — performs a
/// single GET against <see cref="DevChannelConstants.CatalogUrl"/> and
/// deserializes the JSON body into <see cref="DevChannelCatalog"/>.
/// </summary>
public sealed class DevChannelImageCatalog : IDevChannelImageCatalog
{
    /// <summary>
    /// Wall-clock timeout for a single catalog fetch.
    /// </summary>
    private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(60);

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILogger<DevChannelImageCatalog> _logger;

    /// <summary>
    /// Initializes a new instance of <see cref="DevChannelImageCatalog"/>.
    /// </summary>
    public DevChannelImageCatalog(
        IHttpClientFactory httpClientFactory,
        ILogger<DevChannelImageCatalog> logger)
    {
        _httpClientFactory = httpClientFactory;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<Result<DevChannelCatalog>> FetchLatestAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            using var client = _httpClientFactory.CreateClient(nameof(DevChannelImageCatalog));
            // Timeout must be set before the first request, because HttpClient rejects changes
            // once it has started sending; an expiry surfaces as a cancellation while the caller's
            // token is untouched, so it ends in the generic catch as DMG0045.
            client.Timeout = RequestTimeout;

            var url = DevChannelConstants.CatalogUrl;
            using var response = await client.GetAsync(url, cancellationToken);

            if (!response.IsSuccessStatusCode)
            {
                // The status is recorded twice, inside the message text and alone; a 404 gives
                // message "HTTP 404" and status "404".
                return Result<DevChannelCatalog>.Failure(
                    "DMG0045",
                    ("message", $"HTTP {(int)response.StatusCode}"),
                    ("status", ((int)response.StatusCode).ToString()),
                    ("url", url));
            }

            var catalog = await response.Content.ReadFromJsonAsync<DevChannelCatalog>(
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true,
                },
                cancellationToken);

            // A JSON body of literal null, or one whose Sha or Version is blank, gives DMG0046,
            // while malformed JSON throws and is reported as DMG0045 instead.
            if (catalog is null || string.IsNullOrWhiteSpace(catalog.Sha) || string.IsNullOrWhiteSpace(catalog.Version))
            {
                return Result<DevChannelCatalog>.Failure(
                    "DMG0046",
                    ("url", url));
            }

            return Result<DevChannelCatalog>.Success(catalog);
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Caller cancelled — surface as-is so the cancellation path runs cleanly.
            throw;
        }
        catch (Exception ex)
        {
            // Logged here only; the Failure result carries the exception message but not the
            // exception itself.
            _logger.LogError(ex, "Failed to fetch Dev channel data catalog from {Url}", DevChannelConstants.CatalogUrl);
            return Result<DevChannelCatalog>.Failure(
                "DMG0045",
                ("message", ex.Message),
                ("url", DevChannelConstants.CatalogUrl));
        }
    }
}
