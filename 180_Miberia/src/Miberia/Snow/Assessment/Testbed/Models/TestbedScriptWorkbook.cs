/*
 * Record describing a workbook read: provider, extended properties, header flag, leading rows to
 * skip and sheets.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptWorkbook(
    string Provider,
    string ExtendedProperties,
    bool HeaderRow,
    int SkipRows,
    IReadOnlyList<TestbedScriptWorkbookSheet> Sheets)
{
    /// <summary>
    /// Optional; null means no trailing-row count was given.
    /// </summary>
    public int? SkipLastRows { get; init; }

    public IReadOnlyList<TestbedScriptWorkbookLabelRow>? LabelRows { get; init; }
}
