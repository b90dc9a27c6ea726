using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// Resolved parameter graph for one DataStage sequence.
///
/// <para>Flow here means observed direction: source .dsx settings producing
/// resolved variable scopes. It does not imply evaluation order.</para>
///
/// <para><see cref="Activities"/> keeps each job activity's scope separate,
/// keyed by the activity identifier, so value-file selections and field
/// overrides stay local to the activity that made them.</para>
/// </summary>
public record DsxSequenceParameterPlan(
    string SequenceName,
    IReadOnlyList<EtlVariableDefinition> Definitions,
    IReadOnlyDictionary<string, DsxActivityParameterPlan> Activities
)
{
    /// <summary>The sequence's distinct declared <c>set.field</c> names.</summary>
    public IReadOnlyList<string> SetNames =>
        Definitions
            .Select(definition => definition.ConfigOuterKey)
            .OfType<string>()
            .Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToList();
}

/// <summary>
/// Builds <see cref="DsxSequenceParameterPlan"/> instances from one composite
/// sequence parse.
/// </summary>
public static class DsxSequenceParameterSetDefinitionBuilder
{
    /// <summary>
    /// Build the sequence vars plan from one composite parse.
    /// </summary>
    /// <param name="sequenceJobs">
    /// Job records in the sequence file that is converted. Jobs that are only
    /// inside nested sequence records are excluded so each sequence keeps a
    /// clean variable scope.
    /// </param>
    /// <param name="keysByJobName">
    /// Parser-owned mapping from job name to its <c>dsjobparams.json</c> keys.
    /// The builder never reads JSON from disk.
    /// </param>
    /// <param name="parameterSets">
    /// Parsed composite parameter sets available beside the job DSX file.
    /// Optional per-job value-file selections are resolved against these sets;
    /// empty sequence selections collapse to their set's default value file.
    /// </param>
    public static IReadOnlyList<EtlVariableDefinition> Build(
        IEnumerable<DsxJob> sequenceJobs,
        IReadOnlyDictionary<string, IReadOnlyList<string>> keysByJobName,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets
    ) =>
        [
            .. BuildPlans(sequenceJobs, keysByJobName, parameterSets).SelectMany(
                plan => plan.Definitions
            ),
        ];

    /// <summary>
    /// Build activity-grouped sequence plans from one composite parse.
    /// Exposed so tests and snapshots can assert observed assignment chains
    /// without depending on final definition order.
    /// </summary>
    public static IReadOnlyList<DsxSequenceParameterPlan> BuildPlans(
        IEnumerable<DsxJob> sequenceJobs,
        IReadOnlyDictionary<string, IReadOnlyList<string>> keysByJobName,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets
    )
    {
        // Ordinal sorted grouping keeps the plan order deterministic whatever order the jobs
        // arrive in.
        var jobsBySequence = new SortedDictionary<string, List<DsxJob>>(StringComparer.Ordinal);
        foreach (var job in sequenceJobs)
        {
            // Jobs sharing a wrapper name are merged into one plan.
            var sequenceName = new DsxOrchestrationJobWrapper(job).GetName();
            if (!jobsBySequence.TryGetValue(sequenceName, out var jobs))
            {
                jobs = [];
                jobsBySequence[sequenceName] = jobs;
            }

            jobs.Add(job);
        }

        var plans = new List<DsxSequenceParameterPlan>();
        foreach (var (sequenceName, jobs) in jobsBySequence)
            plans.Add(BuildPlan(sequenceName, jobs, keysByJobName, parameterSets));
        return plans;
    }

    /// <summary>
    /// Selects one sequence's definitions by exact, case-sensitive scope match; definitions without
    /// a set name are dropped.
    /// </summary>
    public static IReadOnlyList<EtlVariableDefinition> ForSequence(
        IEnumerable<EtlVariableDefinition> definitions,
        string sequenceName
    ) =>
        [
            .. definitions.Where(definition =>
                definition.ConfigOuterKey is not null
                && string.Equals(definition.OrchestratorScope, sequenceName, StringComparison.Ordinal)
            ),
        ];

    /// <summary>
    /// Registered set-field keys for one sequence: every key referenced by any
    /// of the sequence's jobs (via <c>JobParameters</c> and/or
    /// <c>ParameterValueAssignment</c> records) plus every key reachable
    /// through an <c>ExecuteJob</c>'s <c>Jobname</c> mapping. Restricting
    /// value-file lookup to these keys keeps shared value files from leaking
    /// unrelated sets into a sequence scope.
    /// Some sequences route job-only arrays through a
    /// second <c>DSParamSet</c>; those must count as registered keys too,
    /// otherwise the union (or the whole-file lookup) would pull unrelated
    /// value-file fields in.
    /// </summary>
    private static DsxSequenceParameterPlan BuildPlan(
        string sequenceName,
        IReadOnlyList<DsxJob> jobs,
        IReadOnlyDictionary<string, IReadOnlyList<string>> keysByJobName,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets
    )
    {
        // Sorted ordinally, so definitions come out in key order and a key registered by several
        // jobs or activities yields one definition.
        var registeredKeys = new SortedSet<string>(StringComparer.Ordinal);
        var activityEffects =
            new List<(string? Identifier, DsxJobActivityParameterEffect Effect)>();

        foreach (var job in jobs)
        {
            // Sequence-level records (JobParameters wiring, $ParamSet usage):
            // the single scanner.
            registeredKeys.UnionWith(
                DsxParameterSetUsageScanner.FindUsedKeys(job, parameterSets)
            );

            // Job-level edges plus each invoked job's own key usage.
            foreach (var activity in FindJobActivities(job))
            {
                // Activities whose invoked job has no known key list still contribute their
                // overrides below.
                var invokedJobName = activity.Property("Jobname");
                if (
                    invokedJobName is not null
                    && keysByJobName.TryGetValue(invokedJobName, out var invokedJobKeys)
                )
                    registeredKeys.UnionWith(invokedJobKeys);

                var effect = DsxJobActivityParameterInterpreter.Interpret(
                    DsxJobActivityParameterBinding.ReadFrom(activity),
                    parameterSets
                );
                // Override keys are registered even when no job declares them, so every override
                // has a sequence-level definition.
                registeredKeys.UnionWith(
                    effect.FieldOverrides.Select(fieldOverride => fieldOverride.Key)
                );
                // The identifier may be null or empty; such effects still influence default value
                // files but get no activity scope.
                activityEffects.Add((activity.Property("Identifier"), effect));
            }
        }

        // Intrinsic default value files per distinct sets.
        var defaultValueFiles = FindDefaultValueFiles(
            [.. activityEffects.Select(activity => activity.Effect)]
        );

        // The union: every registered key resolved independently. Empty
        // selections fall back to the set's default value file; explicit
        // selections stay activity-local and are recorded per activity below.
        var definitions = new List<EtlVariableDefinition>();
        foreach (var key in registeredKeys)
        {
            // Keys without a usable set.field shape, such as "Set.", ".field" or "plain", are
            // skipped.
            if (!DsxSetFieldKey.TrySplit(key, out var @set, out var @field))
                continue;
            // A set with no agreed default leaves this null, and the value then comes from the
            // general resolver.
            defaultValueFiles.TryGetValue(@set, out var defaultValueFile);

            definitions.Add(
                CreateDefinition(
                    sequenceName,
                    key,
                    @set,
                    @field,
                    defaultValueFile,
                    parameterSets
                )
            );
        }

        var activities = new Dictionary<string, DsxActivityParameterPlan>(StringComparer.Ordinal);
        foreach (var (identifier, effect) in activityEffects)
        {
            // The first activity claiming an identifier wins; TryAdd ignores later duplicates.
            if (!string.IsNullOrEmpty(identifier))
            {
                // The first activity claiming an identifier owns that scope.
                // Later duplicates are source anomalies.
                activities.TryAdd(
                    identifier,
                    BuildActivityPlan(
                        sequenceName,
                        identifier,
                        effect,
                        registeredKeys,
                        defaultValueFiles,
                        parameterSets
                    )
                );
            }
        }

        return new DsxSequenceParameterPlan(sequenceName, definitions, activities);
    }

    /// <summary>
    /// One distinct set's default value file. DataStage's default for any
    /// member is the set's default value file.
    /// </summary>
    private static Dictionary<string, string> FindDefaultValueFiles(
        IReadOnlyList<DsxJobActivityParameterEffect> activities
    )
    {
        var defaultValueFiles = new Dictionary<string, string>(StringComparer.Ordinal);
        // With no activities, no set gets a default value file.
        if (activities.Count == 0)
            return defaultValueFiles;

        var distinctSetNames = activities
            .SelectMany(activity => activity.SelectedValueFiles)
            .Select(selection => selection.Set)
            .Distinct(StringComparer.Ordinal);
        foreach (var setName in distinctSetNames)
        {
            // One entry per activity, null when that activity made no selection for the set, so
            // activities that are silent about a set count as empty.
            var selectedFiles = activities.Select(activity => FindSelectedFile(activity, setName)).ToList();
            // File names are compared case-insensitively, so "Prod" and "prod" count as one
            // choice.
            var nonEmptySelections = selectedFiles.OfType<string>().Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // Example: with three activities choosing A, A and nothing, hasAnyEmpty is true and
            // the set gets no default; with A, A and A, the default is A.
            var hasAnyEmpty = selectedFiles.Any(valueFile => valueFile is null);
            // Use a default only when no activity used the empty "set default"
            // binding and every activity resolved to one file. Any split,
            // including empty mixed with explicit choices, keeps that set
            // inline for activity-local handling.
            if (!hasAnyEmpty && nonEmptySelections.Count == 1)
                defaultValueFiles[setName] = nonEmptySelections[0];
        }

        return defaultValueFiles;
    }

    /// <summary>
    /// Only the first selection for the set is used when an activity selects it more than once.
    /// </summary>
    private static string? FindSelectedFile(DsxJobActivityParameterEffect activity, string setName) =>
        activity
            .SelectedValueFiles.Where(selection =>
                string.Equals(selection.Set, setName, StringComparison.Ordinal)
            )
            .Select(selection => selection.ValueFile)
            .FirstOrDefault();

    private static DsxActivityParameterPlan BuildActivityPlan(
        string sequenceName,
        string identifier,
        DsxJobActivityParameterEffect effect,
        IEnumerable<string> sequenceKeys,
        IReadOnlyDictionary<string, string> defaultValueFiles,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets
    )
    {
        var assignments = new List<DsxFieldAssignment>();
        foreach (var selection in effect.SelectedValueFiles)
        {
            var (@set, valueFile) = selection;
            // Sets with a shared default are already resolved in the sequence definitions, so
            // copying them per activity would only repeat those values.
            if (defaultValueFiles.ContainsKey(set))
                continue;

            // Resolution reads the PARENT sequence's sets (the ones these keys
            // came from); this activity's own selections vary per call site,
            // so they partition the copy rather than redefine it.
            foreach (var key in sequenceKeys)
            {
                if (!DsxSetFieldKey.TrySplit(key, out var sequenceSet, out var field))
                    continue;
                if (!string.Equals(sequenceSet, set, StringComparison.Ordinal))
                    continue;

                // Fields missing from the chosen value file, or sets missing entirely, produce no
                // assignment and keep the sequence value.
                var activitySpecificValue = ResolveValueFileField(parameterSets, set, valueFile, field);
                if (activitySpecificValue is not null)
                    assignments.Add(new DsxFieldAssignment(key, activitySpecificValue));
            }
        }

        // Overrides are appended after the value-file assignments, so for the same key the
        // override comes later in the list.
        assignments.AddRange(effect.FieldOverrides);
        // Activities with no assignments reuse the sequence scope itself. Example: sequence "Seq"
        // and activity "Job_1" with one override give "Seq.Job_1".
        var activityScope = sequenceName + (assignments.Count > 0 ? $".{identifier}" : string.Empty);
        return new DsxActivityParameterPlan(
            activityScope,
            effect.SelectedValueFiles,
            assignments,
            effect.UnsupportedBindings
        );
    }

    private static IEnumerable<DsxRecord> FindJobActivities(DsxJob sequenceJob) =>
        sequenceJob
            .Content.OfType<DsxRecord>()
            .Where(record => record.Property("OLEType") == "CJSJobActivity");

    private static string? ResolveValueFileField(
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets,
        string setName,
        string valueFile,
        string field
    ) => parameterSets.TryGetValue(setName, out var parameterSet) ? parameterSet.ResolveValueFileField(valueFile, field) : null;

    private static EtlVariableDefinition CreateDefinition(
        string sequenceName,
        string key,
        string setName,
        string field,
        string? defaultValueFile,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets
    )
    {
        string? value = null;
        if (defaultValueFile is not null)
        {
            // A default value file takes precedence; the general resolver is used only when the
            // file yields nothing.
            value = ResolveValueFileField(parameterSets, setName, defaultValueFile, field);
        }

        value ??= DsxJobParameterResolver.ResolveSetFieldValue(parameterSets, key);

        return new EtlVariableDefinition
        {
            Id = key,
            Name = key,
            DataType = "VARCHAR",
            Scope = sequenceName,
            ScopeHierarchy = [],
            OrchestratorScope = sequenceName,
            ConfigOuterKey = setName,
            Value = value ?? string.Empty,
            IsParameter = true,
            KeyShape = EtlVariableKeyShape.NamespaceName,
        };
    }
}
