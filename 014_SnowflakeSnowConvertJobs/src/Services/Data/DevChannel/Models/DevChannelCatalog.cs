/*
 * Holds a dev-channel manifest read through System.Text.Json and turns its per-image,
 * per-architecture path tables into download URLs and expected tarball digests. ResolveImageUrl
 * looks first in Images and falls back to ResolvePermalinkUrl. That method looks in Permalinks and
 * otherwise builds a fixed storage URL from PermalinkBlobName. Both routes end in
 * ValidatePermalinkUrl, so every URL returned as a success is absolute HTTPS on the allowed host
 * or one of its subdomains. Relative table paths get the storage root prefixed by ToStorageUrl,
 * and BuildTag derives a short lowercase tag from the commit identifiers.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;

using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Results;

/// <summary>
/// Dev-channel catalog: build identity, package versions and image locations.
/// </summary>
public sealed class DevChannelCatalog
{
    [JsonPropertyName("packages")]
    public IReadOnlyDictionary<string, string> Packages { get; init; } = null!;

    [JsonPropertyName("short_sha")]
    public string ShortSha { get; init; } = null!;

    /// <summary>
    /// Tag derived from the short or full commit SHA.
    /// </summary>
    [JsonIgnore]
    public string BuildTag
    {
        get
        {
            // ShortSha is preferred. A null, empty or whitespace ShortSha falls back to Sha, which
            // defaults to empty, so the tag is just "dev-" when both are missing.
            var ident = string.IsNullOrWhiteSpace(ShortSha) ? Sha : ShortSha;
            // Example: "ABCDEF1234567890" is cut to "ABCDEF123456", giving "dev-abcdef123456".
            // Identifiers of 12 characters or fewer are kept whole.
            var head = ident.Length > 12 ? ident[..12] : ident;
            return "dev-" + head.ToLowerInvariant();
        }
    }

    [JsonPropertyName("version")]
    public string Version { get; init; } = string.Empty;

    [JsonPropertyName("sha")]
    public string Sha { get; init; } = string.Empty;

    [JsonPropertyName("branch")]
    public string Branch { get; init; } = null!;

    [JsonPropertyName("images")]
    public Dictionary<string, Dictionary<string, string>>? Images { get; init; }

    [JsonPropertyName("permalinks")]
    public Dictionary<string, Dictionary<string, string>>? Permalinks { get; init; }

    [JsonPropertyName("tarball_sha256")]
    public Dictionary<string, Dictionary<string, string>>? TarballSha256ByImage { get; init; }

    /// <summary>
    /// Gets the SHA-256 from the dev manifest for an image tarball, or null when unavailable.
    /// </summary>
    public string? ExpectedTarballSha256(string imageName, string arch)
    {
        // A missing table, image entry or arch entry, or a blank digest, yields null instead of
        // throwing.
        if (TarballSha256ByImage?.TryGetValue(imageName, out var byArch) != true ||
            !byArch.TryGetValue(arch, out var digest) ||
            string.IsNullOrWhiteSpace(digest))
        {
            return null;
        }

        return NormalizeSha256Hex(digest);
    }

    /// <summary>
    /// Trims whitespace and drops a "sha256:" prefix matched in any case, so " sha256:ab12 "
    /// becomes "ab12". The hex letters keep their case.
    /// </summary>
    internal static string NormalizeSha256Hex(string digest)
    {
        var trimmed = digest.Trim();
        return trimmed.StartsWith("sha256:", StringComparison.OrdinalIgnoreCase)
            ? trimmed["sha256:".Length..]
            : trimmed;
    }

    public static string PermalinkBlobName(string imageName, string arch) => imageName + "-" + arch + "-dev.tar.gz";

    public Result<string> ResolveImageUrl(string imageName, string arch)
    {
        var path = TryGetPath(Images, imageName, arch);
        if (path is null)
        {
            // No image path listed: fall back to the permalink.
            return ResolvePermalinkUrl(imageName, arch);
        }

        // A path from Images may be relative or a full URL. Either way it passes through the same
        // scheme and host check as a permalink.
        var url = ToStorageUrl(path);
        return ValidatePermalinkUrl(url);
    }

    public Result<string> ResolvePermalinkUrl(string imageName, string arch)
    {
        var url = BuildPermalinkUrl(imageName, arch);
        return ValidatePermalinkUrl(url);
    }

    internal static Result<string> ValidatePermalinkUrl(string url)
    {
        const string allowedHost = "releases.example";
        // Each rejection (an unparsable URL, a non-HTTPS scheme or another host) returns the same
        // failure code with the URL attached.
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
        {
            return Result<string>.Failure("DMG0046", ("url", url));
        }

        if (!string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
        {
            return Result<string>.Failure("DMG0046", ("url", url));
        }

        // The host must equal the allowed host or end with a dot plus it, so
        // "cdn.releases.example" passes and "otherreleases.example" does not.
        if (!string.Equals(uri.Host, allowedHost, StringComparison.OrdinalIgnoreCase) &&
            !uri.Host.EndsWith("." + allowedHost, StringComparison.OrdinalIgnoreCase))
        {
            return Result<string>.Failure("DMG0046", ("url", url));
        }

        return Result<string>.Success(url);
    }

    private string BuildPermalinkUrl(string imageName, string arch)
    {
        var path = TryGetPath(Permalinks, imageName, arch);
        if (path is not null)
        {
            return ToStorageUrl(path);
        }

        const string repositoryPrefix = "https://releases.example/storage";
        var blob = PermalinkBlobName(imageName, arch);
        const string releasesPrefix = "linux/dev/dmv";
        return $"{repositoryPrefix}/{releasesPrefix}/{blob}";
    }

    private static string? TryGetPath(
        Dictionary<string, Dictionary<string, string>>? pathsByImage,
        string imageName,
        string arch)
    {
        // The != true comparison treats both a null table and an absent image as a miss.
        if (pathsByImage?.TryGetValue(imageName, out var byArch) != true)
        {
            return null;
        }

        if (!byArch.TryGetValue(arch, out var path) || string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        return path;
    }

    private static string ToStorageUrl(string path)
    {
        if (!path.StartsWith("http", StringComparison.OrdinalIgnoreCase))
        {
            return "https://releases.example/storage/" + path.TrimStart('/');
        }

        return path;
    }
}
