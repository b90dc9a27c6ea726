/*
 * Builds a dictionary from keyword to entry out of CSV map sources that a subclass names, read
 * through AssembliesHelper from the subclass's assembly. The first line of each source is dropped
 * as a header, and every other line becomes one entry.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Rmap;

public abstract class RMapLoader
{
    protected abstract IEnumerable<string> Sources { get; }

    protected abstract Assembly GetAssembly();

    public IDictionary<string, RMapEntry> ReadMaps()
    {
        var entries = new Dictionary<string, RMapEntry>();
        foreach (var source in Sources)
        {
            foreach (var line in AssembliesHelper.ReadAllLines(source, GetAssembly()).Skip(1)) //Skip headers
            {
                var rmapEntry = ConvertFromCsv(line);
                AddEntry(entries, rmapEntry);
            }
        }

        return entries;
    }

    private static RMapEntry ConvertFromCsv(string csvLine)
    {
        // Splits on commas followed by an even number of quotes, so a,"x,y",true gives a, then
        // "x,y" with its quotes kept, then true. The third field must parse as a boolean or
        // bool.Parse throws.
        Regex r = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
        var rMapMeasures = r.Split(csvLine);
        return new RMapEntry(rMapMeasures[0], rMapMeasures[1], bool.Parse(rMapMeasures[2]));
    }
    
    /// <summary>
    /// For a repeated keyword, an unsupported entry replaces a supported one; in every other case
    /// the entry already stored stays.
    /// </summary>
    private static void AddEntry(IDictionary<string, RMapEntry> entries, RMapEntry entry)
    {
        if (!entries.ContainsKey(entry.Keyword))
        {
            entries.Add(entry.Keyword, entry);
            return;
        }

        entries.TryGetValue(entry.Keyword, out var currentEntry);
        if (CheckEntry(entry, currentEntry))
        {
            entries[entry.Keyword] = entry;
        }
    }
    
    private static bool CheckEntry(RMapEntry entry, RMapEntry currentEntry)
        => !entry.Supported && currentEntry.Supported;
}
