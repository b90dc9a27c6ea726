/*
 * Accumulates session-wide totals for the assessment report and exposes them, with run metadata,
 * as report fields. Lines of code and unrecognized elements are added through the AddLinesOfCode
 * and AddUnrecognizedElement overloads, which update counters under a shared lock and forward each
 * amount to the file calculator. Most metadata fields read straight from the migration data
 * service, and the timing fields share an end time that is fixed the first time any of them is
 * read. SummarizeInformation fills the cached code-unit row counts that the code-unit rate methods
 * read, so those methods report zero-based results until it has run. Clear resets the counters,
 * the caches and the end time.
 */
namespace Miberia.Snow.Assessment;

using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Interfaces;
using System.ComponentModel.Composition;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentOverallCalculator))]
public class AssessmentOverallCalculator : AssessmentCalculator, IAssessmentOverallCalculator
{
    /// <summary>
    /// Composite format for string.Format: H is the hour 0–23 without a leading zero, and zzz is
    /// the UTC offset with hours and minutes.
    /// </summary>
    private const string DateFormat = "{0:yyyy/MM/dd H:mm:ss zzz}";
    /// <summary>
    /// Exact status text that marks an in-scope code unit as fully converted in
    /// SummarizeInformation.
    /// </summary>
    private const string ConversionSuccess = "Success";
    /// <summary>
    /// Static, so one lock is shared by every instance; it guards the counter updates against
    /// concurrent callers.
    /// </summary>
    private static readonly object Locker = new object();

    /// <summary>
    /// Taken from dateTimeProvider in the constructor. Being readonly, it survives Clear, so
    /// CreateSession and StartConversion keep the construction time.
    /// </summary>
    private readonly DateTime conversionStartTime;

    private readonly IDateTimeProvider dateTimeProvider;

    private readonly IAssessmentFileCalculator fileCalculator;
    private readonly IAssessmentTopLevelCalculator codeUnitCalculator;

    private readonly IObjectReferenceCalculator objectReferenceCalculator;

    private readonly ILocationService locationService;

    private readonly IMigrationDataService migrationDataService;

    private readonly IAssessmentConfigurationProvider configurationProvider;

    private readonly IPercentageCalculator conversionRateCalculator;
    private readonly IOutOfScopeCodeUnitCalculator outOfScopeCodeUnitCalculator;

    private readonly IScopeValidationSummary scopeValidationSummary;

    private readonly IUntraceableAstCalculator untraceableAstCalculator;

    /// <summary>
    /// Null until ConversionEndTime is first read. Clear sets it back to null so the next read
    /// takes a new time.
    /// </summary>
    private DateTime? conversionEndTime;

    /// <summary>
    /// Cached together with the end time so ConversionSpeed and ElapsedTime use the same span.
    /// </summary>
    private TimeSpan? elapsedSpan;
    /// <summary>
    /// Sums reportable lines, which include comments only when the configuration says comments
    /// count as converted. It also includes out-of-scope lines; TotalLinesOfCode subtracts those.
    /// </summary>
    private int totalLoc;
    /// <summary>
    /// Always the comment-inclusive count; it is the base for GetTotalLoCConversionRate.
    /// </summary>
    private int totalLinesIncludingComments;
    private int unrecognizedElements;
    private int unrecognizedElementsLoc;

    // Cached per-row aggregations (populated in SummarizeInformation)
    private int cachedTotalRowCount;
    private int cachedOutOfScopeCount;
    private long cachedInScopeCount;
    private int cachedFullyConvertedCount;

    [ImportingConstructor]
    public AssessmentOverallCalculator(
        ILocationService locationService,
        IAssessmentConfigurationProvider configurationProvider,
        IDateTimeProvider dateTimeProvider,
        IMigrationDataService migrationDataService,
        IPercentageCalculator conversionRateCalculator,
        IAssessmentFileCalculator fileCalculator,
        IOutOfScopeCodeUnitCalculator outOfScopeCodeUnitCalculator,
        IScopeValidationSummary scopeValidationSummary,
        IUntraceableAstCalculator untraceableAstCalculator,
        IObjectReferenceCalculator objectReferenceCalculator = null,
        [Import("Unit")] IAssessmentTopLevelCalculator codeUnitCalculator = null
        )
    {
        // Configuration is checked because FileDefinition and ShouldCountComments read it later. A
        // null provider and a null Configuration both raise this exception. The other dependencies
        // are not checked, and dateTimeProvider is used at once below.
        if (configurationProvider?.Configuration == null)
            throw new ArgumentNullException(nameof(configurationProvider));

        this.dateTimeProvider = dateTimeProvider;
        this.locationService = locationService;

        this.totalLoc = 0;
        this.unrecognizedElements = 0;
        this.unrecognizedElementsLoc = 0;

        this.conversionStartTime = dateTimeProvider.GetDateTime();
        this.conversionEndTime = null;
        this.elapsedSpan = null;
        this.migrationDataService = migrationDataService;
        this.outOfScopeCodeUnitCalculator = outOfScopeCodeUnitCalculator;
        this.conversionRateCalculator = conversionRateCalculator;
        this.fileCalculator = fileCalculator;
        this.configurationProvider = configurationProvider;
        this.objectReferenceCalculator = objectReferenceCalculator;
        this.codeUnitCalculator = codeUnitCalculator;
        this.scopeValidationSummary = scopeValidationSummary;
        this.untraceableAstCalculator = untraceableAstCalculator;
    }

    #region Metadata

    [AssessmentField(DisplayOrder = 14)]
    public string AppVersion => migrationDataService.AppVersion;

    [AssessmentField(DisplayOrder = 90)]
    public string CloseSession => string.Format(DateFormat, dateTimeProvider.GetDateTime());

    /// <summary>
    /// Lines per second, floored, using totalLoc rather than TotalLinesOfCode. For example, 1,000
    /// lines over 8 seconds give 125. A zero or negative span returns 0 instead of dividing.
    /// Reading this fixes the end time if nothing has fixed it yet.
    /// </summary>
    [AssessmentField(DisplayOrder = 81)]
    public long ConversionSpeed => ElapsedSpan.TotalSeconds <= .0 ? 0 : (long)Math.Floor((decimal)(totalLoc / ElapsedSpan.TotalSeconds));

    [AssessmentField(DisplayOrder = 11)]
    public string CoreVersion => migrationDataService.ConversionCore;

    [AssessmentField(DisplayOrder = 5)]
    public string CreateSession => string.Format(DateFormat, conversionStartTime);

    [AssessmentField(DisplayOrder = 93, FormatString = "yyyy/MM/dd")]
    public string Date => ConversionEndTime.ToString("yyy/MM/dd");

    /// <summary>
    /// Backslashes escape the colons, as TimeSpan custom formats require. hh is the hours component
    /// only, so whole days are not shown.
    /// </summary>
    [AssessmentField(DisplayOrder = 8)]
    public string ElapsedTime => $"{ElapsedSpan:hh\\:mm\\:ss}";

    [AssessmentField(DisplayOrder = 6)]
    public string EndConversion => string.Format(DateFormat, ConversionEndTime);

    [AssessmentField(DisplayOrder = 21)]
    public string LicenseData => migrationDataService.LicenseData;

    [AssessmentField(DisplayOrder = 17)]
    public string SnowflakeAccountIdentifier => migrationDataService.SnowflakeAccountIdentifier;

    [AssessmentField(DisplayOrder = 16)]
    public string SnowflakeUser => migrationDataService.SnowflakeUser;

    [AssessmentField(DisplayOrder = 15)]
    public string AppType => migrationDataService.AppType;


    [AssessmentField(DisplayOrder = 19)]
    public string OSVersion => Environment.OSVersion.VersionString;

    [AssessmentField(DisplayOrder = 26)]
    public string PartitionKey => migrationDataService.PartitionKey;

    [AssessmentField(DisplayOrder = 10)]
    public bool Preprocessed => migrationDataService.Preprocessed;

    [AssessmentField(DisplayOrder = 9)]
    public string ProductName => migrationDataService.ProductName;

    [AssessmentField(DisplayOrder = 18)]
    public string RunAsAdmin => migrationDataService.RunAsAdmin;

    [AssessmentField(DisplayOrder = 2)]
    public string RunId => migrationDataService.SessionTimestamp;

    [AssessmentField(DisplayOrder = 12)]
    public bool SnowScript => migrationDataService.SnowScript;

    [AssessmentField(DisplayOrder = 7)]
    public string StartConversion => string.Format(DateFormat, conversionStartTime);

    [AssessmentField(DisplayName = "SystemCPU", DisplayOrder = 20)]
    public string SystemCpu => migrationDataService.SystemCpu;

    [AssessmentField(DisplayName = "SystemRAM", DisplayOrder = 22)]
    public string SystemRam => migrationDataService.SystemRam;

    /// <summary>
    /// Out-of-scope lines are removed here; for example, 500 counted lines with 120 out of scope
    /// report 380.
    /// </summary>
    [AssessmentField(DisplayOrder = 24)]
    public int TotalLinesOfCode => this.totalLoc - outOfScopeCodeUnitCalculator.TotalOutOfScopeLinesOfCode;

    [AssessmentField(DisplayOrder = 82)]
    public int UnrecognizedElements => unrecognizedElements;

    [AssessmentField(DisplayOrder = 83)]
    public int UnrecognizedElementsLoc => unrecognizedElementsLoc;

    [AssessmentField(DisplayOrder = 3)]
    public string WorkloadName => migrationDataService.WorkloadName;

    [AssessmentField(DisplayOrder = 86)]
    public int TotalValidatedFiles => scopeValidationSummary.TotalValidatedFiles;

    [AssessmentField(DisplayOrder = 87)]
    public int TotalInvalidFiles => scopeValidationSummary.TotalInvalidFiles;

    [AssessmentField(DisplayOrder = 88)]
    public int InvalidEncodings => scopeValidationSummary.InvalidEncodings;

    [AssessmentField(DisplayOrder = 89)]
    public int InvalidExtensions => scopeValidationSummary.InvalidExtensions;
    [AssessmentField(DisplayOrder = 91)]
    public int InvalidSystemObjects => scopeValidationSummary.InvalidSystemObjects;
    /// <summary>
    /// Invalid extensions plus untraceable elements, as a percentage of validated files. For
    /// example, 3 + 1 over 50 files gives 8. It returns 0 when no files were validated, which
    /// avoids dividing by zero.
    /// </summary>
    [AssessmentField(DisplayOrder = 85)]
    public float OutOfScopePercentage => scopeValidationSummary.TotalValidatedFiles == 0 ? 0 : (scopeValidationSummary.InvalidExtensions + untraceableAstCalculator.TotalElements) / (float)scopeValidationSummary.TotalValidatedFiles * 100;

    [AssessmentField(DisplayOrder = 17)]
    public string WarehouseName => migrationDataService.WarehouseName;

    [AssessmentField(DisplayOrder = 11)]
    public string TargetLagValue => migrationDataService.TargetLagValue;

    [AssessmentField(DisplayOrder = 12)]
    public string SourceLanguage => migrationDataService.SourceLanguage;

    [AssessmentField(DisplayOrder = 12)]
    public string MigrationId => migrationDataService.MigrationId;

    [AssessmentField(DisplayOrder = 18)]
    public string TablesTransformationTarget => migrationDataService.TargetTableType.ToString();

    [AssessmentField(DisplayOrder = 19)]
    public bool UseIntervalDatatype => migrationDataService.UseIntervalDatatype;
    #endregion

    #region Runtime Elements
    /// <summary>
    /// The ??= assignment stores the first reading, so EndConversion, Date, ElapsedTime and
    /// ConversionSpeed all report one end time until Clear.
    /// </summary>
    private DateTime ConversionEndTime => this.conversionEndTime ??= dateTimeProvider.GetDateTime();

    /// <summary>
    /// Computed once from the stored end time. Any later change to the end time has no effect until
    /// Clear nulls both.
    /// </summary>
    private TimeSpan ElapsedSpan =>
    this.elapsedSpan ??= ConversionEndTime - this.conversionStartTime;

    private IFileDefinition FileDefinition => configurationProvider.Configuration.FileDefinition;

    private bool ShouldCountCommentsAsConvertedLines =>
        this.configurationProvider.Configuration.ShouldCountComments;

    #endregion

    #region Methods

    /// <summary>
    /// Adds the line of code.
    /// </summary>
    public (int, int)? AddLinesOfCode(IAstSource source)
    {
        // Sources without a root add nothing and return null, which tells the caller no count was
        // made.
        if (source.Root == null)
            return null;

        var token = source.GetLocatorToken();

        // The comment-inclusive count is always taken. A second, code-only count is taken only
        // when comments are not counted as converted. The tuple returns both, in the order
        // (including comments, reportable).
        var linesIncludingComments = this.locationService.GetLinesOfCodeNumber(source.Root, token, true);
        var reportableLines = this.ShouldCountCommentsAsConvertedLines
            ? linesIncludingComments
            : locationService.GetLinesOfCodeNumber(source.Root, token);

        this.AddLinesOfCode(source.GetItemName(), linesIncludingComments, reportableLines);

        return (linesIncludingComments, reportableLines);
    }

    /// <summary>
    /// Only the two totals are updated inside the lock; the per-file forward happens outside it.
    /// </summary>
    public void AddLinesOfCode(string itemName, int linesIncludingComments, int reportableLines)
    {
        lock (Locker)
        {
            this.totalLoc += reportableLines;
            this.totalLinesIncludingComments += linesIncludingComments;
        }
        fileCalculator.AddLinesOfCode(itemName, reportableLines);
    }

    /// <summary>
    /// Lines are measured from the node through the current file's locator, and the extension is
    /// derived from the current file name before forwarding.
    /// </summary>
    public void AddUnrecognizedElement(ICompound node, ISnowReportContext ctx)
    {
        var linesOfCode = this.locationService.GetLinesOfCodeNumber(node, ctx.CurrentFileLocator);

        lock (Locker)
        {
            unrecognizedElements++;
            unrecognizedElementsLoc += linesOfCode;
        }
        FileExtensions fileExtension = FileDefinition.GetFileExtension(ctx.CurrentFileName);

        fileCalculator.AddUnrecognizedElement(linesOfCode, fileExtension);
    }

    /// <summary>
    /// Overload for callers that already know the line count and extension. The counting is the
    /// same as in the node-based overload.
    /// </summary>
    public void AddUnrecognizedElement(int linesOfCode, FileExtensions fileExtension)
    {
        lock (Locker)
        {
            unrecognizedElements++;
            unrecognizedElementsLoc += linesOfCode;
        }
        fileCalculator.AddUnrecognizedElement(linesOfCode, fileExtension);
    }

    /// <summary>
    /// The caches are zeroed first, so a repeat call recounts instead of adding. Without the "Unit"
    /// calculator, all counts stay zero. Every row counts toward the total, but only
    /// TopLevelCodeUnitReportItem rows are split by scope. The category match is exact and
    /// case-sensitive. For example, 10 rows with 2 "OUT OF SCOPE" give 8 in scope, and 5 of those
    /// with status Success make 5 fully converted.
    /// </summary>
    protected override void SummarizeInformation(IAssessmentSummary summary)
    {
        this.cachedTotalRowCount = 0;
        this.cachedOutOfScopeCount = 0;
        this.cachedInScopeCount = 0;
        this.cachedFullyConvertedCount = 0;

        if (this.codeUnitCalculator is null)
            return;

        foreach (var reportField in codeUnitCalculator.EnumerateRows(summary.Model))
        {
            this.cachedTotalRowCount++;
            if (reportField is TopLevelCodeUnitReportItem entry)
            {
                if (entry.CodeUnitCategory.Equals("OUT OF SCOPE"))
                {
                    this.cachedOutOfScopeCount++;
                }
                else
                {
                    this.cachedInScopeCount++;
                    if (entry.ConversionStatus == ConversionSuccess)
                    {
                        this.cachedFullyConvertedCount++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// conversionStartTime is readonly and is not reset here. The base class is cleared last.
    /// </summary>
    public override void Clear()
    {
        this.totalLoc = 0;
        this.totalLinesIncludingComments = 0;
        this.unrecognizedElements = 0;
        this.unrecognizedElementsLoc = 0;
        this.conversionEndTime = null;
        this.elapsedSpan = null;
        this.cachedTotalRowCount = 0;
        this.cachedOutOfScopeCount = 0;
        this.cachedInScopeCount = 0;
        this.cachedFullyConvertedCount = 0;
        base.Clear();
    }

    #region Conversion Methods
    [AssessmentField(DisplayName = "TotalCharacterConversionRate", DisplayOrder = 10)]
    public double GetTotalCharacterConversionRate(IAssessmentSummary summary)
        => conversionRateCalculator.GetRate(summary.CharacterConversionRate);

    /// <summary>
    /// Out-of-scope lines are removed from both sides of the rate. The total is the
    /// comment-inclusive lines minus the out-of-scope comment-inclusive lines. The converted count
    /// loses the out-of-scope comment lines and is floored at 0. For example, 1,000 lines with 200
    /// out of scope (150 of them code-only) give a total of 800, and 700 converted lines become
    /// 650. The label is passed on to the percentage calculator.
    /// </summary>
    [AssessmentField(DisplayName = "TotalLoCConversionRate", DisplayOrder = 20)]
    public double GetTotalLoCConversionRate(IAssessmentSummary summary)
    {

        var totalLocLinesIncludingComments = this.outOfScopeCodeUnitCalculator.TotalOutOfScopeLinesIncludingComments;
        var totalLocCommentLines = totalLocLinesIncludingComments - this.outOfScopeCodeUnitCalculator.TotalOutOfScopeCodeOnlyLines;

        ulong total = (ulong)(this.totalLinesIncludingComments - totalLocLinesIncludingComments);
        double convertedLoCExcludingOutOfScope = Math.Max(summary.TotalConvertedLines - totalLocCommentLines, 0);
        return conversionRateCalculator.GetConversionRate(total, (int)convertedLoCExcludingOutOfScope, "TotalLoCConversionRate");
    }


    [AssessmentField(DisplayName = "CodeCompletenessScore", DisplayOrder = 22)]
    public double GetCodeCompletenessScore(IAssessmentSummary summary){
        // objectReferenceCalculator is optional in the constructor; when absent, no missing-object
        // callers are counted.
        int uniqueMissingObjectCallers = this.objectReferenceCalculator?.UniqueMissingObjectCallers ?? 0;
        // Treats each cached row as one unit and counts as complete every row not among the unique
        // missing-object callers. For example, 40 rows with 4 callers give GetRate(40, 36).
        return conversionRateCalculator.GetRate(this.cachedTotalRowCount, this.cachedTotalRowCount - uniqueMissingObjectCallers);
    }


#endregion

#region Data Object Methods

/// <summary>
/// Only in-scope rows are reported, not the full row count.
/// </summary>
[AssessmentField(DisplayName = "TotalCodeUnits", DisplayOrder = 40)]
    public long GetTotalCodeUnit(IAssessmentSummary summary) => this.cachedInScopeCount;

    [AssessmentField(DisplayName = "CodeUnitsOutOfScope", DisplayOrder = 41)]
    public int OutOfScopeCodeUnitQuantity(IAssessmentSummary summary) => this.cachedOutOfScopeCount;

    /// <summary>
    /// Measured against all rows, so 2 out-of-scope rows in 10 give GetRate(10, 2).
    /// </summary>
    [AssessmentField(DisplayName = "CodeUnitsOutOfScopePercentage", DisplayOrder = 42)]
    public double GetOutOfScopePercentage(IAssessmentSummary summary) =>
        conversionRateCalculator.GetRate(this.cachedTotalRowCount, this.cachedOutOfScopeCount);

    /// <summary>
    /// Measured against in-scope rows only, so out-of-scope rows do not lower the rate.
    /// </summary>
    [AssessmentField(DisplayName = "FullyConvertedCodeUnitsRate", DisplayOrder = 73)]
    public double GetFullyConvertedCodeUnit(IAssessmentSummary summary)
        => conversionRateCalculator.GetRate(this.cachedInScopeCount, this.cachedFullyConvertedCount);
#endregion
    #region Session Methods
    [AssessmentField(DisplayName = "TotalConvertedLines", DisplayOrder = 100)]
    public int GetTotalConvertedLines(IAssessmentSummary summary) => summary.TotalConvertedLines;
    #endregion

    #endregion
}
