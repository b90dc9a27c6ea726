/*
 * Holds the result shapes of a name-matching pass, plus helpers that collect parameter values.
 * Those result shapes are matched, conflicting and unmatched entries, rewire outcomes and
 * warnings. ParameterValues reads `$$NAME = value` lines from file text and parses NAME=VALUE
 * pairs from `--set` groups. It also counts which tokens the catalog's parameterized reference
 * units use. Both parsers key names case-insensitively, and a later duplicate overwrites an
 * earlier one.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

internal sealed record DbtRelation(
    string Kind, string? Database, string Schema, string Name, string Fqn, string SourceHint);

internal sealed record NameFileRow(string Fqn, int Line, string Source, string Type);

/// <summary>
/// Shared base of match, conflict and unmatched entries. Id starts empty, while Source and Type
/// start as null-forgiven nulls, so callers must assign them. InSourceDdl stays null until set.
/// </summary>
internal abstract class NameEntry
{
    public string Id { get; set; } = "";
    public string Source { get; set; } = null!;
    public string Type { get; set; } = null!;
    public bool? InSourceDdl { get; set; }
}

/// <summary>
/// Every collection starts empty, so consumers can iterate without null checks.
/// </summary>
internal sealed class NameProposal
{
    public List<NameWarning> Warnings { get; set; } = [];
    public Dictionary<string, int> Summary { get; set; } = new();
    public List<string> RenamingCollisions { get; set; } = [];
    public List<NameMatch> Matched { get; set; } = [];
    public List<NameConflict> Conflict { get; set; } = [];
    public List<NameUnmatched> Unmatched { get; set; } = [];
    public List<NameRewire> MissingRewires { get; set; } = [];
}

internal sealed class NameMatch : NameEntry
{
    public string Extraction { get; set; } = null!;
    public bool NeedsReview { get; set; }
    public string? Target { get; set; }
    public string? TargetFile { get; set; }
    public string? Evidence { get; set; }
}

internal sealed class NameConflict : NameEntry
{
    public string Reason { get; set; } = null!;
    public List<string>? ClaimedBy { get; set; }
    public List<NameCandidate> Candidates { get; set; } = [];
}

internal sealed class NameUnmatched : NameEntry
{
    public string? Expected { get; set; }
    public string? Reason { get; set; }
}

internal sealed class NameCandidate
{
    public string Fqn { get; set; } = null!;
    public string? Type { get; set; }
    public string? File { get; set; }
    public string? Extraction { get; set; }
}

internal sealed class NameRewire
{
    public string Id { get; set; } = "";
    public string Outcome { get; set; } = "";
    public string Source { get; set; } = null!;
    public string? Suggested { get; set; }
    public string? Evidence { get; set; }
    public List<RewireCandidate> Candidates { get; set; } = [];
}

internal sealed class RewireCandidate
{
    public string Id { get; set; } = null!;
    public string Source { get; set; } = null!;
}

internal sealed class NameWarning
{
    public int? Line { get; set; }
    public string? UnitId { get; set; }
    public string Kind { get; set; } = "";
    public string Detail { get; set; } = "";
}

internal static partial class ParameterValues
{
    /// <summary>
    /// Allows zero to two leading `$`, then a name that starts with a letter or underscore. The
    /// lazy value group plus the trailing `\s*$` drops spaces at the end, so "$$DB = prod " yields
    /// name DB and value prod.
    /// </summary>
    [GeneratedRegex(@"^\s*\$?\$?([A-Za-z_][\w]*)\s*=\s*(.*?)\s*$")]
    private static partial Regex LinePattern();

    // Only `$$NAME = value` lines are read; comment and section lines are skipped.
    public static Dictionary<string, string> ParseFile(string text)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in text.Replace("\r\n", "\n").Split('\n'))
        {
            var line = raw.Trim();
            // Comment and section markers are rejected here, before the `$$` check.
            if (line.Length == 0 || line[0] is '#' or ';' or '[') continue;
            if (!line.StartsWith("$$", StringComparison.Ordinal)) continue;
            var m = LinePattern().Match(line);
            // A `$$` line that fails the pattern, such as "$$1X=2", is dropped without error. Keys
            // ignore case, so `$$db` and `$$DB` write the same entry.
            if (m.Success) result[m.Groups[1].Value] = m.Groups[2].Value;
        }
        return result;
    }

    // NAME=VALUE separated by ';'. '=' must stay in values
    // (HOST=db=prod -> value "db=prod").
    public static Dictionary<string, string> ParseSets(IEnumerable<string> sets)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var group in sets)
        {
            // Empty pieces such as the middle of "A=1;;B=2" are discarded rather than rejected.
            foreach (var part in group.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var pair = part.Split('=', 2);
                if (pair.Length != 2) throw new FormatException(
                    $"--set expects NAME=VALUE pairs separated by ';', got: '{part}'");
                // Leading `$` is stripped from the name, so "$$PORT = 5" and "PORT=5" both store
                // PORT as 5.
                result[pair[0].Trim().TrimStart('$')] = pair[1].Trim();
            }
        }
        return result;
    }

    // Tokens sorted ordinally.
    public static IReadOnlyDictionary<string, int> Needed(AdoptCatalog catalog)
    {
        // Occurrence counts per distinct token, counted once per unit in catalog order.
        var occurrences = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var unit in catalog.ByKind("parameterizedReference"))
        {
            // A per-unit set means a token that appears in both the source and the target of one
            // unit adds only 1 to its count.
            var distinct = new HashSet<string>(StringComparer.Ordinal);
            foreach (var text in new[]
            {
                unit.Source?.Database, unit.Source?.Schema, unit.Source?.Name, unit.Source?.Package,
                unit.Target?.Database, unit.Target?.Schema, unit.Target?.Name,
            })
                foreach (var token in AdoptNames.TokensIn(text)) distinct.Add(token);
            foreach (var token in distinct)
                occurrences[token] = occurrences.GetValueOrDefault(token) + 1;
        }
        // Counts are sorted by key into a fresh dictionary; no token with zero count can appear.
        return occurrences.OrderBy(pair => pair.Key, StringComparer.Ordinal)
            .ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.Ordinal);
    }

    /// <summary>
    /// Rejoins the lines with '\n', the separator ParseFile splits on.
    /// </summary>
    public static string Read(IFileSystemService files, string path)
        => string.Join('\n', files.ReadAllLines(path));
}
