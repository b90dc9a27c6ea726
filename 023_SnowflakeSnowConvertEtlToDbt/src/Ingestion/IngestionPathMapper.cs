/*
 * Maps source object keys to stage-relative destination keys under a source's bound prefix. It
 * also finds keys that differ only in case and decides whether an object changed since its last
 * transfer. Keys use '/' only. Leading slashes, backslashes, empty segments and "." or ".."
 * segments are rejected throughout. MapObjectKey calls ValidateBoundPrefix, and so does
 * IngestionManifestValidator.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal static class IngestionPathMapper
{
    /// <summary>
    /// Maps one source object below its declared source prefix to the fixed
    /// landing-stage binding. The caller supplies the object key.
    /// </summary>
    internal static string MapObjectKey(IngestionSource source, string resolvedSourcePrefix, string sourceObjectKey)
    {
        ArgumentNullException.ThrowIfNull(source);
        if (source.ResolutionState != IngestionResolutionState.Resolved)
            throw new InvalidOperationException($"ingestion source '{source.Id}' requires a customer mapping.");
        ValidateBoundPrefix(source.BoundPrefix);
        // Trace: the prefix "in/data" becomes "in/data/", and the key "in/data/x/a.csv" gives the
        // relative key "x/a.csv". Under RelativeFromRoot with bound prefix "landing/", the result
        // is "landing/x/a.csv". Under the other policy, the nested key throws. For an Exact
        // source, the result is "landing/" plus FileName whatever the object key.
        var prefix = NormalizeSourcePrefix(resolvedSourcePrefix);
        var key = NormalizeObjectKey(sourceObjectKey);
        // The match is case-sensitive. A blank source prefix normalizes to "", so every key
        // matches it.
        if (!key.StartsWith(prefix, StringComparison.Ordinal))
            throw new ArgumentException($"Source object key '{sourceObjectKey}' is outside source prefix '{resolvedSourcePrefix}'.");
        var relativeKey = key[prefix.Length..];
        // A key equal to the prefix leaves an empty relative key, which throws here.
        ValidateRelativeKey(relativeKey);
        string destination;
        if (source.Selection.Kind == IngestionSelectionKind.Exact)
        {
            // The validator requires a non-blank FileName for Exact sources, which the
            // null-forgiving operator depends on.
            destination = source.Selection.FileName!;
            ValidateRelativeKey(destination);
            if (destination.Contains('/'))
                throw new ArgumentException($"Exact ingestion destination '{destination}' must be a basename.");
        }
        else if (source.DestinationKeyPolicy == IngestionDestinationKeyPolicy.RelativeFromRoot)
        {
            destination = relativeKey;
        }
        else
        {
            if (relativeKey.Contains('/'))
                throw new ArgumentException($"Non-recursive ingestion source '{source.Id}' cannot map nested key '{relativeKey}'.");
            destination = relativeKey;
        }
        return source.BoundPrefix + destination;
    }

    /// <summary>
    /// Keys are grouped ignoring case, and only groups with at least two distinct spellings are
    /// returned. ["a.csv","A.csv","a.csv","b.csv"] gives [["a.csv","A.csv"]]. Exact repeats alone
    /// are not reported.
    /// </summary>
    internal static IReadOnlyList<IReadOnlyList<string>> FindCaseInsensitiveCollisions(IEnumerable<string> stageRelativeKeys)
    {
        return stageRelativeKeys
            .GroupBy(key => key, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Distinct(StringComparer.Ordinal).Skip(1).Any())
            .Select(group => (IReadOnlyList<string>)group.Distinct(StringComparer.Ordinal).ToList())
            .ToList();
    }

    internal static bool ShouldTransfer(IngestionSourceObjectMetadata? previous, IngestionSourceObjectMetadata current)
    {
        ArgumentNullException.ThrowIfNull(current);
        // With no earlier metadata, the object is always transferred.
        if (previous is null) return true;
        // The ETag decides only when both sides have one. Otherwise a change in size or modified
        // time triggers the transfer.
        if (!string.IsNullOrWhiteSpace(previous.Etag) && !string.IsNullOrWhiteSpace(current.Etag))
            return !string.Equals(previous.Etag, current.Etag, StringComparison.Ordinal);
        return previous.Size != current.Size || previous.ModifiedTime != current.ModifiedTime;
    }

    internal static void ValidateBoundPrefix(string boundPrefix)
    {
        // "landing/" passes. "@landing/", "/landing/", "landing" and "a\\b/" are rejected.
        if (string.IsNullOrWhiteSpace(boundPrefix) || boundPrefix.StartsWith('@') || boundPrefix.StartsWith('/')
            || !boundPrefix.EndsWith('/') || boundPrefix.Contains('\\'))
            throw new ArgumentException($"Bound stage prefix '{boundPrefix}' must be stage-relative and end in '/'.");
        // TrimEnd removes every trailing slash before the segment check.
        ValidateRelativeKey(boundPrefix.TrimEnd('/'));
    }

    private static string NormalizeSourcePrefix(string sourcePrefix)
    {
        // A blank prefix means the whole source root.
        if (string.IsNullOrWhiteSpace(sourcePrefix)) return string.Empty;
        // NormalizeObjectKey already rejects a leading slash, so Trim removes trailing slashes and
        // one is added back. For example, "in/data//" becomes "in/data/".
        var key = NormalizeObjectKey(sourcePrefix).Trim('/');
        ValidateRelativeKey(key);
        return key + "/";
    }

    private static string NormalizeObjectKey(string objectKey)
    {
        if (string.IsNullOrWhiteSpace(objectKey) || objectKey.StartsWith('/')) throw new ArgumentException($"Object key '{objectKey}' must be non-empty and relative.");
        if (objectKey.Contains('\\')) throw new ArgumentException($"Object key '{objectKey}' uses filesystem separators; S3-compatible keys must use '/'.");
        return objectKey;
    }

    private static void ValidateRelativeKey(string relativeKey)
    {
        // Splitting "a//b" yields an empty segment, and "a/../b" yields "..". Both throw.
        var segments = relativeKey.Split('/');
        if (string.IsNullOrWhiteSpace(relativeKey) || segments.Any(segment => string.IsNullOrWhiteSpace(segment) || segment is "." or ".."))
            throw new ArgumentException($"Relative object key '{relativeKey}' is empty or traverses a prefix.");
    }
}
