/*
 * Describes one SQL code unit as read-only report fields: identity, location, naming, issue counts
 * and codes, effort figures and parent links. The only method, ReportAdditionalDetails, takes an
 * assessment context.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using System;

namespace Miberia.Snow.Assessment;

public interface ISqlCodeUnitInformation
{
    string Id { get; }

    string Name { get; }

    string Type { get; }

    string Schema { get; }

    string Database { get; }

    string Package { get; }

    /// <summary>
    /// A string, separate from the integer LinesOfCode below.
    /// </summary>
    string Size { get; }

    int LinesOfCode { get; }

    string Category { get; }

    string PartitionKey { get; }

    /// <summary>
    /// Separate from the per-kind EWI, PRF and NORVEVEX counts below.
    /// </summary>
    int EwisNumber { get; }
    
    /// <summary>
    /// Each per-kind count has a matching string of codes further down: PrfCodes, EwiCodes and
    /// NorvevexCodes.
    /// </summary>
    int PrfCount { get; }

    int EwiCount { get; }

    int NorvevexCount { get; }

    string HighestEwiSeverity { get; }

    /// <summary>
    /// With EndLineNumber, gives the unit's line span in its file.
    /// </summary>
    int LineNumber { get; }

    int EndLineNumber { get; }

    string FileType { get; }

    string FileName { get; }

    string UdfsUsed { get; }

    string TotalIssueCodes { get; }

    string EwiCodes { get; }

    string PrfCodes { get; }

    string NorvevexCodes { get; }

    string IssueCountsByCode { get; }

    /// <summary>
    /// A long, the same type used for the keys of ISnowReportContext.TopLevelsInformation.
    /// </summary>
    long Key { get; }

    int ConversionErrors { get; }

    string ObjectDb { get; }

    IAst OriginalNode { get; }

    string CodeUnitCategory { get; }

    int NestingLevel { get; }

    bool IsOutOfScope { get; }

    string CodeUnitType { get; }

    /// <summary>
    /// ParsingEwis and OtherEwis are separate integer counts.
    /// </summary>
    int ParsingEwis { get; }

    int OtherEwis { get; }

    string DeploymentOrder { get; }

    /// <summary>
    /// SizeEffort and EwiEffort are doubles, unlike the integer counts above.
    /// </summary>
    double SizeEffort { get; }

    double EwiEffort { get; }

    string ParentID { get; }

    string ParentCategory { get; }

    string SourceDatabase { get; }

    string SourceSchema { get; }

    string SourceName { get; }

    string SnowflakeCodeUnit { get; }

    string SnowflakeDatabase { get; }

    string SnowflakeSchema { get; }

    string SnowflakeName { get; }

    string SnowflakeBaseName { get; }

    string StoredAs { get; }

    string Location { get; }

    string SourceLanguage { get; }

    string MigrationId { get; }

    /// <summary>
    /// Receives an IAssessmentContext, so details beyond these fields go through the caller's
    /// context.
    /// </summary>
    void ReportAdditionalDetails(IAssessmentContext ctx);
}
