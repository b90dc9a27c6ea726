using System.Collections.Generic;
namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// Per-key cross-row counter that resets on rows whose key
/// columns differ from the predecessor row's key columns and
/// increments otherwise.
/// </summary>
/// <param name="Keys">The key columns as resolved (scope, port)
/// tuples.</param>
/// <param name="SeedText">The seed text rendered as the bare
/// constant.</param>
/// <param name="CycleLength">The reset frequency when the counter
/// cycles; null when no cycle was detected.</param>
/// <param name="AmountText">The increment literal as written; null when
/// no numeric amount is present.</param>
/// <param name="StartOnDifferentKey"><see langword="true" /> when the
/// counter restarts on a key change.</param>
public record SectionCounterSpec(
    IReadOnlyList<(string Scope, string Port)> Keys,
    string SeedText,
    int? CycleLength = null,
    string AmountText = null,
    bool StartOnDifferentKey = false);
