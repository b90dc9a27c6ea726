/*
 * Splits a folder of SQL files into one output file per database object. Script files are copied
 * as they are, and files that cannot be arranged are copied whole. Execute runs ArrangeFolder in
 * two phases. First, files are parsed in parallel; a failed parse may be retried with GO
 * separators inserted, each statement becomes an ArrangedElement through the arranger chosen for
 * its statement type, and the elements are grouped by target file in elementStorage. Second, each
 * group is written to a path built from its database, schema, folder and name. Concurrent
 * dictionaries shared by both phases record reserved file names, written elements and the source
 * files behind each object, and the reports run after writing.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using ConcurrentCollections;
using Miberia.Snow.Common.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;
using Miberia.Snow.ProcessExtensibilityTasks;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.Arrange
{
    /// <summary>
    /// Exported as an IPreProcessTask under two contract names, so either name resolves to this
    /// arranger.
    /// </summary>
    [Export("Transact", typeof(IPreProcessTask))]
    [Export("AzureSynapse", typeof(IPreProcessTask))]
    public class TSqlCodeArranger : ICodeArranger, IPreProcessTask
    {
        /// <summary>
        /// Database assigned when AssignDefaultDatabaseToDatabaseLessObjects is set and the file's
        /// project gives no database; it is also the one name left out of the placeholder file.
        /// </summary>
        public const string DefaultDatabaseName = "defaultdb";

        // A file whose SQL could not be arranged is copied to the output as an "unknown_type" object.
        // Only files at or below this threshold are copied through verbatim; anything larger is
        // quarantined and excluded.
        private const int MaxSafeUnknownObjectLines = 20_000;
        /// <summary>
        /// Budget in UTF-8 bytes for a file stem: 247 bytes plus a four-digit counter from
        /// GetUniqueFilename and ".sql" gives at most 255 bytes for a file name.
        /// </summary>
        private const int MaxFileStemBytes = 247;
        /// <summary>
        /// Number of lower-case hex characters kept from the SHA-256 digest, which is 8 of its 32
        /// bytes.
        /// </summary>
        private const int FileStemHashLength = 16;
        /// <summary>
        /// Elements actually written, keyed by GetElementKey; the error, inventory and summary
        /// reports read from here.
        /// </summary>
        private readonly ConcurrentDictionary<string, ArrangedElement> arrangedElements;
        private readonly ArrangedElementComparer arrangedElementComparer = new();
        private readonly ArrangeDelegateSelector delegateSelector;
        /// <summary>
        /// Files too large to copy as unknown objects, with their line counts, for
        /// ReportProblematicFiles and ReportSummary.
        /// </summary>
        private readonly ConcurrentBag<(string FilePath, int LineCount)> problematicFiles = new();
        /// <summary>
        /// Target file id (with an optional _NNNN suffix) mapped to the elements that share one
        /// output file; filled while collecting, read while writing.
        /// </summary>
        private readonly ConcurrentDictionary<string, List<ArrangedElement>> elementStorage = new();
        /// <summary>
        /// Lower-cased paths already handed out, so two names that differ only by case never get
        /// the same file.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte> usedFilenames = new();
        /// <summary>
        /// Base target id mapped to every element stored under it, whatever suffix it got;
        /// ReportDuplicates uses this.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentBag<ArrangedElement>> objectSources = new();
        private readonly IEnumerable<IObjectArranger> arrangers;
        private readonly IScriptFileClassifier scriptFileClassifier;
        private readonly string executionTimestamp;
        private string inputFolder;
        private string outputFolder;
        private SqlProjectReader? projects;
        private static readonly Regex BatchBoundaryRegex = new(
            @"(?im)(?<marker>^[ \t\uFEFF]*/\*+[ \t]*Object[ \t]*:)|^[ \t\uFEFF]*SET[ \t]+QUOTED_IDENTIFIER[ \t]+(?:ON|OFF)[ \t]*(?=\r?\n|\z)",
            RegexOptions.Compiled);

        /// <summary>
        /// Per database, the number of storage entries whose elements include one on the synthetic
        /// default database; filled at the end of Execute.
        /// </summary>
        public IReadOnlyDictionary<string, int> DatabaseLessObjectCounts { get; private set; } = new Dictionary<string, int>();
        /// <summary>
        /// Storage keys already written, so each output file is produced once even if a key is seen
        /// again.
        /// </summary>
        private readonly ConcurrentCollections.ConcurrentHashSet<string> VisitedFiles = [];

        /// <summary>
        /// MEF supplies every exported IObjectArranger, and Setup registers each one by its Type.
        /// </summary>
        [ImportingConstructor]
        public TSqlCodeArranger([ImportMany] IEnumerable<IObjectArranger> arrangers, ILogger logger, IScriptFileClassifier scriptFileClassifier)
        {
            Logger = logger;
            this.arrangers = arrangers;
            this.scriptFileClassifier = scriptFileClassifier;
            arrangedElements = [];
            // Keys compare through TSqlObjectTypeComparer, and the selector shares this same
            // dictionary instance, so arrangers added to Delegates later are seen by it too.
            Delegates = new Dictionary<Type, IObjectArranger>(TSqlObjectTypeComparer.Instance);
            delegateSelector = new ArrangeDelegateSelector(Delegates);
            // Taken once, so every report from this instance carries the same timestamp.
            executionTimestamp = DateTime.Now.ToString("yyyyMMdd.HHmmss");
            Setup();
        }

        public Dictionary<Type, IObjectArranger> Delegates { get; set; }
        public ILogger Logger { get; set; }

        public virtual string TaskName => "SQL Split TLO Task";
        public int Order => 0;

        /// <summary>
        /// When set, objects that arrive without a database in their path (schemas, types, routines, etc. that
        /// exist at server scope) are assumed to belong to <see cref="DefaultDatabaseName"/> instead of falling
        /// back to 'dbo'. This enables moving SQL Server objects to TSQL vDatabase elements.
        /// </summary>
        public bool AssignDefaultDatabaseToDatabaseLessObjects { get; set; }

        /// <summary>
        /// Total number of database-less objects that were assigned (or would have been assigned) to the default
        /// database.
        /// </summary>
        public int DatabaseLessObjectCount => DatabaseLessObjectCounts.Values.Sum();
        /// <summary>
        /// Sets the folders used by every later step, so ReportsFolder and the path-relative
        /// reports work only after this has run.
        /// </summary>
        public void Execute(string inputDirectory, string outputDirectory)
        {
            inputFolder = inputDirectory;
            outputFolder = outputDirectory;
            if (AssignDefaultDatabaseToDatabaseLessObjects && Directory.Exists(inputDirectory))
            {
                // The project map is read only when the default-database option is on; otherwise
                // projects stays null and GetArrangedElements never uses it.
                projects = SqlProjectReader.Read(inputDirectory, Logger);
            }
            ArrangeFolder(inputDirectory, outputDirectory);
            // For each storage entry, the first element on the synthetic default database is
            // counted under its database, case-insensitively; two entries in "sales" and one in
            // "defaultdb" give {defaultdb: 1, sales: 2}, counting output files rather than
            // statements.
            DatabaseLessObjectCounts = elementStorage.Values
                .Select(elements => elements.OfType<ArrangedElement>().FirstOrDefault(element => element.UsesSyntheticDefaultDatabase))
                .OfType<ArrangedElement>()
                .GroupBy(element => element.Database ?? DefaultDatabaseName, StringComparer.OrdinalIgnoreCase)
                .OrderBy(group => group.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.Count(), StringComparer.OrdinalIgnoreCase);
            // These steps run after ArrangeFolder, so they see the final storage and
            // arrangedElements.
            WriteDatabasePlaceholders();
            ReportDatabaseLessObjects();
            ReportDuplicates();
            ReportProblematicFiles();
            ReportErrors();
            ReportInventory();
            ReportSummary();
        }

        /// <summary>
        /// Walks the statements that the collector keeps for IsObjectDefinition, tracks the
        /// database chosen by USE statements, and lets the selected arranger build one element for
        /// each remaining statement.
        /// </summary>
        public List<ArrangedElement> GetArrangedElements(string filename, string destinationFolder, TSqlSource source)
        {
            var results = new List<ArrangedElement>();

            var collector = new TSqlStatementCollector(IsObjectDefinition);
            collector.Visit(source.Root);

            // Without the option, the starting database is a default DatabaseInfo until a USE
            // statement is met.
            var currentDatabase = new DatabaseInfo();
            if (AssignDefaultDatabaseToDatabaseLessObjects)
            {
                // With the option, the file starts in its project's database when one is found,
                // else in a synthetic "defaultdb"; the last argument is true only here, and a
                // later USE sets it to false.
                currentDatabase = projects?.TryGetDatabase(filename, out var projectDatabase) == true
                    ? projectDatabase
                    : new DatabaseInfo("USE " + DefaultDatabaseName, DefaultDatabaseName, true);
            }
            // Shared by reference across every statement of this file, so each arranger sees what
            // earlier ones left unprocessed.
            var unprocessedObjects = new HashSet<ArrangedItemKey>();

            foreach (var (useStatement, definition) in collector.Statements)
            {
                if (useStatement is UseStatement use)
                {
                    // A USE statement produces no element; it only switches the database for the
                    // statements that follow it.
                    var currentScript = use.Print(true, true);
                    currentDatabase = new DatabaseInfo(currentScript, use.DatabaseName.Value, false);
                    continue;
                }

                // PredicateSetStatement = SET ANSI_NULLS OFF/ON etc. — a session setting, not an object
                // definition.
                if (useStatement is PredicateSetStatement)
                {
                    continue;
                }

                var statement = useStatement;
                var arranger = SelectDelegate(statement);

                var arrangedElement = arranger.Arrange(statement, destinationFolder, filename, ref unprocessedObjects, currentDatabase, definition);
                Logger?.LogInformation($"Splitting {arrangedElement.ObjectName} {arrangedElement.ObjectType}: STARTED");

                // Each element carries the parse errors of the whole file, not only those near its
                // own statement.
                arrangedElement.Errors = HandleError(source.Errors);

                // An element without a database gets an empty string, so GetTargetFileId and the
                // ToLower call in WriteElementsToFile never see null.
                arrangedElement.Database ??= string.Empty;

                results.Add(arrangedElement);
            }

            return results;
        }

        /// <summary>
        /// Logs one warning per database that received database-less objects, and nothing when the
        /// total is zero.
        /// </summary>
        private void ReportDatabaseLessObjects()
        {
            if (DatabaseLessObjectCount == 0)
            {
                return;
            }

            Logger?.LogWarning("========================================");
            foreach (var (database, count) in DatabaseLessObjectCounts)
            {
                Logger?.LogWarning(
                    "{Count:N0} database-less object(s) were encountered and will be treated as if they belong to the '{Database}' database.",
                    count,
                    database);
            }
            Logger?.LogWarning("========================================");
        }

        private void WriteDatabasePlaceholders()
        {
            // Only databases other than the default need a placeholder; if every database-less
            // object went to "defaultdb", no file is written.
            var databases = DatabaseLessObjectCounts.Keys
                .Where(database => !database.Equals(DefaultDatabaseName, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (databases.Count == 0)
            {
                return;
            }

            Directory.CreateDirectory(outputFolder);
            var path = Path.Combine(outputFolder, "database-placeholders.json");
            File.WriteAllText(path, Common.BindableDatabase.DatabasePlaceholdersFile.Serialize(databases));
        }

        /// <summary>
        /// Sorts in place by refilling the same list, because the caller keeps using that instance
        /// from elementStorage; OrderBy is stable, so equal elements keep their stored order.
        /// </summary>
        public void SortElements(List<ArrangedElement> elements, IComparer<ArrangedElement>? comparer = null)
        {
            var sortedElements = elements
                .OrderBy(element => element, comparer ?? arrangedElementComparer)
                .ToList();

            elements.Clear();
            elements.AddRange(sortedElements);
        }

        private void ReportErrors()
        {
            // Written under Reports with this run's timestamp; disposing the report at the end of
            // the method closes it.
            using var report = new ArrangeErrorReport(ReportsFolder, executionTimestamp);
            report.GenerateReport(arrangedElements);
        }

        /// <summary>
        /// Writes the inventory report of the arranged database objects.
        /// </summary>
        private void ReportInventory()
        {
            using var report = new ArrangedObjectReport(ReportsFolder, executionTimestamp);
            report.GenerateReport(arrangedElements);
        }

        /// <summary>
        /// An object counts as duplicated only when its base id was stored from more than one
        /// distinct source file; several elements from one file are not reported.
        /// </summary>
        private void ReportDuplicates()
        {
            var collisions = objectSources
                .Where(kv => kv.Value.Select(e => e.Source).Distinct().Count() > 1)
                .ToList();
            if (!collisions.Any())
            {
                return;
            }

            Logger?.LogWarning("========================================");
            Logger?.LogWarning("Duplicate Objects Detected");
            Logger?.LogWarning("========================================");

            foreach (var (_, instances) in collisions)
            {
                // The schema, name and folder in the message come from the first instance in the
                // bag.
                var first = instances.First();
                var objectKey = $"{first.Schema}.{first.ObjectName}";
                var objectType = first.ObjectFolder;
                var sources = instances.Select(e => e.Source).Distinct().ToList();

                Logger?.LogWarning($"{sources.Count} objects with name '{objectKey}' ({objectType}) were found in the following locations:");
                foreach (var source in sources)
                {
                    // Paths are shown relative to the input folder set in Execute.
                    var relative = Path.GetRelativePath(inputFolder, source);
                    Logger?.LogWarning($"  - {relative}");
                }
            }

            Logger?.LogWarning("========================================");
        }

        /// <summary>
        /// Reports files that could not be arranged and were quarantined because they are too large to
        /// copy safely.
        /// </summary>
        private void ReportProblematicFiles()
        {
            if (problematicFiles.IsEmpty)
            {
                return;
            }

            Logger?.LogWarning("========================================");
            Logger?.LogWarning("Problematic Files Skipped");
            Logger?.LogWarning("========================================");
            Logger?.LogWarning("The following files could not be arranged and were too large to parse safely " +
                               "(likely generated database dumps with no GO batch separators). They were written " +
                               "with a '.sql.problematic' extension and excluded from conversion:");

            // Largest files are listed first.
            foreach (var (filePath, lineCount) in problematicFiles.OrderByDescending(entry => entry.LineCount))
            {
                var relative = Path.GetRelativePath(inputFolder, filePath);
                Logger?.LogWarning($"  - {relative} ({lineCount} lines)");
            }

            Logger?.LogWarning("========================================");
        }

        /// <summary>
        /// Reports the number of arranged objects per object type, ordered by count descending.
        /// Unique objects are taken from the keyed <see cref="arrangedElements"/> bag.
        /// </summary>
        private void ReportSummary()
        {
            if (arrangedElements.IsEmpty)
            {
                return;
            }

            // Counts unique written elements per type, with an empty type shown as "unknown_type";
            // ordered by count descending, then by name, so {view: 3, table: 3, proc: 5} lists
            // proc, table, view.
            var summary = arrangedElements.Values
                .GroupBy(element => string.IsNullOrEmpty(element.ObjectType) ? "unknown_type" : element.ObjectType)
                .Select(group => (ObjectType: group.Key, Count: group.Count()))
                .OrderByDescending(entry => entry.Count)
                .ThenBy(entry => entry.ObjectType, StringComparer.OrdinalIgnoreCase)
                .ToList();
            var uniqueTotal = summary.Sum(entry => entry.Count);

            Logger?.LogInformation("========================================");
            Logger?.LogInformation("Arrange Summary");
            Logger?.LogInformation("========================================");
            Logger?.LogInformation($"Identified {uniqueTotal:N0} object(s) across {summary.Count} type(s):");
            foreach (var (objectType, count) in summary)
            {
                Logger?.LogInformation($"  - {objectType}: {count:N0}");
            }

            if (!problematicFiles.IsEmpty)
            {
                Logger?.LogInformation($"Problematic files skipped: {problematicFiles.Count:N0}");
            }
            Logger?.LogInformation("========================================");
        }

        /// <summary>
        /// Creates the folder on every read, so reports never need to create it themselves; it
        /// depends on outputFolder from Execute.
        /// </summary>
        private string ReportsFolder
        {
            get
            {
                var folder = Path.Combine(outputFolder, "Reports");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Copies script files one by one first, then runs two parallel passes; the write pass
        /// starts only after Parallel.ForEach has finished every collect call.
        /// </summary>
        private void ArrangeFolder(string sourceFolder, string destinationFolder)
        {
            if (Directory.Exists(sourceFolder))
            {
                var sqlFiles = Directory.EnumerateFiles(sourceFolder, "*.sql", SearchOption.AllDirectories).ToList();

                var sqlObjectFiles = new List<string>();
                foreach (var filePath in sqlFiles)
                {
                    if (scriptFileClassifier.IsScriptFile(filePath))
                    {
                        CopyScriptFileVerbatim(sourceFolder, destinationFolder, filePath);
                    }
                    else
                    {
                        sqlObjectFiles.Add(filePath);
                    }
                }

                // Collect calls run at the same time and share only the concurrent dictionaries
                // and bags.
                Parallel.ForEach(sqlObjectFiles, fileName => { CollectObjectsFromFile(fileName, destinationFolder); });
                // Keys that start with "unknown_type" are written in their stored order without
                // sorting.
                Parallel.ForEach(elementStorage.Keys, fileKey => { WriteElementsToFile(fileKey, !fileKey.StartsWith("unknown_type", StringComparison.OrdinalIgnoreCase)); });
            }
            else
            {
                Logger?.LogError("Input Directory doesn't exist");
            }
        }

        private void CopyScriptFileVerbatim(string inputDirectory, string outputDirectory, string filePath)
        {
            // The copy keeps the file's path relative to the input root.
            var relativePath = Path.GetRelativePath(inputDirectory, filePath);
            var destinationPath = Path.Combine(outputDirectory, relativePath);
            var destinationDirectory = Path.GetDirectoryName(destinationPath);
            if (string.IsNullOrEmpty(destinationDirectory))
            {
                return;
            }

            // A destination that IsUnderDirectory reports as outside the output root is logged and
            // skipped.
            if (!ScriptFileNaming.IsUnderDirectory(outputDirectory, destinationPath))
            {
                Logger?.LogWarning("Skipped script file copy; destination escapes output root: " + destinationPath);
                return;
            }

            CreateDirectory(destinationDirectory);
            // An existing file at the destination is overwritten.
            CopyFile(filePath, destinationPath, overwrite: true);
            Logger?.LogInformation("Copied script file verbatim: " + destinationPath);
        }

        /// <summary>
        /// Copies only the files the classifier marks as scripts and ignores the rest, without the
        /// parallel arrange passes.
        /// </summary>
        protected void CopyClassifiedScriptFiles(string sourceFolder, string destinationFolder, IEnumerable<string> files)
        {
            foreach (var filePath in files)
            {
                if (scriptFileClassifier.IsScriptFile(filePath))
                {
                    CopyScriptFileVerbatim(sourceFolder, destinationFolder, filePath);
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace file-system access for these two operations.
        /// </summary>
        protected virtual void CopyFile(string source, string destination, bool overwrite) => File.Copy(source, destination, overwrite);
        protected virtual void CreateDirectory(string path) => Directory.CreateDirectory(path);

        /// <summary>
        /// Parses one file, may retry it with inserted GO separators, falls back to copying the
        /// whole file as an unknown object, and otherwise adds its elements to elementStorage.
        /// </summary>
        private void CollectObjectsFromFile(string filename, string destinationFolder)
        {
            Logger?.LogInformation($"Preprocessing file {Path.GetFileName(filename)}");

            var sql = File.ReadAllText(filename);

            // Parsed before the NUL check so the unknown-object path still receives the parser's
            // errors.
            var parsedSource = sql.Parse();
            // Text containing a NUL character is not arranged and goes straight to the encoding
            // fallback.
            if (sql.Contains('\0'))
            {
                ArrangeAsUnknownObjectDueToEncoding(parsedSource, filename, destinationFolder);
                return;
            }

            if (IsUnusableParse(parsedSource))
            {
                // Recovery is tried only on an unusable parse; the reference check skips a second
                // parse when no separator was inserted.
                var recoveredSql = InsertBatchSeparators(sql);
                if (!ReferenceEquals(recoveredSql, sql))
                {
                    var recoveredSource = recoveredSql.Parse();
                    // The recovered tree replaces the original only when IsBetterParse prefers it.
                    if (IsBetterParse(recoveredSource, parsedSource))
                    {
                        Logger?.LogInformation("Recovered '" + Path.GetFileName(filename) +
                            "' by inserting GO batch separators before object markers and module definitions.");
                        parsedSource = recoveredSource;
                    }
                }
            }

            // With no batches left after recovery, the whole file is copied as an unknown object
            // and its parse errors are logged.
            if (parsedSource.Root == null || parsedSource.Root.Batches.Count == 0)
            {
                ArrangeAsUnknownObject(parsedSource, filename, destinationFolder,
                    $"No SQL could be identified possibly due to parsing errors", logParsingErrors: true);
                return;
            }

            var elements = GetArrangedElements(filename, destinationFolder, parsedSource);
            // Batches that yield no object definition lead to the encoding fallback; StoreElements
            // is still called and does nothing for an empty list.
            if (elements.Count == 0)
            {
                ArrangeAsUnknownObjectDueToEncoding(parsedSource, filename, destinationFolder);
            }

            StoreElements(elements);
        }

        /// <summary>
        /// Key for arrangedElements: "&lt;fileKey&gt;_&lt;type&gt;_First" for a First element,
        /// otherwise "&lt;fileKey&gt;_&lt;type&gt;_&lt;precedence&gt;_0", then _1, and so on from
        /// the shared counter.
        /// </summary>
        private string GetElementKey(string fileKey, ref int index, ArrangedElement element) => $"{fileKey}_{element.ObjectType}_{GetElementUniqueness(element, ref index)}";
        private string GetElementUniqueness(ArrangedElement element, ref int numberId) => element.PrintPrecedence == PrintPrecedence.First
            ? $"{element.PrintPrecedence}"
            : $"{element.PrintPrecedence}_{numberId++}";

        /// <summary>
        /// Elements with the same database, schema, folder and name map to one output file.
        /// </summary>
        private string GetTargetFileId(ArrangedElement element) => $"{element.Database}.{element.Schema}.{element.ObjectFolder}.{element.ObjectName}";

        /// <summary>
        /// Returns the error messages even when logging is off; null or empty input gives an empty
        /// list.
        /// </summary>
        private List<string> HandleError(IList<ParseError> errors, bool logErrors = true)
        {
            var errorList = new List<string>();

            if (errors != null && errors.Count > 0)
            {
                if (logErrors) Logger?.LogInformation("There were parsing errors");

                foreach (var error in errors)
                {
                    errorList.Add(error.Message);

                    if (logErrors) Logger?.LogError($"{error.Message} at Line: {error.Line} Column: {error.Column}");
                }
            }

            return errorList;
        }

        private void ArrangeAsUnknownObjectDueToEncoding(TSqlSource source, string filename, string destinationFolder)
        {
            // Used both for NUL-containing text and for files whose parse gave no elements.
            var errorMessage = $"{filename} could not be arranged possibly due to its encoding";
            ArrangeAsUnknownObject(source, filename, destinationFolder, errorMessage, logParsingErrors: false);
        }

        /// <summary>
        /// Reads the file again and writes it whole as one element under
        /// unarranged_files/unknown_type, without going through elementStorage; a file over 20,000
        /// lines is quarantined instead.
        /// </summary>
        private void ArrangeAsUnknownObject(TSqlSource source, string filename, string destinationFolder, string errorMessage, bool logParsingErrors)
        {
            Logger?.LogError(errorMessage);

            var fileInfo = new FileInfo(filename);
            var name = Path.GetFileNameWithoutExtension(fileInfo.Name);
            var sql = File.ReadAllText(filename);
            // Line count is newlines plus one, see CountLines.
            var lineCount = CountLines(sql);

            if (lineCount > MaxSafeUnknownObjectLines)
            {
                QuarantineProblematicFile(filename, name, destinationFolder, sql, lineCount, source, logParsingErrors);
                return;
            }

            var element = new ArrangedElement(filename)
            {
                ObjectName = name,
                Code = sql,
                Destination = destinationFolder,
                ObjectType = "unknown_type",
                ObjectFolder = "unknown_type",
                Errors = HandleError(source.Errors, logErrors: logParsingErrors),
                PrintPrecedence = PrintPrecedence.First
            };

            var destinationFile = Path.Combine(element.Destination, "unarranged_files", element.ObjectFolder);
            Directory.CreateDirectory(destinationFile);

            // This name is made unique through GetUniqueFilename. A second unknown file with the same
            // lower-cased name gets its own path and key, so neither replaces the other.
            var targetFilename = GetUniqueFilename(Path.Combine(destinationFile, $"{SanitizePathSegment(element.ObjectName.ToLower())}.sql"));

            // Built from the unique file name, so two unknown files with the same stem get
            // different keys in arrangedElements.
            var targetFileKey = $"{GetTargetFileId(element)}.{Path.GetFileName(targetFilename).ToLower()}";

            // A First element never reads the counter, so zero is enough here.
            var uniqueNumberId = 0;
            WriteElement(targetFileKey, targetFilename, element, ref uniqueNumberId);
        }

        /// <summary>
        /// Writes a file that could not be arranged to disk as information only (preserving its contents),
        /// marks it with the extension '.sql.problematic', and excludes it from arrange/convert processing.
        /// </summary>
        private void QuarantineProblematicFile(string filename, string name, string destinationFolder, string sql, int lineCount, TSqlSource source, bool logParsingErrors)
        {
            var problematicFolder = Path.Combine(destinationFolder, "unarranged_files", "problematic");
            Directory.CreateDirectory(problematicFolder);

            var targetFilename = GetUniqueFilename(Path.Combine(problematicFolder, $"{SanitizePathSegment(name.ToLower())}.sql.problematic"));

            try
            {
                File.WriteAllText(targetFilename, sql);
            }
            catch (Exception ex)
            {
                Logger?.LogCritical(ex, targetFilename + " could not be written");
            }

            // Called only to log the parse errors; the returned list is discarded.
            HandleError(source.Errors, logErrors: logParsingErrors);
            problematicFiles.Add((filename, lineCount));

            Logger?.LogWarning($"Skipped '{Path.GetFileName(filename)}' ({lineCount} lines): could not be arranged and is too large to parse safely " +
                               $"(likely a generated database dump with no GO batch separators). Written as '{Path.GetFileName(targetFilename)}' and excluded from conversion.");
        }

        /// <summary>
        /// Counts '\n' characters plus one: "" gives 1, "a\nb" gives 2 and "a\nb\n" gives 3.
        /// </summary>
        private static int CountLines(string text)
        {
            var count = 1;
            foreach (var character in text)
            {
                if (character == '\n')
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// True when the source yielded no usable statements but there is reason to believe the tree is
        /// degraded rather than genuinely empty: the parser reported errors, or there are no batches at all.
        /// </summary>
        private static bool IsUnusableParse(TSqlSource source)
        {
            if (source.Root is not null && source.Root.Batches.Count > 0)
            {
                var errors = source.Errors;
                return errors is not null && errors.Count > 0;
            }

            return true;
        }

        /// <summary>
        /// A candidate needs at least one batch, and wins if the original had none or if it has
        /// strictly fewer errors; with 3 errors against 3 it loses.
        /// </summary>
        private static bool IsBetterParse(TSqlSource candidate, TSqlSource original)
        {
            if (candidate.Root is null || candidate.Root.Batches.Count == 0)
            {
                return false;
            }

            var originalComplete = original.Root is not null && original.Root.Batches.Count > 0;
            var originalErrors = original.Errors?.Count ?? 0;
            var candidateErrors = candidate.Errors?.Count ?? 0;
            return !originalComplete || candidateErrors < originalErrors;
        }

        /// <summary>
        /// Recovery rule for multi-object dump files whose objects are concatenated without <c>GO</c>
        /// separators: inserts a <c>GO</c> batch terminator after each <c>SET QUOTED_IDENTIFIER ON|OFF</c>
        /// line, and before each <c>/* Object:</c> comment marker that is not at the start of the code.
        /// Returns the original string when nothing was inserted.
        /// </summary>
        private static string InsertBatchSeparators(string code)
        {
            var inserted = false;
            var result = BatchBoundaryRegex.Replace(code, match =>
            {
                // Only a marker at offset 0 of the whole text is left unchanged, since there is
                // nothing before it to separate.
                if (match.Groups["marker"].Success)
                {
                    if (match.Index == 0)
                    {
                        return match.Value;
                    }

                    inserted = true;
                    return "GO\n" + match.Value;
                }

                inserted = true;
                return match.Value + "\nGO";
            });

            // Handing back the same instance lets CollectObjectsFromFile tell with ReferenceEquals
            // that nothing changed.
            return inserted ? result : code;
        }

        private IObjectArranger SelectDelegate(TSqlStatement statement) => delegateSelector.SelectDelegate(statement);
        /// <summary>
        /// A statement is an object definition when the arranger chosen for it is not the one whose
        /// Type is the base TSqlStatement.
        /// </summary>
        private bool IsObjectDefinition(TSqlStatement statement) => SelectDelegate(statement).Type != typeof(TSqlStatement);

        private void Setup()
        {
            // Dictionary.Add throws if two arrangers have Types that TSqlObjectTypeComparer treats
            // as equal.
            foreach (var arranger in this.arrangers)
            {
                Delegates.Add(arranger.Type, arranger);
            }

            if (Directory.Exists(outputFolder))
            {
                Directory.Delete(outputFolder, true);
            }
        }

        /// <summary>
        /// Each element starts at suffix 1, so it goes under its base id unless another source file
        /// already holds that id.
        /// </summary>
        private void StoreElements(List<ArrangedElement> elements)
        {
            foreach (var element in elements)
            {
                var baseId = GetTargetFileId(element);
                StoreElement(baseId, element, suffix: 1);
            }
        }

        /// <summary>
        /// Adds the element under baseId, then baseId_0002, _0003 and so on until a slot takes it:
        /// a slot whose first element came from another source file is left unchanged, while
        /// elements from the same file are appended, so file A's dbo.t lands on "&lt;id&gt;" and
        /// file B's on "&lt;id&gt;_0002".
        /// </summary>
        private void StoreElement(string baseId, ArrangedElement element, int suffix)
        {
            var storingKey = suffix == 1 ? baseId : $"{baseId}_{suffix:D4}";

            if (!elementStorage.AddOrUpdate(storingKey, _ => [element], (_, existing) =>
            {
                // Builds a new list instead of changing the stored one, and the Contains check on
                // the returned list shows whether this element went in.
                return existing.Count > 0 && existing[0].Source != element.Source ? existing : existing.Concat([element]).ToList();
            }).Contains(element))
            {
                StoreElement(baseId, element, suffix + 1);
            }
            else
            {
                // Recorded under the base id, without the suffix, so ReportDuplicates sees every
                // source of the same object.
                objectSources.AddOrUpdate(baseId, _ => [element], (_, bag) =>
                {
                    bag.Add(element);
                    return bag;
                });
            }
        }

        /// <summary>
        /// Reserves the name case-insensitively and returns it with its original casing; a taken
        /// "t.sql" yields "t0002.sql", then "t0003.sql", while "x.sql.problematic" yields
        /// "x.sql0002.problematic", since only the last extension is split off.
        /// </summary>
        private string GetUniqueFilename(string targetFilename)
        {
            var normalized = targetFilename.ToLower();
            if (usedFilenames.TryAdd(normalized, 0))
            {
                return targetFilename;
            }

            var directory = Path.GetDirectoryName(targetFilename) ?? string.Empty;
            var baseNameWithoutExt = Path.GetFileNameWithoutExtension(targetFilename);
            var extension = Path.GetExtension(targetFilename);
            var counter = 2;
            string candidate;
            do
            {
                // Four-digit padding keeps the counter width fixed at four characters up to 9999.
                candidate = Path.Combine(directory, $"{baseNameWithoutExt}{counter:D4}{extension}");
                counter++;
            } while (!usedFilenames.TryAdd(candidate.ToLower(), 0));

            return candidate;
        }

        /// <summary>
        /// Makes a single directory segment safe to create on Windows: strips surrounding quotes and brackets
        /// and replaces OS-forbidden filename characters (e.g. '"') with '_'. SQL-meaningful content is untouched.
        /// </summary>
        private static string SanitizePathSegment(string segment)
        {
            if (string.IsNullOrEmpty(segment))
            {
                return segment;
            }

            var trimmed = segment.Trim('[', ']', '"', '\'', '`', ' ', '\t');

            var invalid = Path.GetInvalidFileNameChars();
            var builder = new StringBuilder(trimmed.Length);
            foreach (var character in trimmed)
            {
                var isInvalid = char.IsControl(character)
                    || Array.IndexOf(invalid, character) >= 0
                    || character is '<' or '>' or ':' or '"' or '/' or '\\' or '|' or '?' or '*' or '[' or ']';
                builder.Append(isInvalid ? '_' : character);
            }

            // Trailing dots and spaces are dropped, then an empty result becomes "_".
            var sanitized = builder.ToString().TrimEnd('.', ' ');
            return sanitized.Length == 0 ? "_" : sanitized;
        }

        /// <summary>
        /// Bounds a single object's file stem (the file name without its <c>.sql</c> extension) so that the file name
        /// stays within the filesystem's file-name limit. When the stem is longer than the safe budget, we keep a readable
        /// prefix trimmed UTF-8-safely and append a truncated SHA-256 fingerprint of the full name.
        /// Short names are returned unchanged.
        /// </summary>
        private static string BoundFileStem(string stem, string objectName)
        {
            // The check counts UTF-8 bytes, not characters, so multibyte names reach the limit
            // with fewer characters.
            if (Encoding.UTF8.GetByteCount(stem) <= MaxFileStemBytes)
            {
                return stem;
            }

            // The fingerprint hashes the lower-cased full object name, not the sanitized stem, so
            // two names that sanitize alike still differ.
            var fingerprint = Convert
                .ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(objectName)))
                .Substring(0, FileStemHashLength);

            // 247 minus the 17 bytes of "~" and 16 hex characters leaves 230 bytes for the
            // readable prefix.
            var availablePrefixBytes = MaxFileStemBytes - Encoding.UTF8.GetByteCount("~" + fingerprint);
            var utf8Bytes = 0;
            var utf16Length = 0;
            // Stops at the first rune that does not fit, so a multibyte character is never split,
            // and the UTF-16 length is kept to slice the string.
            foreach (var rune in stem.EnumerateRunes())
            {
                if (utf8Bytes + rune.Utf8SequenceLength > availablePrefixBytes)
                {
                    break;
                }

                utf8Bytes += rune.Utf8SequenceLength;
                utf16Length += rune.Utf16SequenceLength;
            }

            return stem[..utf16Length] + "~" + fingerprint;
        }

        private void WriteCode(string filename, string code, bool replace)
        {
            // Replace truncates the file and otherwise appends; WriteLine adds a line break after
            // each element's code.
            using var sw = new StreamWriter(filename, append: !replace);
            sw.WriteLine(code);
            sw.Close();
        }

        /// <summary>
        /// Registers the element in arrangedElements and writes its code; a second element under an
        /// existing key replaces the first with its Duplicated count raised by one, and exceptions
        /// are logged rather than thrown.
        /// </summary>
        private void WriteElement(string fileKey, string targetFilename, ArrangedElement element, ref int uniqueIdNumber)
        {
            try
            {
                var elementKey = GetElementKey(fileKey, ref uniqueIdNumber, element);
                if (!arrangedElements.TryAdd(elementKey, element))
                {
                    if (arrangedElements.TryGetValue(elementKey, out var dup))
                    {
                        element.Duplicated = dup.Duplicated + 1;
                    }

                    // If the stored value changed between the read and TryUpdate, or no value
                    // could be read, nothing is written for this element.
                    if (dup == null || !arrangedElements.TryUpdate(elementKey, element, dup))
                    {
                        return;
                    }
                }

                var code = element.Code;

                // A First element truncates the target file and the others append, so the order of
                // calls sets the file's content.
                WriteCode(targetFilename, code, element.PrintPrecedence == PrintPrecedence.First);
                Logger?.LogInformation($"Splitting {element.ObjectName} {element.ObjectType}: DONE");
            }
            catch (Exception ex)
            {
                Logger?.LogCritical(ex, targetFilename + " could not be arranged");
            }
        }

        /// <summary>
        /// Writes every element of one storage entry to a single file whose path comes from the
        /// first element after sorting.
        /// </summary>
        private void WriteElementsToFile(string fileKey, bool sort = true)
        {
            if (!VisitedFiles.Add(fileKey))
            {
                return;
            }

            // Keys come from elementStorage.Keys, and each list is created with one element, so
            // elements[0] exists.
            var elements = elementStorage[fileKey];
            if (sort && elements.Count > 1)
            {
                SortElements(elements);
            }

            var uniqueIdNumber = 0;
            var firstElement = elements[0];
            var databaseFolderName = SanitizePathSegment(firstElement.Database.ToLower());
            var schemaFolderName = SanitizePathSegment(firstElement.Schema.ToLower());
            // The stem is the sanitized lower-cased name, bounded to 247 UTF-8 bytes.
            var fileStem = BoundFileStem(SanitizePathSegment(firstElement.ObjectName.ToLower()), firstElement.ObjectName.ToLower());
            var objectFolderName = SanitizePathSegment(firstElement.ObjectFolder);
            string targetFilePathWithoutDuplicates;

            // Schemas go to <dest>/<db>/<name>/<name>.sql, and databases, in the next branch, to
            // <dest>/<name>/<name>.sql.
            if (firstElement.ObjectType == "schema")
            {
                var destinationFile = Path.Combine(firstElement.Destination, databaseFolderName, fileStem);
                Directory.CreateDirectory(destinationFile);
                targetFilePathWithoutDuplicates = Path.Combine(destinationFile, $"{fileStem}.sql");
            }
            else if (firstElement.ObjectType == "database")
            {
                var destinationFile = Path.Combine(firstElement.Destination, fileStem);
                Directory.CreateDirectory(destinationFile);
                targetFilePathWithoutDuplicates = Path.Combine(destinationFile, $"{fileStem}.sql");
            }
            else if (firstElement.ObjectType == "user" || firstElement.ObjectType == "role")
            {
                // Database users and database roles live at the database level, with no schema in
                // their TSQL entity path, so no schema folder is used.
                var destinationFile = Path.Combine(firstElement.Destination, databaseFolderName, objectFolderName);
                Directory.CreateDirectory(destinationFile);
                targetFilePathWithoutDuplicates = Path.Combine(destinationFile, $"{fileStem}.sql");
            }
            else
            {
                var destinationFile = Path.Combine(firstElement.Destination, databaseFolderName, schemaFolderName, objectFolderName);
                Directory.CreateDirectory(destinationFile);
                targetFilePathWithoutDuplicates = Path.Combine(destinationFile, $"{fileStem}.sql");
            }

            // Reserved case-insensitively across all threads, so distinct entries that sanitize to
            // the same path get numbered names.
            var targetFilename = GetUniqueFilename(targetFilePathWithoutDuplicates);

            // All elements share one file and one counter, so the sorted order decides what a
            // First element truncates and what is appended after it.
            foreach (var element in elements)
            {
                WriteElement(fileKey, targetFilename, element, ref uniqueIdNumber);
            }
        }
    }
}
