/*
 * Parses a schema-format string into key=value entries and bare flags, and exposes known keys such
 * as delim, quote and record_length as nullable properties. Parse splits on commas that are
 * outside quotes and braces and trims each segment. A segment without '=' becomes a flag;
 * otherwise one matching quote pair is stripped from the value and escaped t, n and r sequences
 * become control characters. Keys and flags match case-insensitively, a later duplicate key
 * overwrites an earlier one, and blank input gives an empty format.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;

public sealed class DsxSchemaFormat
{
    private const string FinalDelimKey = "final_delim";
    private const string DelimKey = "delim";
    private const string QuoteKey = "quote";
    private const string NullFieldKey = "null_field";
    private const string RecordDelimKey = "record_delim";
    private const string RecordDelimStringKey = "record_delim_string";
    private const string RecordLengthKey = "record_length";
    private const string DateFormatKey = "date_format";
    private const string TimestampFormatKey = "timestamp_format";

    private readonly Dictionary<string, string> entries;
    private readonly HashSet<string> flags;

    private DsxSchemaFormat(Dictionary<string, string> entries, HashSet<string> flags)
    {
        this.entries = entries;
        this.flags = flags;
    }

    public string? FinalDelim => Get(FinalDelimKey);

    public string? Delim => Get(DelimKey);

    public string? Quote => Get(QuoteKey);

    public string? NullField => Get(NullFieldKey);

    public string? RecordDelim => Get(RecordDelimKey);

    public string? RecordDelimString => Get(RecordDelimStringKey);

    public string? RecordLength => Get(RecordLengthKey);

    public string? DateFormat => Get(DateFormatKey);

    public string? TimestampFormat => Get(TimestampFormatKey);

    /// <summary>
    /// E.g. record_length=FIXED gives true; record_length=80 or no record_length gives false.
    /// </summary>
    public bool IsFixedWidth =>
        string.Equals(RecordLength, "fixed", StringComparison.OrdinalIgnoreCase);

    public bool HasFlag(string flag) => flags.Contains(flag);

    public static DsxSchemaFormat Parse(string? rawValue)
    {
        var entries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var flags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (string.IsNullOrWhiteSpace(rawValue))
        {
            return new DsxSchemaFormat(entries, flags);
        }
        foreach (var rawSegment in SplitTopLevel(rawValue))
        {
            var segment = rawSegment.Trim();
            if (segment.Length == 0)
            {
                continue;
            }
            // Only the first '=' splits, so "null_field='a=b'" gives the key null_field and the
            // value a=b.
            var equalsIndex = segment.IndexOf('=');
            if (equalsIndex < 0)
            {
                flags.Add(segment);
                continue;
            }
            var key = segment[..equalsIndex].Trim();
            var value = DecodeValue(segment[(equalsIndex + 1)..].Trim());
            entries[key] = value;
        }
        return new DsxSchemaFormat(entries, flags);
    }

    /// <summary>
    /// E.g. "delim=',',final_delim={x,y},quote=double" gives three segments: "delim=','",
    /// "final_delim={x,y}" and "quote=double".
    /// </summary>
    private static List<string> SplitTopLevel(string raw)
    {
        var segments = new List<string>();
        var currentSegment = new System.Text.StringBuilder();
        char? activeQuote = null;
        var braceDepth = 0;

        foreach (var character in raw)
        {
            // Inside quotes every character is copied, and only the same quote character closes
            // it, with no escape handling. An unclosed quote keeps the rest of the input in one
            // segment.
            if (activeQuote is not null)
            {
                currentSegment.Append(character);
                if (character == activeQuote)
                {
                    activeQuote = null;
                }
                continue;
            }
            switch (character)
            {
                case '\'' or '"':
                    activeQuote = character;
                    currentSegment.Append(character);
                    break;
                case '{':
                    braceDepth++;
                    currentSegment.Append(character);
                    break;
                // A stray '}' leaves the depth at zero, so it cannot stop later commas from
                // splitting.
                case '}':
                    if (braceDepth > 0)
                    {
                        braceDepth--;
                    }
                    currentSegment.Append(character);
                    break;
                case ',' when braceDepth == 0:
                    segments.Add(currentSegment.ToString());
                    currentSegment.Clear();
                    break;
                default:
                    currentSegment.Append(character);
                    break;
            }
        }
        // The last segment is always added, so a trailing comma gives an empty segment, which
        // Parse skips.
        segments.Add(currentSegment.ToString());
        return segments;
    }

    private static string DecodeValue(string value)
    {
        // Quotes are stripped only when both ends hold the same quote character: 'x' and "x"
        // become x, 'x" stays as it is, and a lone quote (length 1) is kept.
        var unquoted = value.Length >= 2 && IsMatchingQuotePair(value)
            ? value[1..^1]
            : value;
        // The pattern is the text backslash, backslash, letter; e.g. \\t becomes a tab, while a
        // single \t is left alone.
        return unquoted
            .Replace("\\\\t", "\t", StringComparison.Ordinal)
            .Replace("\\\\n", "\n", StringComparison.Ordinal)
            .Replace("\\\\r", "\r", StringComparison.Ordinal);
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so each side checks one quote kind at both ends.
    /// </summary>
    private static bool IsMatchingQuotePair(string value) =>
        value[0] == '\'' && value[^1] == '\'' || value[0] == '"' && value[^1] == '"';

    /// <summary>
    /// A missing key gives null rather than an empty string.
    /// </summary>
    private string? Get(string key) => entries.TryGetValue(key, out var value) ? value : null;
}
