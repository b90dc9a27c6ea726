// Added: the rest of the partial class CoverageArtifactStore, which the first commit does not hold: the
// reader of a revision directory that ReadBaseline, ReadFinal and ReadAnalysis call. Written from those
// callers and from WriteOnce, which writes what it checks (the metadata JSON, its SHA-256 in
// metadata.sha256 and the payload files), and from the gap codes of CoverageGap.
using System.Text;
using System.Text.Json;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

public sealed partial class CoverageArtifactStore
{
    /// <summary>
    /// Reads the metadata of the revision stored in <paramref name="directory"/> and checks it before
    /// handing it out: the revision names a hash, the metadata is the text its checksum was taken of,
    /// its schema is this one, it describes <paramref name="revision"/> of <paramref name="unitId"/>,
    /// and every payload file it lists has the checksum it records.
    /// </summary>
    private CoverageResult<T> Read<T>(
        string directory,
        string revision,
        string unitId,
        Func<T, string> revisionOf,
        Func<T, string> unitIdOf,
        Func<T, (string Name, string Checksum)[]> filesOf)
        where T : class
    {
        // Revisions are the hex SHA-256 names this store gives them; anything else could step out
        // of the unit directory.
        if (string.IsNullOrEmpty(revision) || revision.Length != 64 || !revision.All(Uri.IsHexDigit))
            return CoverageResult<T>.Failure(CoverageGap.ArtifactRevisionInvalid);
        var contained = Contained(directory);
        if (!contained.Ok) return CoverageResult<T>.Failure(contained.Error!);
        var metadataPath = fs.Path.Combine(directory, MetadataFileName);
        var checksumPath = fs.Path.Combine(directory, "metadata.sha256");
        if (!fs.Directory.Exists(directory) || !fs.File.Exists(metadataPath) || !fs.File.Exists(checksumPath))
            return CoverageResult<T>.Failure(CoverageGap.ArtifactMissing);
        try
        {
            var json = fs.File.ReadAllText(metadataPath);
            if (!string.Equals(fs.File.ReadAllText(checksumPath).Trim(), Hash(json), StringComparison.OrdinalIgnoreCase))
                return CoverageResult<T>.Failure(CoverageGap.ArtifactChecksumMismatch);
            using (var document = JsonDocument.Parse(json))
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                    return CoverageResult<T>.Failure(CoverageGap.ArtifactUnreadable);
                if (document.RootElement.TryGetProperty(nameof(SchemaVersion), out var schema)
                    && (schema.ValueKind != JsonValueKind.String || schema.GetString() != SchemaVersion))
                    return CoverageResult<T>.Failure(CoverageGap.ArtifactSchemaUnsupported);
            }
            var value = JsonSerializer.Deserialize<T>(json, JsonOptions);
            if (value is null)
                return CoverageResult<T>.Failure(CoverageGap.ArtifactUnreadable);
            if (revisionOf(value) != revision || unitIdOf(value) != unitId)
                return CoverageResult<T>.Failure(CoverageGap.ArtifactIdentityMismatch);
            foreach (var (name, checksum) in filesOf(value))
            {
                var path = fs.Path.Combine(directory, name);
                if (!fs.File.Exists(path))
                    return CoverageResult<T>.Failure(CoverageGap.ArtifactMissing);
                if (!string.Equals(HashBytes(fs.File.ReadAllBytes(path)), checksum, StringComparison.OrdinalIgnoreCase))
                    return CoverageResult<T>.Failure(CoverageGap.ArtifactChecksumMismatch);
            }
            return CoverageResult<T>.Success(value);
        }
        catch (Exception exception) when (exception is JsonException or IOException or UnauthorizedAccessException)
        {
            return CoverageResult<T>.Failure(CoverageGap.ArtifactUnreadable);
        }
    }
}
