/*
 * Arrange resolves both folders to full paths, requires the input folder to exist, and collects
 * every .sql file beneath it in a fixed order. Script files are copied unchanged to the same
 * relative place under the output. The remaining files are arranged in parallel by one shared
 * TSqlFileArranger, and each result is then routed in file order to a single TSqlOutputWriter that
 * stores elements, writes unknown content or quarantines the file. After the writer flushes its
 * stored elements, the method gathers database-less counts, duplicates and per-type counts, writes
 * a placeholders file and timestamped reports, and returns them all in a TSqlArrangeOutcome.
 */
using System.IO.Abstractions;
using System.Runtime.ExceptionServices;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Arranges T-SQL sources: copies script files verbatim and groups object
/// definitions by database, schema, object type and object name.
/// </summary>
public sealed class TSqlCodeArranger : ITSqlCodeArranger
{
    private readonly IFileSystem fileSystem;
    private readonly ILogger<TSqlCodeArranger> logger;
    /// <summary>
    /// Supplies the clock for the run log and for the timestamp shared by the report file names.
    /// </summary>
    private readonly TimeProvider timeProvider;

    /// <summary>
    /// Falls back to the system clock.
    /// </summary>
    public TSqlCodeArranger(IFileSystem fileSystem, ILogger<TSqlCodeArranger> logger) :
        this(fileSystem, logger, TimeProvider.System)
    {
    }

    public TSqlCodeArranger(IFileSystem fileSystem, ILogger<TSqlCodeArranger> logger,
        TimeProvider timeProvider)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(timeProvider);
        this.fileSystem = fileSystem;
        this.logger = logger;
        this.timeProvider = timeProvider;
    }

    public TSqlArrangeOutcome Arrange(string inputDirectory, string outputDirectory,
        TSqlArrangeOptions options, CancellationToken cancellationToken = default)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(inputDirectory);
        ArgumentException.ThrowIfNullOrWhiteSpace(outputDirectory);
        ArgumentNullException.ThrowIfNull(options);

        // Full paths give a fixed root for the relative-path calculations and the escape check
        // done while copying scripts.
        var input = fileSystem.Path.GetFullPath(inputDirectory);
        var output = fileSystem.Path.GetFullPath(outputDirectory);
        if (!fileSystem.Directory.Exists(input))
            throw new DirectoryNotFoundException($"The input folder '{input}' does not exist.");

        var log = new TSqlArrangeLog(logger, timeProvider);
        log.Log(LogLevel.Information, $"Arranging {options.Flavor} code from '{input}' into '{output}'");
        // The output folder exists before any script copy or writer output.
        fileSystem.Directory.CreateDirectory(output);

        // Materialized once and split into script and source files; InputFileCount reports both
        // kinds together.
        var files = EnumerateSqlFiles(input);
        var scriptFiles = files.Where(TSqlScriptFile.IsScriptFile).ToList();
        var sourceFiles = files.Where(file => !TSqlScriptFile.IsScriptFile(file)).ToList();
        // Scripts are copied one at a time before any arranging. A cancellation between files
        // leaves the earlier copies in place.
        foreach (var file in scriptFiles)
        {
            cancellationToken.ThrowIfCancellationRequested();
            CopyScriptFile(input, output, file, log);
        }

        // Holds one result per source file at that file's index, so the loop below handles files
        // in enumeration order even though arranging ran in parallel.
        var arrangements = ArrangeFiles(sourceFiles, input, output, options, log, cancellationToken);
        var writer = new TSqlOutputWriter(fileSystem, log, options.NewLine, input, output);
        var fileErrors = new List<TSqlFileError>();
        foreach (var arrangement in arrangements)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Each arrangement's own messages are replayed into the shared log here, on this
            // single thread.
            log.Log(arrangement.Log);
            switch (arrangement.Kind)
            {
                case TSqlFileArrangementKind.Elements:
                    writer.Store(arrangement.Elements);
                    break;
                case TSqlFileArrangementKind.Unknown:
                    writer.WriteUnknown(arrangement);
                    break;
                // Any kind other than Elements or Unknown is quarantined.
                default:
                    writer.Quarantine(arrangement);
                    break;
            }

            // The error is recorded apart from the kind, so a file whose elements were stored or
            // written can still appear in FileErrors.
            if (arrangement.ErrorKind is { } kind)
            {
                fileErrors.Add(new TSqlFileError(arrangement.RelativePath, kind, arrangement.ErrorMessages));
            }
        }

        // The writer's counts, duplicates and Arranged list are read only after this flush of
        // every stored element.
        writer.WriteStored(cancellationToken);
        var databaseLess = writer.DatabaseLessObjectCounts;
        var duplicates = writer.GetDuplicates();
        var objectCounts = CountByType(writer.Arranged);
        var placeholders = WritePlaceholders(output, databaseLess);
        TSqlArrangeSummary.LogDatabaseLessObjects(log, databaseLess);
        TSqlArrangeSummary.LogDuplicates(log, duplicates);
        TSqlArrangeSummary.LogProblematicFiles(log, writer.ProblematicFiles);
        TSqlArrangeSummary.LogInventory(log, objectCounts, writer.ProblematicFiles.Count);
        var reports = WriteReports(output, options, writer.Arranged, log);
        return new TSqlArrangeOutcome
        {
            Flavor = options.Flavor,
            InputFileCount = files.Count,
            ScriptFileCount = scriptFiles.Count,
            ObjectCount = writer.Arranged.Count,
            ObjectCountsByType = objectCounts,
            DatabaseLessObjectCounts = databaseLess,
            Placeholders = placeholders,
            Duplicates = duplicates,
            ProblematicFiles = writer.ProblematicFiles,
            FileErrors = fileErrors,
            ReportsDirectory = reports.directory,
            ArrangeReportFile = reports.arrangeReport,
            ArrangeErrorsFile = reports.errorsReport,
            ArrangeLogFile = reports.log
        };
    }

    /// <summary>
    /// Keeps the keys other than defaultdb (any casing) and sorts them case-insensitively; for
    /// example, keys defaultdb, Sales and archive give archive, Sales. When nothing remains, no
    /// file is written and the empty list is returned.
    /// </summary>
    private IReadOnlyList<string> WritePlaceholders(string output,
        IReadOnlyDictionary<string, int> databaseLess)
    {
        var databases = databaseLess.Keys
            .Where(database => !database.Equals("defaultdb",
                StringComparison.OrdinalIgnoreCase))
            .OrderBy(database => database, StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (databases.Count == 0) return databases;

        fileSystem.Directory.CreateDirectory(output);
        // UTF8Encoding(false) writes the JSON without a byte-order mark.
        fileSystem.File.WriteAllText(
            fileSystem.Path.Combine(output, "database-placeholders.json"),
            TSqlPlaceholdersFile.Serialize(databases),
            new System.Text.UTF8Encoding(false));
        return databases;
    }

    private (string directory, string arrangeReport, string errorsReport, string log) WriteReports(
        string output, TSqlArrangeOptions options, IReadOnlyList<ArrangedElement> arranged,
        TSqlArrangeLog log)
    {
        var folder = fileSystem.Path.Combine(output, "Reports");
        fileSystem.Directory.CreateDirectory(folder);
        // All three report names share this invariant-culture local timestamp, so the files of one
        // run match, while runs in different seconds get distinct names.
        var timestamp = timeProvider.GetLocalNow().ToString(
            "yyyyMMdd.HHmmss", System.Globalization.CultureInfo.InvariantCulture);
        var arrangeReport = fileSystem.Path.Combine(folder, $"ArrangeReport{timestamp}.csv");
        var errorsReport = fileSystem.Path.Combine(folder, $"ArrangeErrors{timestamp}.csv");
        var arrangeLog = fileSystem.Path.Combine(folder, $"ArrangeLog.{timestamp}.log");
        new TSqlErrorReportWriter(fileSystem, options.NewLine).Write(errorsReport, arranged);
        new TSqlArrangeReportWriter(fileSystem, options.NewLine).Write(arrangeReport, arranged);
        log.WriteTo(fileSystem, arrangeLog, options.NewLine);
        return (folder, arrangeReport, errorsReport, arrangeLog);
    }

    /// <summary>
    /// Groups use the default case-sensitive comparer; entries are ordered by descending count,
    /// then by type name ignoring case. For example, Table 5, View 2 and Procedure 2 come out as
    /// Table, Procedure, View.
    /// </summary>
    private static Dictionary<string, int> CountByType(IEnumerable<ArrangedElement> elements) =>
        elements.GroupBy(element => element.ObjectType)
            .Select(group => (type: group.Key, count: group.Count()))
            .OrderByDescending(entry => entry.count)
            .ThenBy(entry => entry.type, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(entry => entry.type, entry => entry.count);

    /// <summary>
    /// Searches recursively and matches the extension case-insensitively, so .SQL counts. Sorting
    /// uses forward-slash relative paths with ordinal comparison, so the order does not depend on
    /// the platform separator; B/x.sql sorts before a/x.sql.
    /// </summary>
    private List<string> EnumerateSqlFiles(string input) =>
        fileSystem.Directory.EnumerateFiles(input, "*", SearchOption.AllDirectories)
            .Where(file => string.Equals(
                fileSystem.Path.GetExtension(file), ".sql", StringComparison.OrdinalIgnoreCase))
            .Select(file => (file, relative: fileSystem.Path.GetRelativePath(input, file)
                .Replace('\\', '/')))
            .OrderBy(entry => entry.relative, StringComparer.Ordinal)
            .Select(entry => entry.file)
            .ToList();

    private TSqlFileArrangement[] ArrangeFiles(IReadOnlyList<string> files, string input,
        string output, TSqlArrangeOptions options, TSqlArrangeLog log, CancellationToken cancellationToken)
    {
        // A single extractor and file arranger serve every parallel iteration.
        var extractor = new TSqlElementExtractor(new TSqlRuleTable(), fileSystem.Path);
        var fileArranger = new TSqlFileArranger(fileSystem, extractor, options,
            GetInitialContext(options, input, log));
        var results = new TSqlFileArrangement[files.Count];
        var parallelOptions = new ParallelOptions { CancellationToken = cancellationToken };
        try
        {
            // Each iteration writes only its own slot in results, so no locking is needed for the
            // array.
            Parallel.For(0, files.Count, parallelOptions,
                index => results[index] = fileArranger.Arrange(files[index], input, output));
        }
        catch (AggregateException exception) when (exception.InnerExceptions.Count == 1)
        {
            // A single failure is rethrown as its original exception with the stack trace
            // preserved. Two or more failures leave the AggregateException to propagate.
            ExceptionDispatchInfo.Capture(exception.InnerExceptions[0]).Throw();
        }

        return results;
    }

    private Func<string, TSqlDatabaseContext?> GetInitialContext(TSqlArrangeOptions options,
        string input, TSqlArrangeLog log)
    {
        // Without the option, every file starts with no database context.
        if (!options.AssignDefaultDatabase) return _ => null;

        // Project files are scanned once. A file that no project maps falls back to the synthetic
        // defaultdb context, whose header is USE defaultdb followed by GO.
        var projects = new SqlProjectScanner(fileSystem, log).Read(input);
        var defaultContext = new TSqlDatabaseContext("defaultdb",
            "USE defaultdb", IsSynthetic: true);
        return file => projects.TryGetDatabase(file, out var context) ? context : defaultContext;
    }

    private void CopyScriptFile(string input, string output, string file, TSqlArrangeLog log)
    {
        var relative = fileSystem.Path.GetRelativePath(input, file);
        var destination = fileSystem.Path.Combine(output, relative);
        var directory = fileSystem.Path.GetDirectoryName(destination);
        // A destination without a directory part is skipped with no log entry.
        if (string.IsNullOrEmpty(directory)) return;

        // Rejects a relative path that resolves outside the output folder.
        if (!IsUnderDirectory(output, destination))
        {
            log.Log(LogLevel.Warning, $"Skipped script file copy; destination escapes output root: {destination}");
            return;
        }

        fileSystem.Directory.CreateDirectory(directory);
        // An existing file at the destination is overwritten.
        fileSystem.File.Copy(file, destination, true);
        log.Log(LogLevel.Information, $"Copied script file verbatim: {destination}");
    }

    private bool IsUnderDirectory(string directory, string path)
    {
        var root = fileSystem.Path.GetFullPath(directory);
        var fullPath = fileSystem.Path.GetFullPath(path);
        var relative = fileSystem.Path.GetRelativePath(root, fullPath);
        // A bare ".." result means the path is the root's parent.
        if (relative == "..") return false;

        // A result that starts with ".." plus either separator is rejected, and so is a rooted
        // result, as on another drive. A name like "..foo" still counts as inside.
        return !relative.StartsWith($"..{fileSystem.Path.DirectorySeparatorChar}", StringComparison.Ordinal) &&
               !relative.StartsWith($"..{fileSystem.Path.AltDirectorySeparatorChar}", StringComparison.Ordinal) &&
               !fileSystem.Path.IsPathRooted(relative);
    }
}
