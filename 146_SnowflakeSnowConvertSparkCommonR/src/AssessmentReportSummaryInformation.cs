/*
 * Aggregates every section and table of the assessment report into one mutable container. Scalar
 * sections such as conversion, parsing, third-party and execution summaries sit beside lists of
 * table rows. Each property is initialised, so a fresh instance never yields null sections or
 * tables, only empty ones. ExecutionInfoFile reads scores and execution details from it to write
 * the execution info CSV.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Reports;


public class AssessmentReportSummaryInformation() {
    public SqlConversionSummaryInformation SqlConversionSummaryInformation { get; set; } = new();
    public OverallSummaryInformation OverallSummaryInfo { get; set; } = new();
    public SparkAppConversionSummaryInformation SparkAppConversionSummaryInfo { get; set; } = new();
    public ThirdPartyLibrariesSummaryInformation ThirdPartyLibrariesSummaryInformation { get; set; } = new();
    public ParsingStatsSummaryInformation ParsingStatsSummaryInformation { get; set; } = new();
    public ScosStatsSummaryInformation ScosStatsSummaryInformation { get; set; } = new();
    public CodeFilesSummaryInformation CodeFilesSummaryInfo { get; set; } = new();
    public SparkApiIdentifiedUsages SparkApiIdentifiedUsages { get; set; } = new();
    /// <summary>
    /// new() and [] both produce an empty list here; the two spellings behave the same.
    /// </summary>
    public List<ApiUsagesTableRow> SparkApiUsagesTable { get; set; } = new();
    public List<PandasApiUsagesTableRow> PandasApiUsagesTable { get; set; } = [];
    public List<SparkUsageSummaryTableRow> SparkUsageSummaryTable { get; set; } = [];
    public List<FileTypeSummaryTableRow> FileTypeSummaryTable { get; set; } = [];
    public List<FileExtensionSummaryTableRow> FileExtensionSummaryTable { get; set; } = [];
    public List<ImportCallSummaryTableRow> ImportCallSummaryTable { get; set; } = [];
    public List<SupportCategoryUsagesTableRow> SupportCategoryUsagesTable { get; set; } = [];
    public List<IssuesBreakdownTableRow> IssuesBreakdownTable { get; set; } = [];
    public List<FileContentTableRow> FileContentTable { get; set; } = [];
    public List<UniqueIssueTableRow> UniqueIssuesTable { get; set; } = [];
    public List<NotebookStatsByLanguageTableRow> NotebookStatsByLanguageTable { get; set; } = [];
    public List<NotebookSizingByLanguageTableRow> NotebookSizingByLanguageTable { get; set; } = [];
    public List<NotebookDbxElementsTableRow> NotebookDbxElementsTable { get; set; } = [];
    /// <summary>
    /// Reuses the same row type as SupportCategoryUsagesTable, so the two tables share their column
    /// layout.
    /// </summary>
    public List<SupportCategoryUsagesTableRow> SparkStatusTable { get; set; } = [];
    public List<SqlUsagesByStatusTableRow> SqlUsagesByStatusTable { get; set; } = [];
    /// <summary>
    /// ExecutionInfoFile takes the execution id, timestamp, session id, project name and customer
    /// fields from this object.
    /// </summary>
    public ExecutionSummaryInformation ExecutionSummary { get; set; } = new();
    public List<SizingTableRow> SizingTable { get; set; } = [];
    public List<FilesWithPandasUsagesTableRow> FilesWithPandasUsagesTable { get; set; } = [];
    public List<PandasApiUsageSummaryTableRow> PandasApiUsageSummaryTable { get; set; } = [];
    public List<SqlUsagesByFileTypeRow> SqlUsagesByFileTypeTable { get; set; } = [];
    /// <summary>
    /// Declared as the interface but seeded with the concrete class, whose parameterless
    /// constructor creates empty stats for Python, Scala, notebooks and the total.
    /// </summary>
    public IFilesWithSparkUsages FilesWithSparkUsages { get; set; } = new FilesWithSparkUsages();
}
