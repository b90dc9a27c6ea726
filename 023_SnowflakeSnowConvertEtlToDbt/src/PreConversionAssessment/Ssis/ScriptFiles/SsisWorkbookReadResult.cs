namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

using Miberia.Snow.Assessment.Testbed.Models;
using System.Collections.Generic;

/// <summary>
/// What reading a data-flow source's worksheet yields: the workbook, the per-row record variable, and the issues the data source workbook itself raises
/// </summary>
public sealed record SsisWorkbookReadResult(TestbedScriptWorkbook Workbook, string RowVariable, IReadOnlyList<TestbedScriptInputFileIssue> Issues);
