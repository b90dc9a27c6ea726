/*
 * Turns a RunReport into indented JSON and a list of debug rows into JSON Lines. It uses two
 * cached option sets that differ only in indentation, and both omit null-valued properties.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Report;

/// <summary>
/// Serializes the run report to the stable JSON contract and a node-map JSONL debug stream.
/// </summary>
internal static class CoverageReportSerializer
{
    /// <summary>
    /// The report output is indented for reading, and RenderJson adds a trailing newline.
    /// </summary>
    private static readonly JsonSerializerOptions ReportOptions = new JsonSerializerOptions
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    /// <summary>
    /// Compact output keeps each row on a single line, as JSON Lines requires.
    /// </summary>
    private static readonly JsonSerializerOptions LineOptions = new JsonSerializerOptions
    {
        WriteIndented = false,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    public static string RenderJson(RunReport report)
    {
        return JsonSerializer.Serialize(report, ReportOptions) + "\n";
    }

    public static string RenderDebugJsonl(IReadOnlyList<CoverageDebugRow> rows)
    {
        var sb = new StringBuilder();
        foreach (CoverageDebugRow row in rows)
        {
            // Each row becomes one newline-terminated object, and an empty list yields an empty
            // string.
            sb.Append(JsonSerializer.Serialize(row, LineOptions)).Append('\n');
        }

        return sb.ToString();
    }
}
