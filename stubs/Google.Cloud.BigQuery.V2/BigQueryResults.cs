// Replaces the NuGet package Google.Cloud.BigQuery.V2 (not served): the rows of a finished query,
// with values converted from the REST form to .NET types.
using System.Collections;
using System.Globalization;
using System.Text.Json.Nodes;
using Google.Apis.Bigquery.v2.Data;

namespace Google.Cloud.BigQuery.V2;

public sealed class BigQueryResults : IEnumerable<BigQueryRow>
{
    private readonly IReadOnlyList<BigQueryRow> _rows;

    internal BigQueryResults(TableSchema schema, IReadOnlyList<BigQueryRow> rows)
    {
        Schema = schema;
        _rows = rows;
    }

    public TableSchema Schema { get; }

    public IEnumerator<BigQueryRow> GetEnumerator() => _rows.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// One result row. Values are null for SQL NULL; INT64 is long, FLOAT64 double, BOOL bool,
/// NUMERIC and BIGNUMERIC decimal text, TIMESTAMP a UTC DateTime, REPEATED columns arrays and
/// RECORD columns dictionaries by field name; every other type is the text the service sent.
/// </summary>
public sealed class BigQueryRow
{
    private readonly object[] _values;

    internal BigQueryRow(object[] values)
    {
        _values = values;
    }

    public object this[int index] => _values[index];

    internal static BigQueryRow FromJson(JsonNode row, IList<TableFieldSchema> fields)
        => new(ConvertRecord(row, fields));

    private static object[] ConvertRecord(JsonNode record, IList<TableFieldSchema> fields)
    {
        // A row is {"f":[{"v":...}, ...]}, one cell per schema field in order.
        var cells = record?["f"]?.AsArray();
        var values = new object[fields.Count];
        for (var i = 0; i < fields.Count; i++)
        {
            var cell = cells is not null && i < cells.Count ? cells[i]?["v"] : null;
            values[i] = ConvertField(cell, fields[i]);
        }

        return values;
    }

    private static object ConvertField(JsonNode value, TableFieldSchema field)
    {
        if (value is null)
        {
            return null;
        }

        if (string.Equals(field.Mode, "REPEATED", StringComparison.OrdinalIgnoreCase))
        {
            var element = new TableFieldSchema { Name = field.Name, Type = field.Type, Fields = field.Fields };
            return value.AsArray().Select(item => ConvertField(item?["v"], element)).ToArray();
        }

        var type = field.Type?.ToUpperInvariant();
        if (type is "RECORD" or "STRUCT")
        {
            var fields = field.Fields ?? new List<TableFieldSchema>();
            var values = ConvertRecord(value, fields);
            return fields.Select((f, i) => (f.Name, Value: values[i])).ToDictionary(p => p.Name, p => p.Value);
        }

        var text = value.GetValue<string>();
        return type switch
        {
            "INTEGER" or "INT64" => long.Parse(text, CultureInfo.InvariantCulture),
            "FLOAT" or "FLOAT64" => double.Parse(text, CultureInfo.InvariantCulture),
            "BOOLEAN" or "BOOL" => bool.Parse(text),
            // Timestamps come as seconds since the Unix epoch, possibly fractional or in E notation.
            "TIMESTAMP" => DateTime.UnixEpoch.AddTicks((long)(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture) * TimeSpan.TicksPerSecond)),
            _ => text
        };
    }
}
