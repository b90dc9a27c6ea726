/*
 * Pairs one SparkSnowConvertIssue with the number of references to it, as an unchangeable row for
 * an issues table, and leaves it out of code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class UniqueIssueTableRow
{
    public UniqueIssueTableRow(SparkSnowConvertIssue issueInformation, int referencesQuantity)
    {
        IssueInformation = issueInformation;
        ReferencesQuantity = referencesQuantity;
    }

    public SparkSnowConvertIssue IssueInformation { get; }

    public int ReferencesQuantity { get; }
}
