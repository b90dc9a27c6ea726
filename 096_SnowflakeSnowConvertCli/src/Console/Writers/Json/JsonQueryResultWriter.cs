/*
 * Caps query rows at a maximum and hands row count, truncation flag and rows to the envelope sink.
 */
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

public sealed class JsonQueryResultWriter : IQueryResultWriter
{
    private readonly IJsonEnvelopeWriter _envelope;

    public JsonQueryResultWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public void WriteResults(IReadOnlyList<Dictionary<string, object>> results, int? maxRows = 1000)
    {
        // A null maxRows means no cap at all.
        var effectiveMaxRows = maxRows ?? int.MaxValue;
        // Truncated only when strictly more rows exist than the cap: 1500 rows with a cap of 1000
        // keep the first 1000, rowCount 1000, isTruncated true.
        var isTruncated = results.Count > effectiveMaxRows;

        IReadOnlyList<Dictionary<string, object>> displayData = isTruncated
            ? results.Take(effectiveMaxRows).ToList()
            : results;

        // Result shape: { rowCount, isTruncated, rows[] }.
        var envelope = new
        {
            rowCount = displayData.Count,
            isTruncated,
            rows = displayData
        };

        _envelope.SetResult(envelope);
    }
}
