using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Keeps an ETL package deployable up to the point where a task graph crosses package
/// boundaries.
///
/// When a task of one package runs after a task another package declares, this builds
/// placeholder tasks for the declaring package: the awaited tasks, and every task of
/// that package they in turn run after.
///
/// Only editable tasks can be planted. A task that is not editable, or one that runs
/// after such a task, gets no placeholder.
/// </summary>
internal sealed class EtlLinkedTaskPlaceholders
{
    internal const string DirectoryPrefix = "scai-etl-placeholders-";

    /// <summary>
    /// First line of placeholder SQL that is meant to be created only where the target
    /// has no such task.
    /// </summary>
    internal const string CreateOnlyWhereMissingMarker = "-- scai code deploy: placeholder tasks, created only where the target has none";

    /// <summary>
    /// The message a placeholder task raises when it runs.
    /// </summary>
    internal const string PlaceholderMessage = "scai code deploy created this task as a placeholder so a task graph linked across ETL packages could deploy; deploy its ETL package again.";

    private static readonly string[] PlaceholderBody = ["DECLARE", $"   placeholder EXCEPTION (-20001, '{PlaceholderMessage}');", "BEGIN", "   RAISE placeholder;", "END;"];

    private readonly SsisTaskGraphParser parser;
    private readonly SsisPackageNaming naming = new();

    public EtlLinkedTaskPlaceholders()
    {
        parser = new SsisTaskGraphParser(naming);
    }

    public string TaskKey(string name) => naming.TaskKey(name);

    /// <summary>
    /// Reads the task graph of every script and finds which tasks of the waiting scripts
    /// (all scripts, when none are given) run after a task another script declares.
    /// A task declared by more than one script is not treated as a wait.
    /// </summary>
    public Plan Read(IReadOnlyDictionary<string, string> sqlByPath, IReadOnlySet<string>? waitingPaths = null)
    {
        var defined = new Dictionary<string, List<SsisTaskNode>>(StringComparer.Ordinal);
        // A script that cannot be parsed, or that declares no tasks, is left out.
        foreach (var (path, sql) in sqlByPath.OrderBy(pair => pair.Key, StringComparer.Ordinal))
        {
            // The parse error is dropped; such a script neither declares tasks nor waits on any.
            if (parser.Parse(path, sql).TryRead(out var file, out _) && file.Tasks.Count > 0)
                defined[path] = file.Tasks;
        }

        // Task keys compare without regard to case, while paths compare ordinally; the two
        // comparers must stay as they are or the lookups between owner, needed and existing keys
        // stop agreeing.
        var owner = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var duplicated = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (path, tasks) in defined)
            foreach (var task in tasks)
            {
                // A key seen again in the same script is not a duplicate; only a second, different
                // script marks it, and the first path stays the owner through TryAdd.
                if (owner.TryGetValue(task.Key, out var existing) && existing != path)
                    duplicated.Add(task.Key);
                owner.TryAdd(task.Key, path);
            }

        var needed = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        var waits = new Dictionary<string, List<CrossFileWait>>(StringComparer.Ordinal);
        foreach (var (path, tasks) in defined)
        {
            // A script outside waitingPaths can still declare awaited tasks; it just contributes
            // no waits of its own.
            if (waitingPaths is not null && !waitingPaths.Contains(path))
                continue;
            foreach (var after in tasks.SelectMany(task => task.After))
            {
                if (duplicated.Contains(after.Key))
                    continue;
                // Only the first script in ordinal path order owns a key; if another script also
                // declares it, the key is already in duplicated and skipped above, so a wait
                // always points at a single declaring script.
                if (!owner.TryGetValue(after.Key, out var declaringPath) || declaringPath == path)
                    continue;

                if (!needed.TryGetValue(declaringPath, out var keys))
                {
                    keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    needed[declaringPath] = keys;
                }
                keys.Add(after.Key);

                // One wait per awaited task key.
                if (!waits.TryGetValue(path, out var conflicts))
                {
                    conflicts = [];
                    waits[path] = conflicts;
                }
                // Several tasks of one script may run after the same foreign task; the list keeps
                // the first spelling of it and adds no more.
                if (!conflicts.Any(wait => StringComparer.OrdinalIgnoreCase.Equals(wait.Key, after.Key)))
                    conflicts.Add(new CrossFileWait(after.Text, after.Key, declaringPath));
            }
        }

        return new Plan(defined, needed, waits);
    }

    /// <summary>
    /// A task another ETL package's precedence waits on, in terms of the package being deployed.
    /// </summary>
    /// <param name="Task">The task's name as the waiting package writes it.</param>
    /// <param name="Key">The task's key, compared without regard to case.</param>
    /// <param name="DeclaringPath">The script of the package that declares the task.</param>
    internal sealed record CrossFileWait(string Task, string Key, string DeclaringPath);

    /// <summary>
    /// What <see cref="Read"/> found: the tasks of each script, which tasks each script
    /// declares that another one waits on, and each script's waits on tasks another
    /// script declares.
    /// </summary>
    internal sealed class Plan
    {
        private readonly Dictionary<string, List<SsisTaskNode>> files;
        private readonly Dictionary<string, HashSet<string>> needed;
        private readonly Dictionary<string, List<CrossFileWait>> waits;

        internal Plan(
            Dictionary<string, List<SsisTaskNode>> files,
            Dictionary<string, HashSet<string>> needed,
            Dictionary<string, List<CrossFileWait>> waits)
        {
            this.files = files;
            this.needed = needed;
            this.waits = waits;
        }

        /// <summary>
        /// needed and waits fill together, so no needed keys also means no waits.
        /// </summary>
        public bool HasCrossFileWaits => needed.Count > 0;

        /// <summary>Every script that declares a task another one waits on.</summary>
        public IEnumerable<string> DeclaringPaths => needed.Keys;

        /// <summary>
        /// The waits a script has on tasks other scripts declare, one per task key.
        /// </summary>
        public IReadOnlyList<CrossFileWait> WaitsOf(string path) =>
            waits.TryGetValue(path, out var conflicts) ? conflicts : [];

        /// <summary>The task keys a script declares.</summary>
        public IEnumerable<string> TaskKeysOf(string path) =>
            files.TryGetValue(path, out var tasks) ? tasks.Select(task => task.Key) : [];

        /// <summary>
        /// Placeholder tasks, keyed by the package file each one belongs in. A package
        /// whose needed tasks all exist already has nothing to add.
        /// </summary>
        public IReadOnlyDictionary<string, string> Build(IReadOnlySet<string> existingTaskKeys) =>
            BuildWithKeys(existingTaskKeys).ToDictionary(pair => pair.Key, pair => pair.Value.Sql, StringComparer.Ordinal);

        /// <summary>
        /// Placeholder tasks keyed by the package file each one belongs in, plus the
        /// task keys each file's placeholders cover. A package whose needed tasks all
        /// exist already has nothing to add.
        ///
        /// <paramref name="createOnlyWhereMissing"/> puts
        /// <see cref="CreateOnlyWhereMissingMarker"/> on the first line of each file's SQL.
        /// </summary>
        public IReadOnlyDictionary<string, (string Sql, IReadOnlySet<string> TaskKeys)> BuildWithKeys(IReadOnlySet<string> existingTaskKeys, bool createOnlyWhereMissing = false)
        {
            var planted = new Dictionary<string, (string Sql, IReadOnlySet<string> TaskKeys)>(StringComparer.Ordinal);

            foreach (var (path, keys) in needed)
            {
                var byKey = files[path]
                    .GroupBy(task => task.Key, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);

                // The awaited tasks and, within this script, every task they run after.
                var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // A depth-first walk from the awaited keys; wanted.Add returning false stops
                // revisits, so a cycle in the task graph still ends.
                var stack = new Stack<string>(keys);
                while (stack.TryPop(out var key))
                    if (wanted.Add(key) && byKey.TryGetValue(key, out var task))
                        foreach (var after in task.After.Where(reference => byKey.ContainsKey(reference.Key)))
                            stack.Push(after.Key);

                // Tasks are taken in the script's own order, not the walk's, so placeholders
                // appear in declaration order. A task already on the target is left out, but its
                // dependents still name it as a predecessor.
                var missing = files[path].Where(task => wanted.Contains(task.Key) && !existingTaskKeys.Contains(task.Key)).ToList();
                // Unrenderable is worked out only among missing tasks, so a non-editable task that
                // already exists does not block its dependents.
                var unrendered = Unrenderable(missing);

                var builders = new List<string>();
                var plantedKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var task in missing.Where(task => !unrendered.Contains(task.Key)))
                {
                    // Only predecessors declared by this script are kept.
                    var after = task.After.Where(reference => byKey.ContainsKey(reference.Key));
                    // Predecessors from other scripts are dropped, so a placeholder never waits on
                    // a task its own package does not declare. Each entry ends in exactly one
                    // newline of the script's style after trimming.
                    builders.Add(task.RenderPlaceholder(after, PlaceholderBody).TrimEnd() + task.Newline);
                    plantedKeys.Add(task.Key);
                }
                // When every wanted task exists or is unrenderable, the script gets no entry at
                // all rather than empty SQL.
                if (builders.Count > 0)
                {
                    // Join the new tasks with the script's own newline.
                    var sql = string.Join(files[path][0].Newline, builders);
                    planted[path] = (createOnlyWhereMissing ? CreateOnlyWhereMissingMarker + files[path][0].Newline + sql : sql, plantedKeys);
                }
            }

            return planted;
        }

        /// <summary>
        /// Tasks that get no placeholder: those that are not editable, plus any task that
        /// runs after one of those, directly or through other such tasks.
        /// </summary>
        private static HashSet<string> Unrenderable(List<SsisTaskNode> missing)
        {
            var unrendered = new HashSet<string>(
                missing.Where(task => !task.Editable).Select(task => task.Key),
                StringComparer.OrdinalIgnoreCase);

            // Repeats until a pass adds nothing; each pass can only add keys from missing, so the
            // loop ends. For example, with A not editable, B after A and C after B, one pass may
            // catch B and the next C, or both in one pass, depending on order.
            var grew = unrendered.Count > 0;
            while (grew)
            {
                grew = false;
                foreach (var task in missing.Where(task => !unrendered.Contains(task.Key)))
                    if (task.After.Any(reference => unrendered.Contains(reference.Key)))
                        grew |= unrendered.Add(task.Key);
            }
            return unrendered;
        }
    }
}
