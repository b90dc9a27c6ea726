/*
 * Builds a map from each CParameterSet's identifier to a DsxParameterSet by scanning DSX records.
 * The records come either from job contents only or from jobs together with standalone
 * parameter-set blocks. Sub-records supply the field defaults, ParamValues is split into value
 * files, and the date and time properties form the modified stamp. A later record with the same
 * identifier overwrites an earlier one. ParamValues uses backslash markers: \V separates value
 * files, and \S separates a file's name and its key=value entries.
 */
using System.Text;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

public static class DsxParameterSetRegistry
{
    private const char Backslash = '\\';
    private const char ValueFileMarker = 'V';
    private const char TokenMarker = 'S';

    public static IReadOnlyDictionary<string, DsxParameterSet> Build(IEnumerable<DsxJob> jobs)
    {
        var registry = new Dictionary<string, DsxParameterSet>();
        ScanParameterSetRecords(jobs.SelectMany(job => job.Content.OfType<DsxRecord>()), registry);
        return registry;
    }

    /// <summary>
    /// Unlike the job-only overload, this one also scans standalone parameter-set blocks, and it
    /// ignores every other element kind.
    /// </summary>
    public static IReadOnlyDictionary<string, DsxParameterSet>
        Build(IEnumerable<DsxTopLevelElement> topLevelElements)
    {
        var registry = new Dictionary<string, DsxParameterSet>();

        foreach (var element in topLevelElements)
        {
            switch (element)
            {
                case DsxJob job:
                    ScanParameterSetRecords(job.Content.OfType<DsxRecord>(), registry);
                    break;
                case DsxParameterSets parameterSets:
                    ScanParameterSetRecords(parameterSets.Records, registry);
                    break;
            }
        }

        return registry;
    }

    private static void ScanParameterSetRecords(
        IEnumerable<DsxRecord> records,
        Dictionary<string, DsxParameterSet> registry)
    {
        foreach (var record in records)
        {
            if (record.Property("OLEType") != "CParameterSet")
            {
                continue;
            }

            var identifier = record.Property("Identifier");
            if (string.IsNullOrEmpty(identifier))
            {
                continue;
            }

            // ToDictionary throws if two sub-records share a Name. A missing Default becomes an
            // empty string.
            var fieldDefaults = record.SubRecords
                .Where(sub => sub.Property("Name") is not null)
                .ToDictionary(
                    sub => sub.Property("Name")!,
                    sub => sub.Property("Default") ?? string.Empty);

            var valueFiles = ParseValueFiles(record.Property("ParamValues"));
            // The first value file's entries also serve as the set's overrides. Without
            // ParamValues the overrides are empty.
            var paramValues = valueFiles.FirstOrDefault()?.Values ?? new Dictionary<string, string>();
            // Missing date or time properties interpolate as empty text, and Trim turns the stamp
            // into an empty string when both are missing.
            var modified = $"{record.Property("DateModified")} {record.Property("TimeModified")}".Trim();
            registry[identifier] = new DsxParameterSet(fieldDefaults, paramValues)
            {
                ValueFiles = valueFiles,
                Modified = modified
            };
        }
    }

    public static IReadOnlyList<DsxValueFile> ParseValueFiles(string? raw)
    {
        var result = new List<DsxValueFile>();
        if (string.IsNullOrEmpty(raw))
        {
            return result;
        }

        foreach (var fileBlock in SplitAtSeparator(raw, ValueFileMarker))
        {
            // Blank blocks are skipped, such as one produced by a leading or trailing \V.
            if (string.IsNullOrWhiteSpace(fileBlock))
            {
                continue;
            }

            var bodyParts = SplitAtSeparator(fileBlock, TokenMarker);
            string? name = null;
            var startIndex = 0;
            // A leading part without '=' is taken as the file's name. Otherwise the file is
            // unnamed and every part is an entry. For example, "F1\Sa=1\Sb=2" gives the name "F1"
            // with a="1" and b="2".
            if (!bodyParts[0].Contains('='))
            {
                name = bodyParts[0].Trim();
                startIndex = 1;
            }

            var values = new Dictionary<string, string>();
            foreach (var kvp in bodyParts.Skip(startIndex))
            {
                var eqIndex = kvp.IndexOf('=');
                if (eqIndex < 0)
                {
                    continue;
                }

                var key = kvp[..eqIndex].Trim();
                // Only the key is trimmed, and the value keeps its spacing. The split happens at
                // the first '=', so "k=a=b" maps k to "a=b". A repeated key keeps its last value.
                var value = kvp[(eqIndex + 1)..];
                values[key] = value;
            }

            result.Add(new DsxValueFile(name, values));
        }

        return result;
    }

    private static List<string> SplitAtSeparator(string text, char marker)
    {
        var parts = new List<string>();
        var current = new StringBuilder();
        var i = 0;

        while (i < text.Length)
        {
            // A backslash followed by the marker ends the current part. A doubled backslash is
            // copied as two characters, so its second backslash cannot start a marker: "a\\Vb"
            // stays one part. Any other backslash, including a trailing one, is kept as written.
            if (text[i] == Backslash && i + 1 < text.Length)
            {
                var next = text[i + 1];
                if (next == marker)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    i += 2;
                    continue;
                }

                if (next == Backslash)
                {
                    current.Append(Backslash).Append(Backslash);
                    i += 2;
                    continue;
                }
            }

            current.Append(text[i]);
            i++;
        }

        // The final part is always added, so text without a marker yields one part and a trailing
        // marker yields an empty last part.
        parts.Add(current.ToString());
        return parts;
    }
}
