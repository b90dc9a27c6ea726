/*
 * Builds the SQL part of the assessment report from the SnowConvert model held in a MEF
 * composition container and from the SQL elements inventory. LoadSnowConvertModelAndSummary should
 * run first: it fills SqlModel and SnowConvertSummary, which
 * GenerateSqlConversionSummaryInformation reads to format readiness and line counts, and it splits
 * object references into found and missing. LoadData works on its own, turning inventory items
 * into per-status rows with a closing Total row. Values that can't be parsed, or that are zero or
 * less, show as "-".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using System.Globalization;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class SqlElementsCalculator : ISqlElementsCalculator
{
    public IAssessmentWriterModel SqlModel { get; set; }
    public IAssessmentSummary SnowConvertSummary { get; set; }
    private IEnumerable<SqlElementsInventoryItem> SqlElementsItems { get; set; }
    public List<SqlUsagesByStatusTableRow> UsagesByStatusTableRowList { get; private set; }
    public IEnumerable<Reference> MissingObjectReferences { get; set; }
    public IEnumerable<Reference> ObjectReferences { get; set; }

    /// <summary>
    /// The three setters each read a separate key and write separate fields, so their order doesn't
    /// change the result.
    /// </summary>
    public SqlConversionSummaryInformation GenerateSqlConversionSummaryInformation()
    {
        var summary = new SqlConversionSummaryInformation();
        SetConversionRate(summary);
        SetTotalLinesOfCode(summary);
        SetTotalConvertedLinesOfCode(summary);
        return summary;
    }

    private void SetTotalLinesOfCode(SqlConversionSummaryInformation summary)
    {
        // If SqlModel is null or the value doesn't parse, TryParse returns false and leaves
        // totalLines at 0, so the label becomes "-".
        double.TryParse(SqlModel?.Get("TotalLinesOfCode", SnowConvertSummary), out var totalLines);
        summary.TotalLinesOfCode = totalLines > 0 ? totalLines.ToString(NumberFormatInfo.InvariantInfo) : "-";
    }

    private void SetTotalConvertedLinesOfCode(SqlConversionSummaryInformation summary)
    {
        double.TryParse(SqlModel?.Get("TotalConvertedLines", SnowConvertSummary),
            out var convertedLines);
        summary.TotalConvertedLinesOfCode = convertedLines > 0
            ? convertedLines.ToString(NumberFormatInfo.InvariantInfo)
            : "-";
    }

    private void SetConversionRate(SqlConversionSummaryInformation summary)
    {
        // Unlike the two line-count setters, this one parses with invariant culture and
        // NumberStyles.Any, so "87.5" reads as 87.5 whatever the current culture is.
        double.TryParse(SqlModel?.Get("TotalLoCConversionRate", SnowConvertSummary),
            NumberStyles.Any, NumberFormatInfo.InvariantInfo, out var conversionRate);
        
        // ReadinessScoreValue is assigned only for a positive rate, so for zero, negative or
        // unparsable input it keeps whatever value the summary object already holds.
        if(conversionRate > 0)
        {
            summary.ReadinessScoreValue = conversionRate;
            var readinessScoreString = conversionRate.ToString(NumberFormatInfo.InvariantInfo);
            summary.ReadinessScoreLabel = DefaultSummaryInformation.AddPercentage(readinessScoreString);
        }
        else
        {
            summary.ReadinessScoreLabel = "-";
        }
    }

    /// <summary>
    /// maxLevelsToTake is not used here. The object references are read by
    /// LoadSnowConvertModelAndSummary, while the container that holds their store is alive.
    /// </summary>
    public void LoadData(IEnumerable<SqlElementsInventoryItem> data, int maxLevelsToTake)
    {
        UsagesByStatusTableRowList = GetSqlUsagesByStatus(data);
        SqlElementsItems = data;
    }

    public void LoadSnowConvertModelAndSummary(CompositionContainer container)
    {
        SqlModel = container.GetExportedValueOrDefault<IAssessmentWriterModel>();
        var summarizer = container.GetExportedValueOrDefault<IAssessmentSummarizer>();
        var assessmentModeModel = container.GetExportedValueOrDefault<IAssessmentModeModel>();
        var setup = container.GetExportedValueOrDefault<AssessmentSetup>();
        // SqlModel is not part of this check, so a missing writer model does not throw here.
        if (assessmentModeModel == null || summarizer == null || setup == null)
        {
            throw new Exception("Sql Assessment summary cannot be calculated.");
        }

        // Each entry's result, char count and occurrences are pushed into the setup's writer, and
        // the writer is disposed only after the whole loop and before the summary and inventories
        // are read.
        foreach (var conversionEntry in assessmentModeModel.ConversionEntries)
        {
            setup.CodeModelWriter.AddConversionRateEntry(conversionEntry.NodeType,
                conversionEntry.ConversionRateEntry.ConversionResult,
                conversionEntry.ConversionRateEntry.CharCount,
                conversionEntry.ConversionRateEntry.Occurrences);
        }

        setup.CodeModelWriter.Dispose();
        SnowConvertSummary = summarizer.GetConversionSummary(assessmentModeModel);
        LoadSnowConvertResults(assessmentModeModel);
    }

    private List<SqlUsagesByStatusTableRow> GetSqlUsagesByStatus(IEnumerable<SqlElementsInventoryItem> data)
    {
        var totalCount = 0;
        // Grouping on a constant key gives one group for non-empty data, so the first row holds
        // the count of all items. Empty data gives no group, which the else branch replaces with a
        // zero row.
        var result = data
            .GroupBy(_ => "Total")
            .Select(group => new SqlUsagesByStatusTableRow(group.Key, group.Count(), "100.00%"))
            .ToList();
        if (result.Any())
        {
            // The row keeps its count as a string, so it is parsed back to serve as the divisor
            // for every status percentage.
            totalCount = int.Parse(result.First().Count);
        }
        else
        {
            result = new List<SqlUsagesByStatusTableRow> { new SqlUsagesByStatusTableRow("Total", 0, "-") };
        }

        // One placeholder per status makes sure each of the four category rows exists even when no
        // real item has that status. Each category gets exactly one placeholder, so every group
        // count below is reduced by one.
        var fileDefaults = new[]
        {
            new SqlElementsInventoryItem("empty", null, null, 0, 0, 0, null, null, SqlFlavor.Other, null, 0, 0, null, 0, 0, SqlConversionStatus.Supported, SqlCategory.Unknown, null, null),
            new SqlElementsInventoryItem("empty", null, null, 0, 0, 0, null, null, SqlFlavor.Other, null, 0, 0, null, 0, 0, SqlConversionStatus.PartiallySupported, SqlCategory.Unknown, null, null),
            new SqlElementsInventoryItem("empty", null, null, 0, 0, 0, null, null, SqlFlavor.Other, null, 0, 0, null, 0, 0, SqlConversionStatus.NotSupported, SqlCategory.Unknown, null, null),
            new SqlElementsInventoryItem("empty", null, null, 0, 0, 0, null, null, SqlFlavor.Other, null, 0, 0, null, 0, 0, SqlConversionStatus.NotCategorized, SqlCategory.Unknown, null, null)
        };
        
        data = data.Union(fileDefaults);
        var groupByFiles = data
            .GroupBy(element => StatusToCategory(element.ConversionStatus))
            .Select(group => new SqlUsagesByStatusTableRow(group.Key, group.Count() - 1, GetPercentageLabel(group.Count() - 1, totalCount)))
            .OrderBy(row => StatusToOrderBy(row.Status)).ToList();

        return groupByFiles.Concat(result).ToList();
    }

    private string GetPercentageLabel(int dividend, int divider)
    {
        var conversionRatio = ApiUsagesCalculator.CalculateScore(dividend, divider);
        var percentageLabel = "-";
        // The pattern is false for a null or non-positive score, so those cases keep the "-"
        // label.
        if (conversionRatio is > 0)
        {
            percentageLabel = DefaultSummaryInformation.AddPercentage(conversionRatio.ToString());
        }

        return percentageLabel;
    }

    /// <summary>
    /// NeedsReview is counted as Supported. The returned labels must match the strings in
    /// StatusToOrderBy exactly, or the row falls to the last position.
    /// </summary>
    private string StatusToCategory(SqlConversionStatus status)
    {
        return status switch
        {
            (SqlConversionStatus.NeedsReview) => "Supported",
            (SqlConversionStatus.Supported) => "Supported",
            (SqlConversionStatus.PartiallySupported) => "Partially Supported*",
            (SqlConversionStatus.NotSupported) => "Not Supported",
            (SqlConversionStatus.NotCategorized) => "Not Categorized**",
            _ => "Not Categorized**"
        };
    }

    private int StatusToOrderBy(string status)
    {
        return status switch
        {
            "Supported" => 1,
            "Partially Supported*" => 2,
            "Not Supported" => 3,
            "Not Categorized**" => 4,
            _ => 4,
        };
    }

    private void LoadSnowConvertResults(IAssessmentModeModel assessmentModeModel)
    {
        // The success flags are ignored; the two out values are used as they come back.
        SqlModel.TryEnumerateInventory(ReportKind.ObjectReferences, assessmentModeModel, out IEnumerable<Reference> unfilteredObjectReferences);
        SqlModel.TryEnumerateInventory(ReportKind.Elements, assessmentModeModel, out IEnumerable<SqlObjectItem> objectsFound);
        // Object ids are matched ignoring case, so a reference to "DB.T" finds an object "db.t".
        var existingObjectIds = new HashSet<string>(objectsFound.Select(o => o.SQLObjectId), StringComparer.OrdinalIgnoreCase);
        // Read now: the references' store closes with the container, before the inventories read them.
        var references = unfilteredObjectReferences.ToList();
        // Both filters run over the same list with opposite conditions, so each reference is
        // either found or missing, never both.
        ObjectReferences = references.Where(r => existingObjectIds.Contains(r.ReferencedElementFullName));
        MissingObjectReferences = references.Where(r => !existingObjectIds.Contains(r.ReferencedElementFullName));
    }
}
