/*
 * Totals Spark API usages from Scala and Python inventory items, looks up each element's category
 * in the conversion status data, and turns the counts into a readiness score and RDD and ML usage
 * percentages. The constructor only keeps its inputs; the work happens on the first call to
 * StoreCalculationResults, which computes the stats once, caches them, and writes them into the
 * report summary as invariant-culture strings and formatted percentages. Later calls reuse the
 * cached stats, so changes to the items after the first call are not reflected.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using System.Globalization;


namespace Snowflake.SnowConvert.SparkCommon.Reports.Calculators;

public class ScosStatsCalculator
{
    private readonly IEnumerable<ApiUsagesInventoryItem> apiUsagesInventoryItems;
    private readonly ConversionStatusData conversionStatusData;
    /// <summary>
    /// Cache filled by GetSasStats on first use; it stays null until then.
    /// </summary>
    private ScosStats? scosStats;

    /// <summary>
    /// Category names are matched ignoring case, so "rdd" and "Rdd" both count as RDD.
    /// </summary>
    private static readonly HashSet<string> RddCategoryNames = new(StringComparer.InvariantCultureIgnoreCase)
    {
        "RDD"
    };

    private static readonly HashSet<string> MlCategoryNames =
        new(StringComparer.InvariantCultureIgnoreCase) { "ML", "MLLIB" };


    public ScosStatsCalculator(IEnumerable<ApiUsagesInventoryItem> apiUsagesInventoryItems, ConversionStatusData conversionStatusData)
    {
        this.apiUsagesInventoryItems = apiUsagesInventoryItems;
        this.conversionStatusData = conversionStatusData;
    }


    public void StoreCalculationResults(AssessmentReportSummaryInformation assessmentReportSummaryInformation)
    {
        var scosStats = GetSasStats();

        var culture = CultureInfo.InvariantCulture;
        var scosStatSummaryInformation = assessmentReportSummaryInformation.ScosStatsSummaryInformation;

        // Counts are written with the invariant culture so the text does not depend on the
        // machine's locale.
        scosStatSummaryInformation.IdentifiedSparkUsages =
            scosStats.IdentifiedSparkUsages.ToString(culture);
        scosStatSummaryInformation.SupportedSparkUsages =
            scosStats.SupportedSparkUsages.ToString(culture);
        scosStatSummaryInformation.ReadinessScoreValue = scosStats.ReadinessScore;
        scosStatSummaryInformation.ReadinessScoreLabel =
            DefaultSummaryInformation.SetPercentageFormat(scosStats.ReadinessScore);
        scosStatSummaryInformation.PercentageRddUsages =
            DefaultSummaryInformation.SetPercentageFormat(scosStats.PercentageRddUsages);
        scosStatSummaryInformation.PercentageMlUsages =
            DefaultSummaryInformation.SetPercentageFormat(scosStats.PercentageMlUsages);
    }

    private static double CalculatePercentage(int quantity, int total)
    {
        return CalculatorUtils.CalculatePercentage(quantity, total);
    }

    private static bool IsPySparkItem(ApiUsagesInventoryItem item)
    {
        return string.Equals(item.Technology, "Python", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsSparkItem(ApiUsagesInventoryItem item)
    {
        return string.Equals(item.Technology, "Scala", StringComparison.OrdinalIgnoreCase);
    }


    private static bool IsSnowparkConnectSupported(ApiUsagesInventoryItem item)
    {
        // Only text that bool.TryParse reads as true, such as "true" or "TRUE", counts as
        // supported; null, empty or other text counts as unsupported.
        return bool.TryParse(item.IsScosToolSupported, out var value) && value;
    }

    private static bool IsRddItem(string? category)
    {
        return category != null && RddCategoryNames.Contains(category);
    }


    private static bool IsMlItem(string? category)
    {
        return category != null && MlCategoryNames.Contains(category);
    }


    private string? GetCategory(ApiUsagesInventoryItem item)
    {
        // The category comes from the conversion status entry for the item's element; a null
        // category fails both the RDD and the ML checks.
        return conversionStatusData.GetConversionStatusItem(item.Element).Category;
    }

    private ScosStats GetSasStats()
    {
        // ??= runs the computation only while the cache is null, so the inventory is walked once
        // per instance.
        return scosStats ??= ComputeSasStats();
    }

    private ScosStats ComputeSasStats()
    {
        var supportedSparkUsages = 0;
        var identifiedSparkUsages = 0;
        var rddUsages = 0;
        var mlUsages = 0;


        // Items whose Technology is neither Scala nor Python, ignoring case, are left out of every
        // count, including the denominator.
        foreach (var item in apiUsagesInventoryItems.Where(x => IsSparkItem(x) || IsPySparkItem(x)))
        {
            var itemCount = item.Count;
            var category = GetCategory(item);

            // An item adds to at most one of the RDD and ML counts, but always to the identified
            // total and, when supported, to the supported total.
            if (IsRddItem(category))
            {
                rddUsages += itemCount;
            }
            else if (IsMlItem(category))
            {
                mlUsages += itemCount;
            }

            if (IsSnowparkConnectSupported(item))
            {
                supportedSparkUsages += itemCount;
            }

            identifiedSparkUsages += itemCount;
        }


        // Example: a supported RDD item with Count 5 and an unsupported ML item with Count 3 give
        // 8 identified and 5 supported, with RDD and ML percentages of 5 and 3 out of 8.
        return new ScosStats
        {
            SupportedSparkUsages = supportedSparkUsages,
            IdentifiedSparkUsages = identifiedSparkUsages,
            ReadinessScore = DefaultSummaryInformation.CalculateScore(supportedSparkUsages, identifiedSparkUsages),
            PercentageRddUsages = CalculatePercentage(rddUsages, identifiedSparkUsages),
            PercentageMlUsages = CalculatePercentage(mlUsages, identifiedSparkUsages)
        };
    }
}
