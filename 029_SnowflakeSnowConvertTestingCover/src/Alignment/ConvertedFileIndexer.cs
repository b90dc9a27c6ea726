using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// Builds the fingerprint collection of a converted file: every statement
/// scanned from the file's fragments yields one fingerprint.
/// </summary>
internal static class ConvertedFileIndexer
{
    /// <summary>
    /// One fingerprint per statement of a converted file's text. Each fragment
    /// of the file is scanned on its own through
    /// <see cref="SnowflakeSqlScanner.ScanParsed"/>.
    /// </summary>
    public static List<StatementFingerprint> BuildIndex(string fixedFileText, IScaiLogger? logger = null)
    {
        // An empty text or one with no fragments returns an empty list, never null.
        var fingerprints = new List<StatementFingerprint>();
        foreach (var fragment in SnowflakeConvertedExtractor.EnumerateFragments(fixedFileText))
        {
            // Each fragment is scanned independently, so a statement split across fragments yields
            // separate fingerprints rather than one.
            foreach (var scanned in SnowflakeSqlScanner.ScanParsed(fragment, logger))
            {
                // Entity identifiers are removed for converted output, so fingerprints compare by
                // structure rather than by the names the converter emits.
                fingerprints.Add(StatementFingerprint.From(scanned, withCanonicalKey: true));
            }
        }

        return fingerprints;
    }
}
