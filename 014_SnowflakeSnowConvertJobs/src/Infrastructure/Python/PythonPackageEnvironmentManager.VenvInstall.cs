using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

public abstract partial class PythonPackageEnvironmentManager
{
    /// <summary>
    /// One client shared across calls, with a 20 s timeout bounding each JSON read.
    /// </summary>
    private static readonly HttpClient TestPyPiJsonClient = new() { Timeout = TimeSpan.FromSeconds(20) };

    /// <summary>
    /// Base gap between attempts on the pre-release retry; the wait grows with each attempt.
    /// </summary>
    internal static readonly TimeSpan UnlistedPinnedVersionRetryDelay = TimeSpan.FromSeconds(30);

    /// <summary>Base of TestPyPI's JSON API.</summary>
    private const string TestPyPiJsonApiBase = "https://test.pypi.org/pypi/";

    /// <summary>The only host a wheel may live on for the direct-reference fallback — TestPyPI's file host.</summary>
    private const string TestPyPiFilesHost = "test-files.pythonhosted.org";

    /// <summary>
    /// File name endings of pure-Python wheels, the only wheels the direct-reference fallback installs.
    /// </summary>
    private static readonly string[] PurePythonWheelSuffixes = ["-py3-none-any.whl", "-py2.py3-none-any.whl"];

    [GeneratedRegex("^[0-9a-f]{64}$")]
    private static partial Regex Sha256HexRegex();

    [GeneratedRegex(@"[-_.]+")]
    private static partial Regex ProjectNameSeparatorRegex();

    /// <summary>
    /// TestPyPI's JSON description of one release.
    /// </summary>
    internal static Uri TestPyPiJsonUri(string packageName, string version) =>
        new($"{TestPyPiJsonApiBase}{Uri.EscapeDataString(packageName)}/{Uri.EscapeDataString(version)}/json");

    /// <summary>
    /// The first non-yanked pure-Python wheel on TestPyPI's file host with a sha256 digest that the
    /// JSON lists for exactly <paramref name="packageName"/> <paramref name="version"/>; null otherwise.
    /// </summary>
    internal static TestPyPiWheel? SelectTestPyPiWheel(string json, string packageName, string version)
    {
        JsonDocument document;
        try
        {
            document = JsonDocument.Parse(json);
        }
        catch (JsonException)
        {
            return null;
        }

        using (document)
        {
            var root = document.RootElement;
            // The release must match on version (ignoring case) and on the normalised project
            // name, so a redirect or alias answer to another release is refused.
            if (root.ValueKind != JsonValueKind.Object ||
                !root.TryGetProperty("info", out var info) ||
                !string.Equals(StringProperty(info, "version"), version, StringComparison.OrdinalIgnoreCase) ||
                !string.Equals(NormalizedProjectName(StringProperty(info, "name")), NormalizedProjectName(packageName), StringComparison.Ordinal) ||
                !root.TryGetProperty("urls", out var urls) ||
                urls.ValueKind != JsonValueKind.Array)
            {
                return null;
            }

            foreach (var file in urls.EnumerateArray())
            {
                var wheel = PurePythonWheel(file);
                if (wheel is not null)
                {
                    return wheel;
                }
            }

            return null;
        }
    }

    private static TestPyPiWheel? PurePythonWheel(JsonElement file)
    {
        var fileName = StringProperty(file, "filename");
        if (StringProperty(file, "packagetype") != "bdist_wheel" ||
            (file.TryGetProperty("yanked", out var yanked) && yanked.ValueKind == JsonValueKind.True) ||
            fileName is null ||
            !PurePythonWheelSuffixes.Any(suffix => fileName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)) ||
            !Uri.TryCreate(StringProperty(file, "url"), UriKind.Absolute, out var url) ||
            url.Scheme != Uri.UriSchemeHttps ||
            !string.Equals(url.Host, TestPyPiFilesHost, StringComparison.OrdinalIgnoreCase) ||
            !file.TryGetProperty("digests", out var digests))
        {
            return null;
        }

        var sha256 = StringProperty(digests, "sha256");
        if (sha256 is null || !Sha256HexRegex().IsMatch(sha256))
        {
            return null;
        }

        // Query and fragment are dropped; the sha256 digest is appended separately as a "#sha256="
        // fragment.
        return new TestPyPiWheel(new Uri(url.GetLeftPart(UriPartial.Path)), sha256);
    }

    private static string? StringProperty(JsonElement element, string name)
    {
        if (element.ValueKind != JsonValueKind.Object ||
            !element.TryGetProperty(name, out var value) ||
            value.ValueKind != JsonValueKind.String)
        {
            return null;
        }

        return value.GetString();
    }

    /// <summary>
    /// Lower-cases the name and collapses runs of "-", "_" and ".", so "Foo__Bar.baz" becomes
    /// "foo-bar-baz".
    /// </summary>
    private static string? NormalizedProjectName(string? name) =>
        name is null ? null : ProjectNameSeparatorRegex().Replace(name, "-").ToLowerInvariant();

    /// <summary>
    /// An anchored <c>NAME==VERSION</c> specifier answered by the wheel itself;
    /// null when the specifier pins a range or carries extras, which only the index can resolve.
    /// </summary>
    internal static string? DirectReferenceSpecifier(string installSpecifier, string version, TestPyPiWheel wheel)
    {
        var pin = "==" + version;
        if (!installSpecifier.EndsWith(pin, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var nameAndExtras = installSpecifier[..^pin.Length];
        // The name part must be non-empty and free of operator characters. "pkg[x]==1.0a1" gives
        // "pkg[x] @ <url>#sha256=<hex>", so extras are kept despite the summary.
        return nameAndExtras.Length > 0 && nameAndExtras.IndexOfAny(['=', '@', '<', '>', '~', '!', ' ']) < 0
            ? $"{nameAndExtras} @ {wheel.Url}#sha256={wheel.Sha256}"
            : null;
    }

    /// <summary>
    /// Runs the index install, and when a pre-release pin is still unlisted after the retries,
    /// installs the pin from TestPyPI's file host using the digest TestPyPI's JSON API lists —
    /// degrading to the original failure when that source cannot be reached or relied on.
    /// </summary>
    internal static async Task InstallWithTestPyPiFallbackAsync(
        Func<IReadOnlyList<string>, Task> runPip,
        IReadOnlyList<string> pipArgs,
        string installSpecifier,
        string packageName,
        string version,
        bool isPreRelease,
        ILogger logger,
        Func<TimeSpan, Task> delay,
        Func<Uri, Task<string>> readJson)
    {
        try
        {
            await RetryWhilePinnedVersionUnlistedAsync(
                () => runPip(pipArgs), packageName, version, isPreRelease, logger, delay);
        }
        catch (InvalidOperationException e) when (isPreRelease &&
            pipArgs.Contains(TestPyPiFeedUrl) && IsPinnedVersionUnlisted(e.Message, packageName, version))
        {
            var fallbackArgs = await TestPyPiFallbackArgsAsync(
                pipArgs, installSpecifier, packageName, version, logger, readJson);
            if (fallbackArgs is null)
            {
                // A bare throw rethrows the original pip failure with its message unchanged.
                throw;
            }

            // A single attempt, with no retry; if it fails, the new error replaces the original
            // one.
            await runPip(fallbackArgs);
        }
    }

    /// <summary>
    /// The same pip arguments with the pin swapped for a file-host direct reference carrying its
    /// sha256, or null when the digest cannot be obtained or none can be relied on — the caller
    /// then reports the original failure unchanged.
    /// </summary>
    private static async Task<List<string>?> TestPyPiFallbackArgsAsync(
        IReadOnlyList<string> pipArgs,
        string installSpecifier,
        string packageName,
        string version,
        ILogger logger,
        Func<Uri, Task<string>> readJson)
    {
        // The specifier is located by exact string equality, so it must be the same string that
        // BuildInstallArgs was given.
        var specifierIndex = pipArgs.ToList().IndexOf(installSpecifier);
        if (specifierIndex < 0)
        {
            return null;
        }

        var jsonUri = TestPyPiJsonUri(packageName, version);
        string json;
        try
        {
            json = await readJson(jsonUri);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
        {
            logger.LogWarning(e, "Could not read {uri} to install {package}=={version} directly", jsonUri, packageName, version);
            return null;
        }

        var wheel = SelectTestPyPiWheel(json, packageName, version);
        var directReference = wheel is null ? null : DirectReferenceSpecifier(installSpecifier, version, wheel);
        if (wheel is null || directReference is null)
        {
            logger.LogWarning(
                "{uri} lists no pure-Python wheel of {package}=={version} on {host} with a sha256; not installing it directly",
                jsonUri,
                packageName,
                version,
                TestPyPiFilesHost);
            return null;
        }

        logger.LogWarning(
            "The package index /simple page is behind; installing {package}=={version} from {url} (sha256 {sha256}), as listed by {uri}",
            packageName,
            version,
            wheel.Url,
            wheel.Sha256,
            jsonUri);
        var fallbackArgs = pipArgs.ToList();
        fallbackArgs[specifierIndex] = directReference;
        return fallbackArgs;
    }

    /// <summary>
    /// Reads the answer over the shared HTTP client, whose timeout bounds the request.
    /// </summary>
    private static Task<string> ReadTestPyPiJsonAsync(Uri uri) => TestPyPiJsonClient.GetStringAsync(uri);

    /// <summary>
    /// A wheel on TestPyPI's file host and its sha256 digest.
    /// </summary>
    internal sealed record TestPyPiWheel(Uri Url, string Sha256);
}
