/*
 * Plans text rewrites for converted SSIS SQL so that each `EXECUTE TASK` naming another package's
 * task names that child package's root task as deployed. Plan first loads every SSIS package code
 * unit with its SQL target files, parsing their task declarations and choosing one root task per
 * package. It then indexes the packages by package key and by root-task key. For each calling
 * package that has `EXECUTE TASK` lines, it reads the file connections from the caller's .dtsx,
 * and RewriteSql resolves each reference through ResolveChild, using folder closeness to break
 * ties. The first failure aborts the whole plan, and only files whose text actually changed are
 * returned as rewrites.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Resolves `EXECUTE TASK` references against the package's *.dtsx sources
/// and rewrites the file-extracted SQL so each reference names the unique deployed task.
/// </summary>
internal sealed class EtlExecutePackageTaskRewriter
{
    /// <summary>
    /// A bare task name is prefixed with this header so the statement-level schema alignment can
    /// qualify it; DeployedName then strips exactly this many characters back off the aligned
    /// result.
    /// </summary>
    private const string CreateTaskHeader = "CREATE OR REPLACE TASK ";

    private readonly IFileSystemService fileSystem;
    private readonly ILogger logger;
    private readonly SsisFileConnectionReader connectionReader;
    /// <summary>
    /// One naming instance is shared with connectionReader, so task keys, package keys and
    /// connection child keys are all normalised the same way and can be compared.
    /// </summary>
    private readonly SsisPackageNaming naming = new();

    public EtlExecutePackageTaskRewriter(IFileSystemService fileSystem, ILogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
        connectionReader = new SsisFileConnectionReader(fileSystem, naming);
    }

    /// <summary>
    /// Represents one SSIS package code unit that has at least one distinct SQL target path, even
    /// if every one of those files is missing on disk.
    /// </summary>
    private sealed class Package
    {
        public Package(
            string unitId,
            string? sourcePath,
            string key,
            string? resolvedSchema,
            List<SqlFile> sqlFiles,
            List<string> missingSqlPaths)
        {
            UnitId = unitId;
            SourcePath = sourcePath;
            Key = key;
            ResolvedSchema = resolvedSchema;
            SqlFiles = sqlFiles;
            MissingSqlPaths = missingSqlPaths;
            // Directory segments of the source path with the file name dropped, for example
            // "etl\\loads/Child.dtsx" gives ["etl", "loads"]; a null path gives an empty list.
            Folders = (sourcePath ?? string.Empty)
                .Split(['\\', '/'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .SkipLast(1)
                .ToList();
            Root = ChooseRoot(sqlFiles, key);
        }

        public string UnitId { get; }
        public string? SourcePath { get; }
        public string DisplayPath => SourcePath ?? UnitId;
        public IReadOnlyList<string> Folders { get; }
        public List<string> MissingSqlPaths { get; }
        public string Key { get; }
        public string? ResolvedSchema { get; }
        public List<SqlFile> SqlFiles { get; }
        public TaskName? Root { get; }

        /// <summary>
        /// Roots are tasks without an AFTER line. A single root whose key matches the package key
        /// wins, else a lone root is used, else null; e.g. roots A and Child in package Child pick
        /// Child, while roots A and B in package Child give null.
        /// </summary>
        private static TaskName? ChooseRoot(List<SqlFile> sqlFiles, string key)
        {
            var roots = sqlFiles
                .SelectMany(file => file.Tasks)
                .Where(task => !task.HasAfter)
                .ToList();
            var matching = roots
                .Where(task => string.Equals(task.Key, key, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (matching.Count == 1)
            {
                return matching[0];
            }
            return roots.Count == 1 ? roots[0] : null;
        }
    }

    /// <summary>
    /// DeployedName is the schema-qualified name used for deployment, Key is the TaskKey-normalised
    /// declared name used for matching, and HasAfter marks a task that runs after another rather
    /// than being a root.
    /// </summary>
    private sealed record TaskName(string DeployedName, string Key, bool HasAfter);

    private sealed class SqlFile
    {
        private SqlFile(string path, string text, List<TaskName> tasks, bool hasExecuteTasks)
        {
            Path = path;
            Text = text;
            Tasks = tasks;
            HasExecuteTasks = hasExecuteTasks;
        }

        public string Path { get; }
        public string Text { get; }
        public List<TaskName> Tasks { get; }
        public bool HasExecuteTasks { get; }

        /// <summary>
        /// Turns every `CREATE TASK` declaration in the text into a TaskName and fails on the first
        /// name that cannot be qualified; HasExecuteTasks records whether any `EXECUTE TASK` line
        /// exists so callers can skip the file.
        /// </summary>
        public static Result<SqlFile> Read(
            string projectRoot,
            string path,
            string text,
            string? resolvedSchema,
            SsisPackageNaming naming)
        {
            var tasks = new List<TaskName>();
            var declarations = SnowCliEtlDeploymentExecutor.ExtractTaskDeclarations(text);
            for (var index = 0; index < declarations.Count; index++)
            {
                var (name, start) = declarations[index];
                var deployedName = DeployedName(projectRoot, name, resolvedSchema);
                if (!deployedName.TryRead(out var deployed, out var deployedError))
                {
                    return Result<SqlFile>.Failure(deployedError!);
                }
                // A declaration's span runs from its own start to the next declaration's start (or
                // end of text), so an AFTER line is credited only to the task above it.
                var end = index + 1 < declarations.Count ? declarations[index + 1].Item2 : text.Length;
                tasks.Add(new TaskName(deployed!, naming.TaskKey(name), AfterLineRegex.IsMatch(text[start..end])));
            }
            return Result<SqlFile>.Success(new SqlFile(path, text, tasks, ExecuteTaskRegex.IsMatch(text)));
        }

        /// <summary>
        /// Aligns the name with unqualified names qualified; both alignment and schema-rendering
        /// failures are reported as CVT0035 carrying the project root.
        /// </summary>
        private static Result<string> DeployedName(string projectRoot, string name, string? resolvedSchema)
        {
            if (!SnowCliEtlDeploymentExecutor.AlignGeneratedOrchestrationSchema(
                $"{CreateTaskHeader}{name}",
                resolvedSchema,
                qualifyUnqualified: true).TryRead(out var aligned, out var alignmentError))
            {
                return Result<string>.Failure(
                    "CVT0035",
                    ("ProjectRoot", projectRoot),
                    ("Error", alignmentError!.Context["error"]!));
            }
            var deployedName = aligned![CreateTaskHeader.Length..];
            // If alignment still leaves a single identifier segment while a schema is known, the
            // rendered schema is prepended explicitly, so e.g. LOAD under schema ETL becomes
            // ETL.LOAD.
            if (EtlDuplicateTaskGuard.IdentifierSegmentValues(deployedName).Count() == 1 &&
                !string.IsNullOrWhiteSpace(resolvedSchema))
            {
                if (!EtlSqlIdentifier.TryRender(
                    resolvedSchema!,
                    out var renderedSchema,
                    out var renderError,
                    allowBindingTokens: true))
                {
                    return Result<string>.Failure(
                        "CVT0035",
                        ("ProjectRoot", projectRoot),
                        ("Error", renderError));
                }
                deployedName = $"{renderedSchema}.{deployedName}";
            }
            return Result<string>.Success(deployedName);
        }
    }

    /// <summary>
    /// Per-caller state handed to ResolveChild: the caller, its connections keyed by task key, and
    /// the two package indexes built once in Plan.
    /// </summary>
    private sealed record CallerContext(
        Package Caller,
        IReadOnlyDictionary<string, SsisFileConnection> Connections,
        IReadOnlyDictionary<string, List<Package>> PackagesByKey,
        IReadOnlyDictionary<string, List<Package>> PackagesByRoot);

    /// <summary>
    /// Multiline makes ^ match at every line start, so an AFTER clause on its own line inside a
    /// declaration's span is detected.
    /// </summary>
    private static readonly Regex AfterLineRegex = new(
        @"^\s*AFTER\b",
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
    /// <summary>
    /// Matches a whole `EXECUTE TASK name;` statement starting a line; the name is one or more
    /// dot-separated parts, each a double-quoted identifier (with "" escapes) or a run of letters,
    /// digits, _ and $, optionally followed by the keep-schema comment before the semicolon.
    /// </summary>
    private static readonly Regex ExecuteTaskRegex = new(
        @"(?im)^(?<prefix>\s*EXECUTE\s+TASK\s+)(?<name>(?:""(?:[^""]|"""")+""|[A-Za-z0-9_$]+)(?:\s*\.\s*(?:""(?:[^""]|"""")+""|[A-Za-z0-9_$]+))*)(?<marker>\s*/\*\s*scai:keep-schema\s*\*/)?(?<suffix>\s*;)",
        RegexOptions.Compiled);

    public Result<IReadOnlyList<EtlSqlFileRewrite>> Plan(
        string projectRoot,
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, string?> resolvedSchemaByUnitId)
    {
        var rewrites = new List<EtlSqlFileRewrite>();
        if (!LoadPackages(projectRoot, codeUnits, resolvedSchemaByUnitId)
            .TryRead(out var packages, out var loadError))
        {
            return Result<IReadOnlyList<EtlSqlFileRewrite>>.Failure(loadError!);
        }

        var packagesByKey = Index(packages!, package => package.Key);
        var packagesByRoot = Index(packages!, package => package.Root?.Key);

        // Only packages with at least one SQL file containing `EXECUTE TASK` are processed as
        // callers.
        foreach (var caller in packages!.Where(package => package.SqlFiles.Any(file => file.HasExecuteTasks)))
        {
            // A caller without a source path keeps this empty map, so each of its references is
            // resolved by the package-name and root-key fallback alone.
            IReadOnlyDictionary<string, SsisFileConnection> connections = new Dictionary<string, SsisFileConnection>();
            if (!string.IsNullOrWhiteSpace(caller.SourcePath))
            {
                if (!ResolvePath(projectRoot, caller.SourcePath!).TryRead(out var packagePath, out var pathError))
                {
                    return Result<IReadOnlyList<EtlSqlFileRewrite>>.Failure(pathError!);
                }
                var connectionError = connectionReader.TryRead(
                    packagePath!,
                    caller.SourcePath!,
                    out connections);
                if (connectionError is not null)
                {
                    return Result<IReadOnlyList<EtlSqlFileRewrite>>.Failure(connectionError);
                }
            }

            var context = new CallerContext(caller, connections, packagesByKey, packagesByRoot);
            foreach (var sql in caller.SqlFiles.Where(file => file.HasExecuteTasks))
            {
                var error = RewriteSql(context, sql, out var rewritten);
                if (error is not null)
                {
                    return Result<IReadOnlyList<EtlSqlFileRewrite>>.Failure(error);
                }
                // Ordinal comparison means even a case-only change produces a rewrite; unchanged
                // files are omitted.
                if (!string.Equals(rewritten, sql.Text, StringComparison.Ordinal))
                {
                    rewrites.Add(new EtlSqlFileRewrite(sql.Path, rewritten));
                }
            }
        }

        return Result<IReadOnlyList<EtlSqlFileRewrite>>.Success(rewrites);
    }

    /// <summary>
    /// Replaces matches one by one; after the first failure every remaining match is returned
    /// unchanged and that failure is reported to Plan.
    /// </summary>
    private Error? RewriteSql(CallerContext context, SqlFile sql, out string rewritten)
    {
        var tasksInFile = new HashSet<string>(sql.Tasks.Select(task => task.Key), StringComparer.OrdinalIgnoreCase);
        Error? failure = null;
        rewritten = ExecuteTaskRegex.Replace(sql.Text, match =>
        {
            var taskName = match.Groups["name"].Value;
            var taskKey = naming.TaskKey(taskName);
            // References to tasks declared in the same file are internal and left untouched.
            if (failure is not null || tasksInFile.Contains(taskKey))
            {
                return match.Value;
            }

            // A missing child or a child without a root leaves the statement as written;
            // ResolveChild only reports an error for ambiguous or unresolvable cases.
            failure = ResolveChild(context, taskName, taskKey, out var child);
            if (failure is not null || child?.Root is null)
            {
                return match.Value;
            }
            var deployedName = child.Root.DeployedName;
            var aligned = $"EXECUTE TASK {deployedName};";
            if (!SnowCliEtlDeploymentExecutor.AlignGeneratedOrchestrationSchema(
                aligned,
                context.Caller.ResolvedSchema,
                qualifyUnqualified: false).TryRead(out var alignedText, out var alignmentError))
            {
                failure = alignmentError!;
                return match.Value;
            }
            // Alignment runs with qualifyUnqualified false under the caller's schema; if that
            // would change the statement, the child's deployed schema differs and the keep-schema
            // marker is written.
            var preserveExplicitSchema = !string.Equals(alignedText!, aligned, StringComparison.Ordinal);

            // The original text, including its spacing and quoting, is kept when the name already
            // matches ignoring case and the marker's presence already agrees.
            if (string.Equals(taskName, deployedName, StringComparison.OrdinalIgnoreCase) &&
                match.Groups["marker"].Success == preserveExplicitSchema)
            {
                return match.Value;
            }
            var marker = preserveExplicitSchema
                ? " /* scai:keep-schema */"
                : string.Empty;
            // Rebuilds from the original prefix and suffix, so leading whitespace and spacing
            // before the semicolon survive while any existing marker is replaced by the canonical
            // one or dropped.
            return match.Groups["prefix"].Value + deployedName + marker + match.Groups["suffix"].Value;
        });
        return failure;
    }

    /// <summary>
    /// Candidates come from a connection keyed by the reference when one exists, else from the
    /// fallback of packages whose root key or package key equals the reference key; the
    /// connection's ChildFolders replace the caller's folders for tie-breaking only when its
    /// ChildKey path is used.
    /// </summary>
    private Error? ResolveChild(CallerContext context, string taskName, string key, out Package? child)
    {
        child = null;
        var candidates = new List<Package>();
        IReadOnlyList<IReadOnlyList<string>> referenceFolders = [context.Caller.Folders];
        var ownPackages = context.PackagesByKey.GetValueOrDefault(key) ?? [];
        var rootPackages = context.PackagesByRoot.GetValueOrDefault(key) ?? [];
        var ownFallback = rootPackages.Concat(ownPackages).ToList();

        if (context.Connections.TryGetValue(key, out var connection))
        {
            if (connection.AllowsPackageNameFallback && ownFallback.Count > 0)
            {
                candidates.AddRange(ownFallback);
            }
            else
            {
                if (connection.UnresolvedReason is not null)
                {
                    return Result.CreateError(
                        "CVT0045",
                        ("TaskName", taskName),
                        ("PackagePath", context.Caller.DisplayPath),
                        ("ConnectionName", connection.Name),
                        ("Reason", connection.UnresolvedReason));
                }
                if (connection.ChildKey is not null &&
                    context.PackagesByKey.TryGetValue(connection.ChildKey, out var target))
                {
                    candidates.AddRange(target);
                }
                referenceFolders = connection.ChildFolders;
            }
        }
        else
        {
            candidates.AddRange(ownFallback);
        }

        // A package can appear in both fallback lists, so duplicates are removed by UnitId before
        // counting.
        candidates = candidates.DistinctBy(package => package.UnitId, StringComparer.Ordinal).ToList();
        if (candidates.Count > 1)
        {
            candidates = ClosestByFolder(candidates, referenceFolders);
        }
        // Still ambiguous after folder scoring: CVT0043 lists candidate paths in ordinal order so
        // the message is stable between runs.
        if (candidates.Count > 1)
        {
            return Result.CreateError(
                "CVT0043",
                ("TaskName", taskName),
                ("PackagePath", context.Caller.DisplayPath),
                ("Candidates", string.Join(", ", candidates.Select(package => package.DisplayPath).Order(StringComparer.Ordinal))));
        }
        // No candidate is not an error; the statement is simply left as written.
        if (candidates.Count == 0)
        {
            return null;
        }

        child = candidates[0];
        // A child whose converted SQL is partly missing is logged as a warning rather than
        // failing, and the reference is kept as written.
        if (child.MissingSqlPaths.Count > 0)
        {
            logger.LogWarning(
                "Execute Package task {TaskName} in {PackagePath} is left as written: the converted SQL of {ChildPackagePath} is missing ({SqlPaths})",
                taskName,
                context.Caller.DisplayPath,
                child.DisplayPath,
                string.Join(", ", child.MissingSqlPaths));
            child = null;
            return null;
        }
        // CVT0044 when the chosen child has no single root task to execute.
        return child.Root is null
            ? Result.CreateError(
                "CVT0044",
                ("TaskName", taskName),
                ("PackagePath", context.Caller.DisplayPath),
                ("ChildPackagePath", child.DisplayPath))
            : null;
    }

    /// <summary>
    /// Scores each candidate by its longest shared trailing folder run with any reference folder
    /// list, defaulting to 0 when there are none, and keeps only the best; with best 0 all
    /// candidates are returned. E.g. ["a","etl"] vs reference ["b","etl"] scores 1 and beats ["x"]
    /// at 0.
    /// </summary>
    private static List<Package> ClosestByFolder(
        List<Package> candidates,
        IReadOnlyList<IReadOnlyList<string>> referenceFolders)
    {
        var scored = candidates
            .Select(candidate => (candidate, score: referenceFolders
                .Select(folders => SharedTrailingFolders(candidate.Folders, folders))
                .DefaultIfEmpty(0)
                .Max()))
            .ToList();
        var best = scored.Max(entry => entry.score);
        return best == 0
            ? candidates
            : scored.Where(entry => entry.score == best).Select(entry => entry.candidate).ToList();
    }

    /// <summary>
    /// Counts equal segments from the end, ignoring case, stopping at the first mismatch:
    /// ["root","etl","loads"] against ["etl","loads"] gives 2.
    /// </summary>
    private static int SharedTrailingFolders(IReadOnlyList<string> left, IReadOnlyList<string> right)
    {
        var shared = 0;
        while (shared < left.Count && shared < right.Count &&
               string.Equals(
                   left[left.Count - shared - 1],
                   right[right.Count - shared - 1],
                   StringComparison.OrdinalIgnoreCase))
        {
            shared++;
        }
        return shared;
    }

    /// <summary>
    /// Builds Package objects for code units of kind Package that have an id and look like SSIS; a
    /// path-resolution or SQL-read failure aborts the load.
    /// </summary>
    private Result<List<Package>> LoadPackages(
        string projectRoot,
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, string?> resolvedSchemaByUnitId)
    {
        var packages = new List<Package>();
        foreach (var unit in codeUnits)
        {
            if (unit.Kind != CodeUnitKind.Package || string.IsNullOrWhiteSpace(unit.Id) || !IsSsisPackage(unit))
            {
                continue;
            }
            var schema = resolvedSchemaByUnitId.GetValueOrDefault(unit.Id);
            var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var sqlFiles = new List<SqlFile>();
            var missingPaths = new List<string>();
            foreach (var part in unit.Parts ?? [])
            {
                var target = part.Target;
                // Only parts whose target is SQL and has a non-blank path are considered.
                if (target?.Format != TargetFormat.Sql || string.IsNullOrWhiteSpace(part.Target?.Path))
                {
                    continue;
                }
                if (!ResolvePath(projectRoot, part.Target.Path!).TryRead(out var resolved, out var pathError))
                {
                    return Result<List<Package>>.Failure(pathError!);
                }
                // Resolved paths are deduplicated case-insensitively, so a file shared by several
                // parts is read once.
                if (!paths.Add(resolved!))
                {
                    continue;
                }
                if (!fileSystem.FileExists(resolved!))
                {
                    // The unresolved target path is kept for the warning ResolveChild logs.
                    missingPaths.Add(part.Target.Path!);
                    continue;
                }
                if (!SqlFile.Read(projectRoot, resolved!, fileSystem.ReadAllText(resolved!), schema, naming)
                    .TryRead(out var sql, out var sqlError))
                {
                    return Result<List<Package>>.Failure(sqlError!);
                }
                sqlFiles.Add(sql!);
            }
            // paths also counts missing files, so a package whose SQL files are all missing is
            // still indexed and later warned about rather than silently skipped.
            if (paths.Count == 0)
            {
                continue;
            }
            var sourcePath = unit.Files?.Source?.Path;
            // The package name is the source file name without its extension, e.g. "pkgs\\Load
            // Orders.dtsx" gives "Load Orders"; without a source path it falls back to the unit's
            // source name, or empty.
            var packageName = string.IsNullOrWhiteSpace(sourcePath)
                ? unit.Source?.Name ?? string.Empty
                : Path.GetFileNameWithoutExtension(sourcePath.Split('/', '\\').Last());
            packages.Add(new Package(
                unit.Id!,
                sourcePath,
                naming.Key(packageName),
                schema,
                sqlFiles,
                missingPaths));
        }
        return Result<List<Package>>.Success(packages);
    }

    /// <summary>
    /// Groups packages by a case-insensitive key in load order; null or empty keys are skipped, so
    /// packages without a root are absent from the root index.
    /// </summary>
    private static Dictionary<string, List<Package>> Index(
        List<Package> packages,
        Func<Package, string?> keyOf)
    {
        var map = new Dictionary<string, List<Package>>(StringComparer.OrdinalIgnoreCase);
        foreach (var package in packages)
        {
            var key = keyOf(package);
            if (string.IsNullOrEmpty(key))
            {
                continue;
            }
            if (!map.TryGetValue(key, out var group))
            {
                group = [];
                map[key] = group;
            }
            group.Add(package);
        }
        return map;
    }

    /// <summary>
    /// A unit counts as SSIS if its source file ends in .dtsx or its source platform is SSIS.
    /// </summary>
    private static bool IsSsisPackage(CodeUnit unit) =>
        unit.Files?.Source?.Path?.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase) == true ||
        unit.Source?.Platform == SourcePlatform.SSIS;

    /// <summary>
    /// A new resolver is created for each call over the shared file system.
    /// </summary>
    private Result<string> ResolvePath(string projectRoot, string path) =>
        new EtlProjectPathResolver(fileSystem).TryResolve(projectRoot, path);
}
