/*
 * Copies figures from a usages calculator into an assessment report summary, filling scalar fields
 * and building the table rows the report shows. StoreCalculationResults runs the Spark steps in a
 * fixed order, and StorePandasCalculationResults adds the Pandas rows. The Pandas file-content row
 * is appended only to a FileContentTable that already exists, so the Spark pass is expected to run
 * first on the same summary. Most values are read through GetApiUsagesStats, which each step calls
 * again, and numbers become strings with the invariant culture. Several steps parse counts back
 * from strings, so non-numeric text there throws.
 */
using System.Globalization;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Extensions;

public static class SparksUsagesCalculatorExtensions
{
    /// <summary>
    /// codeFiles is the denominator for every file percentage here; filesWithEmbeddedSql is a count
    /// held as text, or null to show "-" in the embedded SQL row.
    /// </summary>
    public static void StoreCalculationResults(
        this IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo,
        int codeFiles,
        string filesWithEmbeddedSql)
    {
        StoreSparkUsages(calculator, summaryInfo);
        StoreCodeFilesSummaryInformation(calculator, summaryInfo);
        StoreSparkApiIdentifiedUsages(calculator, summaryInfo, codeFiles);
        // StoreFileContentTable replaces FileContentTable with a new list, so any rows added to it
        // before this call are lost.
        StoreFileContentTable(calculator, summaryInfo, codeFiles, filesWithEmbeddedSql);
        StoreSparkUsageSummaryTable(calculator, summaryInfo, codeFiles);
        StoreStatusUsagesTable(calculator, summaryInfo);
        StoreSparkApiUsagesTable(calculator, summaryInfo);
        StoreFilesWithSparkUsages(calculator, summaryInfo);
    }

    public static void StorePandasCalculationResults(
        this IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo,
        IEnumerable<ApiUsagesInventoryItem> pandasUsages,
        int totalFiles)
    {
        StorePandasFileContentTable(calculator, summaryInfo, totalFiles);
        StorePandasApiUsagesTable(calculator, summaryInfo, pandasUsages, totalFiles);
    }

    private static void StoreSparkUsages(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo)
    {
        var apiUsagesStats = calculator.GetApiUsagesStats();
        summaryInfo.SparkAppConversionSummaryInfo.SnowparkReadinessScoreValue = apiUsagesStats.SnowparkReadinessScoreValue;
        summaryInfo.SparkAppConversionSummaryInfo.PythonReadinessScoreValue = apiUsagesStats.PythonReadinessScoreValue;
        summaryInfo.SparkAppConversionSummaryInfo.ScalaReadinessScoreValue = apiUsagesStats.ScalaReadinessScoreValue;
        summaryInfo.SparkAppConversionSummaryInfo.ConversionScoreValue = apiUsagesStats.ConversionScoreValue;
        summaryInfo.SparkAppConversionSummaryInfo.ReadinessScoreMarginErrorValue = apiUsagesStats.ReadinessScoreMarginErrorValue;

        summaryInfo.SparkAppConversionSummaryInfo.SnowparkReadinessScoreLabel = apiUsagesStats.SnowparkReadinessScoreLabel;
        summaryInfo.SparkAppConversionSummaryInfo.PythonReadinessScoreLabel = apiUsagesStats.PythonReadinessScoreLabel;
        summaryInfo.SparkAppConversionSummaryInfo.ScalaReadinessScoreLabel = apiUsagesStats.ScalaReadinessScoreLabel;
        summaryInfo.SparkAppConversionSummaryInfo.ConversionScoreLabel = apiUsagesStats.ConversionScoreLabel;
        summaryInfo.SparkAppConversionSummaryInfo.ReadinessScoreMarginErrorLabel = apiUsagesStats.ReadinessScoreMarginErrorLabel;

        summaryInfo.SparkAppConversionSummaryInfo.ConvertedUsages = apiUsagesStats.ConvertedUsages;
        summaryInfo.SparkAppConversionSummaryInfo.IdentifiedUsages = apiUsagesStats.IdentifiedUsages;
        // The summary's fully converted count is taken from the stats' SupportedUsages.
        summaryInfo.SparkAppConversionSummaryInfo.FullyConvertedUsages = apiUsagesStats.SupportedUsages;
        summaryInfo.SparkAppConversionSummaryInfo.ReadinessAndConversionScoreRemarks = apiUsagesStats.ReadinessAndConversionScoreRemarks;
    }

    private static void StoreCodeFilesSummaryInformation(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo)
    {
        summaryInfo.CodeFilesSummaryInfo.CodeFilesWithSparkUsages = calculator.GetApiUsagesStats().CodeFilesWithUsages;
    }

    private static void StoreSparkApiIdentifiedUsages(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo,
        int codeFiles)
    {
        summaryInfo.SparkApiIdentifiedUsages.FilesWithSpark = calculator.GetApiUsagesStats().CodeFilesWithUsages;
        summaryInfo.SparkApiIdentifiedUsages.FilesWithSparkPercentage =
            CalculateCodeFilesWithApiPercentage(calculator, codeFiles).ToString(CultureInfo.InvariantCulture);
        summaryInfo.SparkApiIdentifiedUsages.TotalFilesWIthSparkUsages =
            calculator.GetApiUsagesStats().CodeFilesWithUsages;
        summaryInfo.SparkApiIdentifiedUsages.SparkUsages =
            calculator.GetIdentifiedUsagesCount().ToString(CultureInfo.InvariantCulture);
    }

    private static double CalculateCodeFilesWithApiPercentage(IUsagesCalculator calculator, int totalFiles)
    {
        // CodeFilesWithUsages is held as text and parsed with double.Parse under the current
        // culture, so text that is not a number throws; for example "12" with 48 files yields
        // whatever CalculatorUtils returns for 12 of 48.
        return CalculatorUtils.CalculatePercentage(double.Parse(calculator.GetApiUsagesStats().CodeFilesWithUsages), totalFiles);
    }

    private static void StoreFileContentTable(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo,
        int codeFiles,
        string filesWithEmbeddedSql)
    {
        var sparkUsagesFiles = calculator.GetApiUsagesStats().CodeFilesWithUsages;
        var sparkUsagesPercentage = CalculateCodeFilesWithApiPercentage(calculator, codeFiles);
        // Null means no embedded SQL figure: the count and percentage cells both show "-" and the
        // text is never parsed.
        var hasEmbeddedSql = filesWithEmbeddedSql != null;
        var embeddedSqlPercentage = hasEmbeddedSql
            ? CalculatorUtils.CalculatePercentage(int.Parse(filesWithEmbeddedSql), codeFiles).
                ToString(CultureInfo.InvariantCulture)
            : "-";
        
        summaryInfo.FileContentTable =
        [
            new FileContentTableRow("SparkUsages", sparkUsagesFiles,
                sparkUsagesPercentage.ToString(CultureInfo.InvariantCulture)),
            new FileContentTableRow("EmbeddedSql", hasEmbeddedSql ? filesWithEmbeddedSql : "-", embeddedSqlPercentage),
        ];
    }

    private static void StoreSparkUsageSummaryTable(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo, int codeFiles)
    {
        // The last entry of UsagesFullNameStats is read as the summary row, and Last throws if the
        // list is empty; only its Python supported and unsupported counts are used.
        var summary = calculator.GetApiUsagesStats().UsagesFullNameStats.Last();
        // Example: "40" supported and "10" unsupported give a TotalUsages value of 50.
        var totalUsages = (int.Parse(summary.PythonSupportedUsages) + int.Parse(summary.PythonUnSupportedUsages));

        // These counts are of files, not usages, and each is divided by codeFiles for its
        // percentage.
        var supportedUsagesCount = calculator.GetCodeFilesWithSupportedUsages();
        var supportedUsagesPercentage = CalculatorUtils.CalculatePercentage(supportedUsagesCount, codeFiles);

        var unsupportedUsagesCount = calculator.GetCodeFilesWithUnsupportedUsages();
        var unsupportedUsagesPercentage = CalculatorUtils.CalculatePercentage(unsupportedUsagesCount, codeFiles);

        // The TotalUsages row shows the number of files with any usages and "-" in place of a
        // percentage.
        var unsupportedUsagesCount2 = calculator.GetCodeFilesWithUsages();
        
        summaryInfo.SparkUsageSummaryTable =
        [
            new SparkUsageSummaryTableRow("SupportedUsages", summary.PythonSupportedUsages,
                supportedUsagesCount.ToString(CultureInfo.InvariantCulture),
                supportedUsagesPercentage.ToString(CultureInfo.InvariantCulture)),
            new SparkUsageSummaryTableRow("UnsupportedUsages", summary.PythonUnSupportedUsages,
                unsupportedUsagesCount.ToString(CultureInfo.InvariantCulture),
                unsupportedUsagesPercentage.ToString(CultureInfo.InvariantCulture)),
            new SparkUsageSummaryTableRow("TotalUsages", totalUsages.ToString(CultureInfo.InvariantCulture),
                unsupportedUsagesCount2.ToString(CultureInfo.InvariantCulture), "-"),
        ];
    }

    private static void StoreSparkApiUsagesTable(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo)
    {
        foreach (var stats in calculator.GetApiUsagesStats().UsagesFullNameStats)
        {
            var pythonSupportedUsages = DefaultSummaryInformation.GetValue(stats.PythonSupportedUsages);
            var pythonUnsported = DefaultSummaryInformation.GetValue(stats.PythonUnSupportedUsages);
            var scalaSupported = DefaultSummaryInformation.GetValue(stats.ScalaSupportedUsages);
            var scalatUnsported = DefaultSummaryInformation.GetValue(stats.ScalaUnSupportedUsages);
            // The Python, Scala and conversion score cells are all filled from
            // GetReadinessScoreValue on the same entry.
            var pythonReadinessScore = GetReadinessScoreValue(stats);
            var scalaReadinessScore = GetReadinessScoreValue(stats);
            var conversionScore = GetReadinessScoreValue(stats);

            var apiTableRow = new ApiUsagesTableRow(stats.Type, pythonSupportedUsages, pythonUnsported,scalaSupported,scalatUnsported,pythonReadinessScore,scalaReadinessScore,conversionScore);
            // Rows are appended to the existing table, so running this twice on one summary adds
            // each row twice.
            summaryInfo.SparkApiUsagesTable.Add(apiTableRow);
        }
    }

    private static string GetReadinessScoreValue(ApiUsageFullNameStat stats)
    {
        // The raw ReadinessScore is used when either supported count is zero and at least one
        // unsupported count is nonzero; otherwise it goes through GetValue first. For example, a
        // Python supported count that IsZero accepts together with a Python unsupported count of 3
        // takes the raw branch.
        var pythonOrScalaIsZero = DefaultSummaryInformation.IsZero(stats.PythonSupportedUsages) ||
                                  DefaultSummaryInformation.IsZero(stats.ScalaSupportedUsages);
        var pythonAndScalaNoIsZero = !DefaultSummaryInformation.IsZero(stats.PythonUnSupportedUsages) ||
                                     !DefaultSummaryInformation.IsZero(stats.ScalaUnSupportedUsages);
        if (pythonOrScalaIsZero && pythonAndScalaNoIsZero)
        {
            return DefaultSummaryInformation.AddPercentage(stats.ReadinessScore);
        }

        return DefaultSummaryInformation.AddPercentage(DefaultSummaryInformation.GetValue(stats.ReadinessScore));
    }

    private static void StorePandasApiUsagesTable(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo, IEnumerable<ApiUsagesInventoryItem> pandasUsages, int totalFiles)
    {
        // The input is materialized once, reusing it when it is already an array, because it is
        // scanned again for every element name.
        var usages = pandasUsages as ApiUsagesInventoryItem[] ?? pandasUsages.ToArray();
        // Each distinct element name becomes one row, and the names are visited in ascending
        // order.
        var pandasUsagesFullNames = usages.Select(i => i.Element).Distinct().OrderBy(e => e).ToArray();

        var pandasUsagesTableRow = new List<Tuple<PandasApiUsagesTableRow, int>>();

        foreach (var usageFullName in pandasUsagesFullNames)
        {
            // Counts distinct FileId values among items with this element, so several usages in
            // one file count as one file.
            var files = usages.Where(el => el.Element == usageFullName).ToList().Select(e => e.FileId).Distinct()
                .Count();
            // The usage count comes from the calculator, not from pandasUsages, and it is also
            // kept as the sort key.
            var usagesCount = calculator.GetIdentifiedUsagesByFullNameCount(usageFullName);
            var tableUsagesCount = DefaultSummaryInformation.GetValue(usagesCount.ToString());
            var tableFilesCount = DefaultSummaryInformation.GetValue(files.ToString());
            var tableFilesPercentage =
                DefaultSummaryInformation.AddPercentage(
                    DefaultSummaryInformation.GetValue((files * 100 / totalFiles).ToString()));
            // Only the text after the last dot is shown, so "pandas.DataFrame.merge" appears as
            // "merge"; a name without a dot is kept whole.
            var pandasApiUsageRow = new PandasApiUsagesTableRow(usageFullName.Split(".").Last(), tableUsagesCount, tableFilesCount, tableFilesPercentage);
            pandasUsagesTableRow.Add(new Tuple<PandasApiUsagesTableRow, int>(pandasApiUsageRow, usagesCount));
           
        }

        // OrderByDescending is stable, so rows with equal usage counts keep the ascending name
        // order built above.
        foreach (var usage in pandasUsagesTableRow.OrderByDescending(a => a.Item2))
        {
            summaryInfo.PandasApiUsagesTable.Add(usage.Item1);
        }
        
    }

    private static void StoreStatusUsagesTable(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo)
    {
        var directUsages = calculator.GetDirectStatusUsagesCount();
        var partialUsages = calculator.GetPartialStatusUsagesCount();
        var renameUsages = calculator.GetRenameStatusUsagesCount();
        var helperUsages = calculator.GetHelperStatusUsagesCount();
        var transformationUsages = calculator.GetTransformationStatusUsagesCount();
        var workAroundUsages = calculator.GetWorkAroundStatusUsagesCount();
        var notSupportedUsages = calculator.GetNotSupportedStatusUsagesCount();
        var pendingUsages = calculator.GetPendingStatusUsagesCount();
        var notDefinedUsages = calculator.GetNotDefinedStatusUsagesCount();
        // Partial and Pending counts are not part of totalCategories, yet their percentages are
        // taken against it; the TotalCategories row divides the total by itself.
        var totalCategories = directUsages + renameUsages + helperUsages + transformationUsages + workAroundUsages +
                              notSupportedUsages + notDefinedUsages;

        var directPercentage = CalculatorUtils.CalculatePercentage(directUsages, totalCategories);
        var partialPercentage = CalculatorUtils.CalculatePercentage(partialUsages, totalCategories);
        var renamePercentage = CalculatorUtils.CalculatePercentage(renameUsages, totalCategories);
        var helperPercentage = CalculatorUtils.CalculatePercentage(helperUsages, totalCategories);
        var transformationPercentage = CalculatorUtils.CalculatePercentage(transformationUsages, totalCategories);
        var workAroundPercentage = CalculatorUtils.CalculatePercentage(workAroundUsages, totalCategories);
        var notSupportedPercentage = CalculatorUtils.CalculatePercentage(notSupportedUsages, totalCategories);
        var pendingPercentage = CalculatorUtils.CalculatePercentage(pendingUsages, totalCategories);
        var notDefinedPercentage = CalculatorUtils.CalculatePercentage(notDefinedUsages, totalCategories);
        var totalPercentage = CalculatorUtils.CalculatePercentage(totalCategories, totalCategories);

        // Replaces SupportCategoryUsagesTable with ten rows in a fixed order, ending with the
        // total row.
        summaryInfo.SupportCategoryUsagesTable =
        [
            new("Direct", directUsages.ToString(CultureInfo.InvariantCulture),
                directPercentage.ToString(CultureInfo.InvariantCulture)),
            new("Partial", partialUsages.ToString(CultureInfo.InvariantCulture),
                partialPercentage.ToString(CultureInfo.InvariantCulture)),
            new("Rename", renameUsages.ToString(CultureInfo.InvariantCulture),
                renamePercentage.ToString(CultureInfo.InvariantCulture)),
            new("Helper", helperUsages.ToString(CultureInfo.InvariantCulture),
                helperPercentage.ToString(CultureInfo.InvariantCulture)),
            new("Transformation", transformationUsages.ToString(CultureInfo.InvariantCulture),
                transformationPercentage.ToString(CultureInfo.InvariantCulture)),
            new("WorkAround", workAroundUsages.ToString(CultureInfo.InvariantCulture),
                workAroundPercentage.ToString(CultureInfo.InvariantCulture)),
            new("NotSupported", notSupportedUsages.ToString(CultureInfo.InvariantCulture),
                notSupportedPercentage.ToString(CultureInfo.InvariantCulture)),
            new("Pending", pendingUsages.ToString(CultureInfo.InvariantCulture),
                pendingPercentage.ToString(CultureInfo.InvariantCulture)),
            new("NotDefined", notDefinedUsages.ToString(CultureInfo.InvariantCulture),
                notDefinedPercentage.ToString(CultureInfo.InvariantCulture)),
            new("TotalCategories", totalCategories.ToString(CultureInfo.InvariantCulture),
                totalPercentage.ToString(CultureInfo.InvariantCulture)),
        ];
    }

    private static void StorePandasFileContentTable(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo,
        int codeFiles)
    {
        var pandasUsagesFiles = calculator.GetApiUsagesStats().CodeFilesWithUsages;
        var pandasUsagesPercentage = CalculateCodeFilesWithApiPercentage(calculator, codeFiles);
        // The ?. skips the add when FileContentTable is null, so the Pandas row appears only after
        // StoreFileContentTable has built the table.
        summaryInfo.FileContentTable?.Add(new FileContentTableRow("PandasUsages", pandasUsagesFiles,
            pandasUsagesPercentage.ToString(CultureInfo.InvariantCulture)));
    }

    private static void StoreFilesWithSparkUsages(IUsagesCalculator calculator,
        AssessmentReportSummaryInformation summaryInfo)
    {
        // The four file counts are copied field by field into the summary's existing
        // FilesWithSparkUsages object.
        var filesWithSparkUsages = calculator.GetFilesWithSparkUsages();
        
        summaryInfo.FilesWithSparkUsages.Python = filesWithSparkUsages.Python;
        summaryInfo.FilesWithSparkUsages.Scala = filesWithSparkUsages.Scala;
        summaryInfo.FilesWithSparkUsages.Notebook = filesWithSparkUsages.Notebook;
        summaryInfo.FilesWithSparkUsages.Total = filesWithSparkUsages.Total;
    }
    
}
