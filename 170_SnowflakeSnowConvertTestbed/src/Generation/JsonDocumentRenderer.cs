using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Renders generated rows as the JSON documents their views read: each row an object whose columns sit at their
/// JSON paths, the rows an array at the document's root path. A column read as JSON holds the rows of the document
/// nested under it, the nested rows dealt over the parent's rows round-robin (nested row <c>i</c> under parent row
/// <c>i mod parents</c>). Numbers and booleans are written as JSON numbers and booleans, NULL as <c>null</c>.
/// </summary>
internal sealed partial class JsonDocumentRenderer(IReadOnlyList<JsonDocumentRenderer.RowSet> rowSets)
{
    private static readonly JsonSerializerOptions WriteOptions = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    /// <summary>
    /// One table's generated rows together with the document layout they are rendered in.
    /// </summary>
    internal sealed class RowSet(TestbedTableState table, TableData data)
    {
        private readonly Dictionary<string, int> _dataIndex = DataIndex(data);

        public TestbedTableState Table { get; } = table;

        public TableData Data { get; } = data;

        /// <summary>The table's document layout.</summary>
        public JsonDocumentState Document => Table.JsonDocument!;

        /// <summary>The declared column of that name, quotes and case ignored; null when the table has none.</summary>
        public ColumnState? Column(string name) => Table.FindColumnIgnoringQuotes(name);

        /// <summary>
        /// The text written for a column of a row: the override given for it, else the generated cell; null for
        /// NULL or a column the rows do not carry.
        /// </summary>
        public string? Written(string column, int row, IReadOnlyDictionary<string, string>? overrides)
        {
            if (overrides is not null
                && overrides.FirstOrDefault(pair => SameColumn(pair.Key, column)) is { Key: not null } pinned)
            {
                return pinned.Value;
            }

            return _dataIndex.TryGetValue(IdentifierNormalizer.StripPart(column), out var index)
                   && row < Data.Rows.Count
                   && index < Data.Rows[row].Count
                ? Data.Rows[row][index]
                : null;
        }

        private static Dictionary<string, int> DataIndex(TableData data)
        {
            var index = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (var position = 0; position < data.Columns.Count; position++)
            {
                index.TryAdd(IdentifierNormalizer.StripPart(data.Columns[position]), position);
            }

            return index;
        }
    }

    /// <summary>
    /// The document of <paramref name="tableObject"/>: the given rows (every row when null), each column pinned by
    /// <paramref name="overrides"/> written with the pinned value.
    /// </summary>
    public string Render(
        string tableObject,
        IReadOnlyList<int>? rows = null,
        Func<int, IReadOnlyDictionary<string, string>?>? overrides = null)
    {
        var rowSet = Find(tableObject)
                     ?? throw new InvalidOperationException($"No JSON document is laid out for '{tableObject}'.");
        var array = RowsArray(rowSet, rows ?? [.. Enumerable.Range(0, rowSet.Data.Rows.Count)], overrides);
        return Wrap(array, rowSet.Document.RootPath).ToJsonString(WriteOptions);
    }

    /// <summary>
    /// The bytes of a document as the view's file option reads them: UTF-16 for <c>SINGLE_NCLOB</c>, else UTF-8,
    /// with no byte order mark.
    /// </summary>
    public static byte[] Encode(string json, string? fileOption) =>
        string.Equals(fileOption?.Trim(), "SINGLE_NCLOB", StringComparison.OrdinalIgnoreCase)
            ? new UnicodeEncoding(bigEndian: false, byteOrderMark: false).GetBytes(json)
            : new UTF8Encoding(encoderShouldEmitUTF8Identifier: false).GetBytes(json);

    private RowSet? Find(string tableObject) =>
        rowSets.FirstOrDefault(rowSet => string.Equals(rowSet.Table.Object, tableObject, StringComparison.OrdinalIgnoreCase));

    private JsonArray RowsArray(
        RowSet rowSet,
        IReadOnlyList<int> rows,
        Func<int, IReadOnlyDictionary<string, string>?>? overrides)
    {
        var array = new JsonArray();
        foreach (var row in rows)
        {
            var rowOverrides = overrides?.Invoke(row);
            var item = new JsonObject();
            foreach (var column in rowSet.Document.Columns)
            {
                JsonNode? value = column.AsJson
                    ? Nested(rowSet, column, row, rowOverrides)
                    : Scalar(rowSet.Column(column.Name), rowSet.Written(column.Name, row, rowOverrides));
                Place(item, PathSegments(column.Path, column.Name), value);
            }

            array.Add(item);
        }

        return array;
    }

    /// <summary>
    /// The value of a column read as JSON: the rows of the document nested under it that fall to this parent row,
    /// or, without such a document, the cell's own text parsed as JSON.
    /// </summary>
    private JsonNode? Nested(RowSet parent, JsonDocumentColumnState column, int row, IReadOnlyDictionary<string, string>? overrides)
    {
        var child = rowSets.FirstOrDefault(candidate =>
            string.Equals(candidate.Document.ParentObject, parent.Table.Object, StringComparison.OrdinalIgnoreCase)
            && SameColumn(candidate.Document.ParentColumn ?? string.Empty, column.Name));
        if (child is null)
        {
            var text = parent.Written(column.Name, row, overrides);
            return text is null ? null : TryParseJson(text) ?? JsonValue.Create(text);
        }

        var parents = Math.Max(1, parent.Data.Rows.Count);
        var mine = Enumerable.Range(0, child.Data.Rows.Count).Where(index => index % parents == row).ToList();
        return Wrap(RowsArray(child, mine, null), child.Document.RootPath);
    }

    private static JsonNode? Scalar(ColumnState? column, string? value)
    {
        if (value is null)
        {
            return null;
        }

        var kind = column is null ? ValueKind.String : ColumnDemandBuilder.Classify(column);
        switch (kind)
        {
            case ValueKind.Integer or ValueKind.Number when JsonNumber().IsMatch(value):
                return JsonNode.Parse(value);
            case ValueKind.Boolean when BooleanLiteral.TryParse(value, out var logical):
                return JsonValue.Create(logical);
            default:
                return JsonValue.Create(value);
        }
    }

    private static JsonNode? TryParseJson(string text)
    {
        try
        {
            return JsonNode.Parse(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>Puts the row array at the root path: itself for <c>$</c>, else nested in objects along the path.</summary>
    private static JsonNode Wrap(JsonArray rows, string? rootPath)
    {
        JsonNode node = rows;
        var segments = PathSegments(rootPath, null);
        for (var index = segments.Count - 1; index >= 0; index--)
        {
            node = new JsonObject { [segments[index]] = node };
        }

        return node;
    }

    /// <summary>Sets the value at the path inside the row object, creating the objects along the way.</summary>
    private static void Place(JsonObject row, IReadOnlyList<string> path, JsonNode? value)
    {
        var current = row;
        for (var index = 0; index < path.Count - 1; index++)
        {
            if (current[path[index]] is not JsonObject next)
            {
                next = new JsonObject();
                current[path[index]] = next;
            }

            current = next;
        }

        current[path[^1]] = value;
    }

    /// <summary>
    /// The member names of a JSON path: <c>lax</c>/<c>strict</c> and the leading <c>$</c> dropped, a quoted
    /// member unquoted and unescaped. An empty path with a fallback name is that name alone.
    /// </summary>
    private static IReadOnlyList<string> PathSegments(string? path, string? fallback)
    {
        var text = (path ?? string.Empty).Trim();
        foreach (var mode in new[] { "lax ", "strict " })
        {
            if (text.StartsWith(mode, StringComparison.OrdinalIgnoreCase))
            {
                text = text[mode.Length..].TrimStart();
            }
        }

        if (text.StartsWith('$'))
        {
            text = text[1..];
        }

        var segments = new List<string>();
        var index = 0;
        while (index < text.Length)
        {
            if (text[index] is '.' or '[' or ']')
            {
                index++;
                continue;
            }

            var segment = new StringBuilder();
            if (text[index] == '"')
            {
                index++;
                while (index < text.Length && text[index] != '"')
                {
                    if (text[index] == '\\' && index + 1 < text.Length)
                    {
                        index++;
                    }

                    segment.Append(text[index++]);
                }

                index++;
            }
            else
            {
                while (index < text.Length && text[index] is not ('.' or '[' or ']'))
                {
                    segment.Append(text[index++]);
                }
            }

            segments.Add(segment.ToString());
        }

        if (segments.Count == 0 && fallback is not null)
        {
            segments.Add(fallback);
        }

        return segments;
    }

    private static bool SameColumn(string left, string right) =>
        string.Equals(IdentifierNormalizer.StripPart(left), IdentifierNormalizer.StripPart(right), StringComparison.OrdinalIgnoreCase);

    [GeneratedRegex(@"^-?(0|[1-9][0-9]*)(\.[0-9]+)?([eE][+-]?[0-9]+)?$", RegexOptions.CultureInvariant)]
    private static partial Regex JsonNumber();
}
