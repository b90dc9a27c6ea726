using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;

/// <summary>
/// Parses DataStage's encoding-v1.0.0 ordered lists into entries.
/// Entries are separated by \(1), fields within an entry by \(2), and each
/// entry is prefixed by one or more \(3) depth marks.
/// </summary>
public static class DsxEncodedPropertyList
{
    private static readonly Regex EntrySeparator = new(@"\\\(1\)", RegexOptions.Compiled);
    private static readonly Regex ValueSeparator = new(@"\\\(2\)", RegexOptions.Compiled);
    /// <summary>
    /// Depth marks must be at the start of a piece; this regex matches one or more consecutive \(3)
    /// marks.
    /// </summary>
    private static readonly Regex DepthMarks = new(@"^(?:\\\(3\))+", RegexOptions.Compiled);
    private const int FieldMarkLength = 4; // length of one \(3) mark

    /// <summary>
    /// Decodes the blob into its entries; pieces without a leading depth
    /// mark are skipped, and missing fields are left empty.
    /// </summary>
    public static IReadOnlyList<DsxEncodedListEntry> Decode(string blob)
    {
        if (string.IsNullOrWhiteSpace(blob))
        {
            return System.Array.Empty<DsxEncodedListEntry>();
        }

        var entries = new List<DsxEncodedListEntry>();
        foreach (var raw in EntrySeparator.Split(blob))
        {
            var depth = DepthMarks.Match(raw);
            // Pieces with no leading mark, such as text before the first entry, are dropped.
            if (!depth.Success)
            {
                continue;
            }

            // The fields are split from the text after the depth marks. Example: "\(3)\(3)A\(2)B"
            // has a match length of 8, giving depth 2, token "A" and payload "B".
            var fields = ValueSeparator.Split(raw[depth.Length..]);
            entries.Add(new DsxEncodedListEntry(
                Depth: depth.Length / FieldMarkLength,
                Token: fields.Length > 0 ? fields[0].Trim() : string.Empty,
                Payload: fields.Length > 1 ? fields[1].Trim() : string.Empty,
                Flag: fields.Length > 2 ? fields[2].Trim() : string.Empty));
        }

        return entries;
    }
}
