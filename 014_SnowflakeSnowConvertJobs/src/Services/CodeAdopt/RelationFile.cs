/*
 * Turns delimited text into RelationRow records keyed by logical column names. Read first checks
 * the --columns spec from ParseColumns against the allowed names and normalizes line endings. It
 * takes the given delimiter or detects one from the first non-blank line, and splits each line
 * with SplitCsv. Each logical name is then resolved to a zero-based cell position: from a 1-based
 * number, from a header name, or by matching a header to the name or one of its aliases. Rows
 * carry their source line number, and the resolved positions come back as header texts. Bad input
 * raises RelationFileException.
 */
using System.Text;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>CSV reader for relation files: --columns right-hand forms, delimiter detection, alias matching (131-F3)</summary>
internal static class RelationFileReader
{
    /// <summary>Parses --columns into logical->reference</summary>
    public static IReadOnlyDictionary<string, string> ParseColumns(string? spec)
    {
        // Keys ignore case, and a logical name given twice keeps its last value.
        var mapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (string.IsNullOrWhiteSpace(spec))
            return mapping;
        foreach (var raw in spec.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            // Only the first '=' splits, so "id=A=B" maps id to "A=B".
            var parts = raw.Split('=', 2);
            if (parts.Length != 2 || string.IsNullOrWhiteSpace(parts[0]) || string.IsNullOrWhiteSpace(parts[1]))
                throw new RelationFileException($"--columns: expected logical=COLUMN, got '{raw}'");
            mapping[parts[0].Trim()] = parts[1].Trim();
        }

        return mapping;
    }

    /// <summary>Reads cells by position (with header mapping, matching logicals to headers by name or alias); typed rows with source line</summary>
    public static (IReadOnlyList<RelationRow> Rows, IReadOnlyDictionary<string, string> Positions) Read(
        string text,
        string path,
        IReadOnlyList<string> logical,
        string? spec = null,
        string? delimiter = null,
        bool header = true,
        IReadOnlyDictionary<string, string[]>? aliases = null)
    {
        var cli = ParseColumns(spec);
        var bad = cli.Keys
            .Where(key => !logical.Contains(key, StringComparer.OrdinalIgnoreCase))
            .Order()
            .ToList();
        if (bad.Count > 0)
            throw new RelationFileException($"--columns: unknown logical column(s) {string.Join(", ", bad)}; allowed: {string.Join(", ", logical)}");
        // Both \r\n and a lone \r become \n, so any line ending splits the same way. A trailing
        // newline leaves an empty last line, which is later skipped as blank.
        var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        if (delimiter == null)
            delimiter = DetectDelimiter(lines);
        // The two-character text \t is taken as a tab.
        if (delimiter == "\\t")
            delimiter = "\t";
        if (delimiter.Length != 1)
            throw new RelationFileException($"--delimiter must be one character, got '{delimiter}'");
        var records = lines.Select(line => SplitCsv(line, delimiter[0])).ToList();
        // Without a header there are no header cells, so name and alias matching finds nothing and
        // a name spec always throws.
        var headerCells = header && records.Count > 0
            ? records[0].Select(cell => cell.Trim()).ToList()
            : new List<string>();
        var dataRecords = header ? records.Skip(1).ToList() : records;
        // This is the file line of the first data record. Blank and comment lines still advance
        // the count, so reported lines match the file.
        var startLine = (header ? 2 : 1);
        // Headers are lower-cased for case-insensitive lookup. IndexOf returns the first of any
        // duplicate headers.
        var byName = headerCells.Select(cell => cell.ToLowerInvariant()).ToList();
        var positions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var name in logical)
        {
            if (!cli.TryGetValue(name, out var spec2))
            {
                // No --columns entry: match a header by logical name or a known alias.
                var candidates = new[] { name }.Concat(
                    aliases != null && aliases.TryGetValue(name, out var alternates) ? alternates : Array.Empty<string>());
                // The logical name is tried first, then its aliases in order, and the first one
                // found among the headers wins. With no match, the name gets no position and is
                // absent from every row's fields.
                var match = candidates.Select(candidate => candidate.ToLowerInvariant()).FirstOrDefault(byName.Contains);
                if (match != null)
                    positions[name] = byName.IndexOf(match);

                continue;
            }

            // A numeric spec is a 1-based column, so "3" selects cell index 2. It works with or
            // without a header.
            if (int.TryParse(spec2, out var number))
            {
                if (number < 1)
                    throw new RelationFileException($"--columns: position for '{name}' must be 1 or more, got {number}");
                positions[name] = number - 1;
                continue;
            }

            var index = byName.IndexOf(spec2.ToLowerInvariant());
            if (index < 0)
                throw new RelationFileException($"{path}: column '{spec2}' for '{name}' not found; headers: {string.Join(", ", headerCells)}");
            positions[name] = index;
        }

        var rows = new List<RelationRow>();
        for (var i = 0; i < dataRecords.Count; i++)
        {
            var cells = dataRecords[i];
            // Rows whose cells are all blank are skipped, and so are rows whose first cell starts
            // with '#' after leading whitespace.
            if (cells.All(string.IsNullOrWhiteSpace))
                continue;
            if (cells[0].TrimStart().StartsWith('#'))
                continue;
            // A line with fewer cells than a position gets "" for that field instead of failing.
            var values = positions.ToDictionary(
                pair => pair.Key,
                pair => pair.Value < cells.Count ? cells[pair.Value].Trim() : "",
                StringComparer.OrdinalIgnoreCase);
            rows.Add(new RelationRow(Line: startLine + i, Fields: values));
        }

        // Each position is reported by its header text, or as "#N" when it lies past the headers.
        // For example, index 4 with no header gives "#5".
        var reported = positions.ToDictionary(
            pair => pair.Key,
            pair => pair.Value < headerCells.Count ? headerCells[pair.Value] : $"#{pair.Value + 1}",
            StringComparer.OrdinalIgnoreCase);
        return (rows, reported);
    }

    private static string DetectDelimiter(IEnumerable<string> lines)
    {
        var first = lines.FirstOrDefault(line => !string.IsNullOrWhiteSpace(line)) ?? "";
        // Each candidate is counted in the first non-blank line, and the highest count wins. Ties
        // favour the comma, because true sorts above false in the tuple. "a;b;c,d" gives ';' (2
        // against 1), and a line with none of the candidates, or an empty text, gives ','.
        return ",;\t|".OrderByDescending(candidate => (first.Count(ch => ch == candidate), candidate == ','))
            .First().ToString();
    }

    /// <summary>Splits one CSV line, honoring quotes ("" escapes a quote inside a quoted cell)</summary>
    private static List<string> SplitCsv(string line, char delimiter)
    {
        var cells = new List<string>();
        var current = new StringBuilder();
        var inside = false;
        for (var i = 0; i < line.Length; i++)
        {
            var ch = line[i];
            // A quote toggles quoted mode and is not kept. Inside quotes, "" adds one quote. A
            // quote in mid-cell also toggles, so ab"c,d"e is one cell: abc,de.
            if (ch == '"')
            {
                if (inside && i + 1 < line.Length && line[i + 1] == '"')
                {
                    current.Append('"');
                    i++;
                }
                else
                {
                    inside = !inside;
                }
            }
            else if (ch == delimiter && !inside)
            {
                cells.Add(current.ToString());
                current.Clear();
            }
            else
            {
                current.Append(ch);
            }
        }

        // The last cell is always added, so an empty line gives one empty cell and "a," gives "a"
        // and "".
        cells.Add(current.ToString());
        return cells;
    }
}

/// <summary>A relation file or --columns problem</summary>
internal sealed class RelationFileException(string message) : Exception(message)
{
}
