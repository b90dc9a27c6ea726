/*
 * Aggregates per-object assessment summaries into running totals and turns them into assessment
 * fields: counts and conversion rates for each top-level type, for each type within a file kind,
 * and for each total category. SummarizeInformation keeps only summaries classed as Unit or DCL
 * and adds twelve measures from each into overall, fileOverall and, when the type maps to a total
 * category, overallTotals. A second step per summary updates the scalar counters and the
 * found-sets. EnumerateFields reads this accumulated state back and reports missing entries as
 * zero. Clear must reset everything between runs because every update adds to what is already
 * stored.
 */
namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentOverallTopLevelCalculator))]
public class AssessmentOverallTopLevelCalculator : AssessmentCalculator, IAssessmentOverallTopLevelCalculator
{
    private const int TotalConversionRate = 100;

    /// <summary>
    /// Line counts per (type, file kind), filled only by AddLines; comment lines are included only
    /// when the configuration turns comment counting on.
    /// </summary>
    private readonly ConcurrentDictionary<(TopLevelType, FileKind), int> linesCount = new();

    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IAssessmentSourceCalculator sourceCalculator;

    /// <summary>
    /// Sum of TotalLineCount over summaries whose name passes IsTopLevelObject; this is the
    /// denominator of IdentifiedObjectsLocConversionRate, with objectSuccessLines as the numerator.
    /// </summary>
    private int totalLoc;

    /// <summary>
    /// Occurrences of top-level objects per file kind, emitted as
    /// "&lt;FileKind&gt;IdentifiedObjects"; for example, two Script summaries with 3 and 2
    /// occurrences produce "ScriptIdentifiedObjects" = "5".
    /// </summary>
    private readonly ConcurrentDictionary<FileKind, int> identifiedObjects= new ConcurrentDictionary<FileKind, int>();

    // Overall
    private readonly ConcurrentDictionary<(TopLevelType, TopLevelObjectField, FileKind), double> fileOverall = new ConcurrentDictionary<(TopLevelType, TopLevelObjectField, FileKind), double>();
    /// <summary>
    /// Measure sums per (type, field) across all file kinds; fileOverall holds the same sums split
    /// by file kind, so for any type and field the per-kind values add up to this one.
    /// </summary>
    private readonly ConcurrentDictionary<(TopLevelType, TopLevelObjectField), double> overall = new ConcurrentDictionary<(TopLevelType, TopLevelObjectField), double>();
    /// <summary>
    /// Occurrence count per total category, fed only by summaries whose type
    /// ShouldCountInTotalCategory maps to a category; its keys also decide which categories get
    /// measure fields.
    /// </summary>
    private readonly ConcurrentDictionary<TopLevelObjectTotal, int> objectTotals = new ConcurrentDictionary<TopLevelObjectTotal, int>();
    /// <summary>
    /// Same twelve measures as overall, grouped by total category instead of by type, under the
    /// same category check used for objectTotals.
    /// </summary>
    private readonly ConcurrentDictionary<(TopLevelObjectTotal, TopLevelObjectField), double> overallTotals = new ConcurrentDictionary<(TopLevelObjectTotal, TopLevelObjectField), double>();

    /// <summary>
    /// Types (and type/file-kind pairs) seen in the Unit category; enumeration emits fields only
    /// for members of these sets, so types never seen produce no per-type fields.
    /// </summary>
    private readonly HashSet<(TopLevelType, FileKind)> fileObjectsFound = new HashSet<(TopLevelType, FileKind)>();
    private readonly HashSet<TopLevelType> objectsFound = new HashSet<TopLevelType>();

    /// <summary>
    /// DCL counterparts of the two sets above, kept apart so DCL fields are yielded after all Unit
    /// fields.
    /// </summary>
    private readonly HashSet<(TopLevelType, FileKind)> fileDclFound = new HashSet<(TopLevelType, FileKind)>();
    private readonly HashSet<TopLevelType> dclFound = new HashSet<TopLevelType>();

    private readonly IPercentageCalculator conversionRateCalculator;

    /// <summary>
    /// Scalar counters behind the public rate properties; only summaries whose name passes
    /// IsTopLevelObject feed them.
    /// </summary>
    private int totalObjects;
    private double objectSuccessLines;
    private int successfullyConvertedObjects;
    /// <summary>
    /// Script-only subset of the object counters, used for ScriptObjectConversionRate.
    /// </summary>
    private int totalScriptObjects;
    private int successfullyConvertedScriptObjects;

    /// <inheritdoc/>
    [ImportingConstructor]
    public AssessmentOverallTopLevelCalculator(
        IPercentageCalculator conversionRateCalculator,
        IAssessmentConfigurationProvider configurationProvider,
        IAssessmentSourceCalculator sourceCalculator,
        IEwiProcessor ewiProcessor)
    {
        // The configuration is checked here because FileDefinition, ObjectDefinition and
        // CountComments dereference it on every use; a null provider and a provider with a null
        // configuration both raise ArgumentNullException naming configurationProvider, while the
        // other dependencies are not checked.
        if (configurationProvider?.Configuration is null)
        {
            throw new ArgumentNullException(nameof(configurationProvider));
        }
        this.conversionRateCalculator = conversionRateCalculator;
        this.configurationProvider = configurationProvider;
        this.sourceCalculator = sourceCalculator;
    }

    /// <inheritdoc/>
    public override int Index => 0;

    /// <inheritdoc/>
    [AssessmentField()]
    public int IdentifiedObjectsLoc => totalLoc;

    /// <inheritdoc/>
    [AssessmentField()]
    public double IdentifiedObjectsPartialLocConversionRate
        => conversionRateCalculator.Round(100 - IdentifiedObjectsLocConversionRate);

    /// <inheritdoc/>
    [AssessmentField()]
    public double IdentifiedObjectsLocConversionRate
        => conversionRateCalculator.GetRate(totalLoc, objectSuccessLines);

    /// <inheritdoc/>
    [AssessmentField()]
    public int TotalIdentifiedObjects => totalObjects;

    /// <inheritdoc/>
    [AssessmentField()]
    public int ObjectsSuccessfullyConverted => successfullyConvertedObjects;

    /// <inheritdoc/>
    [AssessmentField()]
    public double PartialObjectConversionRate
        => conversionRateCalculator.Round(100 - ObjectConversionRate);

    /// <inheritdoc/>
    [AssessmentField()]
    public double ObjectConversionRate
        => conversionRateCalculator.GetRate(totalObjects, successfullyConvertedObjects);

    /// <inheritdoc/>
    [AssessmentField()]
    public double ScriptObjectConversionRate
        => conversionRateCalculator.GetRate(totalScriptObjects, successfullyConvertedScriptObjects);

    /// <inheritdoc/>
    [AssessmentField()]
    public double HybridInlineProcedureGenerationRate =>
        conversionRateCalculator.GetRate(
            GetObjectTotalOccurrences(TopLevelType.Procedure),
            sourceCalculator.GetFieldValue("HybridInlineProceduresGenerated"));

    /// <summary>
    /// Reads the configuration on each access rather than caching it, so these three properties
    /// always reflect the provider's current configuration.
    /// </summary>
    private IFileDefinition FileDefinition => this.configurationProvider.Configuration.FileDefinition;

    private IObjectDefinition ObjectDefinition => this.configurationProvider.Configuration.ObjectDefinition;

    private bool CountComments => configurationProvider.Configuration.ShouldCountComments;

    /// <inheritdoc/>
    public void AddLines(TopLevelType type, int codeLines, int commentLines, string fileName)
    {
        // Starts from code lines and adds comment lines only when counting comments is enabled: 40
        // code and 10 comment lines add 50 with the setting on and 40 with it off.
        var lines = codeLines;
        if (CountComments)
        {
            lines += commentLines;
        }
        // The file kind comes from the file name's extension through FileDefinition, the same
        // classification GetConversionErrors uses.
        var extension = this.FileDefinition.GetFileExtension(fileName);
        var classification = extension.GetKind();
        // AddOrUpdate stores the first value for a new key and adds to the existing value
        // otherwise, so repeated calls for the same type and file kind accumulate.
        this.linesCount.AddOrUpdate((type, classification), lines, (tloKey, previousValue) => previousValue + lines);
    }

    /// <inheritdoc/>
    public override void Clear()
    {
        // Every counter, dictionary and set is reset because all updates use += or AddOrUpdate
        // sums; without this, a second assessment would add onto the first. The base state is
        // cleared last.
        this.totalLoc = 0;
        this.totalObjects = 0;
        this.successfullyConvertedObjects = 0;
        this.objectSuccessLines = 0;
        this.totalScriptObjects = 0;
        this.successfullyConvertedScriptObjects = 0;
        this.fileOverall.Clear();
        this.objectTotals.Clear();
        this.overallTotals.Clear();
        this.overall.Clear();
        this.linesCount.Clear();
        this.objectsFound.Clear();
        this.fileObjectsFound.Clear();
        this.dclFound.Clear();
        this.fileDclFound.Clear();
        this.identifiedObjects.Clear();
        base.Clear();
    }

    /// <inheritdoc/>
    protected override IEnumerable<IAssessmentField> EnumerateFields(IAssessmentSummary summary)
    {
        // Fields are yielded lazily in a fixed order: Unit types overall, Unit types per file
        // kind, DCL overall, DCL per file kind, category counts, category measures, custom rates,
        // then identified objects per file kind. Values are read when the sequence is iterated.
        foreach (var field in this.EnumerateOverallTopLevelSummaries(this.objectsFound))
        {
            yield return field;
        }
        foreach (var field in EnumerateFileTopLevelSummaries(this.fileObjectsFound))
        {
            yield return field;
        }
        foreach (var field in this.EnumerateOverallTopLevelSummaries(this.dclFound))
        {
            yield return field;
        }
        foreach (var field in EnumerateFileTopLevelSummaries(this.fileDclFound))
        {
            yield return field;
        }

        // The raw occurrence count per category, keyed by the enum name of the category and
        // written as an integer string.
        foreach (var (total, totalCount) in objectTotals)
        {
            yield return new AssessmentFieldAttribute(total.ToString(), totalCount.ToString());
        }

        // Iterates the categories that have an occurrence count; overallTotals is filled under the
        // same ShouldCountInTotalCategory check, so these categories normally have measure values
        // too, and any missing measure reads as 0.
        foreach (var field in EnumerateOverallTotalSummaries(objectTotals.Keys))
        {
            yield return field;
        }

        // One rate per configured custom object, emitted whether or not its type was seen; an
        // unseen type gives a denominator of 0, which goes to GetRate unchanged.
        foreach (var customObject in this.ObjectDefinition.CustomizedTopLevelObjects)
        {
            yield return GetCustomRate(customObject);
        }

        foreach(var (fileKind, count) in identifiedObjects)
        {
            // The key is the file kind's enum name followed by "IdentifiedObjects"; the count is
            // each top-level summary's TotalOccurrences added up per kind.
            yield return new AssessmentFieldAttribute(fileKind.ToString()+"IdentifiedObjects",count.ToString());
        }
    }

    /// <inheritdoc/>
    protected override void SummarizeInformation(IAssessmentSummary summary)
    {
        // Each selected summary first adds its twelve measures to the keyed sums, then updates the
        // counters and found-sets; both steps only add, so the order between them does not change
        // the result.
        foreach (var objectSummary in GetObjectSummaries(summary))
        {
            // Each call pulls one measure from the summary. SuccessConvertedCharacters,
            // SuccessConvertedLines and ErrorCharactersCount are stored only as rate inputs and
            // never emitted as counts, so a new field needs both a line here and an emission in
            // the enumerators.
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.TotalCharacters, summary => summary.TotalCharCount);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.SuccessConvertedCharacters, summary => summary.SuccessConvertedCharacters);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.TotalParsingErrors, summary => summary.ParsingErrors);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.TotalConversionErrors, summary => summary.ConversionErrors);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.TotalOccurrences, summary => summary.TotalOccurrences);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.FullyConvertedOccurrences, summary => summary.FullyConvertedOcurrences);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.SuccessConvertedLines, summary => summary.SuccessConvertedLines);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.TotalLinesOfCode, summary => summary.TotalLineCount);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.TotalWarnings, summary => summary.TotalWarnings);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.ErrorLinesCount, summary => summary.NotConvertedLines);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.ErrorCharactersCount, summary => summary.NotConvertedCharacters);
            this.SummarizeTopLevelInformation(objectSummary, TopLevelObjectField.PartiallyConvertedOccurrences, summary => summary.PartiallyConvertedOccurrences);
            SummarizeTopLevelInformation(objectSummary);
        }
    }

    private IEnumerable<IAssessmentField> EnumerateOverallTopLevelSummaries(
        HashSet<TopLevelType> topLevelFound)
    {
        // Fifteen fields per type: nine plain counts and six rates, all read from overall. The
        // same method serves both the Unit set and the DCL set.
        foreach (var topLevelType in topLevelFound)
        {
            yield return GetTotalCharacters(topLevelType);
            yield return GetTotalParsingErrors(topLevelType);
            yield return GetTotalConversionErrors(topLevelType);
            yield return GetTotalOccurrences(topLevelType);
            yield return GetFullyConvertedOccurrences(topLevelType);
            yield return GetTotalLinesOfCode(topLevelType);
            yield return GetTotalWarnings(topLevelType);
            yield return GetLoCConversionRate(topLevelType);
            yield return GetObjectConversionRate(topLevelType);
            yield return GetCharacterConversionRate(topLevelType);
            yield return GetErrorLinesCount(topLevelType);
            yield return GetPartiallyConvertedOccurrences(topLevelType);
            yield return GetPartialLocConversionRate(topLevelType);
            yield return GetPartialCharacterConversionRate(topLevelType);
            yield return GetNotConvertedObjectPercentage(topLevelType);
        }
    }

    private IEnumerable<IAssessmentField> EnumerateOverallTotalSummaries(
        ICollection<TopLevelObjectTotal> totalsFound)
    {
        // Per category: seven plain counts followed by two rates, all computed from overallTotals.
        foreach (var total in totalsFound)
        {
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.TotalCharacters);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.TotalParsingErrors);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.TotalConversionErrors);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.TotalOccurrences);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.FullyConvertedOccurrences);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.TotalLinesOfCode);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.TotalWarnings);
            // The category line-of-code rate uses successfully converted lines over total lines of
            // code; the next line gives the object rate as fully converted occurrences over total
            // occurrences.
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.SuccessConvertedLines, TopLevelObjectField.TotalLinesOfCode, TopLevelObjectField.LocConversionRate);
            yield return CreateTotalAssessmentField(total, TopLevelObjectField.FullyConvertedOccurrences, TopLevelObjectField.TotalOccurrences, TopLevelObjectField.ObjectConversionRate);
        }
    }

    private IEnumerable<IAssessmentField> EnumerateFileTopLevelSummaries(
        HashSet<(TopLevelType, FileKind)> topLevelFileFound)
    {
        // Same fifteen fields as the overall enumeration, but the values come from fileOverall and
        // each key includes the file kind.
        foreach (var (topLevelType, fileKind) in topLevelFileFound)
        {
            yield return GetTotalCharacters(topLevelType, fileKind);
            yield return GetTotalParsingErrors(topLevelType, fileKind);
            yield return GetTotalConversionErrors(topLevelType, fileKind);
            yield return GetTotalOccurrences(topLevelType, fileKind);
            yield return GetFullyConvertedOccurrences(topLevelType, fileKind);
            yield return GetTotalLinesOfCode(topLevelType, fileKind);
            yield return GetTotalWarnings(topLevelType, fileKind);
            yield return GetLoCConversionRate(topLevelType, fileKind);
            yield return GetObjectConversionRate(topLevelType, fileKind);
            yield return GetCharacterConversionRate(topLevelType, fileKind);
            yield return GetErrorLinesCount(topLevelType, fileKind);
            yield return GetPartiallyConvertedOccurrences(topLevelType, fileKind);
            yield return GetPartialLocConversionRate(topLevelType, fileKind);
            yield return GetPartialCharacterConversionRate(topLevelType, fileKind);
            yield return GetNotConvertedObjectPercentage(topLevelType, fileKind);
        }
    }

    private void SummarizeTopLevelInformation(SnowTopLevelObjectSummary summary)
    {
        // The scalar counters use a name-based IsTopLevelObject check that is separate from the
        // one GetObjectSummaries used to select the summary. A selected summary, DCL ones
        // included, therefore reaches these counters only if its name also passes this check.
        if (this.ObjectDefinition.IsTopLevelObject(summary.Name))
        {
            totalLoc += summary.TotalLineCount;
            objectSuccessLines += summary.SuccessConvertedLines;
            totalObjects += summary.TotalOccurrences;
            successfullyConvertedObjects += summary.FullyConvertedOcurrences;
            // Adds this summary's occurrences to its file kind's identified-object count, starting
            // a new entry when the kind has not been seen.
            identifiedObjects.AddOrUpdate(summary.FileKind, summary.TotalOccurrences, (key, previousValue) => previousValue + summary.TotalOccurrences);

            // Script summaries are counted twice on purpose: once in the general object counters
            // above and once in the script-only pair.
            if (summary.FileKind == FileKind.Script)
            {
                totalScriptObjects += summary.TotalOccurrences;
                successfullyConvertedScriptObjects += summary.FullyConvertedOcurrences;
            }
        }

        // totalType is nullable, and .Value is read only inside the branch where the method
        // returned true.
        if (this.ObjectDefinition.ShouldCountInTotalCategory(summary.TopLevelType, out var totalType))
        {
            this.objectTotals.AddOrUpdate(totalType.Value, summary.TotalOccurrences, (key, previousValue) => previousValue + summary.TotalOccurrences);
        }

        // GetObjectSummaries produces only Unit or DCL, so the else branch handles Unit. The sets
        // remove duplicates, so each type or pair yields its fields once however many summaries it
        // had.
        if (summary.Category == TopLevelCategory.DCL)
        {
            this.dclFound.Add(summary.TopLevelType);
            this.fileDclFound.Add((summary.TopLevelType, summary.FileKind));
        }
        else
        {
            this.objectsFound.Add(summary.TopLevelType);
            this.fileObjectsFound.Add((summary.TopLevelType, summary.FileKind));
        }
    }

    /// <summary>
    /// The delegate selects one measure, and its value is added to three places. For example,
    /// Procedure TotalLinesOfCode of 120 in one file kind and 80 in another gives overall 200, and
    /// fileOverall keeps 120 and 80 as separate entries.
    /// </summary>
    private void SummarizeTopLevelInformation(SnowTopLevelObjectSummary summary, TopLevelObjectField field, Func<SnowTopLevelObjectSummary, double> predicate)
    {
        var total = (summary.TopLevelType, field);
        var classification = (summary.TopLevelType, field, summary.FileKind);
        var value = predicate(summary);
        this.overall.AddOrUpdate(
            total,
            value, (key, previousValue) => previousValue + value);
        this.fileOverall.AddOrUpdate(classification,
            value, (key, previousValue) => previousValue + value);
        // Category sums follow the same mapping that feeds objectTotals, so category measures and
        // category counts cover the same categories.
        if (this.ObjectDefinition.ShouldCountInTotalCategory(summary.TopLevelType, out var totalType))
        {
            var totalKey = (totalType.Value, field);
            this.overallTotals.AddOrUpdate(
                 totalKey,
                 value,
                 (key, previousValue) => previousValue + value);
        }
    }

    private IEnumerable<SnowTopLevelObjectSummary> GetObjectSummaries(IAssessmentSummary summary)
    {
        // Conversion errors are gathered once for the whole model and shared by every object
        // summary built below, rather than recomputed per object.
        var conversionErrors = GetConversionErrors(summary);
        foreach (var objectSummary in summary.ObjectSummaries)
        {
            TopLevelCategory? category = null;
            // Unit takes precedence: the DCL check runs only for objects that are not top-level,
            // and objects matching neither are skipped entirely.
            if (this.ObjectDefinition.IsTopLevelObject(objectSummary, out var type))
            {
                category = TopLevelCategory.Unit;
            }
            else if (this.ObjectDefinition.IsDataControlLanguage(objectSummary.GetName(), out type))
            {
                category = TopLevelCategory.DCL;
            }
            else
            {
                continue;
            }

            var classification = objectSummary.GetFileKind();
            // The file kind comes from the object summary itself, while the type found by the
            // matching check above and the chosen category are passed alongside the shared error
            // map.
            yield return new(type, classification, category.Value, objectSummary.TotalLineCount, objectSummary, conversionErrors);
        }
    }

    private ConcurrentDictionary<(FileKind FileKind, string Name), int> GetConversionErrors(IAssessmentSummary summary)
    {
        // A new map is built on every call. Objects with the same file kind and node type add
        // their counts together: two such objects with 2 and 3 conversion errors give 5 under one
        // key.
        var result = new ConcurrentDictionary<(FileKind FileKind, string Name), int>();
        foreach (var objectSummary in summary.Model.GetTopLevelObjects())
        {
            var extension = FileDefinition.GetFileExtension(objectSummary.FileName);
            var conversionErrorsNumber = objectSummary.GetConversionErrors();
            var key = (extension.GetKind(), objectSummary.NodeType);
            result.AddOrUpdate(
                key,
                conversionErrorsNumber,
                (_, value) => value + conversionErrorsNumber);
        }
        return result;
    }

    private AssessmentFieldAttribute GetCustomRate(CustomTopLevelObject customObject)
    {
        // The numerator comes from the source calculator's field named by the custom object's
        // Property; the denominator is the type's total occurrences across all file kinds, or 0 if
        // the type was never seen.
        var occurrences = this.sourceCalculator.GetFieldValue(customObject.Property);
        var totalOccurrences = this.GetObjectTotalOccurrences(customObject.Type);

        var conversionRate = this.conversionRateCalculator.GetRate(totalOccurrences, occurrences);

        // The rate is written in invariant culture so the decimal separator does not depend on the
        // machine's locale.
        return new AssessmentFieldAttribute(customObject.CustomRateName, conversionRate.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    private AssessmentFieldAttribute GetErrorLinesCount(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.ErrorLinesCount, classification);

    private AssessmentFieldAttribute GetTotalWarnings(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.TotalWarnings, classification);

    private AssessmentFieldAttribute GetTotalLinesOfCode(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.TotalLinesOfCode, classification);

    private AssessmentFieldAttribute GetFullyConvertedOccurrences(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.FullyConvertedOccurrences, classification);

    private AssessmentFieldAttribute GetTotalOccurrences(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.TotalOccurrences, classification);

    private AssessmentFieldAttribute GetTotalConversionErrors(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.TotalConversionErrors, classification);

    private AssessmentFieldAttribute GetTotalCharacters(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.TotalCharacters, classification);

    private AssessmentFieldAttribute GetTotalParsingErrors(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.TotalParsingErrors, classification);

    private AssessmentFieldAttribute GetPartiallyConvertedOccurrences(TopLevelType type, FileKind? classification = null) =>
        CreateCountableAssessmentField(type, TopLevelObjectField.PartiallyConvertedOccurrences, classification);

    /// <summary>
    /// The partial line-of-code rate is error lines over total lines of code, computed with the
    /// same rate helper as the success rates.
    /// </summary>
    private AssessmentFieldAttribute GetPartialLocConversionRate(TopLevelType type, FileKind? classification = null) =>
        this.CreateConversionRateAssessmentField(type, TopLevelObjectField.ErrorLinesCount, TopLevelObjectField.TotalLinesOfCode, TopLevelObjectField.PartialLoCConversionRate, classification);

    /// <summary>
    /// This percentage is computed from partially converted occurrences over total occurrences.
    /// </summary>
    private AssessmentFieldAttribute GetNotConvertedObjectPercentage(TopLevelType type, FileKind? classification = null) =>
        this.CreateConversionRateAssessmentField(type, TopLevelObjectField.PartiallyConvertedOccurrences, TopLevelObjectField.TotalOccurrences, TopLevelObjectField.NotConvertedObjectPercentage, classification);

    private AssessmentFieldAttribute GetPartialCharacterConversionRate(TopLevelType type, FileKind? classification = null) =>
        this.CreateConversionRateAssessmentField(type, TopLevelObjectField.ErrorCharactersCount, TopLevelObjectField.TotalCharacters, TopLevelObjectField.PartialCharacterConversionRate, classification);

    private AssessmentFieldAttribute GetObjectConversionRate(TopLevelType type, FileKind? classification = null) =>
        this.CreateConversionRateAssessmentField(type, TopLevelObjectField.FullyConvertedOccurrences, TopLevelObjectField.TotalOccurrences, TopLevelObjectField.ObjectConversionRate, classification);

    private AssessmentFieldAttribute GetCharacterConversionRate(TopLevelType type, FileKind? classification = null) =>
        this.CreateConversionRateAssessmentField(type, TopLevelObjectField.SuccessConvertedCharacters, TopLevelObjectField.TotalCharacters, TopLevelObjectField.CharacterConversionRate, classification);

    private AssessmentFieldAttribute GetLoCConversionRate(TopLevelType type, FileKind? classification = null) =>
        this.CreateConversionRateAssessmentField(type, TopLevelObjectField.SuccessConvertedLines, TopLevelObjectField.TotalLinesOfCode, TopLevelObjectField.LocConversionRate, classification);

    /// <summary>
    /// A null classification selects the across-file-kinds sums in overall; a value selects that
    /// kind's sums in fileOverall, and its key then includes the file kind.
    /// </summary>
    private AssessmentFieldAttribute CreateConversionRateAssessmentField(TopLevelType type, TopLevelObjectField success, TopLevelObjectField total, TopLevelObjectField rate, FileKind? classification = null)
    {
        if (classification is not null)
        {
            return CreateAssessmentField(type, classification.Value, success, total, rate);
        }
        return CreateAssessmentField(type, success, total, rate);
    }

    /// <summary>
    /// Same dispatch as for rates: with no file kind the count comes from overall, otherwise from
    /// fileOverall.
    /// </summary>
    private AssessmentFieldAttribute CreateCountableAssessmentField(TopLevelType type, TopLevelObjectField field, FileKind? classification = null)
    {
        if (classification is not null)
        {
            return CreateAssessmentField(type, classification.Value, field);
        }
        return CreateAssessmentField(type, field);
    }

    private AssessmentFieldAttribute CreateAssessmentField(TopLevelType type, FileKind fileClassification, TopLevelObjectField field)
    {
        // Counts are stored as doubles, so they are formatted with invariant culture; for example,
        // 200 is written as "200".
        return new(TopLevelFieldKeyFactory.CreateKey(type, fileClassification, field), this.GetFromOverallInFile(type, fileClassification, field).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    private AssessmentFieldAttribute CreateAssessmentField(TopLevelType type, FileKind fileClassification, TopLevelObjectField successField, TopLevelObjectField totalField, TopLevelObjectField rateField)
    {
        var conversionRateKey = TopLevelFieldKeyFactory.CreateKey(type, fileClassification, rateField);
        var total = this.GetFromOverallInFile(type, fileClassification, totalField);
        var success = this.GetFromOverallInFile(type, fileClassification, successField);
        // The rate key is passed to the calculator together with the total and success values read
        // from fileOverall; both values are 0 for pairs with no data.
        double conversionRate = this.conversionRateCalculator.GetConversionRate(total, success, conversionRateKey);
        var value = conversionRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
        return new(conversionRateKey, value);
    }

    private AssessmentFieldAttribute CreateAssessmentField(TopLevelType type, TopLevelObjectField field)
    {
        return new(TopLevelFieldKeyFactory.CreateKey(type, field), this.GetFromOverall(type, field).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Across-file-kinds version of the rate builder: it reads total and success from overall and
    /// builds a key without a file kind.
    /// </summary>
    private AssessmentFieldAttribute CreateAssessmentField(TopLevelType type, TopLevelObjectField successField, TopLevelObjectField totalField, TopLevelObjectField rateField)
    {
        var conversionRateKey = TopLevelFieldKeyFactory.CreateKey(type, rateField);
        var total = this.GetFromOverall(type, totalField);
        var success = this.GetFromOverall(type, successField);
        double conversionRate = this.conversionRateCalculator.GetConversionRate(total, success, conversionRateKey);
        var value = conversionRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
        return new(conversionRateKey, value);
    }

    private AssessmentFieldAttribute CreateTotalAssessmentField(TopLevelObjectTotal total, TopLevelObjectField field)
    {
        return new(TopLevelFieldKeyFactory.CreateKey(total, field), this.GetFromOverallTotals(total, field).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Category version of the rate builder: it reads from overallTotals and builds the key from
    /// the category instead of a type.
    /// </summary>
    private AssessmentFieldAttribute CreateTotalAssessmentField(TopLevelObjectTotal total, TopLevelObjectField successField, TopLevelObjectField totalField, TopLevelObjectField rateField)
    {
        var conversionRateKey = TopLevelFieldKeyFactory.CreateKey(total, rateField);
        var totalValue = this.GetFromOverallTotals(total, totalField);
        var success = this.GetFromOverallTotals(total, successField);
        double conversionRate = this.conversionRateCalculator.GetConversionRate(totalValue, success, conversionRateKey);
        var value = conversionRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
        return new(conversionRateKey, value);
    }

    /// <summary>
    /// Sums occurrences across every file kind; this is the denominator for
    /// HybridInlineProcedureGenerationRate and the custom rates.
    /// </summary>
    private double GetObjectTotalOccurrences(TopLevelType type)
    {
        return this.GetFromOverall(type, TopLevelObjectField.TotalOccurrences);
    }

    /// <summary>
    /// A missing (type, field) entry reads as 0, so fields for measures a type never received are
    /// emitted as "0" instead of failing.
    /// </summary>
    private double GetFromOverall(TopLevelType type, TopLevelObjectField field)
    {
        if (!this.overall.TryGetValue((type, field), out var value))
        {
            return 0d;
        }

        return value;
    }

    /// <summary>
    /// Same zero default for category sums, so a category with occurrences but no stored measure
    /// still gets a value.
    /// </summary>
    private double GetFromOverallTotals(TopLevelObjectTotal total, TopLevelObjectField field)
    {
        if (!this.overallTotals.TryGetValue((total, field), out var value))
        {
            return 0d;
        }

        return value;
    }

    /// <summary>
    /// The lookup tuple order is (type, field, kind), matching how SummarizeTopLevelInformation
    /// builds fileOverall keys even though the parameters here come in a different order.
    /// </summary>
    private double GetFromOverallInFile(TopLevelType type, FileKind fileKind, TopLevelObjectField field)
    {
        if (!this.fileOverall.TryGetValue((type, field, fileKind), out var value))
        {
            return 0d;
        }

        return value;
    }
}
