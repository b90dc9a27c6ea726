/*
 * Defines one row of the code-unit report as string properties whose ReportColumn attributes set
 * the column order and, where given, the header text. A parameterised constructor fills most
 * columns. Equals compares every public property by its string form through IsPropertyEqual.
 */
using System.Linq;
using System.Reflection;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

public class TopLevelCodeUnitReportItem : ReportItem
{
    /// <summary>
    /// Column orders run from 0 to 26 without gaps, so a new column needs its own order value.
    /// SnowflakeCodeUnit, SnowflakeBaseName and IssueCountsByCode have no attribute and get no
    /// order or header from it.
    /// </summary>
    [ReportColumn(order: 0)]
    public string PartitionKey { get; set; } = string.Empty;

    [ReportColumn(order: 1)]
    public string FileType { get; set; } = string.Empty;

    [ReportColumn(header: "Category", order: 2)]
    public string CodeUnitCategory { get; set; } = string.Empty;

    [ReportColumn(order: 3)]
    public string CodeUnit { get; set; } = string.Empty;
    public string SnowflakeCodeUnit { get; set; } = string.Empty;

    [ReportColumn(order: 4)]
    public string SourceDatabase { get; set; } = string.Empty;

    [ReportColumn(order: 5)]
    public string SourceSchema { get; set; } = string.Empty;

    [ReportColumn(order: 6)]
    public string CodeUnitName { get; set; } = string.Empty;

    [ReportColumn(order: 7)]
    public string CodeUnitId { get; set; } = string.Empty;

    /// <summary>
    /// The four Snowflake name properties, SnowflakeCodeUnit and IssueCountsByCode are not set by
    /// the parameterised constructor and stay empty unless assigned after construction.
    /// </summary>
    [ReportColumn(order: 8)]
    public string SnowflakeDatabase {get; set;} = string.Empty;

    [ReportColumn(order: 9)]
    public string SnowflakeSchema {get; set;} = string.Empty;

    [ReportColumn(order: 10)]
    public string SnowflakeName {get; set;} = string.Empty;
    public string SnowflakeBaseName {get; set;} = string.Empty;

    [ReportColumn(order: 11)]
    public string FileName { get; set; } = string.Empty;

    [ReportColumn(order: 12)]
    public string LineNumber { get; set; } = string.Empty;

    /// <summary>
    /// Counts and percentages are stored as text, so callers must format them before assigning.
    /// </summary>
    [ReportColumn(order: 13)]
    public string LinesOfCode { get; set; } = string.Empty;

    [ReportColumn(header: "EWI Count", order: 14)]
    public string EwiCount { get; set; } = string.Empty;

    [ReportColumn(header: "NORVEVEX Count", order: 15)]
    public string NorvevexCount { get; set; } = string.Empty;

    [ReportColumn(header: "PRF Count", order: 16)]
    public string PrfCount { get; set; } = string.Empty;

    [ReportColumn(order: 17)]
    public string HighestEWISeverity { get; set; } = string.Empty;

    [ReportColumn(order: 18)]
    public string UDFsUsed { get; set; } = string.Empty;

    [ReportColumn(header: "EWI", order: 19)]
    public string EwiCodes { get; set; } = string.Empty;

    [ReportColumn(header: "NORVEVEX", order: 20)]
    public string NorvevexCodes { get; set; } = string.Empty;

    [ReportColumn(header: "PRF", order: 21)]
    public string PrfCodes { get; set; } = string.Empty;

    [ReportColumn(order: 22)]
    public string ConversionStatus { get; set; } = string.Empty;

    [ReportColumn(order: 23)]
    public string LoCConversionPercentage { get; set; } = string.Empty;
    public string IssueCountsByCode { get; set; } = string.Empty;

    [ReportColumn(header: "Deployment Order", order: 24)]
    public string DeploymentOrder { get; set; } = string.Empty;

    [ReportColumn(order: 25)]
    public string SourceLanguage { get; set; } = string.Empty;

    /// <summary>
    /// This is the last column, although the constructor takes it second.
    /// </summary>
    [ReportColumn(header: "MigrationID", order: 26)]
    public string MigrationId { get; set; } = string.Empty;

    /// <summary>
    /// Leaves every string property empty, ready to be assigned one by one.
    /// </summary>
    public TopLevelCodeUnitReportItem() { }

    /// <summary>
    /// Arguments follow neither the column order nor the property names throughout: migrationId
    /// comes second, and the fdms argument fills NorvevexCodes.
    /// </summary>
    public TopLevelCodeUnitReportItem(
        string partitionKey,
        string migrationId,
        string fileType,
        string codeUnitCategory,
        string codeUnit,
        string sourceDatabase,
        string sourceSchema,
        string codeUnitName,
        string codeUnitId,
        string fileName,
        string lineNumber,
        string linesOfCode,
        string ewiCount,
        string norvevexCount,
        string prfCount,
        string highestEwiSeverity,
        string udfsUsed,
        string ewis,
        string fdms,
        string prfs,
        string conversionStatus,
        string locConversionPercentage,
        string deploymentOrder,
        string sourceLanguage)
    {
        PartitionKey = partitionKey;
        MigrationId = migrationId;
        FileType = fileType;
        CodeUnitCategory = codeUnitCategory;
        CodeUnit = codeUnit;
        SourceDatabase = sourceDatabase;
        SourceSchema = sourceSchema;
        CodeUnitName = codeUnitName;
        CodeUnitId = codeUnitId;
        FileName = fileName;
        LineNumber = lineNumber;
        LinesOfCode = linesOfCode;
        EwiCount = ewiCount;
        NorvevexCount = norvevexCount;
        PrfCount = prfCount;
        HighestEWISeverity = highestEwiSeverity;
        UDFsUsed = udfsUsed;
        EwiCodes = ewis;
        NorvevexCodes = fdms;
        PrfCodes = prfs;
        ConversionStatus = conversionStatus;
        LoCConversionPercentage = locConversionPercentage;
        DeploymentOrder = deploymentOrder;
        SourceLanguage = sourceLanguage;
    }

    public override bool Equals(object? obj)
    {
        if (obj is not TopLevelCodeUnitReportItem item)
        {
            return false;
        }

        // Covers every public property of the runtime type, including those without a column, so
        // two rows that differ only in SnowflakeName are not equal.
        return GetType().GetProperties().All(property => IsPropertyEqual((property.GetValue(this)?.ToString()), (property.GetValue(item)?.ToString())));
    }
}
