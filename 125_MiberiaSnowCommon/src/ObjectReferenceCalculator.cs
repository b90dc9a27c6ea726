using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using SelveDor.Lineage;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common;

/// <summary>
/// Reference calculator: each object reference and each missing object found during lineage
/// analysis becomes a row stored through <see cref="IObjectReferenceRepository"/>.
/// </summary>
[Export(typeof(IAssessmentDynamicCalculator))]
[Export(typeof(IDataLineageCalculator))]
[Export(typeof(IObjectReferenceCalculator))]
[Export(typeof(IAssessmentCalculator))]
public class ObjectReferenceCalculator : AssessmentDynamicCalculator, IDataLineageCalculator, IObjectReferenceCalculator
{
    /// <summary>
    /// Optional import; when absent, no missing reference is ever rerouted and variable-bearing
    /// names stay missing.
    /// </summary>
    private readonly IParameterizedReferenceCalculator? parameterizedReferences;
    private readonly ILineageInputPathCalculator? inputPathProvider;
    private readonly IMigrationDataService migrationData;
    private readonly IObjectReferenceRepository repository;
    private readonly Miberia.Snow.Common.Dbt.IDbtModelRegistry dbtModelRegistry;
    /// <summary>
    /// Cached result of ComputeMissingCounts; null means not yet computed or reset by Clear.
    /// </summary>
    private (int Missing, int MissingCallers, int MissingReferenced)? referenceCounts;

    [ImportingConstructor]
    public ObjectReferenceCalculator(
        IMigrationDataService migrationData,
        IObjectReferenceRepository repository,
        ILineageInputPathCalculator inputPathProvider,
        Miberia.Snow.Common.Dbt.IDbtModelRegistry dbtModelRegistry,
        [Import(AllowDefault = true)] IParameterizedReferenceCalculator? parameterizedReferences = null)
    {
        this.parameterizedReferences = parameterizedReferences;
        this.inputPathProvider = inputPathProvider;
        this.migrationData = migrationData;
        this.repository = repository;
        this.dbtModelRegistry = dbtModelRegistry;
    }

    public override ReportKind Kind => ReportKind.ObjectReferences;

    public void Add(ICompound node, ILineageContext ctx)
    {
        var tracker = ctx.Tracker;
        var referenceInfos = tracker.ObjectReferences;

        // Output-only SQL is analyzed but writes no rows.
        bool writesRows = !AssessmentDecorations.IsOutputOnlySql(ctx.ItemInstance);

        // Every row goes through here so output-only SQL still runs the tracker logic but stores
        // nothing.
        void AddRow(Reference reference, bool isMissing)
        {
            if (writesRows)
            {
                repository.Add(reference, isMissing);
            }
        }

        foreach (var referenceInfo in referenceInfos)
        {
            var callerElement = tracker.GetCallerElement(node, referenceInfo.RelationKind);
            // The provider may narrow the path to the caller element; without it every row gets
            // the migration-wide input path.
            string inputPath = inputPathProvider?.GetInputPath(ctx, callerElement) ?? migrationData.InputPath;
            var reference = new Reference(migrationData.PartitionKey, inputPath, referenceInfo, ctx, callerElement);
            AddRow(reference, isMissing: false);
        }

        // Missing objects are not reported for registered DBT models.
        if (dbtModelRegistry.IsRegistered(ctx.File))
        {
            return;
        }

        // A DROP ... IF EXISTS tolerates an absent object, so its missing targets are not
        // reported.
        if (node is IDropStatement { HasIfExists: true })
        {
            return;
        }

        // Case-insensitive so the same object spelled in different case is decorated only once.
        var missingObjects = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        foreach (var referenceInfo in ctx.Tracker.MissingObjects)
        {
            // Each missing row resolves its own caller, because the caller can differ by relation
            // kind.
            var callerElement = ctx.Tracker.GetCallerElement(node, referenceInfo.RelationKind);
            string inputPath = inputPathProvider?.GetInputPath(ctx, callerElement) ?? migrationData.InputPath;
            var reference = new Reference(migrationData.PartitionKey, inputPath, referenceInfo, ctx, callerElement);

            // A variable-bearing ETL destination is routed to the parameterized references
            // instead of being counted as missing.
            if (TryRouteParameterizedReference(reference, ctx, out string? reversedFullName,
                    out string? reversedDatabase, out string? reversedSchema, out string? reversedName))
            {
                // The copy keeps caller, line and relation of the tracked reference and swaps in
                // only the recovered referenced-object fields.
                var parameterizedReference = new Reference(
                    reference.PartitionKey,
                    reference.FileName,
                    reference.CallerCodeUnit,
                    reference.CallerCodeUnitDatabase,
                    reference.CallerCodeUnitSchema,
                    reference.CallerCodeUnitName,
                    reference.CallerCodeUnitFullName,
                    reference.ReferencedElementType,
                    // Un-substitute the fields too; a field that could not be reversed
                    // keeps what the tracker recorded.
                    reversedDatabase ?? reference.ReferencedElementDatabase,
                    reversedSchema ?? reference.ReferencedElementSchema,
                    reversedName ?? reference.ReferencedElementName,
                    reversedFullName ?? reference.ReferencedElementFullName,
                    reference.Line,
                    reference.RelationType)
                {
                    CellId = reference.CellId,
                };
                AddRow(parameterizedReference, isMissing: false);
                // A routed reference is stored as a normal reference and never reaches the missing
                // set or decoration.
                continue;
            }

            AddRow(reference, isMissing: true);
            // Names are quoted for the decoration, e.g. DB.S.T becomes "DB.S.T".
            missingObjects.Add("\"" + reference.ReferencedElementFullName + "\"");
        }

        if (missingObjects.Any())
        {
            // NB: MissingObjects decoration need to be set on the node that instanciate them.
            Decorations.SetMissingObjects(node, ctx.ItemInstance, missingObjects);
        }
    }

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        => GetAllReferences();

    public override void Clear()
    {
        repository.Clear();
        this.referenceCounts = null;
        base.Clear();
    }

    public IEnumerable<Reference> GetObjectReferences(bool sortedByLine = true)
        => repository.Query(false, sortedByLine);

    public IEnumerable<Reference> GetAllReferences(bool sortedByLine = true)
    {
        // Missing rows come first in the report, followed by the non-missing rows.
        var missingRows = DropUnattributedDuplicates(repository.Query(true, sortedByLine));
        var allRows = repository.Query(false, sortedByLine);
        return missingRows.Concat(allRows);
    }

    /// <summary>
    /// Missing references with unattributed duplicates collapsed (see <see cref="DropUnattributedDuplicates"/>).
    /// The raw missing rows stay queryable via <see cref="IObjectReferenceRepository.Query"/>.
    /// </summary>
    public IEnumerable<Reference> GetMissingReferences(bool sortedByLine = true)
        => DropUnattributedDuplicates(repository.Query(true, sortedByLine));

    /// <summary>See <see cref="IObjectReferenceCalculator.AddDirect"/>.</summary>
    public void AddDirect(Reference reference)
    {
        if (reference is null)
        {
            return;
        }

        // Unlike Add, this never stores a duplicate and ignores a null reference.
        repository.TryAddIfAbsent(reference);
    }

    /// <summary>
    /// Number of distinct callers with missing object references.
    /// </summary>
    public int UniqueMissingObjectCallers => this.ReferenceCounts.MissingCallers;

    [AssessmentField("TotalMissingObjectReferences")]
    public int TotalMissingObjectReferences => this.ReferenceCounts.Missing;

    [AssessmentField("UniqueMissingObjectReferences")]
    public int UniqueMissingObjectReferences => this.ReferenceCounts.MissingReferenced;

    /// <summary>
    /// Same value as UniqueMissingObjectReferences, exposed under a second field name.
    /// </summary>
    [AssessmentField("MissingDependentObjects")]
    public int MissingDependentObjects => this.ReferenceCounts.MissingReferenced;

    /// <summary>
    /// Counts over the missing references with unattributed duplicates collapsed (see
    /// <see cref="DropUnattributedDuplicates"/>), memoized until <see cref="Clear"/>.
    /// </summary>
    private (int Missing, int MissingCallers, int MissingReferenced) ReferenceCounts
    {
        get
        {
            if (referenceCounts is null)
            {
                // Computed once from the repository; rows added after this are not counted until
                // Clear resets the cache.
                referenceCounts = ComputeMissingCounts();
            }

            return referenceCounts.Value;
        }
    }

    private (int Missing, int MissingCallers, int MissingReferenced) ComputeMissingCounts()
    {
        // Sorting is skipped here because only counts are taken.
        List<Reference> missingRows = DropUnattributedDuplicates(repository.Query(true, false)).ToList();
        int missingCallers = missingRows.Select(r => r.CallerCodeUnitFullName).ToHashSet().Count;
        int missingReferences = missingRows.Select(r => r.ReferencedElementFullName).ToHashSet().Count;
        return (missingRows.Count, missingCallers, missingReferences);
    }

    /// <summary>
    /// Drops reference rows with an unidentified caller (<c>N/A</c>) when another row shares the
    /// same referenced object, line and relation with an identified caller.
    /// Rows that have no attributed counterpart keep their <c>N/A</c> row.
    /// </summary>
    private static IEnumerable<Reference> DropUnattributedDuplicates(IEnumerable<Reference> rows)
    {
        // Rows of one group share referenced object, relation and line; for example two rows at
        // line 12 with callers P1 and N/A reduce to the P1 row.
        foreach (var group in rows.GroupBy(
                     row => (row.ReferencedElementFullName, row.RelationType, row.Line)))
        {
            var attributed = group.Where(row => row.CallerCodeUnitFullName != "N/A")
                .ToList();
            // The N/A rows survive only when the group has no identified caller.
            foreach (var reference in attributed.Count > 0 ? attributed : group.ToList())
            {
                yield return reference;
            }
        }
    }

    /// <summary>
    /// Tries to record a variable-bearing reference as a parameterized reference. When the
    /// context carries an ETL placeholder mapping, the placeholders in the names are replaced
    /// back with their original text.
    /// </summary>
    /// <param name="reference">The reference to the referenced object.</param>
    /// <param name="ctx">The lineage context that supplies the ETL placeholder mapping.</param>
    /// <param name="reversedFullName">The recovered full name, or <c>null</c> when not routed.</param>
    /// <param name="reversedDatabase">The recovered database segment, or <c>null</c>.</param>
    /// <param name="reversedSchema">The recovered schema segment, or <c>null</c>.</param>
    /// <param name="reversedName">The recovered name segment, or <c>null</c>.</param>
    private bool TryRouteParameterizedReference(
        Reference reference, ILineageContext ctx, out string? reversedFullName,
        out string? reversedDatabase, out string? reversedSchema, out string? reversedName)
    {
        reversedFullName = null;
        reversedDatabase = null;
        reversedSchema = null;
        reversedName = null;

        // Only a calculator to receive the item and a name with a variable token allow routing.
        if (parameterizedReferences is null
            || !ParameterizedNameDetector.IsVariableBearing(reference.ReferencedElementFullName))
        {
            return false;
        }

        var mapping = AssessmentDecorations.GetEtlVariablePlaceholderMapping(ctx.ItemInstance);
        // A non-empty placeholder mapping means the names were rewritten earlier and must be
        // reversed.
        bool substituted = mapping is not null && mapping.Count > 0;
        // Without a mapping, a single leading $ is too ambiguous; only $$ or a placeholder token
        // qualifies.
        if (!substituted && !ParameterizedNameDetector.HasUnambiguousEtlToken(reference.ReferencedElementFullName))
        {
            // Not substituted and no unambiguous runtime variable token → leave it Missing.
            return false;
        }

        string recovered;
        if (substituted)
        {
            recovered = ReverseSubstitution(reference.ReferencedElementFullName, mapping!);
            reversedDatabase = ReverseSubstitutionIfNeeded(reference.ReferencedElementDatabase, mapping!);
            reversedSchema = ReverseSubstitutionIfNeeded(reference.ReferencedElementSchema, mapping!);
            reversedName = ReverseSubstitutionIfNeeded(reference.ReferencedElementName, mapping!);
        }
        else
        {
            // Unsubstituted names already carry the variable text, so they are used as recorded.
            recovered = reference.ReferencedElementFullName;
            reversedDatabase = reference.ReferencedElementDatabase;
            reversedSchema = reference.ReferencedElementSchema;
            reversedName = reference.ReferencedElementName;
        }

        reversedFullName = recovered;

        // ObjectId = the recovered full name.
        parameterizedReferences.Add(new ParameterizedReferenceItem
        {
            ObjectId = recovered,
            SourcePlatform = SourcePlatform.ETL,
            SourceDatabase = NullIfNotApplicable(reversedDatabase),
            SourceSchema = NullIfNotApplicable(reversedSchema),
            SourceName = reversedName,
            TargetDatabase = NullIfNotApplicable(reversedDatabase),
            TargetSchema = NullIfNotApplicable(reversedSchema),
            TargetName = reversedName,
            FilePath = string.Empty,
        });
        return true;
    }

    /// <summary>
    /// Case-insensitive reverse of the forward substitution: `mapping` is
    /// (placeholder → original raw text), so each placeholder is replaced with its original text.
    /// </summary>
    private static string ReverseSubstitution(string qualifiedName, Dictionary<string, string> mapping)
    {
        if (mapping is null || mapping.Count == 0 || string.IsNullOrEmpty(qualifiedName))
        {
            return qualifiedName;
        }

        string result = qualifiedName;
        // Replacements run in dictionary order, so a placeholder that is a prefix of another could
        // be hit first.
        foreach (var (placeholder, originalText) in mapping)
        {
            // Case-insensitive because the placeholder may have been case-folded after
            // substitution.
            result = result.Replace(placeholder, originalText, System.StringComparison.OrdinalIgnoreCase);
        }

        return result;
    }

    /// <summary>
    /// Reverses a <see cref="Reference.ReferencedElementDatabase"/> /
    /// <see cref="Reference.ReferencedElementSchema"/> / <see cref="Reference.ReferencedElementName"/>
    /// segment through the ETL variable-placeholder mapping.
    /// Returns the segment unchanged when null/empty or there is no mapping.
    /// </summary>
    private static string? ReverseSubstitutionIfNeeded(string? segment, Dictionary<string, string> mapping)
        => string.IsNullOrEmpty(segment) || mapping is null
            ? segment
            : ReverseSubstitution(segment, mapping);

    private static string? NullIfNotApplicable(string? value)
        => string.IsNullOrEmpty(value) || value == "N/A" ? null : value;
}
