using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Splits a large telemetry payload containing code unit objects into multiple
/// payloads that each stay under a configurable size threshold.
/// </summary>
public static class TelemetryPayloadChunker
{
    /// <summary>
    /// Default maximum size per chunk (1 MB).
    /// </summary>
    public const int DefaultMaxChunkSizeBytes = 1_048_576;

    /// <summary>
    /// Splits a base payload with code units into multiple chunks, each under the size limit.
    /// When the total payload fits in one chunk, returns a single-element list.
    /// Each returned dictionary includes <c>chunkIndex</c> (0-based) and <c>chunkTotal</c> keys.
    /// </summary>
    /// <param name="basePayload">
    /// Non-codeUnit fields that should appear in every chunk (command, durationMs,
    /// projectId, executionId, etc.).
    /// </param>
    /// <param name="codeUnits">Enriched code unit objects to distribute across chunks.</param>
    /// <param name="maxChunkSizeBytes">Maximum bytes per chunk.  Default 1 MB.</param>
    public static List<Dictionary<string, object?>> CreateChunkedPayloads(
        Dictionary<string, object?> basePayload,
        IReadOnlyList<object> codeUnits,
        int maxChunkSizeBytes = DefaultMaxChunkSizeBytes)
    {
        // Edge-case: no code units at all — return a single chunk with an empty list.
        if (codeUnits.Count == 0)
        {
            // Copying the base dictionary keeps the caller's basePayload free of chunk-specific
            // keys.
            var emptyChunk = new Dictionary<string, object?>(basePayload)
            {
                ["chunkIndex"] = 0,
                ["chunkTotal"] = 1,
                ["codeUnits"] = new List<object>(),
            };
            return new List<Dictionary<string, object?>> { emptyChunk };
        }

        // Measure the base payload size once — this overhead is shared by every chunk.
        var chunks = new List<Dictionary<string, object?>>();
        var currentUnits = new List<object>();
        // Sizes are summed from separate serializations, so the total is an estimate: it ignores
        // the codeUnits key, brackets and commas, and a real chunk can be slightly larger than the
        // limit. Example: base 200 bytes, units of 400,000 bytes each with a 1,048,576 limit gives
        // two units per chunk (800,200), since a third would reach 1,200,200.
        int baseSizeBytes = EstimateJsonSize(basePayload);
        int currentSizeBytes = baseSizeBytes;

        foreach (var unit in codeUnits)
        {
            var unitSizeBytes = EstimateJsonSize(unit);

            // Flush the current chunk if adding this unit would exceed the limit.
            // A unit that alone exceeds the limit still gets emitted in its own chunk.
            if (currentUnits.Count > 0 && currentSizeBytes + unitSizeBytes > maxChunkSizeBytes)
            {
                // chunks.Count before Add is the 0-based index of the chunk being added.
                chunks.Add(BuildChunk(basePayload, currentUnits, chunks.Count));
                // A new list is required because the flushed chunk keeps a reference to the old
                // one.
                currentUnits = new List<object>();
                currentSizeBytes = baseSizeBytes;
            }

            currentUnits.Add(unit);
            currentSizeBytes += unitSizeBytes;
        }

        // Don't forget the final chunk.
        if (currentUnits.Count > 0)
            chunks.Add(BuildChunk(basePayload, currentUnits, chunks.Count));

        // Back-fill the chunkTotal now that we know how many chunks we have.
        var total = chunks.Count;
        // Every chunk was created with -1, so this must run before returning or consumers would
        // see an invalid total.
        foreach (var chunk in chunks)
            chunk["chunkTotal"] = total;

        return chunks;
    }

    private static Dictionary<string, object?> BuildChunk(
        Dictionary<string, object?> basePayload,
        List<object> units,
        int chunkIndex)
    {
        var chunk = new Dictionary<string, object?>(basePayload)
        {
            ["chunkIndex"] = chunkIndex,
            ["chunkTotal"] = -1,  // back-filled after all chunks are created
            ["codeUnits"] = units,
        };
        return chunk;
    }

    /// <summary>
    /// Estimates the UTF-8 byte length when the given object is serialized by System.Text.Json.
    /// </summary>
    internal static int EstimateJsonSize(object value)
    {
        var bytes = JsonSerializer.SerializeToUtf8Bytes(value);
        return bytes.Length;
    }
}
