using System.Text.Json;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Reads a stage URL out of its `DESC STAGE` rows and compares it with the
/// location an extraction writes to.
///
/// The two sides arrive in different shapes, so the comparison normalises both
/// before it compares:
/// <list type="bullet">
/// <item>Snowflake reports an HTTPS scheme — for S3 in virtual-hosted form
/// (`bucket.s3.us-east-1.amazonaws.com/prefix/`) even when the stage has no
/// `END_POINT`. The unload target is `s3://bucket/prefix/`, and those are the
/// same location.</item>
/// <item><c>STORAGE_ALLOWED_LOCATIONS</c> may be a JSON array, not a comma list, so
/// splitting on commas would hand back pieces that begin with <c>["</c>.</item>
/// </list>
/// Stage URLs number a handful and the probes run once per export, so plain
/// `Regex` / `JsonSerializer` calls here are not worth source-generator
/// machinery.
/// </summary>
internal static class S3StageLocation
{
    /// <summary>
    /// The optional group allows a region segment, so both bucket.s3.amazonaws.com and
    /// bucket.s3.us-east-1.amazonaws.com match; the bucket cannot contain a dot.
    /// </summary>
    private static readonly Regex VirtualHostedS3 = new(
        @"^https?://([^.]+)\.s3(?:\.[^.]+)?\.amazonaws\.com/(.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex PathStyleS3 = new(
        @"^https?://s3(?:\.[^.]+)?\.amazonaws\.com/([^/]+)/(.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex GcsHttps = new(
        @"^https?://storage\.googleapis\.com/([^/]+)/(.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex AzureHttps = new(
        @"^https?://([^/]+\.blob\.core\.windows\.net)/(.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Normalises to COPY's scheme spellings so equivalent spellings compare
    /// equal. A value that is not this loader's cloud storage stays
    /// <c>null</c> instead: a local path could otherwise coincide with the
    /// destination path after the prefix is stripped.
    /// </summary>
    public static string? Normalize(string? raw)
    {
        // Only the first entry of a JSON array is used; the other locations are ignored.
        var first = FirstLocation(raw);
        if (first is null)
        {
            return null;
        }

        // The quote trim strips a bare JSON-quoted value that did not parse as an array.
        var url = first.Trim().Trim('"');
        if (url.StartsWith("gs://", StringComparison.OrdinalIgnoreCase))
        {
            url = "gcs://" + url["gs://".Length..];
        }

        if (!HasCloudScheme(url))
        {
            return null;
        }

        if (!url.EndsWith('/'))
        {
            url += "/";
        }

        // Lowercasing comes before the host regexes, and it also lowercases the bucket and the
        // object prefix, so paths differing only in case compare equal.
        return CanonicalizeHttps(url.ToLowerInvariant());
    }

    private static bool HasCloudScheme(string url)
    {
        return url.StartsWith("s3://", StringComparison.OrdinalIgnoreCase)
            || url.StartsWith("gcs://", StringComparison.OrdinalIgnoreCase)
            || url.StartsWith("azure://", StringComparison.OrdinalIgnoreCase)
            || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
            || url.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// S3/GCS/Azure HTTPS hosts are canonical URLs for cloud bucket/prefix pairs.
    /// Normalize them to the COPY form before comparing; unrecognized HTTPS hosts
    /// are left alone and therefore remain inequal.
    /// </summary>
    private static string CanonicalizeHttps(string url)
    {
        var match = VirtualHostedS3.Match(url);
        if (match.Success)
        {
            return $"s3://{match.Groups[1].Value}/{match.Groups[2].Value}";
        }

        match = PathStyleS3.Match(url);
        if (match.Success)
        {
            return $"s3://{match.Groups[1].Value}/{match.Groups[2].Value}";
        }

        match = GcsHttps.Match(url);
        if (match.Success)
        {
            return $"gcs://{match.Groups[1].Value}/{match.Groups[2].Value}";
        }

        match = AzureHttps.Match(url);
        if (match.Success)
        {
            return $"azure://{match.Groups[1].Value}/{match.Groups[2].Value}";
        }

        // An unrecognised HTTPS host stays as an https URL and can only equal an identical https
        // value.
        return url;
    }

    /// <summary>
    /// True when any *allowed* location is an ancestor (prefix) of the expected
    /// destination — so a destination nested under a listed prefix passes, and a
    /// sibling or a neighbour does not. Each allowed location goes through
    /// <see cref="Normalize"/> first.
    /// </summary>
    public static bool Covers(string allowedRaw, string expectedNormalized)
    {
        foreach (var piece in SplitLocations(allowedRaw))
        {
            var allowed = Normalize(piece);
            // Each piece is normalised the same way as the destination, with a trailing slash, so
            // this ancestor test compares like with like; non-cloud pieces are skipped.
            if (allowed is not null && expectedNormalized.StartsWith(allowed, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// <c>DESC STAGE</c> and <c>DESCRIBE STORAGE INTEGRATION</c> are
    /// property/value tables: the value lives in an `*_value` column, never in a
    /// `*URL*` column.
    /// </summary>
    public static string? Property(IReadOnlyList<Dictionary<string, object?>> rows, string propertyName)
    {
        foreach (var row in rows)
        {
            // The first matching property row wins; later duplicates are ignored.
            if (string.Equals(Cell(row, "property"), propertyName, StringComparison.OrdinalIgnoreCase))
            {
                return Cell(row, "property_value");
            }
        }

        return null;
    }

    /// <summary>
    /// A single location appears bare (`s3://bucket/prefix`); a set appears as
    /// the JSON array <c>["s3://a/", "s3://b/"]</c>. An empty string yields no pieces.
    /// </summary>
    private static IEnumerable<string> SplitLocations(string raw)
    {
        var trimmed = raw.Trim();
        if (trimmed.StartsWith('['))
        {
            try
            {
                var parsed = JsonSerializer.Deserialize<string[]>(trimmed);
                // An empty JSON array falls through to the comma split, which yields the single
                // piece "[]"; that fails Normalize and so covers nothing.
                if (parsed is { Length: > 0 })
                {
                    return parsed;
                }
            }
            catch (JsonException)
            {
                // Not a JSON array after all — fall through to the comma split.
            }
        }

        return trimmed.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    private static string? FirstLocation(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return null;
        }

        var trimmed = raw.Trim();
        if (!trimmed.StartsWith('['))
        {
            return trimmed;
        }

        try
        {
            var parsed = JsonSerializer.Deserialize<string[]>(trimmed);
            if (parsed is { Length: > 0 } && !string.IsNullOrWhiteSpace(parsed[0]))
            {
                return parsed[0].Trim();
            }
        }
        catch (JsonException)
        {
            // Malformed JSON is returned whole; it then fails the scheme check and normalises to
            // null.
            return trimmed;
        }

        return trimmed;
    }

    private static string? Cell(Dictionary<string, object?> row, string name)
    {
        foreach (var (key, value) in row)
        {
            if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
            {
                // The column name is matched without regard to case, because the driver's casing
                // of the column keys is not fixed.
                return value?.ToString();
            }
        }

        return null;
    }
}
