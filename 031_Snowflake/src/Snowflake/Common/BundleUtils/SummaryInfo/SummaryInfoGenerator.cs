using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Snowflake.Common.BundleUtils.SummaryInfo;

/// <summary>
/// Generates the necessary information for the fileSummary.json and the assessment.json
/// </summary>
public class SummaryInfoGenerator
{
    private const string OtherTechnologyName = "Other";
    private readonly IEnumerable<FileInfoEntry> files;
    private readonly IDictionary<string, long> linesByFile;

    /// <summary>
    /// Initializes a new instance of the <see cref="SummaryInfoGenerator"/> class for the regular assessment
    /// </summary>
    public SummaryInfoGenerator(ICodeModelReader codeModelReader)
    {
        var linesCounts = codeModelReader.ReadLineCounts();
        // Several line-count entries may share one FileId, so they are summed per file before
        // FileGroupStats looks them up.
        linesByFile = GroupAndAggregateAsDictionary(
            linesCounts,
            linesCountEntry => linesCountEntry.FileId,
            GetTotalLinesFromLinesCount);
        files = codeModelReader.ReadFileEntries();
        TotalFiles = files.Count();
        // Bytes are converted to fractional kilobytes before summing and rounded once, so many
        // small files still add up. For example, three 600-byte files give 1.76 KB, which rounds
        // to 2.
        TotalKilobytes = Convert.ToInt64(files.Select(file => file.Bytes / 1024.0).Sum());
        // Sums every line-count entry, including those whose file is not among the file entries.
        TotalLines = linesCounts.Sum(lineCountEntry => lineCountEntry.Count);
        FileCountByExtension = ComputeFileCountsByExtension();
        ComputeTopStatsByTechnology();
        ContentFilesStats = GetStatsByBinaryKind(FileBinaryKind.Text);
        BinaryFilesStats = GetStatsByBinaryKind(FileBinaryKind.Binary);
        UnknownFilesStats = GetStatsByBinaryKind(FileBinaryKind.Unknown);
    }

    /// <summary>
    /// The total files, including the ones that are excluded
    /// </summary>
    public long TotalFiles { get; }

    /// <summary>
    /// The total Kb taken by the files, including the ones that are excluded
    /// </summary>
    public long TotalKilobytes { get; }

    /// <summary>
    /// The total amount of lines in the found files
    /// </summary>
    public long TotalLines { get; }

    /// <summary>
    /// The total number of different technologies found, excluding the "Other" group
    /// </summary>
    public int TotalTechnologies { get; private set; }

    /// <summary>
    /// Gets the amount of files grouped by extension
    /// </summary>
    public Dictionary<string, int> FileCountByExtension { get; }

    /// <summary>
    /// Gets the files stats regarding text files
    /// </summary>
    public FileGroupStats ContentFilesStats { get; }

    /// <summary>
    /// Gets the files stats regarding binary files
    /// </summary>
    public FileGroupStats BinaryFilesStats { get; }

    /// <summary>
    /// Gets the files stats regarding unknown binary kind files
    /// </summary>
    public FileGroupStats UnknownFilesStats { get; }

    /// <summary>
    /// Gets a dictionary with the top technology/extension by kilobytes; key is the extension, value is the size in kilobytes
    /// </summary>
    public Dictionary<string, long> TopKilobytesByTechnology { get; private set; }

    /// <summary>
    /// Gets a dictionary with the top technology/extension by file amount; key is the extension, value is the files amount
    /// </summary>
    public Dictionary<string, long> TopFilesByTechnology { get; private set; }

    /// <summary>
    /// Gets a dictionary with the top technology/extension by lines amount; key is the extension, value is the lines amount
    /// </summary>
    public Dictionary<string, long> TopLinesByTechnology { get; private set; }

    private Dictionary<string, int> ComputeFileCountsByExtension()
    {
        // Groups every file by lower-cased extension and sorts by count, largest first, so the
        // first entries are the leading extensions.
        var statsBeforeApplyingTopLimit = GroupAndAggregate(
                files,
                GetExtensionFromFile,
                filesGroup => filesGroup.Count())
            .ToList()
            .OrderByDescending(pair => pair.Value)
            .ToList();
        List<KeyValuePair<string, int>> statsAfterApplyingLimit;
        var topExtenionsFound = 3;
        var extenionsNumberLimit = topExtenionsFound + 1;
        // With exactly four extensions all four are kept as they are. Only from five upward are
        // the first three kept and the rest pooled into "Other", e.g. counts 9,5,3,2,1 become
        // 9,5,3 and Other=3.
        if (statsBeforeApplyingTopLimit.Count > extenionsNumberLimit)
        {
            var filesAmountFromOtherTechonlogies = statsBeforeApplyingTopLimit.Skip(topExtenionsFound)
                .Sum(pair => pair.Value);
            statsAfterApplyingLimit = statsBeforeApplyingTopLimit.Take(topExtenionsFound).ToList();
            statsAfterApplyingLimit.Add(new KeyValuePair<string, int>(OtherTechnologyName, filesAmountFromOtherTechonlogies));
        }
        else
        {
            statsAfterApplyingLimit = statsBeforeApplyingTopLimit;
        }

        // Dictionary.Add throws on a duplicate key, so an extension spelled "other" in lowercase
        // is fine, but a grouped key equal to "Other" would clash with the pooled entry.
        return CreateDictionaryFromKeyValuePairs(statsAfterApplyingLimit);
    }

    private void ComputeTopStatsByTechnology()
    {
        var allStatsByTechnology = GroupAndAggregate(files,
            file => file.Technology,
            fileGroup => new FileGroupStats(fileGroup, linesByFile));
        // A technology literally named "Other" is counted in the groups but not in this total, so
        // it is never reported as a distinct technology.
        TotalTechnologies = allStatsByTechnology.Count(pair => pair.Key != OtherTechnologyName);
        var MaxNumberOfElements = 4;
        var filesGroupedByTechnology = TransformPairs(allStatsByTechnology, stats => stats.Count);
        var kilobytesGroupedByTechnology = TransformPairs(allStatsByTechnology, stats => stats.Kilobytes);
        var linesGroupedByTechnology = TransformPairs(allStatsByTechnology, stats => stats.Lines);
        TopFilesByTechnology = GetTopStatsByTechnology(filesGroupedByTechnology, MaxNumberOfElements);
        TopKilobytesByTechnology = GetTopStatsByTechnology(kilobytesGroupedByTechnology, MaxNumberOfElements);
        TopLinesByTechnology = GetTopStatsByTechnology(linesGroupedByTechnology, MaxNumberOfElements);
    }

    private Dictionary<string, long> GetTopStatsByTechnology(
        List<KeyValuePair<string, long>> allStatsByTechnology,
        int maxNumberOfElements)
    {
        // Sorts in place, largest value first; the lists are fresh copies from TransformPairs, so
        // each metric is ordered on its own.
        allStatsByTechnology.Sort((a, b) => b.Value.CompareTo(a.Value));
        // With more than four technologies, three named ones are kept and everything else,
        // including any real "Other" group, is summed into one "Other" entry, so the result has at
        // most four keys.
        if (allStatsByTechnology.Count > maxNumberOfElements)
        {
            var maxNumberOfElementsBesidesOthers = maxNumberOfElements - 1;
            var resultGroupedByTechnology =
                allStatsByTechnology.Where(pair => pair.Key != OtherTechnologyName)
                    .Take(maxNumberOfElementsBesidesOthers).ToList();
            // Must walk the same sorted list as the Take above so that the three skipped named
            // entries are exactly the ones kept, and every value lands either in the top three or
            // in "Other".
            var otherPair = ExtractOtherTechnology(allStatsByTechnology, maxNumberOfElementsBesidesOthers);
            resultGroupedByTechnology.Add(otherPair);
            return CreateDictionaryFromKeyValuePairs(resultGroupedByTechnology);
        }

        return CreateDictionaryFromKeyValuePairs(allStatsByTechnology)!;
    }

    private KeyValuePair<string, long> ExtractOtherTechnology(
        IEnumerable<KeyValuePair<string, long>> allTechnologies,
        int maxNumberOfElementsBesidesOthers)
    {
        var amountOfTechnologies = 0;
        long amountForOtherTechnology = 0;
        foreach (var pair in allTechnologies)
        {
            // "Other" entries are always pooled, even ahead of the limit; named entries are pooled
            // once the limit of kept names is reached.
            if (pair.Key == OtherTechnologyName || maxNumberOfElementsBesidesOthers <= amountOfTechnologies)
            {
                amountForOtherTechnology += pair.Value;
            }
            else
            {
                amountOfTechnologies++;
            }
        }

        return new KeyValuePair<string, long>(OtherTechnologyName, amountForOtherTechnology);
    }

    private List<KeyValuePair<K, V2>> TransformPairs<K, V1, V2>(IEnumerable<KeyValuePair<K, V1>> originalPairs,
        Func<V1, V2> transformation)
    {
        return originalPairs
            .Select(pair => new KeyValuePair<K, V2>(pair.Key, transformation(pair.Value)))
            .ToList();
    }

    private static string GetExtensionFromFile(FileInfoEntry file)
    {
        // Handles both backslash and forward-slash separators, so Windows and Unix paths yield the
        // same file name.
        var fileName = file.Path.Split('\\').Last().Split('/').Last();
        var extension = fileName.Split('.').Last().ToLower();
        // A name with no dot splits into itself, so it gets an empty extension. "README" gives "",
        // while ".gitignore" gives "gitignore".
        return fileName.Contains('.') ? extension : string.Empty;
    }


    private static IEnumerable<KeyValuePair<TKey, TValue>> GroupAndAggregate<TElement, TKey, TValue>(
        IEnumerable<TElement> elements,
        Func<TElement, TKey> keySelector,
        Func<IEnumerable<TElement>, TValue> aggregateFunction)
        where TKey : notnull
    {
        return elements.GroupBy(keySelector)
            .Select(group => new KeyValuePair<TKey, TValue>(group.Key, aggregateFunction(group)));
    }

    private static Dictionary<TKey, TValue> GroupAndAggregateAsDictionary<TElement, TKey, TValue>(
        IEnumerable<TElement> elements,
        Func<TElement, TKey> keySelector,
        Func<IEnumerable<TElement>, TValue> aggregateFunction)
        where TKey : notnull
    {
        var grouping = elements.GroupBy(keySelector);
        var groups = grouping.Select(group => new KeyValuePair<TKey, TValue>(group.Key, aggregateFunction(group)));
        return CreateDictionaryFromKeyValuePairs(groups);
    }

    private static Dictionary<TKey, TValue> CreateDictionaryFromKeyValuePairs<TKey, TValue>(
        IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        where TKey : notnull
    {
        var dictionary = new Dictionary<TKey, TValue>();
        foreach (var pair in pairs)
        {
            dictionary.Add(pair.Key, pair.Value);
        }

        return dictionary;
    }

    private static long GetTotalLinesFromLinesCount(IEnumerable<LineCountsEntry> linesCounts) =>
        linesCounts.Sum(lineCount => lineCount.Count);

    private FileGroupStats GetStatsByBinaryKind(FileBinaryKind binaryKind) =>
        new(files.Where(file => file.BinaryKind == binaryKind), linesByFile);
}
