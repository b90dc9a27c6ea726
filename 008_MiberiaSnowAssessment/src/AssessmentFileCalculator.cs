/*
 * Accumulates per-file-kind assessment metrics and script-level totals, then publishes them as
 * named assessment fields. Construction and Clear walk every file from the file enumerator to seed
 * file counts, byte sizes and the set of empty files. During processing, callers add lines,
 * unrecognized elements, not-generated files and extra files into the shared fields dictionary,
 * keyed by kind and metric. SummarizeInformation then writes per-kind figures from the object
 * summaries only into slots still empty, and rolls script kinds into the counters behind the
 * Script properties. EnumerateFields emits nineteen fields for each kind that has been recorded.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Represents the assesment calculator.
/// </summary>
[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentFileCalculator))]
public class AssessmentFileCalculator : AssessmentCalculator, IAssessmentFileCalculator
{
    /// <summary>
    /// Ceiling on totalFiles used by ExceedsQuantity; a count of exactly 100 does not exceed it.
    /// </summary>
    private const int FilesQuantityLimit = 100;

    /// <summary>
    /// Size ceiling in megabytes; ExceedsSize multiplies it by MbRatio, so the byte limit is
    /// 52,428,800.
    /// </summary>
    private const int FilesSizeLimit = 50;

    private const double KbRatio = 1024;

    private const double MbRatio = 1024 * 1024;
    /// <summary>
    /// A full conversion expressed as a percentage; the partial script rate is this minus the full
    /// rate.
    /// </summary>
    private const int TotalConversionRate = 100;
    /// <summary>
    /// Static, so one lock object is shared by every instance of the calculator, not just this one.
    /// </summary>
    private static readonly object Locker = new();
    /// <summary>
    /// Paths of files reported empty during enumeration, compared case-insensitively, so "A.SQL"
    /// and "a.sql" match the same entry.
    /// </summary>
    private readonly HashSet<string> emptyFileNames;
    private readonly IFileEnumerator fileEnumerator;
    /// <summary>
    /// Central store of per-kind metrics keyed by (kind, metric); counters are added with
    /// AddOrUpdate, while summary values are inserted with TryAdd and never replace an existing
    /// entry.
    /// </summary>
    private readonly ConcurrentDictionary<(FileExtensions, FileField), double> fields = new();

    /// <summary>
    /// Kinds registered through AddFile; EnumerateFields emits fields only for these kinds.
    /// </summary>
    private readonly HashSet<FileExtensions> fileExtensionsFound;
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IPercentageCalculator conversionRateCalculator;
    private readonly IUntraceableAstCalculator untraceableAstCalculator;

    private int filesNotGenerated;
    private int parsedFiles;
    private int scriptConversionErrors;
    private int scriptErrorLines;
    private int scriptFileCount;
    private int scriptFilesNotGenerated;
    private int scriptGeneratedFiles;
    private int scriptParsingErrors;
    private double scriptSuccessLines;
    private int scriptTotalLines;
    private int scriptTotalLoc;
    private double scriptUnrecognizedElements;
    private double scriptUnrecognizedElementsLoc;
    private int totalFiles;
    private long totalSize;

    /// <summary>
    /// Initializes a new instance of the <see cref="AssessmentFileCalculator"/> class.
    /// </summary>
    [ImportingConstructor]
    public AssessmentFileCalculator(
        IAssessmentConfigurationProvider configurationProvider,
        IFileEnumerator fileEnumerator,
        IPercentageCalculator conversionRateCalculator,
        IUntraceableAstCalculator untraceableAstCalculator)
    {
        // The null-conditional makes a null provider and a provider with a null Configuration both
        // throw ArgumentNullException; the other dependencies are stored without checks.
        ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);
        emptyFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        fileExtensionsFound = [];
        this.configurationProvider = configurationProvider;
        this.fileEnumerator = fileEnumerator;
        this.untraceableAstCalculator = untraceableAstCalculator;
        this.conversionRateCalculator = conversionRateCalculator;
        // Runs last because it needs fileEnumerator and the collections assigned above.
        InitializeFields();
    }

    [AssessmentField]
    public int ScriptErrorLines => scriptErrorLines;

    [AssessmentField]
    public int ScriptFileCount => scriptFileCount;

    /// <summary>
    /// Percentage of script files that were generated, delegated to the percentage calculator with
    /// the property name passed along.
    /// </summary>
    [AssessmentField]
    public double ScriptFilesConversionRate => conversionRateCalculator.GetConversionRate(scriptFileCount, scriptGeneratedFiles, nameof(ScriptFilesConversionRate));

    [AssessmentField]
    public double ScriptFilesNotGeneratedPercentage => conversionRateCalculator.GetConversionRate(scriptFileCount, scriptFilesNotGenerated, nameof(ScriptFilesNotGeneratedPercentage));
    [AssessmentField]
    public double ScriptLocConversionRate => conversionRateCalculator.GetConversionRate(scriptTotalLines, scriptSuccessLines, nameof(ScriptLocConversionRate));

    [AssessmentField]
    public double ScriptPartialLocConversionRate => conversionRateCalculator.Round(TotalConversionRate - ScriptLocConversionRate);

    [AssessmentField]
    public double ScriptTotalConversionErrors => scriptConversionErrors;

    [AssessmentField]
    public int ScriptTotalLoc => scriptTotalLoc;

    [AssessmentField]
    public double ScriptTotalParsingErrors => scriptParsingErrors;

    [AssessmentField]
    public double ScriptUnrecognizedElements => scriptUnrecognizedElements;

    /// <summary>
    /// Published under the explicit name "ScriptsUnrecognizedElementsLOC" instead of the property
    /// name.
    /// </summary>
    [AssessmentField("ScriptsUnrecognizedElementsLOC")]
    public double ScriptUnrecognizedElementsLoc => scriptUnrecognizedElementsLoc;

    [AssessmentField]
    public int TotalFiles => totalFiles - untraceableAstCalculator.TotalElements;

    [AssessmentField]
    public int TotalFilesNotGenerated => filesNotGenerated;

    /// <summary>
    /// Published as "TotalSize" but holds the formatted string; the raw byte count is the
    /// unpublished TotalSize property below.
    /// </summary>
    [AssessmentField("TotalSize")]
    public string TotalFormattedSize => GetFormattedSize();

    public long TotalSize => totalSize;

    /// <summary>
    /// Both definitions are read from the configuration on each access rather than cached.
    /// </summary>
    private IFileDefinition FileDefinition => configurationProvider.Configuration.FileDefinition;
    private IObjectDefinition ObjectDefinition => configurationProvider.Configuration.ObjectDefinition;

    /// <summary>
    /// totalFiles grows by one per call whatever quantity is, while the per-kind FileCount grows by
    /// quantity.
    /// </summary>
    public void AddFile(string fileName, int quantity = 1)
    {
        FileExtensions kind = FileDefinition.GetFileExtension(fileName);
        totalFiles++;
        AddFile(kind, quantity);
    }

    public void AddFileNotGenerated(string file)
    {
        // filesNotGenerated is a plain int, so its increment is serialized with the shared lock;
        // the per-kind count relies on AddOrUpdate.
        lock (Locker)
        {
            filesNotGenerated++;
        }

        FileExtensions kind = FileDefinition.GetFileExtension(file);
        fields.AddOrUpdate((kind, FileField.FilesNotGenerated), 1, (key, previousValue) => previousValue + 1);
    }

    public void AddLinesOfCode(string file, int lines)
    {
        FileExtensions kind = FileDefinition.GetFileExtension(file);
        // Only script kinds contribute to scriptTotalLoc, but every kind gets its LinesCount slot
        // increased below.
        if (kind.IsScript()) {
            lock (Locker)
            {
                scriptTotalLoc += lines;
            }
        }
        // Because SummarizeInformation uses TryAdd, a LinesCount set here is kept and the
        // summary's TotalLineCount is ignored for this kind.
        fields.AddOrUpdate((kind, FileField.LinesCount), lines, (key, previousValue) => previousValue + lines);
    }

    public void AddParsedFile()
    {
        lock (Locker)
        {
            parsedFiles++;
        }
    }

    /// <summary>
    /// Counts feed GetFileSummaries through GetUnrecognizeElementsCount and
    /// GetUnrecognizeElementLinesOfCode; each call adds one element and its lines to the given
    /// kind.
    /// </summary>
    public void AddUnrecognizedElement(int linesOfCode, FileExtensions fileExtension)
    {
        fields.AddOrUpdate((fileExtension, FileField.UnrecognizedElements), 1, (_, previousValue) => previousValue + 1);
        fields.AddOrUpdate((fileExtension, FileField.UnrecognizedElementsLOC), linesOfCode, (_, previousValue) => previousValue + linesOfCode);
    }

    /// <summary>
    /// Resets all counters and collections, then re-enumerates the files so totals, sizes and
    /// empty-file names reflect the file source again; no lock is taken here.
    /// </summary>
    public override void Clear()
    {
        totalSize = 0L;
        totalFiles = 0;
        parsedFiles = 0;
        filesNotGenerated = 0;
        scriptTotalLines = 0;
        scriptTotalLoc = 0;
        scriptSuccessLines = 0;
        scriptFileCount = 0;
        scriptUnrecognizedElementsLoc = 0;
        scriptUnrecognizedElements = 0;
        scriptConversionErrors = 0;
        scriptParsingErrors = 0;
        scriptGeneratedFiles = 0;
        scriptFilesNotGenerated = 0;
        scriptErrorLines = 0;
        emptyFileNames.Clear();
        fields.Clear();
        fileExtensionsFound.Clear();
        // Clear resets scriptErrorLines along with the other script counters.
        InitializeFields();
    }

    public bool ExceedsQuantity()
    {
        return totalFiles > FilesQuantityLimit;
    }

    public bool ExceedsSize()
    {
        // Compares bytes against 50 * 1,048,576 = 52,428,800, so a total of exactly that many
        // bytes is not over the limit.
        return totalSize > FilesSizeLimit * MbRatio;
    }

    public int GetCount(FileExtensions kind)
    {
        // Unrecorded kinds read as 0 through GetFieldValue; the double is truncated to int.
        return (int)GetFieldValue(kind, FileField.FileCount);
    }

    public int GetFileLinesOfCode(FileExtensions kind)
    {
        return (int)GetFieldValue(kind, FileField.LinesCount);
    }

    public int GetFilesNotGenerated(FileExtensions kind)
    {
        return (int)GetFieldValue(kind, FileField.FilesNotGenerated);
    }

    /// <summary>
    /// Uses the overall byte total when kind is null, otherwise that kind's stored bytes; forceMb
    /// skips the KB choice.
    /// </summary>
    public string GetFormattedSize(FileExtensions? kind = null, bool forceMb = false)
    {
        // Byte count above which sizes switch to megabytes: 150,000 bytes gives 150000 / 1048576
        // rounded to 0.14, so "0.14MB"; 2,048 bytes gives "2KB".
        const int sizeThreshold = 100000;
        var bytes = kind is null ? totalSize : GetSize((FileExtensions)kind);
        var ratio = forceMb || bytes > sizeThreshold ? MbRatio : KbRatio;
        var size = Math.Round(bytes / ratio, 2);
        var suffix = ratio == MbRatio ? "MB" : "KB";
        // The interpolation formats the double with the current culture, so the decimal separator
        // can differ between machines.
        return $"{size}{suffix}";
    }

    /// <summary>
    /// The SizeMB slot holds bytes summed from file info sizes, not megabytes; the cast drops any
    /// fraction.
    /// </summary>
    public long GetSize(FileExtensions kind)
    {
        return (long)GetFieldValue(kind, FileField.SizeMB);
    }

    public bool IsEmptyFile(string path)
    {
        // Only paths recorded during enumeration count as empty, so a path added later through
        // AddFile returns false.
        return emptyFileNames.Contains(path);
    }

    protected override IEnumerable<IAssessmentField> EnumerateFields(IAssessmentSummary summary)
    {
        // Each recorded kind yields nineteen fields named "{kind}{field}", in this fixed order.
        foreach (var kind in fileExtensionsFound)
        {
            yield return GetLinesCount(kind);
            yield return GetFileCount(kind);
            yield return GetFileSize(kind);
            yield return GetTotalFilesNotGenerated(kind);
            yield return GetCharacterConversionRate(kind);
            yield return GetFullyConvertedOccurrences(kind);
            yield return GetTotalOccurrences(kind);
            yield return GetTotalParsingErrors(kind);
            yield return GetTotalConversionErrors(kind);
            yield return GetTotalWarnings(kind);
            yield return GetTotalCharacters(kind);
            yield return GetFileConversionRate(kind);
            yield return GetFilesNotGeneratedPercentage(kind);
            yield return GetLoCConversionRate(kind);
            yield return GetFileErrorLines(kind);
            yield return GetPartialCharacterConversionRate(kind);
            yield return GetPartialLoCConversionRate(kind);
            yield return GetUnrecognizedElementsLoC(kind);
            yield return GetUnrecognizedElements(kind);
        }
    }

    protected override void SummarizeInformation(IAssessmentSummary summary)
    {
        // GetFileSummaries is lazy, so each summary reads the per-kind counts at the moment it is
        // produced.
        foreach (var fileSummary in GetFileSummaries(summary))
        {
            // Each call inserts only if the slot is empty, so values accumulated during processing
            // take precedence over summary values.
            SummarizeFileInformation(fileSummary, FileField.TotalCharacters, summary => summary.TotalCharCount);
            SummarizeFileInformation(fileSummary, FileField.LinesCount, summary => summary.TotalLineCount);
            SummarizeFileInformation(fileSummary, FileField.CharacterConversionRate, summary => summary.CharacterConversionRate);
            SummarizeFileInformation(fileSummary, FileField.LocConversionRate, summary => summary.LoCConversionRate);
            SummarizeFileInformation(fileSummary, FileField.PartialLoCConversionRate, summary => summary.PartialLoCConversionRate);
            SummarizeFileInformation(fileSummary, FileField.PartialCharacterConversionRate, summary => summary.PartialCharacterConversionRate);
            SummarizeFileInformation(fileSummary, FileField.TotalParsingErrors, summary => summary.ParsingErrors);
            SummarizeFileInformation(fileSummary, FileField.ErrorLinesCount, summary => summary.NotConvertedLines);
            SummarizeFileInformation(fileSummary, FileField.TotalConversionErrors, summary => summary.ConversionErrors);
            SummarizeFileInformation(fileSummary, FileField.TotalOccurrences, summary => summary.TotalOccurrences);
            SummarizeFileInformation(fileSummary, FileField.FullyConvertedOccurrences, summary => summary.FullyConvertedOcurrences);
            SummarizeFileInformation(fileSummary, FileField.TotalWarnings, summary => summary.TotalWarnings);
            SummarizeFileInformation(fileSummary, FileField.FilesConversionRate, summary => summary.FileConversionRate);
            SummarizeFileInformation(fileSummary, FileField.FilesNotGeneratedPercentage, summary => summary.FilesNotGeneratedPercentage);
            SummarizeFileInformation(fileSummary, FileField.PartiallyConvertedOccurrences, summary => summary.PartiallyConvertedOccurrences);
            // Only script kinds roll into the script-level counters behind the Script properties.
            if (fileSummary.Kind.IsScript())
            {
                UpdateScriptSummary(fileSummary);
            }
        }
    }

    /// <summary>
    /// Fills a kind's slots for untraceable ASTs with fixed values: conversion rates 0, partial
    /// rates 1, and error, occurrence and unrecognized counts equal to the element count; TryAdd
    /// keeps any value already present.
    /// </summary>
    private void Summarize(FileExtensions extension, SummarizedUntraceableAst summary)
    {
        SummarizeFileInformation(extension, FileField.TotalCharacters, summary.Characters);
        SummarizeFileInformation(extension, FileField.LinesCount, summary.Lines);
        SummarizeFileInformation(extension, FileField.CharacterConversionRate, 0);
        SummarizeFileInformation(extension, FileField.LocConversionRate, 0);
        SummarizeFileInformation(extension, FileField.PartialLoCConversionRate, 1);
        SummarizeFileInformation(extension, FileField.PartialCharacterConversionRate, 1);
        SummarizeFileInformation(extension, FileField.TotalParsingErrors, summary.Count);
        SummarizeFileInformation(extension, FileField.ErrorLinesCount, 0);
        SummarizeFileInformation(extension, FileField.TotalConversionErrors, 0);
        SummarizeFileInformation(extension, FileField.TotalOccurrences, summary.Count);
        SummarizeFileInformation(extension, FileField.FullyConvertedOccurrences, 0);
        SummarizeFileInformation(extension, FileField.TotalWarnings, 0);
        SummarizeFileInformation(extension, FileField.FilesConversionRate, 0);
        SummarizeFileInformation(extension, FileField.FilesNotGeneratedPercentage, 0);
        SummarizeFileInformation(extension, FileField.PartiallyConvertedOccurrences, summary.Count);
        SummarizeFileInformation(extension, FileField.UnrecognizedElements, summary.Count);
        SummarizeFileInformation(extension, FileField.UnrecognizedElementsLOC, summary.Lines);
        if (extension.IsScript())
        {
            UpdateScriptSummary(summary);
        }
    }

    private void AddFile(FileExtensions extension, int quantity = 1)
    {
        // Registers the kind as found, so EnumerateFields emits it even if quantity is zero.
        fields.AddOrUpdate((extension, FileField.FileCount), quantity, (key, previousValue) => previousValue + quantity);
        fileExtensionsFound.Add(extension);
    }

    private AssessmentFieldAttribute CreateConversionRateField(FileExtensions kind, FileField name)
    {
        // The stored value is passed through GetRate before formatting, unlike countable fields
        // which are written raw.
        var value = conversionRateCalculator.GetRate(GetFieldValue(kind, name));
        return new($"{kind}{name}", value.ToString(CultureInfo.InvariantCulture));
    }

    private AssessmentFieldAttribute CreateCountableField(FileExtensions kind, FileField name)
    {
        var value = GetFieldValue(kind, name);
        // Invariant culture keeps "." as the decimal separator, e.g. 12.5 is always written
        // "12.5".
        return new($"{kind}{name}", value.ToString(CultureInfo.InvariantCulture));
    }

    private AssessmentFieldAttribute GetCharacterConversionRate(FileExtensions kind) =>
        CreateConversionRateField(kind, FileField.CharacterConversionRate);

    private double GetFieldValue(FileExtensions kind, FileField name)
    {
        // Missing keys read as 0 instead of throwing, so every getter is defined for every kind.
        return fields.TryGetValue((kind, name), out var value) ? value : 0;
    }

    private AssessmentFieldAttribute GetFileConversionRate(FileExtensions kind) =>
        CreateConversionRateField(kind, FileField.FilesConversionRate);

    private AssessmentFieldAttribute GetFileCount(FileExtensions kind) =>
        CreateCountableField(kind, FileField.FileCount);

    private AssessmentFieldAttribute GetFileErrorLines(FileExtensions kind) =>
        CreateCountableField(kind, FileField.ErrorLinesCount);

    private AssessmentFieldAttribute GetFileSize(FileExtensions kind)
    {
        // Per-kind sizes are always expressed in megabytes, even for tiny kinds, e.g. 2,048 bytes
        // gives "0MB" after rounding to two places.
        var value = GetFormattedSize(kind, forceMb: true);
        return new($"{kind}{FileField.SizeMB}", value.ToString());
    }

    private AssessmentFieldAttribute GetFilesNotGeneratedPercentage(FileExtensions kind)
        => CreateConversionRateField(kind, FileField.FilesNotGeneratedPercentage);

    private IEnumerable<SnowFileSummary> GetFileSummaries(IAssessmentSummary summary)
    {
        // Computed once, when enumeration starts, and shared by every summary yielded below.
        var totalConversionErrors = GetConversionErrors(summary);
        foreach (var objectSummary in summary.ObjectSummaries)
        {
            // Only object summaries whose name appears in the root types qualify; a null
            // ObjectDefinition yields no summaries at all.
            if (ObjectDefinition?.RootType.Contains(objectSummary.GetName()) == true)
            {
                var type = objectSummary.GetFileExtension();
                var untraceableAst = untraceableAstCalculator.Get(type);
                var unrecognizeElementLinesOfCode = GetUnrecognizeElementLinesOfCode(type);
                var fileCount = GetCount(type);
                var notGeneratedFiles = GetFilesNotGenerated(type);
                var unrecognizeElements = GetUnrecognizeElementsCount(type);
                yield return new(type, fileCount, notGeneratedFiles, unrecognizeElementLinesOfCode, unrecognizeElements, objectSummary, untraceableAst, totalConversionErrors);
            }
        }
    }
    private ConcurrentDictionary<FileExtensions, int> GetConversionErrors(IAssessmentSummary summary)
    {
        var conversionErrorsPerFile = new ConcurrentDictionary<FileExtensions, int>();
        foreach (var entry in summary.Model.GetDetailedEntriesWithAdditionalDetails())
        {
            if (entry.AdditionalDetails is not null)
            {
                // AdditionalDetails is cast directly to a string dictionary; a detail object of
                // another type throws InvalidCastException.
                var additionalData = (Dictionary<string, string>)entry.AdditionalDetails;
                var fileExtension = FileDefinition.GetFileExtension(entry.FileName);
                // A missing "ConversionErrors" entry counts as 0, while a non-numeric value makes
                // int.Parse throw FormatException.
                var conversionErrors = additionalData.TryGetValue("ConversionErrors", out var errors)
                        ? int.Parse(errors)
                        : 0;
                // Errors are summed per extension across all entries, e.g. two SQL files with 3
                // and 4 errors give 7 for that kind.
                conversionErrorsPerFile.AddOrUpdate(fileExtension, conversionErrors, (_, value) => value + conversionErrors);
            }
        }
        return conversionErrorsPerFile;
    }

    private AssessmentFieldAttribute GetFullyConvertedOccurrences(FileExtensions kind) =>
       CreateCountableField(kind, FileField.FullyConvertedOccurrences);

    private AssessmentFieldAttribute GetLinesCount(FileExtensions kind) =>
        CreateCountableField(kind, FileField.LinesCount);

    private AssessmentFieldAttribute GetLoCConversionRate(FileExtensions kind) =>
       CreateConversionRateField(kind, FileField.LocConversionRate);

    private AssessmentFieldAttribute GetPartialCharacterConversionRate(FileExtensions kind) =>
       CreateConversionRateField(kind, FileField.PartialCharacterConversionRate);

    private AssessmentFieldAttribute GetPartialLoCConversionRate(FileExtensions kind)
        => CreateConversionRateField(kind, FileField.PartialLoCConversionRate);

    private AssessmentFieldAttribute GetTotalCharacters(FileExtensions kind) =>
        CreateCountableField(kind, FileField.TotalCharacters);

    private AssessmentFieldAttribute GetTotalConversionErrors(FileExtensions kind) =>
        CreateCountableField(kind, FileField.TotalConversionErrors);

    private AssessmentFieldAttribute GetTotalFilesNotGenerated(FileExtensions kind) =>
        CreateCountableField(kind, FileField.FilesNotGenerated);

    private AssessmentFieldAttribute GetTotalOccurrences(FileExtensions kind) =>
        CreateCountableField(kind, FileField.TotalOccurrences);

    private AssessmentFieldAttribute GetTotalParsingErrors(FileExtensions kind) =>
        CreateCountableField(kind, FileField.TotalParsingErrors);

    private AssessmentFieldAttribute GetTotalWarnings(FileExtensions kind) =>
        CreateCountableField(kind, FileField.TotalWarnings);

    private AssessmentFieldAttribute GetUnrecognizedElementsLoC(FileExtensions kind)
        => CreateCountableField(kind, FileField.UnrecognizedElementsLOC);

    private AssessmentFieldAttribute GetUnrecognizedElements(FileExtensions kind)
        => CreateCountableField(kind, FileField.UnrecognizedElements);

    private double GetUnrecognizeElementLinesOfCode(FileExtensions fileType)
    {
        return GetFieldValue(fileType, FileField.UnrecognizedElementsLOC);
    }

    private double GetUnrecognizeElementsCount(FileExtensions fileType)
    {
        return GetFieldValue(fileType, FileField.UnrecognizedElements);
    }

    private void InitializeFields()
    {
        // The local variable shadows the field, so the field is reached through this.; the using
        // disposes the enumerator when the loop ends.
        using var fileEnumerator = this.fileEnumerator.EnumerateFiles(SearchOption.AllDirectories).GetEnumerator();
        while (fileEnumerator.MoveNext())
        {
            var fileInfo = fileEnumerator.Current;
            // Empty files are recorded by path but still counted in totalFiles, totalSize and
            // their kind's count.
            if (fileInfo.IsEmpty)
            {
                emptyFileNames.Add(fileInfo.Path);
            }

            totalFiles++;
            totalSize += fileInfo.Size;
            AddFile(fileInfo.Kind);
            // Accumulates raw bytes per kind under the SizeMB key, which GetSize and
            // GetFormattedSize later convert.
            fields.AddOrUpdate((fileInfo.Kind, FileField.SizeMB), fileInfo.Size, (key, previousValue) => previousValue + fileInfo.Size);
        }
    }

    /// <summary>
    /// Despite its name, predicate selects the value to store from the summary; TryAdd leaves an
    /// existing slot untouched.
    /// </summary>
    private void SummarizeFileInformation(SnowFileSummary summary, FileField field, Func<SnowFileSummary, double> predicate)
    {
        var key = (summary.Kind, field);
        var value = predicate(summary);
        fields.TryAdd(key, value);
    }

    private void SummarizeFileInformation(FileExtensions kind, FileField field, double newValue)
    {
        var key = (kind, field);
        fields.TryAdd(key, newValue);
    }

    private void UpdateScriptSummary(SnowFileSummary fileSummary)
    {
        // These sums feed the Script properties and are updated without the lock.
        scriptSuccessLines += fileSummary.SuccessConvertedLines;
        scriptErrorLines += fileSummary.NotConvertedLines;
        scriptUnrecognizedElementsLoc += fileSummary.UnrecognizedElementsLoc;
        scriptFileCount += fileSummary.FileCount;
        scriptUnrecognizedElements += fileSummary.UnrecognizedElements;
        scriptFilesNotGenerated += fileSummary.NotGeneratedFiles;
        scriptGeneratedFiles += fileSummary.GeneratedFiles;
        scriptParsingErrors += fileSummary.ParsingErrors;
        scriptConversionErrors += fileSummary.ConversionErrors;
        scriptTotalLines += fileSummary.TotalLineCount;
    }

    /// <summary>
    /// Each untraceable element is counted at once as a script file, a generated file, an
    /// unrecognized element and a parsing error, and its lines add to unrecognized LOC.
    /// </summary>
    private void UpdateScriptSummary(SummarizedUntraceableAst untraceable)
    {
        scriptUnrecognizedElementsLoc += untraceable.Lines;
        scriptFileCount += untraceable.Count;
        scriptUnrecognizedElements += untraceable.Count;
        scriptGeneratedFiles += untraceable.Count;
        scriptParsingErrors += untraceable.Count;
    }

}
