/*
 * Turns one enrichment manifest into a finished plan of code units to write, built from the
 * registry's existing units and the extraction that staged each report archive. The constructor
 * indexes the registry three ways. Plan sends each manifest report through PlanReport, which
 * checks the source path and the extraction match, finds any existing report unit, then calls
 * PlanDependencies. PlanDependencies resolves each dependency either to an existing unit or to a
 * missing-object stub through ResolveMissing, which checks stubs already planned and the registry
 * so one object never gets two stubs. Errors collect in one shared list, and any error yields an
 * errors-only plan. The legacy-deletion set is instance state reset by each Plan call.
 */
using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Resolves one authored manifest, plus the extraction that staged its archives, against the legacy
/// registry. The plan is returned complete: validation, registry reads, and graph resolution all happen
/// before the caller produces a single output, so a partial enrichment is impossible by construction.
/// </summary>
internal sealed class PowerBiEnrichmentPlanner
{
    /// <summary>
    /// Consulted only by MatchExtractedReport, which looks up a manifest report by its report key.
    /// </summary>
    private readonly PowerBiExtractionArtifact _extraction;

    /// <summary>
    /// Every registry unit with a non-blank Id, keyed ordinally. Used for existence checks, for the
    /// existing-report scan and to decide Created versus Updated.
    /// </summary>
    private readonly Dictionary<string, CodeUnit> _unitsById;

    /// <summary>
    /// Non-report units that have a Source, keyed by the six-part IdentityKey. Each key holds a
    /// list because several units can share one normalized identity.
    /// </summary>
    private readonly Dictionary<string, List<CodeUnit>> _unitsByIdentity;

    /// <summary>
    /// The same units keyed only by object type and name leaf, so ResolveAgainstRegistry can find
    /// an object that the manifest qualifies differently.
    /// </summary>
    private readonly Dictionary<string, List<CodeUnit>> _unitsByTypeAndName;

    /// <summary>
    /// The only legacy identities this import may retire.
    /// </summary>
    private readonly HashSet<string> _legacyIdsToDelete = new(StringComparer.Ordinal);

    /// <summary>
    /// Builds the indexes once. Plan never changes them, so one instance can plan several manifests
    /// one after another.
    /// </summary>
    internal PowerBiEnrichmentPlanner(
        IReadOnlyList<CodeUnit> registryUnits,
        PowerBiExtractionArtifact extraction)
    {
        _extraction = extraction;
        _unitsById = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (
            var unit in registryUnits.Where(unit =>
                !string.IsNullOrWhiteSpace(unit.Id)
            )
        )
        {
            // Uses the indexer instead of Add, so a repeated Id does not throw. The later unit
            // replaces the earlier one.
            _unitsById[unit.Id] = unit;
        }

        _unitsByIdentity = new Dictionary<string, List<CodeUnit>>(StringComparer.Ordinal);
        _unitsByTypeAndName = new Dictionary<string, List<CodeUnit>>(StringComparer.Ordinal);
        // Report units are left out of both identity indexes, so missing-object matching only ever
        // sees database objects. A Source is required because every key is read from it.
        foreach (
            var unit in registryUnits.Where(unit =>
                unit.Source is not null
                && !string.IsNullOrWhiteSpace(unit.Id)
                && !PowerBiIdentity.IsReportUnit(unit)
            )
        )
        {
            // The same unit goes into both indexes, so a lookup that misses the exact identity can
            // still fall back to type plus name.
            Index(
                _unitsByIdentity,
                IdentityKey(
                    unit.Source!.ObjectType?.ToString(),
                    unit.Source.Platform?.ToString(),
                    unit.Source.CustomKind,
                    unit.Source.Database,
                    unit.Source.Schema,
                    unit.Source.Name
                ),
                unit
            );
            Index(
                _unitsByTypeAndName,
                TypeAndNameKey(unit.Source!.ObjectType?.ToString(), unit.Source.Name),
                unit
            );
        }
    }

    /// <summary>
    /// Adds the unit to the list under the key and creates the list the first time that key
    /// appears.
    /// </summary>
    private static void Index(
        IDictionary<string, List<CodeUnit>> index,
        string key,
        CodeUnit unit)
    {
        if (!index.TryGetValue(key, out var units))
        {
            units = [];
            index[key] = units;
        }

        units.Add(unit);
    }

    /// <summary>
    /// Validates the manifest header, plans every report, rejects two reports that resolve to the
    /// same code unit id, and returns either only errors or a fully sorted plan with a summary.
    /// </summary>
    internal PowerBiEnrichmentPlan Plan(PowerBiEnrichmentManifest manifest)
    {
        // Resets deletions from any earlier call. Without this, a second manifest would also
        // retire legacy ids found while planning the first.
        _legacyIdsToDelete.Clear();
        var errors = new List<PowerBiEnrichmentError>();
        if (manifest.SchemaVersion != 1)
        {
            errors.Add(Error("schemaVersion", $"Expected manifest schema version 1 but found {manifest.SchemaVersion}."));
        }

        // A null report list counts as empty, so it gets the "at least one" error instead of
        // throwing.
        var reports = manifest.Reports ?? [];
        if (reports.Count == 0)
        {
            errors.Add(Error("reports", "The manifest must reference at least one extracted report."));
        }

        var plannedReports = new List<PlannedReport>();
        var missingObjects = new PlannedMissingObjects();
        var reportKeysSeen = new Dictionary<string, int>(StringComparer.Ordinal);
        // Every report is planned even after earlier errors, so one pass reports every problem in
        // the manifest.
        for (var index = 0; index < reports.Count; index++)
        {
            var location = $"reports[{index}]";
            var planned = PlanReport(reports[index], location, missingObjects, errors);
            if (planned is null)
            {
                continue;
            }

            // The first report to claim an id keeps it. For example, if reports[0] and reports[2]
            // resolve to the same id, reports[2] gets an error naming reports[0] and is not
            // planned.
            if (reportKeysSeen.TryGetValue(planned.Report.CodeUnitId, out var firstIndex))
            {
                errors.Add(Error(location, $"Report resolves to the same report identity as reports[{firstIndex}]."));
            }
            else
            {
                reportKeysSeen[planned.Report.CodeUnitId] = index;
                plannedReports.Add(planned);
            }
        }

        // Any error anywhere, including a wrong schema version, drops every planned report. The
        // caller gets nothing it could apply in part.
        if (errors.Count > 0)
        {
            return new PowerBiEnrichmentPlan { Errors = errors };
        }

        // Sorting ordinally by source path, and stubs by identity key, makes the output the same
        // whatever order the manifest uses.
        var reportsInOrder = plannedReports
            .OrderBy(planned => planned.Report.SourcePath, StringComparer.Ordinal)
            .ToArray();
        var missingInOrder = missingObjects.Values
            .OrderBy(
                missing => IdentityKey(
                    missing.Result.Identity.ObjectType,
                    missing.Result.Identity.Platform,
                    missing.Result.Identity.CustomKind,
                    missing.Result.Identity.Database,
                    missing.Result.Identity.Schema,
                    missing.Result.Identity.Name
                ),
                StringComparer.Ordinal
            )
            .ToArray();

        // Dependencies are already de-duplicated per report, so this counts distinct targets
        // within each report, summed across reports.
        var dependenciesPlanned = reportsInOrder.Sum(planned => planned.Report.Dependencies.Count);
        // For example, two reports with 3 and 2 dependencies, one of them on a missing object,
        // give Dependencies 5, DependenciesOnPresentObjects 4 and DependenciesOnMissingObjects 1.
        var dependenciesOnMissingObjects = reportsInOrder.Sum(planned => planned.Report.Dependencies.Count(dependency => dependency.IsMissing));

        // Units lists missing-object stubs first, then report units. Each stub unit is built from
        // its PlannedMissingObject at this point, so a canonical name filled in later is included.
        return new PowerBiEnrichmentPlan
        {
            Units = new ZList<CodeUnit>([.. missingInOrder.Select(missing => missing.Unit), .. reportsInOrder.Select(planned => planned.Unit)]),
            Reports = new ZList<PowerBiEnrichedReport>([.. reportsInOrder.Select(planned => planned.Report)]),
            MissingObjects = new ZList<PowerBiEnrichedMissingObject>([.. missingInOrder.Select(missing => missing.Result)]),
            LegacyIdsToDelete = new ZList<string>([.. _legacyIdsToDelete.Order(StringComparer.Ordinal)]),
            Summary = new PowerBiEnrichmentSummary
            {
                ReportUnitsCreated = reportsInOrder.Count(planned => planned.Report.Action == PowerBiUnitAction.Created),
                ReportUnitsUpdated = reportsInOrder.Count(planned => planned.Report.Action == PowerBiUnitAction.Updated),
                MissingUnitsCreated = missingInOrder.Count(missing => missing.Result.Action == PowerBiUnitAction.Created),
                MissingUnitsUpdated = missingInOrder.Count(missing => missing.Result.Action == PowerBiUnitAction.Updated),
                Dependencies = dependenciesPlanned,
                DependenciesOnPresentObjects = dependenciesPlanned - dependenciesOnMissingObjects,
                DependenciesOnMissingObjects = dependenciesOnMissingObjects
            }
        };
    }

    /// <summary>
    /// Returns null whenever this report added any error, found by comparing the error count with
    /// errorsBefore. Otherwise it returns the report record and its code unit.
    /// </summary>
    private PlannedReport? PlanReport(
        PowerBiManifestReport manifestReport,
        string location,
        PlannedMissingObjects missingObjects,
        ICollection<PowerBiEnrichmentError> errors)
    {
        // This snapshot lets later checks see errors from this report only, not from earlier
        // reports.
        var errorsBefore = errors.Count;
        if (string.IsNullOrWhiteSpace(manifestReport.ReportKey))
        {
            errors.Add(Error($"{location}.reportKey", "A report key is required."));
        }

        if (string.IsNullOrWhiteSpace(manifestReport.Name))
        {
            errors.Add(Error($"{location}.name", "A report name is required."));
        }

        // The extraction is matched only after the path passes validation, because
        // MatchExtractedReport compares against the normalized path.
        var sourcePath = ValidateSourcePath(manifestReport.SourcePath, location, errors);
        var extracted = sourcePath is null
            ? null
            : MatchExtractedReport(manifestReport, sourcePath, location, errors);
        // extracted is also null when the report key is blank. That error was already added above,
        // so nothing is added twice.
        if (sourcePath is null || extracted is null || errors.Count > errorsBefore)
        {
            // Still plan the dependencies so a careless manifest reports all of its problems in one pass.
            PlanDependencies(manifestReport, location, "unresolved", missingObjects, errors);
            return null;
        }

        // Uses the extraction's spelling of the path. It equals sourcePath under the platform
        // comparison but may differ in case where that comparison ignores case.
        var sourcePlatformPath = PowerBiIdentity.NormalizeSourcePath(extracted.SourcePath);
        // A linear scan of every registry unit, matching report units by file path, or by
        // canonical name when there is no file path, after the same normalization.
        var existing = _unitsById.Values
            .Where(PowerBiIdentity.IsReportUnit)
            .Where(unit => string.Equals(
                PowerBiIdentity.NormalizeSourcePath(unit.Files?.Source?.Path ?? unit.Source?.CanonicalName ?? string.Empty),
                sourcePlatformPath,
                ProjectPathUtils.PlatformPathComparison
            ))
            .ToArray();

        // Current-form and legacy report ids are told apart by
        // PowerBiIdentity.IsLegacyReportCodeUnitId.
        var reportNodes = existing.Where(unit => !PowerBiIdentity.IsLegacyReportCodeUnitId(unit.Id)).ToArray();
        var legacyCopies = existing.Where(unit => PowerBiIdentity.IsLegacyReportCodeUnitId(unit.Id)).ToArray();
        // The result is ambiguous with two or more current nodes, or with no current node and two
        // or more legacy copies. One current node plus any number of legacy copies is allowed.
        if (reportNodes.Length > 1 || (reportNodes.Length == 0 && legacyCopies.Length > 1))
        {
            errors.Add(Error($"{location}.sourcePath", $"More than one Power BI code unit names '{sourcePlatformPath}' " +
                $"({string.Join(", ", existing.Select(unit => $"'{unit.Id}'").Order(StringComparer.Ordinal))})."));
        }

        // A current node wins, then a single legacy copy, else null for a new report. For example,
        // 1 current and 2 legacy reuse the current id, while 0 current and 1 legacy reuse the
        // legacy id.
        var existingReport = reportNodes.Length == 1
            ? reportNodes[0]
            : legacyCopies.Length == 1 ? legacyCopies[0] : null;
        // Legacy copies are retired only when a current node replaces them. If this report later
        // fails, the additions do no harm, because a failing Plan returns only errors.
        if (reportNodes.Length == 1)
        {
            foreach (var legacy in legacyCopies)
            {
                _legacyIdsToDelete.Add(legacy.Id);
            }
        }

        // A new report takes the id from ReportPlanningKey over the normalized path.
        var codeUnitId = existingReport?.Id ?? PowerBiIdentity.ReportPlanningKey(sourcePlatformPath);
        // Dependencies are planned even when the report is ambiguous, so their errors also appear
        // in the same pass.
        var dependencies = PlanDependencies(manifestReport, location, codeUnitId, missingObjects, errors);
        // This repeats the ambiguity test because the error above does not stop planning. Any
        // dependency error added since errorsBefore also rejects the report.
        if (reportNodes.Length > 1 || (reportNodes.Length == 0 && legacyCopies.Length > 1) || errors.Count > errorsBefore)
        {
            return null;
        }

        // Name is non-blank here, since a blank name would have added an error and returned null
        // above.
        var name = manifestReport.Name.Trim();
        var unit = BuildReportUnit(codeUnitId, name, sourcePlatformPath, dependencies);
        return new PlannedReport(
            new PowerBiEnrichedReport
            {
                CodeUnitId = codeUnitId,
                ReportKey = extracted.ReportKey,
                Name = name,
                SourcePath = sourcePlatformPath,
                Action = existingReport is null ? PowerBiUnitAction.Created : PowerBiUnitAction.Updated,
                Dependencies = dependencies
            },
            unit);
    }

    /// <summary>
    /// Stores the path as both the canonical name and the source file path. A later run's
    /// existing-report scan matches on either, so the unit is found again.
    /// </summary>
    private static CodeUnit BuildReportUnit(
        string codeUnitId,
        string name,
        string sourcePath,
        IReadOnlyList<PowerBiEnrichedDependency> dependencies) =>
        new()
        {
            Id = codeUnitId,
            Kind = CodeUnitKind.Other,
            IsMissing = false,
            Source = new Source
            {
                CustomKind = "powerBI",
                Name = name,
                CanonicalName = sourcePath
            },
            Target = new Target { CustomKind = "powerBI", Name = name },
            Files = new Files { Source = new FileEntry { Path = sourcePath } },
            Dependencies = new Dependencies
            {
                DependsOn = [.. dependencies.Select(dependency => new Dependency
                {
                    Id = dependency.TargetCodeUnitId,
                    IsMissing = dependency.IsMissing,
                    RelationTypes = [.. dependency.RelationTypes]
                })]
            }
        };

    /// <summary>
    /// Builds a Ddl stub with IsMissing set. A later run needs that flag, because ResolveMissing
    /// only reuses or updates registry units marked as missing.
    /// </summary>
    private static CodeUnit BuildMissingUnit(
        string codeUnitId,
        ObjectType objectType,
        SourcePlatform? platform,
        PowerBiManifestObjectIdentity identity) =>
        new()
        {
            Id = codeUnitId,
            Kind = CodeUnitKind.Ddl,
            IsMissing = true,
            Source = new Source
            {
                ObjectType = objectType,
                Platform = platform,
                CustomKind = identity.CustomKind,
                Database = identity.Database,
                Schema = identity.Schema,
                Name = identity.Name,
                CanonicalName = identity.CanonicalName
            }
        };

    /// <summary>
    /// Resolves each declared dependency to a target id and whether it is missing. It skips and
    /// reports invalid, unresolved or duplicate entries, and returns the rest sorted by target id.
    /// </summary>
    private IReadOnlyList<PowerBiEnrichedDependency> PlanDependencies(
        PowerBiManifestReport manifestReport,
        string location,
        string reportCodeUnitId,
        PlannedMissingObjects missingObjects,
        ICollection<PowerBiEnrichmentError> errors)
    {
        // A report with no dependencies is valid and yields an empty list.
        var dependencies = manifestReport.Dependencies ?? [];
        var planned = new List<PowerBiEnrichedDependency>(dependencies.Count);
        var seenTargets = new Dictionary<string, int>(StringComparer.Ordinal);
        for (var index = 0; index < dependencies.Count; index++)
        {
            var dependency = dependencies[index];
            var dependencyLocation = $"{location}.dependencies[{index}]";
            // Relation types are checked before the target, so a bad target does not hide
            // relation-type errors.
            var relationTypes = ValidateRelationTypes(dependency.RelationTypes, dependencyLocation, errors);

            var hasExisting = !string.IsNullOrWhiteSpace(dependency.ExistingCodeUnitId);
            var hasMissing = dependency.MissingObject is not null;
            // The two fields exclude each other. Naming both, or neither, is an error.
            if (hasExisting == hasMissing)
            {
                errors.Add(Error(dependencyLocation, "A dependency must name exactly one of 'existingCodeUnitId' or 'missingObject'."));
                continue;
            }

            // Existing ids are trimmed before lookup. A missing object may add a new planned stub
            // to missingObjects, which all reports share.
            var resolved = hasExisting
                ? ResolveExisting(dependency.ExistingCodeUnitId!.Trim(), reportCodeUnitId, dependencyLocation, errors)
                : ResolveMissing(dependency.MissingObject, dependencyLocation, missingObjects, errors);
            if (resolved is null)
            {
                continue;
            }

            // Duplicates are found after resolution, so two spellings that reach the same id are
            // caught. Examples are an existingCodeUnitId and a missingObject that both reuse one
            // registry stub.
            if (seenTargets.TryGetValue(resolved.Value.CodeUnitId, out var firstIndex))
            {
                errors.Add(Error(dependencyLocation, $"Duplicate dependency on '{resolved.Value.CodeUnitId}'; {location}.dependencies[{firstIndex}] already declares it."));
                continue;
            }

            seenTargets[resolved.Value.CodeUnitId] = index;
            planned.Add(new PowerBiEnrichedDependency
            {
                TargetCodeUnitId = resolved.Value.CodeUnitId,
                IsMissing = resolved.Value.IsMissing,
                RelationTypes = relationTypes,
                Evidence = NormalizeEvidence(dependency.Evidence)
            });
        }

        // Sorted ordinally by target id so the dependency order does not depend on manifest order.
        return new ZList<PowerBiEnrichedDependency>([.. planned.OrderBy(dependency => dependency.TargetCodeUnitId, StringComparer.Ordinal)]);
    }

    /// <summary>
    /// Accepts only a registry unit that exists and is not a report, and passes its missing flag
    /// through.
    /// </summary>
    private (string CodeUnitId, bool IsMissing)? ResolveExisting(
        string codeUnitId,
        string reportCodeUnitId,
        string location,
        ICollection<PowerBiEnrichmentError> errors)
    {
        // reportCodeUnitId is a planning key for new reports and "unresolved" for reports that
        // failed validation.
        if (string.Equals(codeUnitId, reportCodeUnitId, StringComparison.Ordinal))
        {
            errors.Add(Error(location, "A report cannot depend on itself."));
            return null;
        }

        if (!_unitsById.TryGetValue(codeUnitId, out var unit))
        {
            errors.Add(Error(location, $"No code unit '{PowerBiDiagnosticText.Sanitize(codeUnitId)}' exists in the registry."));
            return null;
        }

        if (PowerBiIdentity.IsReportUnit(unit))
        {
            errors.Add(Error(location, $"'{PowerBiDiagnosticText.Sanitize(codeUnitId)}' is a Power BI report unit; dependencies must name database objects."));
            return null;
        }

        // A unit with no IsMissing value counts as present.
        return (codeUnitId, unit.IsMissing ?? false);
    }

    /// <summary>
    /// Finds or plans a stub for an object the registry does not hold as a real unit. It reuses
    /// matching stubs and rejects identities that would clash with registry units or with stubs
    /// already planned.
    /// </summary>
    private (string CodeUnitId, bool IsMissing)? ResolveMissing(
        PowerBiManifestObjectIdentity? identity,
        string location,
        PlannedMissingObjects missingObjects,
        ICollection<PowerBiEnrichmentError> errors)
    {
        // PlanDependencies calls this only when MissingObject is non-null.
        if (string.IsNullOrWhiteSpace(identity!.ObjectType) || string.IsNullOrWhiteSpace(identity.Name))
        {
            errors.Add(Error($"{location}.missingObject", "A missing object needs at least 'objectType' and 'name'."));
            return null;
        }

        // TryParseEnum accepts names only, so a numeric object type is rejected here.
        if (!TryParseEnum(identity.ObjectType, out ObjectType objectType))
        {
            errors.Add(Error($"{location}.missingObject.objectType", $"'{PowerBiDiagnosticText.Sanitize(identity.ObjectType)}' is not a known object type."));
            return null;
        }

        SourcePlatform? platform = null;
        if (!string.IsNullOrWhiteSpace(identity.Platform))
        {
            if (!TryParseEnum(identity.Platform, out SourcePlatform parsedPlatform))
            {
                errors.Add(Error($"{location}.missingObject.platform", $"'{PowerBiDiagnosticText.Sanitize(identity.Platform)}' is not a known source platform."));
                return null;
            }

            platform = parsedPlatform;
        }

        // codeUnitId is the fallback id for a fresh stub. desiredKey is the normalized identity
        // used for every comparison below.
        var codeUnitId = PowerBiIdentity.MissingObjectPlanningKey(
            objectType.ToString(), platform?.ToString(), identity.CustomKind, identity.Database, identity.Schema, identity.Name);
        var desiredKey = IdentityKey(
            objectType.ToString(), platform?.ToString(), identity.CustomKind, identity.Database, identity.Schema, identity.Name);
        // Only missing-object stubs with the same identity are reused. The current form wins whenever both
        // exist, and the legacy unit is queued for removal rather than left as a duplicate.
        var identityCandidates = Candidates(_unitsByIdentity, desiredKey, string.Empty)
            .Where(unit => unit.IsMissing ?? false)
            .ToArray();
        var candidates = identityCandidates.Where(unit => !PowerBiIdentity.IsLegacyMissingObjectCodeUnitId(unit.Id)).ToArray();
        var legacyIdentityCandidates = identityCandidates.Where(unit => PowerBiIdentity.IsLegacyMissingObjectCodeUnitId(unit.Id)).ToArray();
        // Same precedence as reports. One current stub wins, then a single legacy stub, otherwise
        // the planning key. Two current stubs therefore fall back to the planning key, and
        // ResolveAgainstRegistry later reports the clash.
        var resolvedCodeUnitId = candidates.Length == 1
            ? candidates[0].Id
            : candidates.Length == 0 && legacyIdentityCandidates.Length == 1
                ? legacyIdentityCandidates[0].Id
                : codeUnitId;
        // Legacy stubs are retired only when exactly one current stub replaces them.
        if (candidates.Length == 1)
        {
            foreach (var legacy in legacyIdentityCandidates)
            {
                _legacyIdsToDelete.Add(legacy.Id);
            }
        }

        // One object is one node, so repeating it must collapse to a single manifest entry, and a
        // conflicting canonical name is an error rather than a silent overwrite.
        if (missingObjects.TryGetValue(resolvedCodeUnitId, out var planned))
        {
            // Clean turns blank canonical names into null, so a missing name never counts as a
            // conflict.
            var plannedCanonical = Clean(planned.Result.Identity.CanonicalName);
            var suppliedCanonical = Clean(identity.CanonicalName);
            // This is a conflict only when both declarations state a canonical name and the names
            // differ after NormalizeComponent.
            if (plannedCanonical is not null
                && suppliedCanonical is not null
                && !string.Equals(
                    PowerBiIdentity.NormalizeComponent(plannedCanonical),
                    PowerBiIdentity.NormalizeComponent(suppliedCanonical),
                    StringComparison.Ordinal))
            {
                errors.Add(Error($"{location}.missingObject.canonicalName", $"'{PowerBiDiagnosticText.Sanitize(suppliedCanonical)}' conflicts with the canonical name " +
                    $"'{PowerBiDiagnosticText.Sanitize(plannedCanonical)}' already declared for '{resolvedCodeUnitId}'."));
                return null;
            }

            if (plannedCanonical is null && suppliedCanonical is not null)
            {
                // A later declaration may supply the canonical name an earlier one omitted; richer input
                // must not be discarded just because it was declared second.
                missingObjects.Replace(planned.WithCanonicalName(suppliedCanonical));
            }

            // A repeated declaration reuses the planned entry and adds no new stub. Reports share
            // stubs through missingObjects.
            return (resolvedCodeUnitId, true);
        }

        // A registry unit under this id is either a reused stub or a unit that happens to own the
        // planning key.
        if (_unitsById.TryGetValue(resolvedCodeUnitId, out var registryUnit))
        {
            // A real object under the id would be turned into a stub, so this is rejected.
            if (registryUnit.IsMissing != true)
            {
                errors.Add(Error($"{location}.missingObject", $"Code unit id '{resolvedCodeUnitId}' already belongs to a unit that is not a missing-object stub."));
                return null;
            }

            var stubIdentity = registryUnit.Source;
            // The key is rebuilt from the unit's own Source. A reused candidate always matches,
            // since it came from the same index, so a mismatch means the planning key collided
            // with a different object.
            var stubKey = IdentityKey(
                stubIdentity?.ObjectType?.ToString(),
                stubIdentity?.Platform?.ToString(),
                stubIdentity?.CustomKind,
                stubIdentity?.Database,
                stubIdentity?.Schema,
                stubIdentity?.Name);
            if (!string.Equals(stubKey, desiredKey, StringComparison.Ordinal))
            {
                errors.Add(Error(
                    $"{location}.missingObject",
                    $"Code unit id '{resolvedCodeUnitId}' already describes a different object; the identity supplied cannot be reconciled with it."));
                return null;
            }
        }
        else if (ResolveAgainstRegistry(identity, objectType, platform, desiredKey, resolvedCodeUnitId, location) is { } clash)
        {
            // Reached only when no registry unit owns the resolved id. The helper still checks
            // whether the object exists elsewhere under the same or a looser identity.
            errors.Add(clash);
            return null;
        }

        // Catches two declarations in this manifest whose exact keys differ but whose type, name
        // leaf and qualifiers can be reconciled, which would create two stubs for one object.
        if (missingObjects.FindTwin(identity, objectType, platform) is { } twin)
        {
            errors.Add(Error(
                $"{location}.missingObject",
                $"{Describe(identity)} names the same object as {Describe(twin.Result.Identity)} " +
                $"already declared at '{twin.Location}', but the two spellings do not share an " +
                "exact normalized identity, so this manifest would create two stubs for one object. " +
                "Spell both dependencies the same way, or qualify them so they name different objects."));
            return null;
        }

        // Stored in normalized form: enum names in their declared spelling, strings trimmed, and
        // blank qualifiers turned into null.
        var normalized = new PowerBiManifestObjectIdentity
        {
            ObjectType = objectType.ToString(),
            Platform = platform?.ToString(),
            CustomKind = Clean(identity.CustomKind),
            Database = Clean(identity.Database),
            Schema = Clean(identity.Schema),
            Name = identity.Name.Trim(),
            CanonicalName = Clean(identity.CanonicalName)
        };
        // The first declaring location is kept so later twin errors can point back to it.
        missingObjects.Add(new PlannedMissingObject(
            new PowerBiEnrichedMissingObject
            {
                CodeUnitId = resolvedCodeUnitId,
                Action = _unitsById.ContainsKey(resolvedCodeUnitId) ? PowerBiUnitAction.Updated : PowerBiUnitAction.Created,
                Identity = normalized
            },
            objectType,
            platform,
            location));
        return (resolvedCodeUnitId, true);
    }

    /// <summary>
    /// Reconciles a new missing object against what the registry actually holds, and says so when the
    /// obvious answer would merge two different objects. Returning null means no registry code unit
    /// matches. Every registry code unit is a candidate, missing or not.
    /// </summary>
    private PowerBiEnrichmentError? ResolveAgainstRegistry(
        PowerBiManifestObjectIdentity identity,
        ObjectType objectType,
        SourcePlatform? platform,
        string identityKey,
        string codeUnitId,
        string location)
    {
        // The resolved id itself is excluded. Every other unit with the exact identity, stub or
        // not, is a clash. For example, two current stubs with one identity fall through to the
        // planning key and end up here.
        var sameIdentity = Candidates(_unitsByIdentity, identityKey, codeUnitId);
        if (sameIdentity.Count > 0)
        {
            return Clash(location, "This identity already exists in the registry", sameIdentity);
        }

        // A dependency that omits platform or database is still the object the registry calls by that
        // name; qualifiers it states must hold for the candidate as well.
        var candidates = Candidates(_unitsByTypeAndName, TypeAndNameKey(objectType.ToString(), identity.Name), codeUnitId)
            .Where(candidate => QualifiersAreReconcilable(candidate.Source!, identity, platform))
            .ToArray();
        // No surviving candidate means the registry does not hold this object and a new stub is
        // safe to plan.
        return candidates.Length == 0
            ? null
            : Clash(location, "This object is already in the registry under a different qualification", candidates);
    }

    /// <summary>
    /// Returns a fresh list of the units under the key without excludedId, or an empty list when
    /// the key is absent.
    /// </summary>
    private static List<CodeUnit> Candidates(
        IReadOnlyDictionary<string, List<CodeUnit>> index,
        string key,
        string excludedId) =>
        index.TryGetValue(key, out var units)
            ? [.. units.Where(unit => !string.Equals(unit.Id, excludedId, StringComparison.Ordinal))]
            : [];

    /// <summary>
    /// Object type and name leaf already match through the index key. This checks platform,
    /// effective database, effective schema and custom kind, each with the rule that a blank side
    /// is always reconcilable.
    /// </summary>
    private static bool QualifiersAreReconcilable(
        Source candidate,
        PowerBiManifestObjectIdentity identity,
        SourcePlatform? platform) =>
        Reconcilable(candidate.Platform?.ToString(), platform?.ToString())
        && Reconcilable(
            PowerBiIdentity.EffectiveDatabase(candidate.Database, candidate.Name),
            PowerBiIdentity.EffectiveDatabase(identity.Database, identity.Name))
        && Reconcilable(
            PowerBiIdentity.EffectiveSchema(candidate.Schema, candidate.Name),
            PowerBiIdentity.EffectiveSchema(identity.Schema, identity.Name))
        && Reconcilable(candidate.CustomKind, identity.CustomKind);

    /// <summary>
    /// Builds the label used in twin errors, listing only non-blank qualifiers, in the form 'name'
    /// (schema=value).
    /// </summary>
    private static string Describe(PowerBiManifestObjectIdentity identity)
    {
        var qualifiers = new[]
            {
                ("platform", identity.Platform),
                ("customKind", identity.CustomKind),
                ("database", identity.Database),
                ("schema", identity.Schema)
            }
            .Where(part => !string.IsNullOrWhiteSpace(part.Item2))
            .Select(part => $"{part.Item1}={PowerBiDiagnosticText.Sanitize(part.Item2!)}");
        var name = PowerBiDiagnosticText.Sanitize(identity.Name ?? string.Empty);
        var qualified = string.Join(", ", qualifiers);
        return qualified.Length == 0 ? $"'{name}'" : $"'{name}' ({qualified})";
    }

    /// <summary>
    /// Omissions mean "don't care"; a difference means the two mean different objects.
    /// </summary>
    private static bool Reconcilable(string? left, string? right)
    {
        // Blank values clean to null and match anything. For example, null against "sales" is
        // reconcilable, while two stated values must match after NormalizeComponent.
        var cleanLeft = Clean(left);
        var cleanRight = Clean(right);
        return cleanLeft is null || cleanRight is null
            || string.Equals(
                PowerBiIdentity.NormalizeComponent(cleanLeft),
                PowerBiIdentity.NormalizeComponent(cleanRight),
                StringComparison.Ordinal);
    }

    /// <summary>
    /// Candidate ids are sorted ordinally so the message is stable. One candidate gives a direct
    /// suggestion, and several give an ambiguity message.
    /// </summary>
    private static PowerBiEnrichmentError Clash(
        string location,
        string lead,
        IReadOnlyCollection<CodeUnit> candidates)
    {
        var described = candidates
            .Select(candidate => $"'{PowerBiDiagnosticText.Sanitize(candidate.Id ?? string.Empty)}'")
            .Order(StringComparer.Ordinal);
        return Error(
            $"{location}.missingObject",
            candidates.Count == 1
                ? $"{lead} as {string.Join(", ", described)}. Reference it with 'existingCodeUnitId', or qualify this identity so it names a different object."
                : $"{lead}, and matches more than one registry code unit " +
                    $"({string.Join(", ", described)}); resolve the ambiguity and reference one with " +
                    "'existingCodeUnitId'.");
    }

    /// <summary>
    /// Checks in order that the key exists, that the report extracted successfully, that the path
    /// matches and that the hash matches. It stops at the first failure with one error.
    /// </summary>
    private PowerBiExtractedReport? MatchExtractedReport(
        PowerBiManifestReport manifestReport,
        string sourcePath,
        string location,
        ICollection<PowerBiEnrichmentError> errors)
    {
        // A blank key returns null without an error, because PlanReport already reported it.
        var reportKey = manifestReport.ReportKey?.Trim();
        if (string.IsNullOrEmpty(reportKey))
        {
            return null;
        }

        // Report keys are compared ordinally, so case matters.
        var extracted = _extraction.Reports.FirstOrDefault(report => string.Equals(report.ReportKey, reportKey, StringComparison.Ordinal));
        if (extracted is null)
        {
            errors.Add(Error($"{location}.reportKey", $"'{PowerBiDiagnosticText.Sanitize(reportKey)}' is not in the extraction artifact."));
            return null;
        }

        if (extracted.Status != PowerBiExtractionStatus.Extracted)
        {
            errors.Add(Error($"{location}.reportKey", $"'{PowerBiDiagnosticText.Sanitize(reportKey)}' was not extracted successfully ({extracted.Status})."));
            return null;
        }

        // The manifest path must name the same file the extraction staged, under the platform's
        // path comparison.
        if (!string.Equals(PowerBiIdentity.NormalizeSourcePath(extracted.SourcePath), sourcePath, ProjectPathUtils.PlatformPathComparison))
        {
            errors.Add(Error($"{location}.sourcePath", $"'{PowerBiDiagnosticText.Sanitize(sourcePath)}' does not match the extracted path " +
                $"'{PowerBiDiagnosticText.Sanitize(extracted.SourcePath)}' for report key '{PowerBiDiagnosticText.Sanitize(reportKey)}'."));
            return null;
        }

        // The hash is compared without regard to case after trimming, so upper- or lower-case hex
        // both match.
        if (!string.Equals(manifestReport.ArchiveSha256?.Trim(), extracted.ArchiveSha256, StringComparison.OrdinalIgnoreCase))
        {
            errors.Add(Error($"{location}.archiveSha256", $"The manifest hash does not match the extracted hash for report key '{PowerBiDiagnosticText.Sanitize(reportKey)}'; " +
                "rerun extraction and re-author the manifest."));
            return null;
        }

        return extracted;
    }

    /// <summary>
    /// Uses the platform's comparison. The internal overload lets a caller supply another
    /// comparison.
    /// </summary>
    private static string? ValidateSourcePath(
        string? sourcePath,
        string location,
        ICollection<PowerBiEnrichmentError> errors) =>
        ValidateSourcePath(sourcePath, location, errors, ProjectPathUtils.PlatformPathComparison);

    internal static string? ValidateSourcePath(
        string? sourcePath,
        string location,
        ICollection<PowerBiEnrichmentError> errors,
        StringComparison comparison)
    {
        // Null, empty or whitespace paths are rejected before normalization.
        if (string.IsNullOrWhiteSpace(sourcePath))
        {
            errors.Add(Error($"{location}.sourcePath", "A report source path is required."));
            return null;
        }

        // Rooted paths and parent traversal are checked on the normalized form, so differently
        // written separators cannot slip past.
        var normalized = PowerBiIdentity.NormalizeSourcePath(sourcePath);
        if (ProjectPathUtils.IsRootedPath(normalized) || ProjectPathUtils.ContainsParentTraversal(normalized))
        {
            errors.Add(Error($"{location}.sourcePath", $"'{PowerBiDiagnosticText.Sanitize(sourcePath)}' must be a project-relative path that stays inside the project."));
            return null;
        }

        // The path must lie under the project's Power BI staging prefix, compared with the given
        // comparison.
        var prefix = ProjectPaths.GetPowerBiSourceRelativePrefix();
        if (!normalized.StartsWith(prefix, comparison))
        {
            errors.Add(Error($"{location}.sourcePath", $"'{PowerBiDiagnosticText.Sanitize(sourcePath)}' is not staged under '{prefix}'."));
            return null;
        }

        return normalized;
    }

    /// <summary>
    /// Compared without regard to case, so "Reads" passes and is lowercased later.
    /// </summary>
    private static readonly IReadOnlySet<string> AllowedRelationTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "reads",
        "references",
    };

    private static IReadOnlyList<string> ValidateRelationTypes(
        IReadOnlyList<string>? relationTypes,
        string location,
        ICollection<PowerBiEnrichmentError> errors)
    {
        // Blank entries are dropped and the rest trimmed before validation.
        var supplied = (relationTypes ?? [])
            .Where(relationType => !string.IsNullOrWhiteSpace(relationType))
            .Select(relationType => relationType.Trim())
            .ToArray();
        if (supplied.Length == 0)
        {
            errors.Add(Error($"{location}.relationTypes", "At least one relation type is required."));
            return [];
        }

        // All unsupported values are listed in one error, and the supported list is printed in
        // ordinal order.
        var unsupported = supplied.Where(relationType => !AllowedRelationTypes.Contains(relationType)).ToArray();
        if (unsupported.Length > 0)
        {
            errors.Add(Error(
                $"{location}.relationTypes",
                $"Unsupported relation type(s) {string.Join(", ", unsupported.Select(value => $"'{PowerBiDiagnosticText.Sanitize(value)}'"))}. " +
                $"Supported: {string.Join(", ", AllowedRelationTypes.Order(StringComparer.Ordinal))}."));
            return [];
        }

        // Lowercased, de-duplicated and sorted. For example, ["Reads", " reads ", "references"]
        // becomes ["reads", "references"].
        return new ZList<string>([.. supplied.Select(relationType => relationType.ToLowerInvariant()).Distinct(StringComparer.Ordinal).Order(StringComparer.Ordinal)]);
    }

    /// <summary>
    /// Cleans and sanitizes each field, blank becoming null, and sorts by kind, reference and
    /// expression. Items are kept even when every field is null, and null evidence yields an empty
    /// list.
    /// </summary>
    private static IReadOnlyList<PowerBiManifestEvidence> NormalizeEvidence(IReadOnlyList<PowerBiManifestEvidence>? evidence) =>
        new ZList<PowerBiManifestEvidence>([..
            (evidence ?? [])
            .Select(item => new PowerBiManifestEvidence
            {
                Kind = Sanitized(item.Kind),
                Reference = Sanitized(item.Reference),
                Expression = Sanitized(item.Expression)
            })
            .OrderBy(item => item.Kind, StringComparer.Ordinal)
            .ThenBy(item => item.Reference, StringComparer.Ordinal)
            .ThenBy(item => item.Expression, StringComparer.Ordinal)
        ]);

    /// <summary>
    /// Joins the normalized object type and the name's leaf with the U+001F unit separator. The
    /// registry index and the planned-stub twin lookup share this key, so their matches agree.
    /// </summary>
    private static string TypeAndNameKey(string? objectType, string? name) =>
        string.Join(
            "\u001f",
            PowerBiIdentity.NormalizeComponent(objectType),
            PowerBiIdentity.NormalizeComponent(PowerBiIdentity.NameLeaf(name)));

    /// <summary>
    /// Six normalized parts joined with U+001F. The same function builds index keys and lookup
    /// keys, so both sides normalize the same way.
    /// </summary>
    private static string IdentityKey(
        string? objectType,
        string? platform,
        string? customKind,
        string? database,
        string? schema,
        string? name) =>
        string.Join(
            "\u001f",
            PowerBiIdentity.NormalizeComponent(objectType),
            PowerBiIdentity.NormalizeComponent(platform),
            PowerBiIdentity.NormalizeComponent(customKind),
            PowerBiIdentity.NormalizeComponent(database),
            PowerBiIdentity.NormalizeComponent(schema),
            PowerBiIdentity.NormalizeComponent(name));

    /// <summary>
    /// Enum.TryParse also accepts numeric text and comma-joined names. The leading-digit and minus
    /// checks reject numbers, and IsDefined rejects combined or undefined values. For example, "3"
    /// fails, while a declared member name passes in any case.
    /// </summary>
    private static bool TryParseEnum<T>(string value, out T parsed)
        where T : struct, Enum
    {
        var text = value.Trim();
        parsed = default;
        return text.Length > 0
            && !char.IsDigit(text[0])
            && text[0] is not '-'
            && Enum.TryParse(text, ignoreCase: true, out parsed)
            && Enum.IsDefined(parsed);
    }

    /// <summary>
    /// Blank becomes null and anything else is trimmed. Nearly every optional identity field goes
    /// through this.
    /// </summary>
    private static string? Clean(string? value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Sanitizes only non-blank text, so blank evidence fields stay null.
    /// </summary>
    private static string? Sanitized(string? value)
    {
        var cleaned = Clean(value);
        return cleaned is null ? null : PowerBiDiagnosticText.Sanitize(cleaned);
    }

    /// <summary>
    /// Every planning error carries the same code. Location holds a path such as
    /// reports[0].dependencies[1].relationTypes.
    /// </summary>
    private static PowerBiEnrichmentError Error(string location, string message) => new()
    {
        Code = "ASM0042",
        Location = location,
        Message = message
    };

    /// <summary>
    /// Pairs the reported result with the code unit to write for it.
    /// </summary>
    private sealed record PlannedReport(PowerBiEnrichedReport Report, CodeUnit Unit);

    /// <summary>
    /// Keeps the parsed enums, so twin checks and unit building avoid re-parsing, and keeps the
    /// first declaring location for error messages.
    /// </summary>
    private sealed record PlannedMissingObject(
        PowerBiEnrichedMissingObject Result,
        ObjectType ObjectType,
        SourcePlatform? Platform,
        string Location)
    {
        /// <summary>
        /// Rebuilt on every access from the current Result, so a canonical name added through
        /// Replace appears in the unit.
        /// </summary>
        internal CodeUnit Unit => BuildMissingUnit(Result.CodeUnitId, ObjectType, Platform, Result.Identity);

        /// <summary>
        /// Nested with-expressions copy the record and change only the canonical name.
        /// </summary>
        internal PlannedMissingObject WithCanonicalName(string canonicalName) =>
            this with { Result = Result with { Identity = Result.Identity with { CanonicalName = canonicalName } } };
    }

    /// <summary>
    /// Keeps an index by id and an index by type plus name leaf in step, so exact reuse and twin
    /// detection read the same planned stubs.
    /// </summary>
    private sealed class PlannedMissingObjects
    {
        private readonly Dictionary<string, PlannedMissingObject> _byId = new(StringComparer.Ordinal);

        private readonly Dictionary<string, List<PlannedMissingObject>> _byTypeAndName = new(StringComparer.Ordinal);

        internal IEnumerable<PlannedMissingObject> Values => _byId.Values;

        internal bool TryGetValue(string codeUnitId, out PlannedMissingObject planned) =>
            _byId.TryGetValue(codeUnitId, out planned!);

        internal void Add(PlannedMissingObject planned)
        {
            // Adding an id that already exists would replace it here but append a second entry
            // under type and name. ResolveMissing checks TryGetValue first, which stops that.
            _byId[planned.Result.CodeUnitId] = planned;
            var key = TypeAndNameKey(planned.ObjectType.ToString(), planned.Result.Identity.Name);
            if (!_byTypeAndName.TryGetValue(key, out var twins))
            {
                twins = [];
                _byTypeAndName[key] = twins;
            }

            twins.Add(planned);
        }

        /// <summary>
        /// Expects an entry added earlier with the same id and name. Only the canonical name
        /// changes, so the type-and-name key is the same and the entry is swapped in place.
        /// </summary>
        internal void Replace(PlannedMissingObject planned)
        {
            var codeUnitId = planned.Result.CodeUnitId;
            _byId[codeUnitId] = planned;
            var key = TypeAndNameKey(planned.ObjectType.ToString(), planned.Result.Identity.Name);
            var twins = _byTypeAndName[key];
            var index = twins.FindIndex(existing => string.Equals(existing.Result.CodeUnitId, codeUnitId, StringComparison.Ordinal));
            twins[index] = planned;
        }

        /// <summary>
        /// Returns the first planned stub with the same type and name leaf whose stated qualifiers
        /// do not contradict the new identity, or null when there is none.
        /// </summary>
        internal PlannedMissingObject? FindTwin(
            PowerBiManifestObjectIdentity identity,
            ObjectType objectType,
            SourcePlatform? platform)
        {
            if (!_byTypeAndName.TryGetValue(TypeAndNameKey(objectType.ToString(), identity.Name), out var twins))
            {
                return null;
            }

            // An omitted qualifier carries no conflict. Only both sides stating a qualifier, differently,
            // makes two manifest roles name different objects.
            return twins.FirstOrDefault(candidate =>
                Reconcilable(candidate.Platform?.ToString(), platform?.ToString())
                && Reconcilable(
                    PowerBiIdentity.EffectiveDatabase(candidate.Result.Identity.Database, candidate.Result.Identity.Name),
                    PowerBiIdentity.EffectiveDatabase(identity.Database, identity.Name))
                && Reconcilable(
                    PowerBiIdentity.EffectiveSchema(candidate.Result.Identity.Schema, candidate.Result.Identity.Name),
                    PowerBiIdentity.EffectiveSchema(identity.Schema, identity.Name))
                && Reconcilable(candidate.Result.Identity.CustomKind, identity.CustomKind));
        }
    }
}
