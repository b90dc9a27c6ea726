/*
 * Builds a whole summary of a code model in the constructor. It produces totals for files,
 * kilobytes and lines, file counts per extension, and top lists of files, kilobytes and lines per
 * technology, along with stats for text, binary and unknown files. Line counts are read first and
 * summed per key into linesByFile, which every FileGroupStats built later looks up. When a ranking
 * has more than four entries, it keeps the three largest and folds the remainder into one "Other"
 * entry.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Common.BundleUtils.SummaryInfo;

public class SummaryInfoGenerator
{
    /// <summary>
    /// Label for the folded remainder. A technology group that already has this name is left out of
    /// TotalTechnologies and is merged into the remainder whenever a list is trimmed.
    /// </summary>
    private const string OtherTechnologyName = "Other";
    private readonly IEnumerable<FileInfoEntry> files;
    private readonly IDictionary<string, long> linesByFile;

    public long TotalFiles { get; }
    public long TotalKilobytes { get; }
    public long TotalLines { get; }
    public int TotalTechnologies { get; private set; }

    public Dictionary<string, int> FileCountByExtension { get; }
    public FileGroupStats ContentFilesStats { get; }
    public FileGroupStats BinaryFilesStats { get; }
    public FileGroupStats UnknownFilesStats { get; }
    public Dictionary<string, long> TopKilobytesByTechnology { get; private set; }
    public Dictionary<string, long> TopFilesByTechnology { get; private set; }
    public Dictionary<string, long> TopLinesByTechnology { get; private set; }

    public SummaryInfoGenerator(ICodeModelReader codeModelReader)
    {
        var lineCounts = codeModelReader.ReadLineCounts();
        // Line-count entries can repeat a file id, and grouping sums them: entries of 10 and 5
        // lines for one id give 15. Grouping also yields the unique keys that Dictionary.Add
        // requires.
        linesByFile = GroupAndAggregateAsDictionary(lineCounts, linesCountEntry => linesCountEntry.FileId, GetTotalLinesFromLinesCount);

        files = codeModelReader.ReadFileEntries();
        TotalFiles = files.Count();
        TotalKilobytes = Convert.ToInt64(files.Select(file => (double)file.Bytes / 1024).Sum());
        // Summed over every line-count entry directly, so entries whose key no FileGroupStats ever
        // looks up still count here.
        TotalLines = lineCounts.Sum(lineCountEntry => lineCountEntry.Count);

        FileCountByExtension = ComputeFileCountsByExtension();
        ComputeTopStatsByTechnology();

        ContentFilesStats = GetStatsByBinaryKind(FileBinaryKind.Text);
        BinaryFilesStats = GetStatsByBinaryKind(FileBinaryKind.Binary);
        UnknownFilesStats = GetStatsByBinaryKind(FileBinaryKind.Unknown);
    }

    private Dictionary<string, int> ComputeFileCountsByExtension()
    {
        const int MaxNumberOfExtensions = 4; // 3 shown individually plus one for the rest
        var pairsSortedDesc = GroupAndAggregate(files, GetExtensionFromFile, filesGroup => filesGroup.Count()).ToList()
        .OrderByDescending(pair => pair.Value)
        .ToList();
        List<KeyValuePair<string, int>> extensionsWithOther;
        // Exactly four extensions are kept as they are. With more, counts 9, 7, 5, 2, 1 become the
        // top three plus Other = 3. Extensions are lowercased and so can never equal "Other",
        // which means the added key cannot clash.
        if(pairsSortedDesc.Count > MaxNumberOfExtensions)
        {
            var sumOfRest = pairsSortedDesc.Skip(3).Sum(pair => pair.Value);
            extensionsWithOther = pairsSortedDesc.Take(3).ToList();
            extensionsWithOther.Add(new KeyValuePair<string, int>(OtherTechnologyName, sumOfRest));
        }
        else
        {
            extensionsWithOther = pairsSortedDesc;
        }

        return CreateDictionaryFromKeyValuePairs(extensionsWithOther);
    }

    private void ComputeTopStatsByTechnology()
    {
        // GroupAndAggregate is lazy, so this sequence is regrouped and its FileGroupStats rebuilt
        // on each of the four enumerations below.
        var allStatsByTechnology = GroupAndAggregate(files, file => file.Technology, fileGroup => new FileGroupStats(fileGroup, linesByFile));
        TotalTechnologies = allStatsByTechnology.Count(pair => pair.Key != OtherTechnologyName);

        const int MaxNumberOfTechnologies = 4; // 3 shown individually plus one for the rest
        // Each TransformPairs call returns a new list, which GetTopStatsByTechnology sorts in
        // place without touching the other two.
        var statsByTechnologyWithFilesCount = TransformPairs(allStatsByTechnology, stats => stats.Count);
        var statsByTechnologyWithKilobytesCount = TransformPairs(allStatsByTechnology, stats => stats.Kilobytes);
        var statsByTechnologyWithLinesCount = TransformPairs(allStatsByTechnology, stats => stats.Lines);

        TopFilesByTechnology = GetTopStatsByTechnology(statsByTechnologyWithFilesCount, MaxNumberOfTechnologies);
        TopKilobytesByTechnology = GetTopStatsByTechnology(statsByTechnologyWithKilobytesCount, MaxNumberOfTechnologies);
        TopLinesByTechnology = GetTopStatsByTechnology(statsByTechnologyWithLinesCount, MaxNumberOfTechnologies);
    }

    private Dictionary<string, long> GetTopStatsByTechnology(List<KeyValuePair<string, long>> allStatsByTechnology, int maxNumberOfElements)
    {
        // Sorts descending by value. List.Sort is not stable, so tied entries can come out in
        // either order at the cutoff.
        allStatsByTechnology.Sort((a, b) => b.Value.CompareTo(a.Value));
        // With a maximum of 4, Go 10, Other 8, Java 6, C# 4, Rust 2 become Go, Java, C# and Other
        // = 8 + 2 = 10. An existing Other entry never takes one of the three named slots.
        if (allStatsByTechnology.Count > maxNumberOfElements)
        {
            var maxNumberOfElementsBesidesOthers = maxNumberOfElements - 1;
            var statsByTechnology = allStatsByTechnology.Where(pair => pair.Key != OtherTechnologyName).Take(maxNumberOfElementsBesidesOthers).ToList();

            var otherTechnology = ExtractOtherTechnology(allStatsByTechnology, maxNumberOfElementsBesidesOthers);
            statsByTechnology.Add(otherTechnology);
            return CreateDictionaryFromKeyValuePairs(statsByTechnology);
        }

        return CreateDictionaryFromKeyValuePairs(allStatsByTechnology);
    }

    private KeyValuePair<string, long> ExtractOtherTechnology(IEnumerable<KeyValuePair<string, long>> allTechnologies, int maxNumberOfElementsBesidesOthers)
    {
        int numberOfTechnologiesFound = 0;
        long otherStatsSum = 0;

        // Walks the sorted list so that the first non-Other entries it skips are the same ones
        // Take picked. Every Other entry and every later entry is summed.
        foreach (var technology in allTechnologies)
        {
            if (technology.Key == OtherTechnologyName || maxNumberOfElementsBesidesOthers <= numberOfTechnologiesFound)
            {
                otherStatsSum += technology.Value;
            }
            else
            {
                numberOfTechnologiesFound++;
            }
        }

        return new KeyValuePair<string, long>(OtherTechnologyName, otherStatsSum);
    }

    private List<KeyValuePair<K, V2>> TransformPairs<K, V1, V2>(IEnumerable<KeyValuePair<K, V1>> originalPairs, Func<V1, V2> transformation)
    {
        return originalPairs.Select(pair => new KeyValuePair<K, V2>(pair.Key, transformation(pair.Value))).ToList();
    }

    private static string GetExtensionFromFile(FileInfoEntry file)
    {
        // Takes the part after the last backslash or slash, then the text after its last dot:
        // "src\lib/Foo.CS" gives "cs" and "archive.tar.gz" gives "gz".
        string fileName = file.Path.Split('\\').Last().Split('/').Last();
        string extension = fileName.Split('.').Last();

        // With no dot, the split returns the whole name, so "Makefile" yields an empty extension,
        // while ".gitignore" yields "gitignore" and "foo." yields empty.
        return fileName != extension ? extension.ToLower() : string.Empty;
    }

    private static IEnumerable<KeyValuePair<TKey, TValue>> GroupAndAggregate<TElement, TKey, TValue>(
        IEnumerable<TElement> elements,
        Func<TElement, TKey> keySelector,
        Func<IEnumerable<TElement>, TValue> aggregateFunction)
    {
        return elements.GroupBy(keySelector)
            .Select(group => new KeyValuePair<TKey, TValue>(group.Key, aggregateFunction(group)));
    }

    private static Dictionary<TKey, TValue> GroupAndAggregateAsDictionary<TElement, TKey, TValue>(
        IEnumerable<TElement> elements,
        Func<TElement, TKey> keySelector,
        Func<IEnumerable<TElement>, TValue> aggregateFunction)
    {
        var groupedPairs = 
            elements.GroupBy(keySelector)
            .Select(group => new KeyValuePair<TKey, TValue>(group.Key, aggregateFunction(group)));

        return CreateDictionaryFromKeyValuePairs(groupedPairs);
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so callers pass keys that are already unique,
    /// either from GroupBy or with Other added once.
    /// </summary>
    private static Dictionary<TKey, TValue> CreateDictionaryFromKeyValuePairs<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
    {
        var dictionary = new Dictionary<TKey, TValue>();
        foreach (var pair in pairs)
        {
            dictionary.Add(pair.Key, pair.Value);
        }
        return dictionary;
    }

    private static long GetTotalLinesFromLinesCount(IEnumerable<LineCountsEntry> linesCounts)
    {
        return linesCounts.Sum(lineCount => lineCount.Count);
    }

    private FileGroupStats GetStatsByBinaryKind(FileBinaryKind binaryKind)
    {
        // Where is lazy, so FileGroupStats filters the files again for each of its three totals.
        return new FileGroupStats(files.Where(file => file.BinaryKind == binaryKind), linesByFile);
    }
}
