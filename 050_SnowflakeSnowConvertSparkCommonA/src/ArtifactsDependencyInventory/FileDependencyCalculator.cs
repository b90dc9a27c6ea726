/*
 * Resolves user-defined imports to the input files they name, then reports which files a given
 * source file depends on. The constructor does all matching up front. It sorts user-defined
 * imports by dotted name, matches each name against the project-prefixed path segments of the
 * input files, and indexes the imports by the file that contains them. Compute filters that table
 * down to one source file's imports and merges import names that resolve to the same target. It
 * then records each edge in the supplied DependencyGraph and yields one dependency per target,
 * with the import locations.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.IO.Abstractions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class FileDependencyCalculator
{
    /// <summary>
    /// Key is an import's dotted FullName. Value is the input file it resolved to, plus every
    /// distinct user-defined usage of that exact name from any source file.
    /// </summary>
    private readonly IDictionary<string, (FileInventoryItem inventoryItem, ICollection<ImportUsagesInventoryItem> matchedImports)> filesCalledInOtherFiles;
    /// <summary>
    /// Normalized FileId of a source file, mapped to the user-defined import usages found in that
    /// file, in inventory order.
    /// </summary>
    private readonly IDictionary<string, ICollection<ImportUsagesInventoryItem>> filesWithUserDefinedImports;
    private const string Dot = ".";
    private readonly ISmaLogger? logger;
    private readonly IFileSystem fileSystem;

    /// <summary>
    /// Both tables are built here, so a calculator reflects the inventories as given at
    /// construction; a null fileSystem falls back to the real file system.
    /// </summary>
    public FileDependencyCalculator(IEnumerable<FileInventoryItem> inputFilesInventory, IEnumerable<ImportUsagesInventoryItem> importUsagesInventory, IFileSystem? fileSystem = null, ISmaLogger? logger = null)
    {
        this.logger = logger;
        this.fileSystem = fileSystem ?? new FileSystem();
        filesCalledInOtherFiles = new Dictionary<string, (FileInventoryItem, ICollection<ImportUsagesInventoryItem> matchedImports)>();
        filesWithUserDefinedImports = new Dictionary<string, ICollection<ImportUsagesInventoryItem>>();
        LoadMatchedImportsInformation(importUsagesInventory, inputFilesInventory);
        LoadImportsByFile(importUsagesInventory);
    }

    public IEnumerable<Contracts.Assessment.CsvInventories.ArtifactDependencyInventory.ArtifactDependency> Compute(string sourceFile,
        DependencyGraph dependencyGraph)
    {
        var fileInventoryItem = Enumerable.Empty<Contracts.Assessment.CsvInventories.ArtifactDependencyInventory.ArtifactDependency>();
        // The lookup keys were normalized when the table was built, so sourceFile is normalized
        // the same way before the lookup.
        var normalizedSourceFile = sourceFile.NormalizePath();
        // A file with no user-defined imports yields an empty sequence.
        if (filesWithUserDefinedImports.ContainsKey(normalizedSourceFile))
        {
            var filesWithUserDefined = filesWithUserDefinedImports[normalizedSourceFile];
            // The query is deferred, so GenerateFileArtifactDependency, and with it
            // AddRelationship and error logging, runs only when the result is enumerated, and
            // again on each enumeration. An entry is kept when one of its usages comes from
            // sourceFile and its name is among the names this file imports.
            fileInventoryItem = filesCalledInOtherFiles.Where(matched =>
                    matched.Value.matchedImports.Any(importUsage =>
                        importUsage.FileId.NormalizePath() == sourceFile.NormalizePath())
                    && filesWithUserDefined.Any(c => c.FullName == matched.Key))
                .GroupBy(grouped => grouped.Value.inventoryItem.Element)
                .Select(g => GenerateFileArtifactDependency(g, sourceFile, dependencyGraph))
                .Where(artifact => artifact != null);
        }

        return fileInventoryItem;
    }

    private Contracts.Assessment.CsvInventories.ArtifactDependencyInventory.ArtifactDependency? GenerateFileArtifactDependency(IGrouping<string, KeyValuePair<string, (FileInventoryItem inventoryItem, ICollection<ImportUsagesInventoryItem> matchedImports)>> groupedInformation, string sourceFile, DependencyGraph dependencyGraph)
    {
        // Every entry in a group shares the same target Element, so the first one supplies the
        // file metadata.
        var fileInventoryInformation = groupedInformation.First().Value.inventoryItem;
        try
        {
            var arguments = CreateArgumentsDictionary(fileInventoryInformation);
            // Usages of the same name from other source files share the list, so they are filtered
            // back to sourceFile. CellId is ordered as a string, so "10" sorts before "2".
            var locations = groupedInformation
                .SelectMany(group => group.Value.matchedImports)
                .Where(flattened => flattened.FileId.NormalizePath() == sourceFile.NormalizePath())
                .Select(item => new Contracts.ArtifactsDependency.Location { CellId = item.CellId.ToString(), Line = item.Line })
                .OrderBy(a => a.CellId)
                .ThenBy(a => a.Line);
            var parsed = fileInventoryInformation.ParseResult == ParseResult.PARSE;
            // A target that failed to parse is still reported, but as PROCESSING_ERROR rather than
            // NOT_USED.
            var nodeStatus = parsed ? DependencyStatus.NOT_USED : DependencyStatus.PROCESSING_ERROR;
            dependencyGraph.AddRelationship(sourceFile,groupedInformation.Key);
            return new(groupedInformation.Key, DependencyType.FILE, arguments, nodeStatus, locations, parsed);
        }
        catch (Exception error)
        {
            var problemMessage = $"Error processing the user code file dependency '{fileInventoryInformation.Element}': {error.Message}";
            logger?.LogErrorInLevel(SnowConvertLevelInformation.Level.FUNCTIONAL, problemMessage);
            return null;
        }
    }

    private void LoadImportsByFile(IEnumerable<ImportUsagesInventoryItem> importUsagesInventory)
    {
        var userDefinedOrigin = SparkCommon.Utils.Enums.Origin.UserDefined.ToString();
        foreach (var importItem in importUsagesInventory.Where(importItem => importItem.Origin == userDefinedOrigin))
        {
            var normalizedFileId = importItem.FileId.NormalizePath();
            // The first import seen for a file creates its list; later ones append to it.
            if (!filesWithUserDefinedImports.TryAdd(normalizedFileId, new List<ImportUsagesInventoryItem> { importItem }))
            {
                filesWithUserDefinedImports[normalizedFileId].Add(importItem);
            }
        }
    }

    private static Dictionary<string, string> CreateArgumentsDictionary(FileInventoryItem fileInventoryInformation)
    {
        var arguments = new Dictionary<string, string>
        {
            ["extension"] = fileInventoryInformation.Extension,
            ["technology"] = fileInventoryInformation.Technology.ToString(),
            ["bytes"] = fileInventoryInformation.Bytes,
            ["characterLength"] = fileInventoryInformation.CharacterLenght,
            ["linesOfCode"] = fileInventoryInformation.LinesOfCode,
            ["parseResult"] = fileInventoryInformation.ParseResult.ToString()
        };
        return arguments;
    }

    private void LoadMatchedImportsInformation(IEnumerable<ImportUsagesInventoryItem> importUsagesInventory,
        IEnumerable<FileInventoryItem> inputFilesInventory)
    {
        var userDefinedOrigin = SparkCommon.Utils.Enums.Origin.UserDefined.ToString();
        // Sorting places a matched name directly before longer names that extend it, which is what
        // the lastMatch shortcut below relies on.
        var sortedUserDefinedImports =
            importUsagesInventory.Where((ImportUsagesInventoryItem importItem) => importItem.Origin == userDefinedOrigin)
                .OrderBy(importItem => importItem.FullName);
        // Holds the most recently resolved name and its file. Only that one match is remembered,
        // so a prefixed name that follows a different match is looked up again.
        var lastMatch = "-1";
        FileInventoryItem? matchedInputFile = null;
        foreach (var importItem in sortedUserDefinedImports)
        {
            try
            {
                // A name already in the table only gains this usage, unless List.Contains (item
                // Equals) finds it already present.
                if (filesCalledInOtherFiles.ContainsKey(importItem.FullName))
                {
                    var matchedFileNoDuplicated = filesCalledInOtherFiles[importItem.FullName].matchedImports.Contains(importItem);
                    if (matchedFileNoDuplicated)
                        continue;

                    filesCalledInOtherFiles[importItem.FullName].matchedImports.Add(importItem);
                    continue;
                }

                var importUsages = new List<ImportUsagesInventoryItem> { importItem };
                // After "proj.utils" matched, "proj.utils.helper" starts with "proj.utils." and
                // reuses the same file without scanning the inventory.
                if (importItem.FullName.StartsWith(lastMatch + Dot))
                {
                    filesCalledInOtherFiles.Add(importItem.FullName, (matchedInputFile, importUsages));
                    continue;
                }

                var matchedFile = GetFileItem(importItem.FullName, inputFilesInventory);

                // An unresolved name is logged and lastMatch is left unchanged, so names extending
                // it are each looked up on their own.
                if (matchedFile == null)
                {
                    var problemMessage = $"Processing the following import '{importItem.Element}' file where not found.";
                    logger?.LogErrorInLevel(SnowConvertLevelInformation.Level.FUNCTIONAL, problemMessage);
                    continue;
                }

                filesCalledInOtherFiles.Add(importItem.FullName, (matchedFile, importUsages));
                lastMatch = importItem.FullName;
                matchedInputFile = matchedFile;
            }
            catch (Exception error)
            {
                // Errors are caught per import so one bad entry does not stop the rest from
                // loading.
                var problemMessage = $"Error processing the following import '{importItem.Element}': {error.Message}";
                logger?.LogErrorInLevel(SnowConvertLevelInformation.Level.FUNCTIONAL, problemMessage);
            }
        }
    }

    /// <summary>
    /// Returns the first input file whose segments equal the import's leading segments; the
    /// comparison is ordinal and case-sensitive.
    /// </summary>
    private FileInventoryItem? GetFileItem(string importFullName, IEnumerable<FileInventoryItem> inputFileInventory)
    {
        FileInventoryItem? fileItemFound = null;
        foreach (var inputFile in inputFileInventory)
        {
            var FilepathArray = GetFileNameArray(inputFile);
            var namesToCompare = importFullName.Split(Dot);
            // We can have subclasses of subclasses inside a file Python.SubClass1.SubClass since we only have the project Python this would fail, so we need to delete the others.
            while (namesToCompare.Length > FilepathArray.Length)
                namesToCompare = namesToCompare.Take(namesToCompare.Length - 1).ToArray();

            if (namesToCompare.SequenceEqual(FilepathArray))
            {
                fileItemFound = inputFile;
                break;
            }
        }

        return fileItemFound;
    }

    private string[] GetFileNameArray(FileInventoryItem inputFile)
    {
        var normalizedPath = inputFile.Element.NormalizePath();

        var directorySeparator = '\\';

        // Dots become separators and the last segment is dropped. With ProjectId "proj" and
        // Element utils\helper.py this gives proj, utils, helper, py and then proj, utils, helper.
        // Dots in folder names also split, and a file without an extension loses its own name
        // instead.
        return normalizedPath.Replace(Dot, directorySeparator.ToString()).Split(directorySeparator)
            .Prepend(inputFile.ProjectId).ToArray()[..^1];
    }
}
