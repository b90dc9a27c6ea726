/*
 * CSV row for the testvalidate report, where each Name attribute fixes the upper-case column
 * header CsvHelper writes, so renaming a property leaves the file's headers unchanged.
 */
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// CSV row model for testvalidate execution report.
/// </summary>
public class TestValidateReportRow
{
    [Name("TOTAL_CASES")]
    public int TotalCases { get; set; }

    [Name("PASSED")]
    public int Passed { get; set; }

    [Name("FAILED")]
    public int Failed { get; set; }

    [Name("ERRORS")]
    public int Errors { get; set; }

    [Name("NO_BASELINE")]
    public int NoBaseline { get; set; }

    [Name("STATUS")]
    public string Status { get; set; } = string.Empty;
}
