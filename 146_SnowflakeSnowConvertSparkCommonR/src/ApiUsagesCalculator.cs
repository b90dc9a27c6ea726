/*
 * Aggregates an inventory of Spark API usages into counts, percentage scores and report rows for
 * an assessment summary. LoadData stores the usage items, the package names and the file
 * inventory. It filters the items into supported, unsupported, converted and per-mapping-status
 * subsets and sums their Count values into fields, then runs LoadStatusData and
 * GenerateFilesWithSparkUsages. The Get...Count getters return those fields, and the score methods
 * turn them into percentages through CalculateScore. GetApiUsagesStats builds the ApiUsagesStats
 * object once, with labels, remarks and a per-name table ending in Others and Total rows, and then
 * caches it. LoadData has to run before any other public member is used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

/// <summary>
/// Holds the state of the last LoadData call. Calling LoadData again replaces that state, but
/// apiUsagesStats stays as first computed.
/// </summary>
public class ApiUsagesCalculator : IUsagesCalculator
{
    /// <summary>
    /// Row names for the two rows that close the per-name table.
    /// </summary>
    private const string Total = "Total";
    private const string Others = "Others";
    /// <summary>
    /// Prefixes that decide whether a package name or usage element counts as Scala
    /// ("org.apache.spark") or Python ("pyspark"). An element containing ScalaStringContext also
    /// counts as Scala.
    /// </summary>
    private const string SparkReference = "org.apache.spark";
    private const string PySparkReference = "pyspark";
    private const string ScalaStringContext = "scala.StringContext.$";
    /// <summary>
    /// Package full names from LoadData. Only those beginning with one of the two Spark prefixes
    /// become rows in the per-name table.
    /// </summary>
    private IEnumerable<string> apiFullNames;
    /// <summary>
    /// These fields are sums of item.Count, not numbers of items, so an item with Count 3 adds 3.
    /// LoadData and LoadStatusData set them, and the getters and score methods read them.
    /// </summary>
    private int identifiedUsagesCount;
    private int pythonIdentifiedUsagesCount;
    private int scalaIdentifiedUsagesCount;
    private int convertedUsagesCount;
    private int usagesSupportedCount;
    private int pythonUsagesSupportedCount;
    private int scalaUsagesSupportedCount;
    private int usagesUnsupportedCount;
    private int directStatusUsagesCount;
    private int partialStatusUsagesCount;
    private int renameStatusUsagesCount;
    private int helperStatusUsagesCount;
    private int transformationStatusUsagesCount;
    private int workAroundStatusUsagesCount;
    private int notSupportedStatusUsagesCount;
    private int pendingStatusUsagesCount;
    private int notDefinedStatusUsagesCount;
    /// <summary>
    /// Filled on the first GetApiUsagesStats call and reused afterwards.
    /// </summary>
    private ApiUsagesStats apiUsagesStats;
    /// <summary>
    /// Built at the end of LoadData, so it stays null until LoadData runs.
    /// </summary>
    private IFilesWithSparkUsages filesWithSparkUsages;

    /// <summary>
    /// Deferred LINQ filters over the data passed to LoadData. Each enumeration runs the predicate
    /// again, including bool.Parse, against that sequence.
    /// </summary>
    private IEnumerable<ApiUsagesInventoryItem> SupportedUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> UnsupportedUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> IdentifiedUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> ConvertedUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> DirectUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> PartialUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> RenameUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> HelperUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> TransformationUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> WorkAroundUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> NotSupportedUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> PendingUsages { get; set; }
    private IEnumerable<ApiUsagesInventoryItem> NotDefinedUsages { get; set; }
    /// <summary>
    /// Holds the concrete IssuesCalculator, or null when LoadData received another
    /// IIssuesCalculator implementation. It is read only for the parsing-error count in the margin
    /// of error.
    /// </summary>
    private IssuesCalculator IssuesCalculator { get; set; }
    private int TotalFiles { get; set; }
    /// <summary>
    /// CodeFiles is the divisor of the readiness margin of error.
    /// </summary>
    private int CodeFiles { get; set; }
    private int pythonUsagesCount;
    /// <summary>
    /// Non-null after LoadData, because a null argument becomes an empty collection. With no files,
    /// the file stats show zero counts and "-" percentages.
    /// </summary>
    private IEnumerable<FileInventoryItem> FileInventoryItems { get; set; }
    private int scalaUsagesCount;

    /// <summary>
    /// Stores the inputs and fills every count field. The steps run in this order because
    /// LoadStatusData and GenerateFilesWithSparkUsages read IdentifiedUsages and
    /// FileInventoryItems, which are set here. Item.Automated and item.Supported must be strings
    /// bool.Parse accepts ("True" or "False" in any case), or the sums below throw FormatException.
    /// </summary>
    public void LoadData(IEnumerable<ApiUsagesInventoryItem> data, IEnumerable<string> packages, IIssuesCalculator issuesCalculator, int totalFiles, int codeFiles, IEnumerable<FileInventoryItem> fileInventoryItems = null)
    {
        FileInventoryItems = fileInventoryItems ?? [];

        IdentifiedUsages = data;

        apiFullNames = packages;

        // Converted means Automated parses as true. Supported and unsupported split on Supported,
        // so each item falls in exactly one of those two sets.
        ConvertedUsages = IdentifiedUsages.Where( item => bool.Parse(item.Automated));
        SupportedUsages = IdentifiedUsages.Where(item => bool.Parse(item.Supported));
        UnsupportedUsages = IdentifiedUsages.Where(item => !bool.Parse(item.Supported));
        convertedUsagesCount = ConvertedUsages.Sum(item => item.Count);
        usagesSupportedCount = SupportedUsages.Sum(item => item.Count);
        // The per-language supported sums match on the item's Technology string. The per-language
        // identified sums in LoadStatusData match on the Element text instead.
        pythonUsagesSupportedCount = SupportedUsages.Where(item => item.Technology.Equals(Technology.Python.ToString())).Sum(item => item.Count);
        scalaUsagesSupportedCount = SupportedUsages.Where(item => item.Technology.Equals(Technology.Scala.ToString())).Sum(item => item.Count);
        usagesUnsupportedCount = UnsupportedUsages.Sum(item => item.Count);

        IssuesCalculator = issuesCalculator as IssuesCalculator;
        TotalFiles = totalFiles;
        CodeFiles = codeFiles;

        // Must follow the assignments above, because it reads IdentifiedUsages.
        LoadStatusData();

        // Runs last because it needs both IdentifiedUsages and FileInventoryItems.
        filesWithSparkUsages = GenerateFilesWithSparkUsages();
    }

    /// <summary>
    /// Splits the identified items by MappingStatus into nine subsets and sums each subset's Count.
    /// An item whose status is none of these nine adds only to identifiedUsagesCount. The method is
    /// public but gives meaningful results only after LoadData has set IdentifiedUsages.
    /// </summary>
    public void LoadStatusData()
    {
        DirectUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.Direct));
        PartialUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.Partial));
        RenameUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.Rename));
        HelperUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.Helper));
        TransformationUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.Transformation));
        WorkAroundUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.WorkAround));
        NotSupportedUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.NotSupported));
        PendingUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.Pending));
        NotDefinedUsages = IdentifiedUsages.Where(item => item.MappingStatus.Equals(MappingStatusKind.NotDefined));

        identifiedUsagesCount = IdentifiedUsages.Sum(item => item.Count);
        // The language split here uses the element text. An element containing "pyspark" counts as
        // Python, and one containing "org.apache.spark" or "scala.StringContext.$" counts as
        // Scala. An element matching both counts in both, and one matching neither counts in
        // neither.
        pythonIdentifiedUsagesCount = IdentifiedUsages.Where(item => IsSparkPythonUsage(item.Element)).Sum(item => item.Count);
        scalaIdentifiedUsagesCount = IdentifiedUsages.Where(item => IsSparkScalaUsage(item.Element)).Sum(item => item.Count);
        directStatusUsagesCount = DirectUsages.Sum(item => item.Count);
        partialStatusUsagesCount = PartialUsages.Sum(item => item.Count);
        renameStatusUsagesCount = RenameUsages.Sum(item => item.Count);
        helperStatusUsagesCount = HelperUsages.Sum(item => item.Count);
        transformationStatusUsagesCount = TransformationUsages.Sum(item => item.Count);
        workAroundStatusUsagesCount = WorkAroundUsages.Sum(item => item.Count);
        notSupportedStatusUsagesCount = NotSupportedUsages.Sum(item => item.Count);
        pendingStatusUsagesCount = PendingUsages.Sum(item => item.Count);
        notDefinedStatusUsagesCount = NotDefinedUsages.Sum(item => item.Count);
    }

    public int GetIdentifiedUsagesCount()
    {
        return identifiedUsagesCount;
    }

    public int GetPythonIdentifiedUsagesCount()
    {
        return pythonIdentifiedUsagesCount;
    }

    public int GetScalaIdentifiedUsagesCount()
    {
        return scalaIdentifiedUsagesCount;
    }

    public int GetConvertedUsagesCount()
    {
        return convertedUsagesCount;
    }

    public int GetSupportedUsagesCount()
    {
        return usagesSupportedCount;
    }

    public int GetPythonSupportedUsagesCount()
    {
        return pythonUsagesSupportedCount;
    }

    public int GetScalaSupportedUsagesCount()
    {
        return scalaUsagesSupportedCount;
    }

    public int GetUnsupportedUsagesCount()
    {
        return usagesUnsupportedCount;
    }

    public int GetDirectStatusUsagesCount()
    {
        return directStatusUsagesCount;
    }

    public int GetPartialStatusUsagesCount()
    {
        return partialStatusUsagesCount;
    }

    public int GetRenameStatusUsagesCount()
    {
        return renameStatusUsagesCount;
    }

    public int GetHelperStatusUsagesCount()
    {
        return helperStatusUsagesCount;
    }

    public int GetTransformationStatusUsagesCount()
    {
        return transformationStatusUsagesCount;
    }

    public int GetWorkAroundStatusUsagesCount()
    {
        return workAroundStatusUsagesCount;
    }

    public int GetNotSupportedStatusUsagesCount()
    {
        return notSupportedStatusUsagesCount;
    }

    public int GetPendingStatusUsagesCount()
    {
        return pendingStatusUsagesCount;
    }

    public int GetNotDefinedStatusUsagesCount()
    {
        return notDefinedStatusUsagesCount;
    }

    /// <summary>
    /// Computed in LoadData, so this returns null before the first LoadData call.
    /// </summary>
    public IFilesWithSparkUsages GetFilesWithSparkUsages()
    {
        return filesWithSparkUsages;
    }

    /// <summary>
    /// Computes the stats on the first call and returns the same object on later calls.
    /// </summary>
    public ApiUsagesStats GetApiUsagesStats()
    {
        return apiUsagesStats ??= ComputeApiUsagesStats();
    }

    /// <summary>
    /// Also returns true for an empty argument list, since All over no values is true.
    /// </summary>
    private static bool AreAllValuesZero(params int[] values)
    {
        return values.All(value => value == 0);
    }

    /// <summary>
    /// Supported over identified as a percentage with two decimals; for example, 45 of 60 gives 75.
    /// Returns null when the identified count is 0.
    /// </summary>
    public double? CalculateTotalReadinessScore()
    {
        return ShouldUseCalculatedScores() ? CalculateScore(GetSupportedUsagesCount(), GetIdentifiedUsagesCount()) : null;
    }

    /// <summary>
    /// Uses the Automated subset as numerator over the same identified denominator as readiness.
    /// </summary>
    public double? CalculateConversionScore()
    {
        return ShouldUseCalculatedScores() ? CalculateScore(GetConvertedUsagesCount(), GetIdentifiedUsagesCount()) : null;
    }

    /// <summary>
    /// The numerator matches on Technology and the denominator on the element text, so the two
    /// counts come from different filters over the same items.
    /// </summary>
    public double? CalculateTotalPythonReadinessScore()
    {
        return ShouldUseCalculatedScores() ? CalculateScore(GetPythonSupportedUsagesCount(), GetPythonIdentifiedUsagesCount()) : null;
    }

    public double? CalculateTotalScalaReadinessScore()
    {
        return ShouldUseCalculatedScores() ? CalculateScore(GetScalaSupportedUsagesCount(), GetScalaIdentifiedUsagesCount()) : null;
    }

    /// <summary>
    /// Returns the complement of the readiness score: readiness 82.35 gives 17.65. When the
    /// identified count is 0, readiness is null and treated as 0, so this returns 100.
    /// </summary>
    public double CalculatePartiallyConvertedPercentage()
    {
        if (ShouldUseCalculatedScores()) {
            double parallelScore = CalculateTotalReadinessScore() ?? 0;

            return Math.Round(100 - parallelScore, 2);
        }

        return 0;
    }

    /// <summary>
    /// Sums Count over items whose Element equals fullName, or begins with fullName plus a dot,
    /// ignoring case. An element therefore counts for several listed names when one name is a
    /// dotted prefix of another.
    /// </summary>
    public int GetIdentifiedUsagesByFullNameCount(string fullName)
    {
        return IdentifiedUsages
            .Where(item => IsFullNameMatch(item, fullName))
            .Sum(item => item.Count);
    }

    public int GetSupportedUsagesByFullNameCount(string fullName)
    {
        return SupportedUsages
            .Where(item => IsFullNameMatch(item, fullName))
            .Sum(item => item.Count);
    }

    /// <summary>
    /// Counts distinct FileId values exactly as stored, without NormalizePath. Items in files A, A
    /// and B give 2.
    /// </summary>
    public int GetCodeFilesWithUsages()
    {
        return GetCodeFiles(IdentifiedUsages);
    }

    public int GetCodeFilesWithSupportedUsages()
    {
        return GetCodeFiles(SupportedUsages);
    }

    public int GetCodeFilesWithUnsupportedUsages()
    {
        return GetCodeFiles(UnsupportedUsages);
    }

    /// <summary>
    /// Half the share of parsing errors among code files, in percent with two decimals. For
    /// example, 3 errors over 20 code files gives 3 / 20 * 100 / 2 = 7.5.
    /// </summary>
    public double? GetReadinessScoreMarginError()
    {
        if (!ShouldUseCalculatedScores())
            return null;

        // TotalParsingErrors is text. When IssuesCalculator or its stats are null, or the text is
        // not an integer, TryParse leaves the count at 0 and the margin becomes 0.
        int.TryParse(IssuesCalculator?.IssuesStats?.TotalParsingErrors, out var filesWithParsingErrorsCount);
        return Math.Round((double)filesWithParsingErrorsCount / CodeFiles * 100 / 2, 2);
    }

    private int GetCodeFiles(IEnumerable<ApiUsagesInventoryItem> usagesList)
    {
        return usagesList.Select(item => item.FileId).Distinct().Count();
    }

    /// <summary>
    /// Computes all scores first and then derives display labels. A null score becomes "N/A**", and
    /// the double asterisk ties it to the remark text.
    /// </summary>
    private ApiUsagesStats ComputeApiUsagesStats()
    {
        var calculatedReadinessScore = CalculateTotalReadinessScore();
        var calculatedMarginErrorScore = GetReadinessScoreMarginError();
        var calculatedConversionScore = CalculateConversionScore();
        var calculatedScalaScore = CalculateTotalScalaReadinessScore();
        var calculatedPythonScore = CalculateTotalPythonReadinessScore();

        var calculatedReadinessScoreLabel = calculatedReadinessScore.HasValue
            ? DefaultSummaryInformation.SetPercentageFormat(calculatedReadinessScore.Value)
            : "N/A**";

        var calculatedPythonReadinessScoreLabel = calculatedPythonScore.HasValue
            ? DefaultSummaryInformation.SetPercentageFormat(calculatedPythonScore.Value)
            : "N/A**";

        var calculatedScalaReadinessScoreLabel = calculatedScalaScore.HasValue
            ? DefaultSummaryInformation.SetPercentageFormat(calculatedScalaScore.Value)
            : "N/A**";

        var calculatedConversionScoreLabel = calculatedConversionScore.HasValue
            ? DefaultSummaryInformation.SetPercentageFormat(calculatedConversionScore.Value)
            : "N/A**";

        // While ShouldUseCalculatedScores returns true, the margin always has a value, and
        // readiness and conversion share the identified denominator. So this flag is false exactly
        // when identifiedUsagesCount is 0.
        var shouldDisplayMarginOfError = ShouldDisplayMarginOfError(calculatedReadinessScore, calculatedConversionScore, calculatedMarginErrorScore);

        // The margin label stays empty unless the flag above is set.
        var calculatedReadinessScoreMarginErrorLabel = shouldDisplayMarginOfError && calculatedMarginErrorScore != null
            ? DefaultSummaryInformation.FormatMarginOfError(calculatedMarginErrorScore.Value)
            : string.Empty;

        // Uses the same flag, so the "**" remark appears when the readiness and conversion labels
        // are "N/A**".
        var remarksValue = GetReadinessAndConversionScoreRemarks(shouldDisplayMarginOfError);

        return new ApiUsagesStats
        {
            SnowparkReadinessScoreValue = calculatedReadinessScore,
            PythonReadinessScoreValue = calculatedPythonScore,
            ScalaReadinessScoreValue = calculatedScalaScore,
            ConversionScoreValue = calculatedConversionScore,
            ReadinessScoreMarginErrorValue = calculatedMarginErrorScore,
            SnowparkReadinessScoreLabel = calculatedReadinessScoreLabel,
            PythonReadinessScoreLabel = calculatedPythonReadinessScoreLabel,
            ScalaReadinessScoreLabel = calculatedScalaReadinessScoreLabel,
            ConversionScoreLabel = calculatedConversionScoreLabel,
            ReadinessScoreMarginErrorLabel = calculatedReadinessScoreMarginErrorLabel,
            ReadinessAndConversionScoreRemarks = remarksValue,
            IdentifiedUsages = GetIdentifiedUsagesCount().ToString(CultureInfo.InvariantCulture),
            ConvertedUsages = GetConvertedUsagesCount().ToString(CultureInfo.InvariantCulture),
            SupportedUsages = GetSupportedUsagesCount().ToString(CultureInfo.InvariantCulture),
            UnsupportedUsages = GetUnsupportedUsagesCount().ToString(CultureInfo.InvariantCulture),
            CodeFilesWithUsages = GetCodeFilesWithUsages().ToString(CultureInfo.InvariantCulture),
            UsagesFullNameStats = GetApiUsageFullNameStats(),
        };
    }

    private static bool ShouldDisplayMarginOfError(double? calculatedReadinessScore, double? calculatedConversionScore, double? calculatedMarginErrorScore)
    {
        return calculatedReadinessScore.HasValue && calculatedConversionScore.HasValue && calculatedMarginErrorScore.HasValue;
    }

    /// <summary>
    /// Builds the per-name table. Package names beginning with "pyspark" or "org.apache.spark" are
    /// grouped by their last dotted segment in lower case, so "pyspark.sql.DataFrame" and
    /// "org.apache.spark.sql.DataFrame" share the "dataframe" row. Rows follow the order in which
    /// each key first appears, then come Others and Total.
    /// </summary>
    private List<ApiUsageFullNameStat> GetApiUsageFullNameStats()
    {
        var stats = new List<ApiUsageFullNameStat>();
        var totalPythonSupported = 0;
        var totalPythonUnsupported = 0;
        var totalScalaSupported = 0;
        var totalScalaUnsupported = 0;

        var groupedByFullName = apiFullNames.Where(fullName => fullName.StartsWith(PySparkReference) || fullName.StartsWith(SparkReference))
                                        .GroupBy(fullName => fullName.Split(".").Last().ToLowerInvariant());

        foreach (var fullNamesGroup in groupedByFullName)
        {
            var fullNameStat = GetApiUsageFullNameStat(fullNamesGroup);
            // Row counts are stored as strings, so they are parsed back to build the totals over
            // the named rows. GetOthersStats needs these sums to work out what remains.
            totalPythonUnsupported += int.Parse(fullNameStat.PythonUnSupportedUsages);
            totalPythonSupported += int.Parse(fullNameStat.PythonSupportedUsages);
            totalScalaUnsupported += int.Parse(fullNameStat.ScalaUnSupportedUsages);
            totalScalaSupported += int.Parse(fullNameStat.ScalaSupportedUsages);
            stats.Add(fullNameStat);
        }

        var othersStat = GetOthersStats(totalPythonUnsupported, totalPythonSupported, totalScalaUnsupported, totalScalaSupported);

        // Adds the Others row to the totals before the Total row is built.
        totalPythonUnsupported += int.Parse(othersStat.PythonUnSupportedUsages);
        totalPythonSupported += int.Parse(othersStat.PythonSupportedUsages);
        totalScalaUnsupported += int.Parse(othersStat.ScalaUnSupportedUsages);
        totalScalaSupported += int.Parse(othersStat.ScalaSupportedUsages);

        stats.Add(othersStat);
        var totalStat = GetTotalStats(totalPythonUnsupported, totalPythonSupported, totalScalaUnsupported, totalScalaSupported);
        stats.Add(totalStat);

        return stats;
    }

    /// <summary>
    /// Builds the Total row from the column sums over the named rows and Others. Its score divides
    /// the summed supported count by identifiedUsagesCount, the Count total over all loaded items,
    /// not by the sum of the row columns.
    /// </summary>
    private ApiUsageFullNameStat GetTotalStats(
        int totalPythonUnsupported,
        int totalPythonSupported,
        int totalScalaUnsupported,
        int totalScalaSupported)
    {
        // When every total is 0, the score is set to 0 instead of computed, so the label reads
        // "0".
        var allCountsAreZero = AreAllValuesZero(totalPythonUnsupported, totalPythonSupported, totalScalaUnsupported, totalScalaSupported);
        var supportedUsages = totalPythonSupported + totalScalaSupported;
        var readinessScore = allCountsAreZero ? 0 : CalculateScore(supportedUsages, identifiedUsagesCount);

        // A null score interpolates to an empty label.
        var readinessScoreLabel = readinessScore is not null
            ? readinessScore.Value.ToString(CultureInfo.InvariantCulture)
            : $"{readinessScore}";

        return new ApiUsageFullNameStat(
        Total,
        totalPythonSupported.ToString(CultureInfo.InvariantCulture),
        totalPythonUnsupported.ToString(CultureInfo.InvariantCulture),
        totalScalaSupported.ToString(CultureInfo.InvariantCulture),
        totalScalaUnsupported.ToString(CultureInfo.InvariantCulture),
        readinessScoreLabel);
    }

    /// <summary>
    /// Builds the Others row from what remains of the per-language sums after the named rows.
    /// Python trace with pythonIdentifiedUsagesCount 10, pythonUsagesSupportedCount 5, and named
    /// rows totalling 4 supported and 2 unsupported: TotalPythonUsages is 6,
    /// pythonOthersUnsupported is 10 - 6 = 4, pythonOthersSupported is 5 - 4 = 1, and
    /// pythonOthersIdentified is 4 - 1 = 3.
    /// </summary>
    private ApiUsageFullNameStat GetOthersStats(
        int totalPythonUnsupported,
        int totalPythonSupported,
        int totalScalaUnsupported,
        int totalScalaSupported)
    {
        var TotalPythonUsages = totalPythonUnsupported + totalPythonSupported;
        var pythonOthersUnsupported = pythonIdentifiedUsagesCount - TotalPythonUsages;
        var pythonOthersSupported = pythonUsagesSupportedCount - totalPythonSupported;
        var pythonOthersIdentified = pythonOthersUnsupported - pythonOthersSupported;

        var totalScalaUsages = totalScalaUnsupported + totalScalaSupported;
        var scalaOthersUnsupported = scalaIdentifiedUsagesCount - totalScalaUsages;
        var scalaOthersSupported = scalaUsagesSupportedCount - totalScalaSupported;
        var scalaOthersIdentified = scalaOthersUnsupported - scalaOthersSupported;

        // The row score is otherSupportedUsages over otherIdentifiedUsages. In the Python-only
        // trace above, that is 1 over 4, which gives 25.
        var otherSupportedUsages = pythonOthersSupported + scalaOthersSupported;
        var otherIdentifiedUsages = pythonOthersUnsupported + scalaOthersUnsupported;

        // Checks the four values written to the row. When all are 0, the score is 0 and
        // CalculateScore is skipped.
        var othersAllCountsAreZero = AreAllValuesZero(
            pythonOthersSupported,
            pythonOthersIdentified,
            scalaOthersSupported,
            scalaOthersIdentified);

        var readinessScore = othersAllCountsAreZero ? 0 : CalculateScore(otherSupportedUsages, otherIdentifiedUsages);

        var readinessScoreLabel = readinessScore is not null
            ? readinessScore.Value.ToString(CultureInfo.InvariantCulture)
            : $"{readinessScore}";

        return new ApiUsageFullNameStat(
        Others,
        pythonOthersSupported.ToString(CultureInfo.InvariantCulture),
        pythonOthersIdentified.ToString(CultureInfo.InvariantCulture),
        scalaOthersSupported.ToString(CultureInfo.InvariantCulture),
        scalaOthersIdentified.ToString(CultureInfo.InvariantCulture),
        readinessScoreLabel);
    }

    /// <summary>
    /// Builds one row for a group of package names that share a last segment. A name beginning with
    /// "pyspark" adds to the Python columns; otherwise a name beginning with "org.apache.spark"
    /// adds to the Scala columns. Unsupported is identified minus supported. Example:
    /// "pyspark.sql.Column" with 8 identified and 6 supported, and no Scala usages, gives Python 6
    /// supported, 2 unsupported and a score of 6 / 8 = 75.
    /// </summary>
    private ApiUsageFullNameStat GetApiUsageFullNameStat(IGrouping<string, string> fullNamesGroup)
    {
        var pythonIdentifiedUsages = 0;
        var pythonSupportedUsages = 0;
        var scalaIdentifiedUsages = 0;
        var scalaSupportedUsages = 0;

        foreach (var fullName in fullNamesGroup)
        {
            if (fullName.StartsWith(PySparkReference))
            {
                pythonIdentifiedUsages += GetIdentifiedUsagesByFullNameCount(fullName);
                pythonSupportedUsages += GetSupportedUsagesByFullNameCount(fullName);
            }

            else if (fullName.StartsWith(SparkReference)) {
                scalaIdentifiedUsages += GetIdentifiedUsagesByFullNameCount(fullName);
                scalaSupportedUsages += GetSupportedUsagesByFullNameCount(fullName);
            }
        }

        var pythonUnsupportedUsages = pythonIdentifiedUsages - pythonSupportedUsages;
        var scalaUnsupportedUsages = scalaIdentifiedUsages - scalaSupportedUsages;
        var supportedUsages = pythonSupportedUsages + scalaSupportedUsages;
        var totalUsages = pythonIdentifiedUsages + scalaIdentifiedUsages;
        // All four zero means no usage matched any name in the group. The row then shows 0 instead
        // of the empty label a null score would give.
        var allCountsAreZero = AreAllValuesZero(
            pythonSupportedUsages,
            pythonUnsupportedUsages,
            scalaSupportedUsages,
            scalaUnsupportedUsages);

        var readinessScore = allCountsAreZero ? 0 : CalculateScore(supportedUsages, totalUsages);

        var readinessScoreLabel = readinessScore is not null
            ? readinessScore.Value.ToString(CultureInfo.InvariantCulture)
            : $"{readinessScore}";

        return new ApiUsageFullNameStat(
            fullNamesGroup.Key,
            pythonSupportedUsages.ToString(CultureInfo.InvariantCulture),
            pythonUnsupportedUsages.ToString(CultureInfo.InvariantCulture),
            scalaSupportedUsages.ToString(CultureInfo.InvariantCulture),
            scalaUnsupportedUsages.ToString(CultureInfo.InvariantCulture),
            readinessScoreLabel);
    }

    /// <summary>
    /// Example: fullName "pyspark.sql.DataFrame" matches the elements "pyspark.sql.DataFrame" and
    /// "pyspark.sql.dataframe.select". It does not match "pyspark.sql.DataFrameReader", because the
    /// prefix form requires the dot.
    /// </summary>
    private bool IsFullNameMatch(ApiUsagesInventoryItem item, string fullName)
    {
        bool exactMatch = item.Element.Equals(fullName, StringComparison.OrdinalIgnoreCase);

        bool fullNameWithDotPrefix = item.Element.StartsWith(fullName + ".", StringComparison.OrdinalIgnoreCase);

        return exactMatch || fullNameWithDotPrefix;
    }

    /// <summary>
    /// Returns the percentage of quantity in total, rounded to two decimals with Math.Round's
    /// default MidpointRounding.ToEven; for example, 7 of 9 gives 77.78. Returns null when total is
    /// 0, and callers turn that into "N/A**", an empty label or 0.
    /// </summary>
    public static Double? CalculateScore(double quantity, double total)
    {
        return total == 0 ? null : Math.Round(quantity / total * 100, 2);
    }

    /// <summary>
    /// Determines whether calculated readiness and conversion scores should be displayed in the report.
    /// </summary>
    /// <returns>Always returns <c>true</c>.</returns>
    private bool ShouldUseCalculatedScores()
    {
        // Every score method and the margin of error check this gate. Returning false would make
        // them yield null, and CalculatePartiallyConvertedPercentage would return 0.
        return true;
    }

    /// <summary>
    /// Returns remarks for readiness and conversion scores. It provides messages based on whether
    /// to display the margin of error. If not, it shows a default message indicating that no Spark
    /// API references were identified. If the margin of error is to be shown, it includes an
    /// explanatory message about it.
    /// </summary>
    /// <param name="shouldDisplayMarginOfError">Indicates whether to display the margin of error.</param>
    /// <returns>Message about scores and error margin.</returns>
    private static string GetReadinessAndConversionScoreRemarks(bool shouldDisplayMarginOfError)
    {
        if (!shouldDisplayMarginOfError)
            return "** No references to the Spark API were identified in this workload.";

        return
            "± Margin of error. If there were files with parsing errors, this would affect the accuracy of the readiness score and conversion score. For that reason, the tool introduces a margin of error that must be considered.";
    }

    /// <summary>
    /// Builds the file-level table. Non-ignored inventory files are split by language through
    /// TableRowsUtils, each set is matched against the usage items by FileId, and a fourth row sums
    /// the three sets. Lists are materialized so each count and percentage reuses a single
    /// enumeration.
    /// </summary>
    private FilesWithSparkUsages GenerateFilesWithSparkUsages()
    {
        var processedFiles = GetProcessedFiles().ToList();
        var pythonStats = GetPythonStats(processedFiles);
        var scalaStats = GetScalaStats(processedFiles);
        var notebookStats = GetNotebookStats(processedFiles);
        var total = GetTotalStats(pythonStats, scalaStats, notebookStats);

        return new FilesWithSparkUsages(pythonStats, scalaStats, notebookStats, total);
    }

    /// <summary>
    /// Counts files in the Python set that have any usage, a supported usage, or an unsupported
    /// usage. A file with both kinds counts in both, so those two percentages can add up to more
    /// than 100.
    /// </summary>
    private FilesWithSparkUsagesStats GetPythonStats(IEnumerable<FileInventoryItem> processedFiles)
    {
        var pythonFiles = TableRowsUtils.GetPythonFiles(processedFiles).ToList();
        var pythonFilesWithSpark = GetFilesWithSpark(pythonFiles).ToList();
        // Percentages are kept as strings, with "-" when the file set is empty.
        string percentageOfFilesWithSpark = CalculatePercentage(pythonFilesWithSpark.Count, pythonFiles.Count);
        var pythonFilesWithSupportedUsages = pythonFiles.Where(HasSupportedUsages).ToList();
        var pythonFilesWithUnsupportedUsages = pythonFiles.Where(HasUnsupportedUsages).ToList();
        string percentageOfFilesWithSupportedUsages = CalculatePercentage(pythonFilesWithSupportedUsages.Count, pythonFiles.Count);
        string percentageOfFilesWithUnsupportedUsages = CalculatePercentage(pythonFilesWithUnsupportedUsages.Count, pythonFiles.Count);

        return new FilesWithSparkUsagesStats
        {
            AllFiles = pythonFiles.Count.ToString(),
            FilesWithSpark = pythonFilesWithSpark.Count.ToString(),
            FilesWithSupportedUsages = pythonFilesWithSupportedUsages.Count.ToString(),
            FilesWithUnsupportedUsages = pythonFilesWithUnsupportedUsages.Count.ToString(),
            PercentageOfFilesWithSpark = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSpark.ToString(CultureInfo.InvariantCulture)),
            PercentageOfFilesWithSupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSupportedUsages.ToString(CultureInfo.InvariantCulture)),
            PercentageOfFilesWithUnsupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithUnsupportedUsages.ToString(CultureInfo.InvariantCulture)),
        };
    }

    /// <summary>
    /// Same computation as GetPythonStats, over the file set GetScalaFiles returns.
    /// </summary>
    private FilesWithSparkUsagesStats GetScalaStats(IEnumerable<FileInventoryItem> processedFiles)
    {
        var scalaFiles = TableRowsUtils.GetScalaFiles(processedFiles).ToList();
        var scalaFilesWithSpark = GetFilesWithSpark(scalaFiles).ToList();
        string percentageOfFilesWithSpark = CalculatePercentage(scalaFilesWithSpark.Count, scalaFiles.Count);
        var pythonFilesWithSupportedUsages = scalaFiles.Where(HasSupportedUsages).ToList();
        var pythonFilesWithUnsupportedUsages = scalaFiles.Where(HasUnsupportedUsages).ToList();
        string percentageOfFilesWithSupportedUsages = CalculatePercentage(pythonFilesWithSupportedUsages.Count, scalaFiles.Count);
        string percentageOfFilesWithUnsupportedUsages = CalculatePercentage(pythonFilesWithUnsupportedUsages.Count, scalaFiles.Count);

        return new FilesWithSparkUsagesStats()
        {
            AllFiles = scalaFiles.Count.ToString(),
            FilesWithSpark = scalaFilesWithSpark.Count.ToString(),
            FilesWithSupportedUsages = pythonFilesWithSupportedUsages.Count.ToString(),
            FilesWithUnsupportedUsages = pythonFilesWithUnsupportedUsages.Count.ToString(),
            PercentageOfFilesWithSpark = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSpark.ToString(CultureInfo.InvariantCulture)),
            PercentageOfFilesWithSupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSupportedUsages.ToString(CultureInfo.InvariantCulture)),
            PercentageOfFilesWithUnsupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithUnsupportedUsages.ToString(CultureInfo.InvariantCulture))
        };
    }

    /// <summary>
    /// Same computation as GetPythonStats, over the file set GetNotebookFiles returns.
    /// </summary>
    private FilesWithSparkUsagesStats GetNotebookStats(IEnumerable<FileInventoryItem> processedFiles)
    {
        var notebookFiles = TableRowsUtils.GetNotebookFiles(processedFiles).ToList();
        var notebookFilesWithSpark = GetFilesWithSpark(notebookFiles).ToList();
        string percentageOfFilesWithSpark = CalculatePercentage(notebookFilesWithSpark.Count, notebookFiles.Count);
        var pythonFilesWithSupportedUsages = notebookFiles.Where(HasSupportedUsages).ToList();
        var pythonFilesWithUnsupportedUsages = notebookFiles.Where(HasUnsupportedUsages).ToList();

        string percentageOfFilesWithSupportedUsages = CalculatePercentage(pythonFilesWithSupportedUsages.Count, notebookFiles.Count);
        string percentageOfFilesWithUnsupportedUsages = CalculatePercentage(pythonFilesWithUnsupportedUsages.Count, notebookFiles.Count);

        return new FilesWithSparkUsagesStats()
        {
            AllFiles = notebookFiles.Count.ToString(),
            FilesWithSpark = notebookFilesWithSpark.Count.ToString(),
            FilesWithSupportedUsages = pythonFilesWithSupportedUsages.Count.ToString(),
            FilesWithUnsupportedUsages = pythonFilesWithUnsupportedUsages.Count.ToString(),
            PercentageOfFilesWithSpark = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSpark.ToString(CultureInfo.InvariantCulture)),
            PercentageOfFilesWithSupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSupportedUsages.ToString(CultureInfo.InvariantCulture)),
            PercentageOfFilesWithUnsupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithUnsupportedUsages.ToString(CultureInfo.InvariantCulture))
        };
    }

    /// <summary>
    /// Sums the three language rows by parsing their string counts back to integers. It then
    /// computes the percentages from those sums instead of combining the row percentages: 2 of 4
    /// Python files plus 1 of 6 Scala files gives the ratio 3 to 10.
    /// </summary>
    private static FilesWithSparkUsagesStats GetTotalStats(
        IFilesWithSparkUsagesStats pythonStats,
        IFilesWithSparkUsagesStats scalaStats,
        IFilesWithSparkUsagesStats notebookStats)
    {
        int TotalFromAll(Func<IFilesWithSparkUsagesStats, string> selector)
            => int.Parse(selector(pythonStats)) + int.Parse(selector(scalaStats)) + int.Parse(selector(notebookStats));

        var totalFiles = TotalFromAll(stats => stats.AllFiles);
        var totalFilesWithSpark = TotalFromAll(stats => stats.FilesWithSpark);
        var totalFilesWithSupportedUsages = TotalFromAll(stats => stats.FilesWithSupportedUsages);
        var totalFilesWithUnsupportedUsages = TotalFromAll(stats => stats.FilesWithUnsupportedUsages);

        string percentageOfFilesWithSpark = CalculatePercentage(totalFilesWithSpark, totalFiles);
        string percentageOfFilesWithSupportedUsages = CalculatePercentage(totalFilesWithSupportedUsages, totalFiles);
        string percentageOfFilesWithUnsupportedUsages = CalculatePercentage(totalFilesWithUnsupportedUsages, totalFiles);


        return new FilesWithSparkUsagesStats
        {
            AllFiles = totalFiles.ToString(),
            FilesWithSpark = totalFilesWithSpark.ToString(),
            FilesWithSupportedUsages = totalFilesWithSupportedUsages.ToString(),
            FilesWithUnsupportedUsages = totalFilesWithUnsupportedUsages.ToString(),
            PercentageOfFilesWithSpark = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSpark),
            PercentageOfFilesWithSupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithSupportedUsages),
            PercentageOfFilesWithUnsupportedUsages = DefaultSummaryInformation.AddPercentage(percentageOfFilesWithUnsupportedUsages)
        };
    }

    /// <summary>
    /// Returns "-" for an empty set so there is no division by zero. Otherwise it passes 2 as the
    /// precision argument to CalculatorUtils.CalculatePercentage and formats the result with the
    /// invariant culture.
    /// </summary>
    private static string CalculatePercentage(double quantity, double totalFiles)
    {
        return totalFiles == 0 ? "-" : CalculatorUtils.CalculatePercentage(quantity, totalFiles, 2).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Leaves ignored inventory entries out of every file count.
    /// </summary>
    private IEnumerable<FileInventoryItem> GetProcessedFiles()
    {
        return FileInventoryItems.Where(item => !item.Ignored);
    }

    private IEnumerable<FileInventoryItem> GetFilesWithSpark(IEnumerable<FileInventoryItem> fileInventoryItems)
    {
        return fileInventoryItems.Where(HasSparkUsages);
    }

    /// <summary>
    /// A file has Spark usages when any identified item shares its FileId after both pass through
    /// NormalizePath, so the two sides are compared in the same trimmed form.
    /// </summary>
    private bool HasSparkUsages(FileInventoryItem fileInventoryItem)
    {
        return IdentifiedUsages.Select(item => NormalizePath(item.FileId)).Contains(NormalizePath(fileInventoryItem.FileId));
    }

    /// <summary>
    /// Uses the same FileId match, limited to items whose Supported parses as true.
    /// HasUnsupportedUsages takes the items that parse as false.
    /// </summary>
    private bool HasSupportedUsages(FileInventoryItem fileInventoryItem)
    {
        return IdentifiedUsages.Any(item => bool.Parse(item.Supported) && string.Equals(NormalizePath(item.FileId), NormalizePath(fileInventoryItem.FileId)));
    }

    private bool HasUnsupportedUsages(FileInventoryItem fileInventoryItem)
    {
        return IdentifiedUsages.Any(item => !bool.Parse(item.Supported) && string.Equals(NormalizePath(item.FileId), NormalizePath(fileInventoryItem.FileId)));
    }

    /// <summary>
    /// Uses an ordinal substring test, so the marker can appear anywhere in the element, not only
    /// at its start.
    /// </summary>
    private static bool IsSparkScalaUsage(string element)
    {
        return element.Contains(SparkReference) || element.Contains(ScalaStringContext);
    }

    private static bool IsSparkPythonUsage(string element)
    {
        return element.Contains(PySparkReference);
    }

    /// <summary>
    /// Trims the path, then passes '/' to PathsHelper.ChangeDirectorySeparator. Only the
    /// file-to-usage matching uses it; GetCodeFiles does not.
    /// </summary>
    private static string NormalizePath(string path)
    {
        return PathsHelper.ChangeDirectorySeparator(path.Trim(), '/', null);
    }
}
