using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO.Abstractions;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Writes the files each of a package's script tasks reads from the folder it lists. A data task
/// gets one JSON file with its sink's generated rows. An audit task gets one document counting the
/// data files written to its folder. A workbook task gets one worksheet per range it queries.
/// Every file lands inside that package's own artifacts path. The rows go through the same
/// <see cref="BulkCopySinkRows"/> layout and <see cref="JsonDocumentRenderer"/> the <c>_bulk_copy</c>
/// stages read back, so the package parses the document the task listed.
/// 
/// Nothing is written for a script input the tool cannot place: a task with no generated rows, a
/// listing folder mining could not evaluate, or a package with no artifacts path. A warning says so
/// each time.
/// </summary>
internal sealed class ScriptInputFileWriter
{
    internal const string UnwrittenPhrase = "no file is written for it";

    private const string JsonFormat = "json";
    private const string WorkbookFormat = "xlsx";
    private const string ObjectRoot = "object";
    private const string KeyedArrayRoot = "keyed_array";
    private const string RunDateFormat = "yyyy-MM-dd";
    private const string CompactDateFormat = "yyyyMMdd";
    private const string FilesSubdirectory = "files";

    /// <summary>
    /// The member paths the tool stamps on an audit document with no members mined for it.
    /// </summary>
    private const string AuditRecordCountPath = "auditLog.recordCount";
    private const string AuditFileCountPath = "auditLog.fileCount";

    /// <summary>
    /// The leaf names that receive how many records and files the run wrote to the audited folder.
    /// </summary>
    private const string AuditRecordCountLeaf = "RECORDCOUNT";
    private const string AuditFileCountLeaf = "FILECOUNT";
    private const string ScriptTaskFolder = "scriptTask";
    private const string ProjectParameterPrefix = "$Project::";
    private const string PackageParameterPrefix = "$Package::";

    /// <summary>
    /// The readings and joints an audit document's run date is tried in, in order.
    /// </summary>
    private static readonly string[] DateFormats = { RunDateFormat, CompactDateFormat };
    private static readonly string[] DateJoiners = { "_", "-", "" };

    private static readonly JsonSerializerOptions DocumentOptions = new() { WriteIndented = true };

    /// <summary>
    /// File patterns no one file matches: a separator, or a character Windows refuses in a name.
    /// </summary>
    private static readonly char[] InvalidPatternCharacters = ['\\', '/', ':', '"', '<', '>', '|'];

    private readonly IFileSystem _fileSystem;
    private readonly Func<string, byte[], CancellationToken, Task> _writeFile;

    public ScriptInputFileWriter(
        IFileSystem fileSystem,
        Func<string, byte[], CancellationToken, Task> writeFile)
    {
        _fileSystem = fileSystem;
        _writeFile = writeFile;
    }

    internal static string Label(TestbedConstraintSourceState package, ScriptInputFileState file)
    {
        return $"Script Task '{file.TaskRefId}' of '{package.Object}'";
    }

    /// <summary>
    /// Whether a file's records go somewhere other than its sink's insert feed: a worksheet, or the
    /// audit document a package reports a day's files with.
    /// </summary>
    internal static bool NeedsNoSink(ScriptInputFileState file)
    {
        return IsWorkbook(file) || IsAuditDocument(file);
    }

    /// <summary>
    /// Whether a file is a worksheet a task queries: its rows are the query's cells, so the file it
    /// lands in needs none of a sink's feed.
    /// </summary>
    private static bool IsWorkbook(ScriptInputFileState file)
    {
        return string.Equals(file.Format, WorkbookFormat, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether a file is the document an audit task reports a day's files with: one object of
    /// counters, with no rows of the task's own to feed it.
    /// </summary>
    private static bool IsAuditDocument(ScriptInputFileState file)
    {
        return string.Equals(file.Format, JsonFormat, StringComparison.OrdinalIgnoreCase)
            && string.Equals(file.JsonRootKind, ObjectRoot, StringComparison.OrdinalIgnoreCase);
    }

    public async Task<ScriptInputFileWriteResult> WriteAsync(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> packages,
        IReadOnlyDictionary<string, TableData> generated,
        DateOnly runDate,
        string projectRoot,
        CancellationToken cancellationToken)
    {
        var entries = new List<ManifestEntry>();
        var warnings = new List<string>();
        foreach (var package in packages
            .Where(package => package.ScriptInputFiles is { Count: > 0 })
            .OrderBy(static package => package.Object, StringComparer.Ordinal))
        {
            // Names and listings are reset for each package. Two packages can therefore write the
            // same file name, since each writes into its own artifacts path.
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var listings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var written = new List<(ScriptInputFileState File, int Rows)>();
            // Data files are handled before workbooks and audit documents, because NeedsNoSink
            // sorts false before true. An audit document counts only the entries already in
            // written, so it has to come after every data file of the package. Within each group,
            // files are ordered by task and then by pattern, which keeps the chosen names and the
            // warnings stable from run to run.
            foreach (var file in (package.ScriptInputFiles ?? Array.Empty<ScriptInputFileState>())
                .OrderBy(NeedsNoSink).ThenBy(static file => file.TaskRefId, StringComparer.Ordinal)
                .ThenBy(static file => file.FilePattern, StringComparer.Ordinal))
            {
                if (IsWorkbook(file))
                {
                    await WriteWorkbooksAsync(package, file, packages, runDate, projectRoot, names, entries, warnings, cancellationToken);
                    continue;
                }

                if (IsAuditDocument(file))
                {
                    var audit = await WriteAuditAsync(package, file, written, runDate, projectRoot, names, warnings, cancellationToken);
                    if (audit is not null)
                    {
                        entries.Add(audit);
                    }

                    continue;
                }

                if (file.SinkTable is null)
                {
                    continue;
                }

                string[] listing =
                [
                    file.Folder,
                    file.FolderVariable,
                    file.FilePattern,
                    file.SinkTable
                ];
                var listingKey = string.Join('\u0001', listing);
                if (listings.TryGetValue(listingKey, out var earlierTask))
                {
                    warnings.Add($"{Label(package, file)}: it lists the same files into the same table as " +
                                 $"'{earlierTask}', so it reads that task's file; no second file is written.");
                    continue;
                }

                var entry = await WriteFileAsync(package, file, tables, generated, projectRoot, names, warnings, cancellationToken);
                if (entry is not null)
                {
                    // The listing key is recorded only once a file has actually been written. A
                    // task whose file was refused does not stop a later task with the same listing
                    // from writing one.
                    listings[listingKey] = file.TaskRefId;
                    entries.Add(entry);
                    // The row count is kept so that an audit document listing the same folder can
                    // add it to its record total.
                    written.Add((file, entry.RowCount));
                }
            }
        }

        return new ScriptInputFileWriteResult(entries, warnings);
    }

    private async Task<ManifestEntry?> WriteFileAsync(
        TestbedConstraintSourceState package,
        ScriptInputFileState file,
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<string, TableData> generated,
        string projectRoot,
        HashSet<string> names,
        List<string> warnings,
        CancellationToken cancellationToken)
    {
        var label = Label(package, file);
        if (!TryResolve(package, file, tables, generated, out var inputs, out var missing))
        {
            warnings.Add($"{label}: {missing}; no file is written for it.");
            return null;
        }

        var (table, data, sink, artifactsPath, listedFolder, pattern) = inputs;
        var task = BulkCopySinkRows.TaskName(file.TaskRefId);
        var suffixes = file.ExcludedFileNameSuffixes ?? Array.Empty<string>();
        var name = FileName(pattern, task, names, suffixes);
        if (name is null)
        {
            var suffix = suffixes.FirstOrDefault(suffix =>
                Fill(pattern, task).EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
            warnings.Add(suffix is null
                ? $"{label}: another task of the package already takes '{file.FilePattern}', the one name its listing pattern matches; " +
                  "no file is written for it."
                : $"{label}: every name its listing pattern '{file.FilePattern}' matches ends with '{suffix}', which the script sets apart; " +
                  "no file is written for it.");
            return null;
        }

        var rowSet = new JsonDocumentRenderer.RowSet(table with { JsonDocument = BulkCopySinkRows.Layout(table, sink) }, data);
        ReportRejectedValues(sink, rowSet, label, warnings);
        var document = new JsonDocumentRenderer([rowSet]).Render(table.Object);
        if (string.Equals(file.JsonRootKind, KeyedArrayRoot, StringComparison.OrdinalIgnoreCase)
            && file.JsonRootKey is { Length: > 0 } rootKey)
        {
            // A keyed array puts its set under a member rather than at the root: the parser
            // descends the named member into the array and reads each element as a row.
            var wrapped = new JsonObject { [rootKey] = JsonNode.Parse(document) };
            document = wrapped.ToJsonString(DocumentOptions);
        }

        var path = await WriteToFilesFolderAsync(projectRoot, artifactsPath, null, name, Utf8(document), cancellationToken);
        var delivery = Deliver(label, file, name, listedFolder, warnings);
        return Entry(package, file, name, path, projectRoot, delivery, data.Rows.Count);
    }

    /// <summary>
    /// Where a file is delivered: the directory its task builds its listing path from when that
    /// variable is one the run pins, otherwise the listed folder itself, with a warning that says so.
    /// </summary>
    private static ManifestDelivery Deliver(
        string label,
        ScriptInputFileState file,
        string name,
        string listedFolder,
        List<string> warnings)
    {
        ManifestDeliveryOverride? @override = null;
        var sourcePath = listedFolder;
        // Only a plain variable can be pinned by a run. A $Project:: or $Package:: parameter falls
        // back to the listed folder, with a warning.
        if (file.FolderVariable is { } folderVariable && !IsParameter(folderVariable))
        {
            @override = new ManifestDeliveryOverride("folder_variable", folderVariable);
        }
        else
        {
            // The source path is always joined with a backslash, after any trailing separators are
            // trimmed. For example, "C:\in\" and "a.json" give "C:\in\a.json".
            sourcePath = listedFolder.TrimEnd('\\', '/') + "\\" + name;
            var reason = file.FolderVariable is { } parameter
                ? $"the parameter '{parameter}', which a run cannot pin"
                : "no variable a run can set";
            warnings.Add($"{label}: the folder it lists is {reason}, so its file goes to '{listedFolder}' itself.");
        }

        return new ManifestDelivery(@override, sourcePath);
    }

    private ManifestEntry Entry(
        TestbedConstraintSourceState package,
        ScriptInputFileState file,
        string name,
        string path,
        string projectRoot,
        ManifestDelivery delivery,
        int rows)
    {
        return InputFileWriter.InputFileEntry(
            file.PackagePath ?? package.Object,
            $"{ScriptTaskFolder}/{name}",
            PosixPath.RelativeTo(_fileSystem.Path, projectRoot, path),
            delivery,
            rows);
    }

    private async Task<string> WriteToFilesFolderAsync(
        string projectRoot,
        string artifactsPath,
        string? subfolder,
        string name,
        byte[] bytes,
        CancellationToken cancellationToken)
    {
        var directory = _fileSystem.Path.Combine(
            [projectRoot, artifactsPath, "testbed", FilesSubdirectory, subfolder ?? string.Empty]);
        _fileSystem.Directory.CreateDirectory(directory);
        var path = _fileSystem.Path.Combine(directory, name);
        await _writeFile(path, bytes, cancellationToken);
        return path;
    }

    /// <summary>
    /// UTF-8 is written without a byte order mark, so the file begins directly with the JSON text.
    /// </summary>
    private static byte[] Utf8(string text) => new UTF8Encoding(false).GetBytes(text);

    private async Task<ManifestEntry?> WriteAuditAsync(
        TestbedConstraintSourceState package,
        ScriptInputFileState file,
        List<(ScriptInputFileState File, int Rows)> written,
        DateOnly runDate,
        string projectRoot,
        HashSet<string> names,
        List<string> warnings,
        CancellationToken cancellationToken)
    {
        var label = Label(package, file);
        if (file.Folder is null || package.ArtifactsPath is not { } artifactsPath)
        {
            var reason = file.Folder is null
                ? "mining could not evaluate the folder it lists"
                : "the package has no artifacts path";
            warnings.Add($"{label}: {reason}; {UnwrittenPhrase}.");
            return null;
        }

        var (name, missed) = AuditName(file, runDate);
        if (name is null)
        {
            warnings.Add($"{label}: " + (missed is null
                ? $"no name made of the run date matches its file name pattern '{file.FileNameRegex}' and '{file.FilePattern}'" +
                  $"{(file.FileNameSuffix is { } suffix ? " and ends with '" + suffix + "'" : string.Empty)}; {UnwrittenPhrase}."
                : $"{missed}; {UnwrittenPhrase}."));
            return null;
        }

        if (!names.Add(name))
        {
            warnings.Add($"{label}: another task of the package already writes '{name}'; {UnwrittenPhrase}.");
            return null;
        }

        // Only the data files written to the folder the document lists are in the day's count: a
        // data task that lists a different folder has nothing to report here.
        var mounted = written
            .Where(data => string.Equals(data.File.Folder, file.Folder, StringComparison.OrdinalIgnoreCase)
                && string.Equals(data.File.FolderVariable, file.FolderVariable, StringComparison.OrdinalIgnoreCase))
            .ToArray();
        if (mounted.Length == 0)
        {
            warnings.Add($"{label}: no data file is written to the folder it lists, so there is nothing for its audit document to count; no file is written for it.");
            // The name was reserved a few lines earlier. It is released here so that another task
            // of the package may still take it after this document has been dropped.
            names.Remove(name);
            return null;
        }

        var document = AuditDocument(file, runDate, mounted.Sum(static data => data.Rows), mounted.Length);
        var path = await WriteToFilesFolderAsync(projectRoot, artifactsPath, null, name, Utf8(document.ToJsonString(DocumentOptions)), cancellationToken);
        var delivery = Deliver(label, file, name, file.Folder, warnings);
        return Entry(package, file, name, path, projectRoot, delivery, 1);
    }

    /// <summary>
    /// The name of an audit document is made of the run date: the first combination of the date's
    /// readings and joints that the file name regex, the listing pattern and the set-apart suffixes
    /// all accept is the file the script reads.
    /// </summary>
    private static (string? Name, string? MissedBecause) AuditName(ScriptInputFileState file, DateOnly runDate)
    {
        Regex? regex = null;
        try
        {
            regex = !string.IsNullOrEmpty(file.FileNameRegex)
                ? new Regex(file.FileNameRegex, RegexOptions.None, TimeSpan.FromSeconds(1))
                : null;
        }
        catch (ArgumentException)
        {
            return (null, $"its file name regex '{file.FileNameRegex}' does not parse");
        }

        // A date component stands for one run date whatever the file names group it into.
        var components = regex is null ? 1 : Math.Max(1, regex.GetGroupNumbers().Length - 1);
        var suffix = file.FileNameSuffix ?? string.Empty;
        var listing = string.IsNullOrEmpty(file.FilePattern) ? null : ListingRegex(file.FilePattern);
        foreach (var format in DateFormats)
        {
            var stamp = runDate.ToString(format, CultureInfo.InvariantCulture);
            foreach (var joiner in DateJoiners)
            {
                // With run date 2024-03-05, format yyyyMMdd, joiner "_", two components and suffix
                // ".json", the name is "20240305_20240305.json".
                var name = string.Join(joiner, Enumerable.Repeat(stamp, components)) + suffix;
                if (regex is not null && !regex.IsMatch(name))
                {
                    continue;
                }

                // A file whose name does not fit the listing pattern is never found by the task.
                if (listing is not null && !listing.IsMatch(name))
                {
                    continue;
                }

                // When a name ends with a set-apart suffix, the next joiner or format is tried,
                // because no joiner changes the suffix. If every name fails this check, the method
                // falls through to (null, null).
                if (!SetApart(name, file.ExcludedFileNameSuffixes ?? Array.Empty<string>()))
                {
                    return (name, null);
                }
            }
        }

        return (null, null);
    }

    private static Regex ListingRegex(string pattern)
    {
        // Only * and ? are treated as wildcards. Every other character of the pattern is escaped
        // and must match literally, case-insensitively, over the whole name.
        var wildcard = Regex.Escape(pattern).Replace(@"\*", ".*", StringComparison.Ordinal).Replace(@"\?", ".", StringComparison.Ordinal);
        return new Regex("^" + wildcard + "$", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Fills the members a package's script reads from the document: the counts at their leaf
    /// names, the run date in date members, empty text, false, or zero in every other member by
    /// the ClrType mined for it.
    /// </summary>
    private static JsonObject AuditDocument(ScriptInputFileState file, DateOnly runDate, int records, int files)
    {
        // Members mined for the document replace the two default count paths completely. Only
        // mined leaves named RECORDCOUNT or FILECOUNT receive the counts.
        IReadOnlyList<ScriptJsonMemberState> members = file.JsonMembers is { Count: > 0 } mined
            ? mined
            :
            [
                new() { Path = AuditRecordCountPath, ClrType = "int" },
                new() { Path = AuditFileCountPath, ClrType = "int" }
            ];

        var document = new JsonObject();
        // Members are ordered by path so that the output is stable. A parent object is created the
        // first time any of its children is met.
        foreach (var member in members.OrderBy(static member => member.Path, StringComparer.Ordinal))
        {
            var segments = member.Path.Split('.');
            var objects = document;
            foreach (var segment in segments[..^1])
            {
                // If an earlier member put a scalar where a later path needs an object, that
                // scalar is overwritten by a new object.
                if (objects[segment] is not JsonObject nested)
                {
                    nested = new JsonObject();
                    objects[segment] = nested;
                }

                objects = nested;
            }

            // Leaf names are matched case-insensitively against the upper-case constants. This
            // means "recordCount" and "RecordCount" both receive the record total.
            JsonNode value = segments[^1].ToUpperInvariant() switch
            {
                AuditRecordCountLeaf => (JsonNode)records,
                AuditFileCountLeaf => (JsonNode)files,
                _ => ClrFieldType.Parse(member.ClrType)?.Category switch
                {
                    ClrFieldCategory.Text => string.Empty,
                    ClrFieldCategory.Boolean => false,
                    ClrFieldCategory.DateTime => runDate.ToString(RunDateFormat, CultureInfo.InvariantCulture),
                    _ => 0
                }
            };
            objects[segments[^1]] = value;
        }

        return document;
    }

    private static bool TryResolve(
        TestbedConstraintSourceState package,
        ScriptInputFileState file,
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<string, TableData> generated,
        [NotNullWhen(true)] out Resolved? inputs,
        [NotNullWhen(false)] out string? missing)
    {
        inputs = null;
        missing = null;
        var table = tables.FirstOrDefault(candidate =>
            string.Equals(candidate.Object, file.SinkTable, StringComparison.OrdinalIgnoreCase));
        TableData? data = null;
        if (!string.Equals(file.Format, JsonFormat, StringComparison.OrdinalIgnoreCase))
        {
            missing = $"it parses its files as '{file.Format}', which is not written here";
        }
        else if (file.Folder is not { } folder)
        {
            missing = "mining could not evaluate the folder it lists";
        }
        else if (file.FilePattern is not { Length: > 0 } pattern
            || pattern.IndexOfAny(InvalidPatternCharacters) >= 0)
        {
            missing = $"its listing pattern '{file.FilePattern}' names no one file";
        }
        else if (table is null || file.Sink is not { } sink || !generated.TryGetValue(table.Object, out data))
        {
            missing = $"the rows of '{file.SinkTable}' were not generated this run";
        }
        else if (package.ArtifactsPath is not { } artifactsPath)
        {
            missing = "the package has no artifacts path";
        }
        else
        {
            inputs = new Resolved(table, data, sink, artifactsPath, folder, pattern);
        }

        return inputs is not null;
    }

    private static bool IsParameter(string variable) =>
        variable.StartsWith(ProjectParameterPrefix, StringComparison.OrdinalIgnoreCase)
        || variable.StartsWith(PackageParameterPrefix, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Reports each generated value a declared field type makes the package fail to parse:
    /// <see cref="BulkCopySinkRows"/> already replaces the declared type's own excluded value, so
    /// what is left has a type the package's emitted JSON deserializer rejects.
    /// </summary>
    private static void ReportRejectedValues(
        HttpSinkState sink,
        JsonDocumentRenderer.RowSet rowSet,
        string label,
        List<string> warnings)
    {
        foreach (var (field, type, value) in BulkCopySinkRows.RejectedValues(
                     sink, rowSet, Enumerable.Range(0, rowSet.Data.Rows.Count), _ => null))
        {
            warnings.Add(
                $"{label}: its file gives field '{field.Field}' the value '{value ?? "null"}', which the '{type}' the package " +
                "deserializes it into rejects, so the package fails on that file.");
        }
    }

    /// <summary>
    /// The name a data file is written under. A pattern carrying wildcards gets the task's stem
    /// substituted, and a numbered page stem in its place while the name is set apart or already
    /// taken; a pattern without wildcards names one file, which is not written when it is set
    /// apart or taken.
    /// </summary>
    private static string? FileName(
        string pattern,
        string task,
        HashSet<string> names,
        IReadOnlyList<string> excluded)
    {
        var name = Fill(pattern, task);
        if (!pattern.Contains('*', StringComparison.Ordinal))
        {
            // A pattern with no * names exactly one file. If that name is taken or set apart,
            // nothing is written, because no other name would be listed.
            return SetApart(name, excluded) || !names.Add(name) ? null : name;
        }

        // When the text after the last wildcard already ends with a set-apart suffix, no stem
        // can give a name that avoids it.
        var stem = pattern[(pattern.LastIndexOf('*') + 1)..];
        if (SetApart(Fill(stem, string.Empty), excluded))
        {
            return null;
        }

        var page = 2;
        // Pages start at 2, so the names run "task", then "task.2", "task.3", and so on. This loop
        // always ends: it only runs when the text after the last * is not set apart, every page
        // gives a new name, and the earlier check makes sure the names do not end in an excluded
        // suffix.
        while (SetApart(name, excluded) || !names.Add(name))
        {
            name = Fill(pattern, $"{task}.{page}");
            page++;
        }

        return name;
    }

    /// <summary>
    /// Whether a file's name ends with one of the suffixes the script sets apart from its data set.
    /// </summary>
    private static bool SetApart(string name, IReadOnlyList<string> excluded)
    {
        return excluded.Any(suffix => name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A listing pattern's wildcards stand for the stem a page file is numbered by: <c>NAME.*.dat</c>
    /// wants files <c>NAME.1.dat</c>, <c>NAME.2.dat</c>, and so on. Single character wildcards stand
    /// for digits.
    /// </summary>
    private static string Fill(string pattern, string stem)
    {
        return pattern.Contains('*', StringComparison.Ordinal)
            ? pattern.Replace("*", stem, StringComparison.Ordinal).Replace('?', '0')
            : pattern.Replace('?', '0');
    }

    private async Task WriteWorkbooksAsync(
        TestbedConstraintSourceState package,
        ScriptInputFileState file,
        IReadOnlyList<TestbedConstraintSourceState> sources,
        DateOnly runDate,
        string projectRoot,
        HashSet<string> names,
        List<ManifestEntry> entries,
        List<string> warnings,
        CancellationToken cancellationToken)
    {
        var label = $"Script Task '{file.TaskRefId}' of '{package.Object}'";
        if (file.Folder is not { } folder
            || package.ArtifactsPath is not { } artifactsPath
            || file.Workbook is not { } workbook
            || workbook.Sheets is not { Count: > 0 } sheets)
        {
            var reason = file.Folder is null
                ? "mining could not evaluate the folder it lists"
                : package.ArtifactsPath is null
                    ? "the package has no artifacts path"
                    : "mining read no sheet it queries";
            warnings.Add($"{label}: {reason}; {UnwrittenPhrase}.");
            return;
        }

        if (file.FilePattern is not { Length: > 0 } pattern
            || pattern.IndexOfAny(InvalidPatternCharacters) >= 0)
        {
            warnings.Add($"{label}: its listing pattern '{file.FilePattern}' names no one file; {UnwrittenPhrase}.");
            return;
        }

        // Each cell takes the parameter the task's procedure call binds to its position.
        var parameters = CellParameters(file, sources);
        // A parameter counts as undeclared when the called procedure is not among the sources, or
        // when its name does not match any declared parameter.
        if (parameters.Values.Any(static binding => binding.Declared is null))
        {
            warnings.Add($"{label}: the parameters of '{file.Command?.Target}' that take its cells are not all declared in the workload, " +
                         "so those cells are plain text of no particular type.");
        }

        foreach (var sheet in workbook.Sheets)
        {
            // When the file has no subfolder exclusions, it lists no subfolders at all. A range
            // that is conditioned on a subfolder can then never be read.
            if (file.SubfoldersExcluded is null && sheet.WhenSubject == ConditionSubfolder)
            {
                warnings.Add($"{label}: it reads '{sheet.Sheet}' only for the subfolder '{sheet.WhenValue}', which it does not list; {UnwrittenPhrase} for that range.");
                continue;
            }

            var subfolder = file.SubfoldersExcluded is null
                ? null
                : sheet.WhenSubject == ConditionSubfolder
                    ? sheet.WhenValue
                    : DefaultSubfolderOf(file, workbook);
            if (subfolder is not null && !IsOneName(subfolder))
            {
                warnings.Add($"{label}: the subfolder '{subfolder}' its range for '{sheet.Sheet}' needs is not one folder name; {UnwrittenPhrase} for that range.");
                continue;
            }

            if (subfolder is not null
                && file.SubfoldersExcluded is { } excluded
                && excluded.Contains(subfolder, StringComparer.OrdinalIgnoreCase))
            {
                warnings.Add($"{label}: the script skips the subfolder '{subfolder}' its range for '{sheet.Sheet}' needs; {UnwrittenPhrase} for that range.");
                continue;
            }

            var name = WorkbookName(pattern, BulkCopySinkRows.TaskName(file.TaskRefId), runDate, sheet, subfolder, names);
            if (name is null)
            {
                warnings.Add($"{label}: no name matching '{pattern}' satisfies the condition on '{sheet.Sheet}'; {UnwrittenPhrase} for that range.");
            }
            else
            {
                var bytes = new ExcelWorkbookWriter().Write([Sheet(workbook, sheet, parameters, runDate)]);
                var path = await WriteToFilesFolderAsync(projectRoot, artifactsPath, subfolder, name, bytes, cancellationToken);
                var delivery = subfolder is null ? Deliver(label, file, name, folder, warnings) : DeliverToSubfolder(label, file, folder, subfolder, name, warnings);
                // The manifest records a worksheet in a subfolder as "subfolder/name", and its row
                // count is always WorkbookDataRows.
                entries.Add(Entry(package, file, subfolder is null ? name : $"{subfolder}/{name}", path, projectRoot, delivery, WorkbookDataRows));
            }
        }
    }

    /// <summary>
    /// Where a worksheet in a subfolder is delivered: under the subfolder of the directory its task
    /// builds its listing path from, or of the listed folder itself.
    /// </summary>
    private static ManifestDelivery DeliverToSubfolder(
        string label,
        ScriptInputFileState file,
        string folder,
        string subfolder,
        string name,
        List<string> warnings)
    {
        var delivery = Deliver(label, file, name, folder, warnings);
        // A pinned folder variable keeps its override and only records the subfolder. An unpinned
        // one gets the full path with the subfolder built into it.
        return delivery.Override is null
            ? delivery with { SourcePath = folder.TrimEnd('\\', '/') + "\\" + subfolder + "\\" + name }
            : delivery with { Subfolder = subfolder };
    }

    /// <summary>
    /// Whether a name is one file or folder name: not empty, no leading or trailing spaces or dots,
    /// and no separator or character Windows refuses.
    /// </summary>
    private static bool IsOneName(string name)
    {
        return name.Length > 0
            && name.Trim(' ', '.').Length == name.Length
            && name.IndexOfAny(InvalidPatternCharacters) < 0;
    }

    /// <summary>
    /// The data rows each worksheet carries.
    /// </summary>
    internal const int WorkbookDataRows = 5;

    /// <summary>
    /// The subfolder a range with no subfolder condition of its own is written to.
    /// </summary>
    internal const string DefaultSubfolder = "Testbed";
    private const string FillerText = "Filler";
    private const string ConditionSubfolder = "subfolder";
    private const string ConditionFileName = "file_name";

    /// <summary>
    /// The subfolder a task's ranges without a subfolder condition are written to: the default
    /// name, with underscores appended while the script skips it or a range's subfolder condition
    /// claims it.
    /// </summary>
    private static string DefaultSubfolderOf(ScriptInputFileState file, ScriptWorkbookState workbook)
    {
        var name = DefaultSubfolder;
        // Appending "_" repeats until the name is neither excluded nor claimed by a range's
        // subfolder condition. For example, "Testbed" becomes "Testbed_".
        while ((file.SubfoldersExcluded ?? Array.Empty<string>()).Contains(name, StringComparer.OrdinalIgnoreCase)
            || workbook.Sheets.Any(sheet => sheet.WhenSubject is ConditionSubfolder
                && string.Equals(sheet.WhenValue, name, StringComparison.OrdinalIgnoreCase)))
        {
            name += "_";
        }

        return name;
    }

    private static ExcelWorkbookWriter.Sheet Sheet(ScriptWorkbookState workbook, ScriptWorkbookSheetState sheet, IReadOnlyDictionary<int, CellBinding> parameters, DateOnly runDate)
    {
        var firstColumn = ColumnIndex(sheet.FirstColumn);
        var lastColumn = sheet.LastColumn;
        var cellCount = lastColumn is not null
            ? ColumnIndex(lastColumn) - firstColumn + 1
            : Math.Max(1, parameters.Keys.DefaultIfEmpty().Max() + 1);

        // Every column lands in the column its letter names, so the cells before a range's first
        // column are empty, and the columns are padded out to the widest label row.
        var columnCount = Math.Max(cellCount, workbook.LabelRows.Select(static label => label.Index + 1).DefaultIfEmpty().Max());
        var rows = new List<IReadOnlyList<string?>>();
        for (var row = 1; row < sheet.StartRow; row++)
        {
            // Rows above StartRow are blank across both the leading empty columns and the range
            // itself.
            rows.Add(Enumerable.Repeat(string.Empty, columnCount + firstColumn).ToArray());
        }

        var headerRows = (workbook.HeaderRow ? 1 : 0) + workbook.SkipRows;
        for (var row = 0; row < headerRows; row++)
        {
            rows.Add(Padded(firstColumn, Enumerable.Range(0, columnCount)
                .Select(index => HeaderText(parameters.GetValueOrDefault(index), index)).ToArray()));
        }

        // Date cells age back one day per row from the run date.
        for (var row = 0; row < WorkbookDataRows; row++)
        {
            rows.Add(Padded(firstColumn, Enumerable.Range(0, columnCount)
                .Select(index => parameters.TryGetValue(index, out var binding)
                    ? CellValue(binding.Declared, row, runDate)
                    : null)
                .ToArray()));
        }

        // The rows the query skips at the end: filler rows first, then one row per label, each
        // under its column.
        var stops = workbook.LabelRows.OrderBy(static label => label.Stops).ToArray();
        // Filler rows make up the difference between SkipLastRows and the number of label rows. If
        // there are more labels than SkipLastRows, no filler rows are written, and all the labels
        // still follow.
        for (var row = stops.Length; row < workbook.SkipLastRows; row++)
        {
            rows.Add(Padded(firstColumn, Enumerable.Range(0, columnCount)
                .Select(static index => index is 0 ? FillerText : null).ToArray()));
        }

        foreach (var label in stops)
        {
            rows.Add(Padded(firstColumn, Enumerable.Range(0, columnCount)
                .Select(index => index == label.Index ? label.Label : null).ToArray()));
        }

        // Every column is declared as text, so numbers and dates are stored as their string forms.
        return new ExcelWorkbookWriter.Sheet(sheet.Sheet, false,
            Enumerable.Range(0, firstColumn + columnCount).Select(ExcelWorkbookWriter.ColumnLetters).ToArray(),
            Enumerable.Repeat(ExcelCellKind.Text, firstColumn + columnCount).ToArray(),
            rows);
    }

    private static IReadOnlyList<string?> Padded(int first, IReadOnlyList<string?> cells)
    {
        var row = new List<string?>(Enumerable.Repeat<string?>(null, first));
        row.AddRange(cells);
        return row;
    }

    private static string HeaderText(CellBinding? binding, int index)
    {
        var name = binding?.Name.TrimStart('@');
        return name is { Length: > 0 } ? name : $"Column{index + 1}";
    }

    /// <summary>
    /// Which parameter of the task's procedure call takes each cell, by position, with the
    /// parameter's declaration when the called procedure is in the workload.
    /// </summary>
    private static IReadOnlyDictionary<int, CellBinding> CellParameters(ScriptInputFileState file, IReadOnlyList<TestbedConstraintSourceState> sources)
    {
        // A declaration is looked up only for an "exec" command. Any other kind leaves every
        // binding without a declared type.
        var procedure = file.Command?.Kind is "exec" && file.Command.Target is { } target
            ? sources.FirstOrDefault(source => source.ObjectType == "PROCEDURE" && SameRoutine(source.Object, target))
            : null;
        var bindings = new SortedDictionary<int, CellBinding>();
        foreach (var parameter in file.Command?.Parameters ?? Array.Empty<ScriptCommandParameterState>())
        {
            if (parameter.SourceKind == "cell" && parameter.SourceIndex is { } index)
            {
                // When two parameters name the same cell index, the later one wins.
                bindings[index] = new CellBinding(
                    parameter.Parameter,
                    procedure?.Parameters.FirstOrDefault(declared => string.Equals(declared.Name, parameter.Parameter, StringComparison.OrdinalIgnoreCase)));
            }
        }

        return bindings;
    }

    private static bool SameRoutine(string routine, string target)
    {
        // Any parenthesised signature is dropped from both names before they are compared, so
        // "dbo.p(int)" matches "p".
        static string Name(string name) => name.Split('(')[0].Trim();
        return IdentifierNormalizer.EndsWithSegments(Name(routine), IdentifierNormalizer.SplitQualifiedName(Name(target)));
    }

    private sealed record CellBinding(string Name, ProcedureParameterState? Declared);

    /// <summary>
    /// The value a cell of a given declared type carries on a data row: dates age back one day per
    /// row, integers count the rows, numbers step by ten (or count to nine when only one integer
    /// digit fits) with a fraction of fives at their scale, booleans alternate, and text is the
    /// parameter's name and the row's number cut to its declared precision.
    /// </summary>
    private static string CellValue(ProcedureParameterState? parameter, int row, DateOnly runDate)
    {
        var type = parameter?.Type.ToUpperInvariant() ?? string.Empty;
        switch (parameter?.TypeCategory?.ToLowerInvariant())
        {
            case "integer":
                // Integer values run from 1 to 100 and then wrap around.
                return (row % 100 + 1).ToString(CultureInfo.InvariantCulture);
            case "number":
                var widths = Regex.Matches(type, @"\d+");
                var scale = widths.Count > 1 ? int.Parse(widths[1].Value, CultureInfo.InvariantCulture) : 0;
                // For NUMERIC(3,2), there is only one integer digit, so row 0 gives "1.55". For
                // NUMERIC(10,4), row 1 gives "20.5500".
                var digits = widths.Count > 0 ? int.Parse(widths[0].Value, CultureInfo.InvariantCulture) - scale : int.MaxValue;
                var integer = digits < 1
                    ? 0
                    : digits < 2
                        ? row % 9 + 1
                        : row * 10 + 10;
                return scale > 0
                    ? $"{integer.ToString(CultureInfo.InvariantCulture)}.{new string('5', Math.Min(scale, 2)).PadRight(scale, '0')}"
                    : integer.ToString(CultureInfo.InvariantCulture);
            case "date":
                var date = runDate.AddDays(-row).ToString(RunDateFormat, CultureInfo.InvariantCulture);
                return type.Contains("TIME", StringComparison.Ordinal) ? $"{date} 00:00:00" : date;
            case "boolean":
                return (row % 2).ToString(CultureInfo.InvariantCulture);
            default:
                var text = parameter?.Name.TrimStart('@') ?? "Value";
                var value = $"{text}{row + 1}";
                // For a parameter "@Code" with precision 4, row 0 gives "Code1", which is cut to
                // "Code".
                return parameter?.Precision is { } width && width > 0
                    ? value[..Math.Min(value.Length, width)]
                    : value;
        }
    }

    /// <summary>
    /// The name a worksheet is written under: the first of the task's dated stem under the pattern,
    /// and the names joining it with the range's file name condition, that is one file name, meets
    /// the condition and is not yet taken in its subfolder.
    /// </summary>
    private static string? WorkbookName(
        string pattern,
        string task,
        DateOnly runDate,
        ScriptWorkbookSheetState sheet,
        string? subfolder,
        HashSet<string> names)
    {
        var stamp = runDate.ToString(CompactDateFormat, CultureInfo.InvariantCulture);
        var condition = sheet.WhenSubject is ConditionFileName ? sheet.WhenValue : null;
        // With task "t", run date 2024-03-05 and pattern "in_*.xlsx", the first candidate is
        // "in_t_20240305.xlsx".
        var candidates = new List<string?> { Fill(pattern, $"{task}_{stamp}") };
        if (condition is not null)
        {
            candidates.AddRange(
            [
                Fill(pattern, $"{condition}_{task}_{stamp}"),
                Fill(pattern, $"{task}_{stamp}_{condition}"),
                Fill(pattern, condition)
            ]);
            // The bare condition value is tried only when the listing pattern would itself find a
            // file of that name.
            if (ListingRegex(pattern).IsMatch(condition))
            {
                candidates.Add(condition);
            }
        }

        foreach (var name in candidates.OfType<string>().Where(IsOneName))
        {
            // Names are reserved per subfolder, so the same name can be used in two subfolders. A
            // candidate that fails the condition does not reserve its name.
            if (Satisfies(sheet, name) && names.Add($"{subfolder}/{name}"))
            {
                return name;
            }
        }

        return null;
    }

    /// <summary>
    /// Whether a file name meets a range's file name condition, compared case-insensitively.
    /// </summary>
    private static bool Satisfies(ScriptWorkbookSheetState sheet, string name)
    {
        if (sheet.WhenSubject is not ConditionFileName || sheet.WhenValue is not { } value)
        {
            return true;
        }

        return sheet.WhenOperator switch
        {
            "equals" => string.Equals(name, value, StringComparison.OrdinalIgnoreCase),
            "contains" => name.Contains(value, StringComparison.OrdinalIgnoreCase),
            "starts_with" => name.StartsWith(value, StringComparison.OrdinalIgnoreCase),
            "ends_with" => name.EndsWith(value, StringComparison.OrdinalIgnoreCase),
            _ => false
        };
    }

    /// <summary>
    /// One column's number in an alphabetical letter run: <c>A</c> is zero, <c>Z</c> is twenty-five,
    /// <c>AA</c> is twenty-six.
    /// </summary>
    private static int ColumnIndex(string letters) =>
        letters.Aggregate(0, (index, letter) => index * 26 + (char.ToUpperInvariant(letter) - 'A' + 1)) - 1;

    private sealed record Resolved(TestbedTableState Table, TableData Data, HttpSinkState Sink, string ArtifactsPath, string Folder, string Pattern);

}
