using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Collects the elements created from the analyzed files and writes them arranged.
/// </summary>
public sealed class TSqlOutputWriter
{
    private static readonly UTF8Encoding Utf8NoBom = new(encoderShouldEmitUTF8Identifier: false);
    private readonly IFileSystem fileSystem;
    private readonly TSqlOutputLayout layout;
    private readonly TSqlArrangeLog log;
    private readonly string newLine;
    private readonly string inputDirectory;
    private readonly string outputDirectory;
    /// <summary>
    /// Keyed by target id, with a four digit suffix when another source file already claimed the
    /// id; each value holds the elements of one output file.
    /// </summary>
    private readonly Dictionary<string, List<ArrangedElement>> storage = new();
    /// <summary>
    /// Keeps insertion order so files are written and counted in the order the elements arrived,
    /// which dictionary enumeration does not promise.
    /// </summary>
    private readonly List<string> storageOrder = new();
    /// <summary>
    /// Keyed by the plain target id with no suffix, so every source that defined the same object
    /// ends up in one list for GetDuplicates.
    /// </summary>
    private readonly Dictionary<string, List<ArrangedElement>> sources = new();
    private readonly List<string> sourcesOrder = new();
    /// <summary>
    /// Maps an element key to its position in arranged, so an element written again under the same
    /// key replaces the earlier entry instead of adding one.
    /// </summary>
    private readonly Dictionary<string, int> arrangedIndex = new();
    private readonly List<ArrangedElement> arranged = new();
    /// <summary>
    /// Holds lowercased full paths so two targets differing only in case never share a file on
    /// case-insensitive file systems.
    /// </summary>
    private readonly HashSet<string> usedFileNames = new();
    private readonly List<TSqlProblematicFile> problematicFiles = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlOutputWriter"/> class.
    /// </summary>
    /// <param name="fileSystem">The file system used to write the output.</param>
    /// <param name="log">The log of the conversion.</param>
    /// <param name="newLine">The line break used to write the output.</param>
    /// <param name="inputDirectory">The directory whose files are arranged.</param>
    /// <param name="outputDirectory">The directory in which the arranged files are written.</param>
    public TSqlOutputWriter(IFileSystem fileSystem, TSqlArrangeLog log, string newLine, string inputDirectory, string outputDirectory)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(log);

        this.fileSystem = fileSystem;
        layout = new TSqlOutputLayout(fileSystem.Path);
        this.log = log;
        this.newLine = newLine;
        this.inputDirectory = inputDirectory;
        this.outputDirectory = outputDirectory;
    }

    /// <summary>
    /// Gets every written element in the order they were written.
    /// </summary>
    public IReadOnlyList<ArrangedElement> Arranged => arranged;

    /// <summary>
    /// Gets the items neither arranged nor written because they were too large and unsafe to
    /// parse as T-SQL (see <see cref="Quarantine"/>). Reported as problematic files.
    /// </summary>
    public IReadOnlyList<TSqlProblematicFile> ProblematicFiles => problematicFiles;

    /// <summary>
    /// Gets the number of stored files that hold an object placed in a synthetic default
    /// database, per database.
    /// </summary>
    public IReadOnlyDictionary<string, int> DatabaseLessObjectCounts
    {
        get
        {
            // Only the first element that uses the synthetic default database counts per stored
            // file, so a file with several such objects adds one to its database.
            IOrderedEnumerable<IGrouping<string, ArrangedElement>> databases = storageOrder
                .Select(id => storage[id].FirstOrDefault(element => element.UsesSyntheticDefaultDatabase))
                .OfType<ArrangedElement>()
                .GroupBy(element => element.Database, StringComparer.OrdinalIgnoreCase)
                .OrderBy(group => group.Key, StringComparer.OrdinalIgnoreCase);

            Dictionary<string, int> counts = new(StringComparer.OrdinalIgnoreCase);
            foreach (IGrouping<string, ArrangedElement> database in databases)
            {
                counts[database.Key] = database.Count();
            }

            return counts;
        }
    }

    /// <summary>
    /// Gets the objects created from several distinct files.
    /// </summary>
    /// <returns>The duplicated objects with the conflicting relative paths.</returns>
    public IReadOnlyList<TSqlDuplicateObject> GetDuplicates()
    {
        var duplicated = new List<TSqlDuplicateObject>();
        foreach (var id in sourcesOrder)
        {
            var elements = sources[id];
            // Several elements from the same source are not a duplicate; only two or more distinct
            // source paths are.
            var files = elements.Select(element => element.Source).Distinct(StringComparer.Ordinal).ToList();
            if (files.Count < 2)
            {
                continue;
            }

            var first = elements[0];
            var paths = files
                .Select(source => fileSystem.Path.GetRelativePath(inputDirectory, source))
                .ToList();
            duplicated.Add(new TSqlDuplicateObject(first.Database, first.Schema, first.ObjectFolder, first.ObjectName, paths));
        }

        return duplicated;
    }

    /// <summary>
    /// Stores elements without writing them.
    /// </summary>
    /// <param name="elements">The elements.</param>
    public void Store(IEnumerable<ArrangedElement> elements)
    {
        ArgumentNullException.ThrowIfNull(elements);

        foreach (ArrangedElement element in elements)
        {
            Store(element);
        }
    }

    /// <summary>
    /// Writes an unrecognized file without analyzing it.
    /// </summary>
    /// <param name="arrangement">The arrangement of the file.</param>
    public void WriteUnknown(TSqlFileArrangement arrangement)
    {
        ArgumentNullException.ThrowIfNull(arrangement);

        // A source name with no extension is kept whole as the stem.
        var stem = GetFileStem(arrangement.Source);
        var element = new ArrangedElement(arrangement.Source)
        {
            ObjectName = stem,
            Code = arrangement.Text,
            Destination = outputDirectory,
            ObjectType = "unknown_type",
            ObjectFolder = "unknown_type",
            Errors = arrangement.ParseErrors,
            PrintPrecedence = PrintPrecedence.First
        };

        var directory = fileSystem.Path.Combine(outputDirectory, "unarranged_files", element.ObjectFolder);
        fileSystem.Directory.CreateDirectory(directory);
        var file = GetUniqueFileName(fileSystem.Path.Combine(directory, TSqlPathSegment.Sanitize(stem.ToLowerInvariant()) + ".sql"));
        // Unknown files always use PrintPrecedence.First, so the index is never advanced and the
        // file is overwritten rather than appended.
        var uniqueId = 0;
        WriteElement(GetTargetId(element), file, element, ref uniqueId);
    }

    /// <summary>
    /// Moves an item that could not be arranged and is too large and unsafe to parse as T-SQL
    /// into <c>unarranged_files/problematic/</c> with a <c>.sql.problematic</c> extension, so the
    /// conversion does not pick it up.
    /// </summary>
    /// <param name="arrangement">The arrangement of the file.</param>
    public void Quarantine(TSqlFileArrangement arrangement)
    {
        ArgumentNullException.ThrowIfNull(arrangement);

        var stem = GetFileStem(arrangement.Source);
        var directory = fileSystem.Path.Combine(outputDirectory, "unarranged_files", "problematic");
        fileSystem.Directory.CreateDirectory(directory);
        // Quarantined names share usedFileNames with arranged files, so a clash gets a numeric
        // suffix instead of overwriting.
        var file = GetUniqueFileName(fileSystem.Path.Combine(directory, TSqlPathSegment.Sanitize(stem.ToLowerInvariant()) + ".sql.problematic"));
        fileSystem.File.WriteAllText(file, arrangement.Text, Utf8NoBom);

        var writtenAs = fileSystem.Path.GetRelativePath(outputDirectory, file);
        problematicFiles.Add(new TSqlProblematicFile(arrangement.RelativePath, arrangement.LineCount, writtenAs));
        log.Log(LogLevel.Warning, $"Skipped '{fileSystem.Path.GetFileName(arrangement.Source)}' ({arrangement.LineCount} lines): could not be arranged and is too large to parse safely " +
            $"(likely a generated database dump with no GO batch separators). Written as '{fileSystem.Path.GetFileName(file)}' and excluded from conversion.");
    }

    /// <summary>
    /// Writes every stored element.
    /// </summary>
    /// <param name="cancellationToken">The token used to cancel the conversion.</param>
    public void WriteStored(CancellationToken cancellationToken)
    {
        foreach (var fileKey in storageOrder)
        {
            cancellationToken.ThrowIfCancellationRequested();
            WriteTarget(fileKey);
        }
    }

    private static string GetTargetId(ArrangedElement element)
    {
        return $"{element.Database}.{element.Schema}.{element.ObjectFolder}.{element.ObjectName}";
    }

    private static string GetElementKey(string fileKey, ref int index, ArrangedElement element)
    {
        if (element.PrintPrecedence == PrintPrecedence.First)
        {
            // First-precedence elements share one key per file and type, so a later one replaces
            // the earlier entry in Arranged; the others take a running index and stay distinct.
            return $"{fileKey}_{element.ObjectType}_{element.PrintPrecedence}";
        }

        return $"{fileKey}_{element.ObjectType}_{element.PrintPrecedence}_{index++}";
    }

    private void Store(ArrangedElement element)
    {
        var id = GetTargetId(element);
        var suffix = 1;
        List<ArrangedElement> group;
        while (true)
        {
            // The first group keeps the bare id; later sources get suffixes 0002, 0003 and so on,
            // for example "db.dbo.tables.t_0002".
            var key = suffix == 1 ? id : $"{id}_{suffix:0000}";
            if (!storage.TryGetValue(key, out group!))
            {
                storage[key] = [element];
                storageOrder.Add(key);
                break;
            }

            // Elements join a group only when they come from the same source as its first element;
            // any other source moves on to the next suffix.
            if (string.Equals(group[0].Source, element.Source, StringComparison.Ordinal))
            {
                group.Add(element);
                break;
            }

            suffix++;
        }

        if (!sources.TryGetValue(id, out var elements))
        {
            elements = [];
            sources[id] = elements;
            sourcesOrder.Add(id);
        }

        elements.Add(element);
    }

    private void WriteTarget(string fileKey)
    {
        // Sorting before layout makes elements[0] the element that decides the directory and file
        // name.
        var elements = ArrangedElementSorter.Sort(storage[fileKey]);
        var uniqueId = 0;
        var (directory, file) = layout.GetTarget(elements[0]);
        fileSystem.Directory.CreateDirectory(directory);
        // Called once per stored file, so all elements of that file go to the same unique name.
        var targetFile = GetUniqueFileName(file);

        foreach (var element in elements)
        {
            WriteElement(fileKey, targetFile, element, ref uniqueId);
        }
    }

    private void WriteElement(string fileKey, string targetFile, ArrangedElement element, ref int uniqueId)
    {
        var key = GetElementKey(fileKey, ref uniqueId, element);
        log.Log(LogLevel.Information, $"Splitting {element.ObjectName} {element.ObjectType}: STARTED");

        if (arrangedIndex.TryGetValue(key, out var existing))
        {
            // Counts how many times this key was written, carrying the count over from the
            // replaced element.
            element.Duplicated = arranged[existing].Duplicated + 1;
            arranged[existing] = element;
        }
        else
        {
            arrangedIndex[key] = arranged.Count;
            arranged.Add(element);
        }

        var code = WithLineEnd(element.Code);
        // A first-precedence element truncates the file and the rest append to it, so the sort
        // order must put it first or earlier appended code is lost.
        if (element.PrintPrecedence == PrintPrecedence.First)
        {
            fileSystem.File.WriteAllText(targetFile, code, Utf8NoBom);
        }
        else
        {
            fileSystem.File.AppendAllText(targetFile, code, Utf8NoBom);
        }

        log.Log(LogLevel.Information, $"Splitting {element.ObjectName} {element.ObjectType}: DONE");
    }

    private string WithLineEnd(string code)
    {
        // Code that already ends in "\n" is left as is, so a trailing "\r\n" is kept and no blank
        // line is added.
        return code.EndsWith('\n') ? code : code + newLine;
    }

    private string GetUniqueFileName(string targetFile)
    {
        if (usedFileNames.Add(targetFile.ToLowerInvariant()))
        {
            return targetFile;
        }

        var directory = fileSystem.Path.GetDirectoryName(targetFile) ?? string.Empty;
        var name = fileSystem.Path.GetFileNameWithoutExtension(targetFile);
        var extension = fileSystem.Path.GetExtension(targetFile);

        // Numbering starts at 2 and is padded to four digits: "t.sql" becomes "t0002.sql", then
        // "t0003.sql".
        var suffix = 2;
        string uniqueFile;
        do
        {
            uniqueFile = fileSystem.Path.Combine(directory, $"{name}{suffix:0000}{extension}");
            suffix++;
        }
        while (!usedFileNames.Add(uniqueFile.ToLowerInvariant()));

        return uniqueFile;
    }

    private string GetFileStem(string file)
    {
        var fileName = fileSystem.Path.GetFileName(file);
        var extension = fileSystem.Path.GetExtension(file);

        return string.IsNullOrEmpty(extension)
            ? fileName
            : fileName.Substring(0, fileName.Length - extension.Length);
    }
}
