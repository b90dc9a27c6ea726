/*
 * Runs an exclusion analysis over the code units in a project's registry and turns the outcome
 * into a report or per-object registry findings. Analyze validates the project root, reads the
 * registry twice (plain objects, then code units with dependencies), enriches the objects with the
 * resulting graph and sorts each one into temp/staging, deprecated/legacy and testing lists by
 * name and schema pattern matches. The categorized list then goes through duplicate detection, and
 * the list that step returns feeds version analysis and misclassification detection. Save and
 * WriteFindingsToRegistry consume the ObjectExclusionResult that Analyze builds, so Analyze has to
 * run first. Analyze and Save turn thrown exceptions into coded Result failures.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Core.Extensions;
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Output.ObjectExclusion;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

/// <summary>
/// Orchestrates the object exclusion analysis pipeline:
/// 1. Load objects from the registry.
/// 2. Build a string-keyed dependency graph from the registry code units.
/// 3. Categorize candidates by temp staging / legacy / testing patterns.
/// 4. Detect duplicate groups.
/// 5. Analyze version groups.
/// 6. Surface potentially misclassified objects.
/// The per-object exclusion findings can then be written back into the registry.
/// </summary>
public sealed class ObjectExclusionService : IObjectExclusionService
{
    /// <summary>
    /// Registry data key under which each code unit's full list of exclusion findings is stored;
    /// every entry in a batch write uses only this key.
    /// </summary>
    private const string CodeStatusAssessmentExclusionKey = "codeStatus.assessment.exclusion";

    /// <summary>
    /// Collaborators are injected and only read, so the service holds no per-call state and one
    /// instance can serve several analyses.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IObjectClassificationService _classification;
    private readonly IDuplicateDetectionService _duplicateDetection;
    private readonly IDependencyAnalysisService _dependencyAnalysis;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<ObjectExclusionService> _logger;

    public ObjectExclusionService(
        ICodeUnitRegistryProvider registryProvider,
        IObjectClassificationService classification,
        IDuplicateDetectionService duplicateDetection,
        IDependencyAnalysisService dependencyAnalysis,
        IFileSystemService fileSystem,
        ILogger<ObjectExclusionService> logger)
    {
        // Each dependency is checked here so a missing registration fails at construction rather
        // than midway through an analysis.
        _registryProvider = registryProvider ?? throw new ArgumentNullException(nameof(registryProvider));
        _classification = classification ?? throw new ArgumentNullException(nameof(classification));
        _duplicateDetection = duplicateDetection ?? throw new ArgumentNullException(nameof(duplicateDetection));
        _dependencyAnalysis = dependencyAnalysis ?? throw new ArgumentNullException(nameof(dependencyAnalysis));
        _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <inheritdoc />
    public Result<ObjectExclusionResult> Analyze(string projectRoot)
    {
        // Any exception from the registry or the analysis services is caught below and reported as
        // an ASM0002 failure instead of escaping to the caller.
        try
        {
            // Validation runs before any registry access, so a blank root, missing directory or
            // uninitialized registry never reaches FindAll.
            var inputValidation = ValidateInputs(projectRoot);
            if (!inputValidation.Ok)
            {
                return Result<ObjectExclusionResult>.Failure(inputValidation.Error!);
            }

            _logger.LogInformation("Starting object exclusion analysis");

            // Objects and dependencies come from two separate registry queries; if either fails,
            // the analysis stops with that step's ASM0003 error and no partial result is returned.
            var objectsResult = LoadObjects(projectRoot);
            if (!objectsResult.Ok)
            {
                return Result<ObjectExclusionResult>.Failure(objectsResult.Error!);
            }

            var dependencyResult = BuildDependencyGraph(projectRoot);
            if (!dependencyResult.Ok)
            {
                return Result<ObjectExclusionResult>.Failure(dependencyResult.Error!);
            }

            var allObjects = objectsResult.Data!;
            var dependencies = dependencyResult.Data!;

            _logger.LogInformation("Categorizing {ObjectCount} objects", allObjects.Count);

            // Dependency data is attached before categorization, so every categorized copy carries
            // it.
            var enrichedObjects = _dependencyAnalysis.EnrichWithDependencies(allObjects, dependencies);

            var (allExcludable, tempStaging, deprecatedLegacy, testing) =
                CategorizeAndBuildLists(enrichedObjects);

            // Duplicate detection receives every object, including those with category None, and
            // returns the object list again; later steps use that returned list rather than
            // allExcludable.
            var duplicateResult = _duplicateDetection.DetectDuplicates(allExcludable);
            var enrichedAllObjects = duplicateResult.Objects;
            var duplicates = duplicateResult.Groups;

            var versionAnalysis = _classification.AnalyzeVersions(enrichedAllObjects);

            var potentiallyMisclassified = _classification.FindPotentiallyMisclassifiedObjects(
                enrichedAllObjects);

            // HasDependencyData is false when the graph has zero nodes, which lets report
            // consumers tell an empty graph from objects that simply have no dependencies.
            var result = new ObjectExclusionResult
            {
                TempStagingObjects = tempStaging,
                DeprecatedLegacyObjects = deprecatedLegacy,
                TestingObjects = testing,
                Duplicates = duplicates,
                VersionAnalysis = versionAnalysis,
                PotentiallyMisclassifiedObjects = potentiallyMisclassified,
                HasDependencyData = dependencies.Count > 0,
                AnalysisTimestamp = DateTime.UtcNow,
                AllObjects = enrichedAllObjects,
                ReportDirectory = projectRoot
            };

            _logger.LogInformation(
                "Object exclusion analysis complete: {Total} objects analyzed, {TempStaging} temp/staging, {Deprecated} deprecated, {Testing} testing, {Duplicates} duplicate groups",
                enrichedAllObjects.Count, tempStaging.Count, deprecatedLegacy.Count, testing.Count, duplicates.Count);

            return Result<ObjectExclusionResult>.Success(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Object exclusion analysis failed");
            // The exception message is embedded in the failure, and the full exception goes to the
            // log above.
            return Result<ObjectExclusionResult>.Failure("ASM0002", $"Object exclusion analysis failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Checks run from cheapest to most specific and all share the ASM0026 code; the first failing
    /// check decides the message.
    /// </summary>
    private Result ValidateInputs(string projectRoot)
    {
        if (string.IsNullOrWhiteSpace(projectRoot))
        {
            return Result.Failure("ASM0026", "Project root must not be empty.");
        }

        if (!_fileSystem.DirectoryExists(projectRoot))
        {
            return Result.Failure("ASM0026", $"Project root '{projectRoot}' does not exist.");
        }

        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result.Failure("ASM0026", $"Registry is not initialized under '{projectRoot}'.");
        }

        return Result.Success();
    }

    /// <summary>
    /// Saves the exclusion result to the specified file path in JSON format.
    /// </summary>
    public Result Save(ObjectExclusionResult result, string jsonFilePath, ExclusionDetailLocation detailLocation)
    {
        // A blank path is rejected before any directory is created or file written.
        if (string.IsNullOrWhiteSpace(jsonFilePath))
        {
            _logger.LogError("JSON file path must not be empty");
            return Result.Failure("ASM0002", "JSON file path must not be empty.");
        }

        try
        {
            // The parent directory is created only when it is missing and its name is non-empty;
            // no creation is attempted when the path yields no directory name.
            var directory = _fileSystem.GetDirectoryName(jsonFilePath);
            if (!string.IsNullOrEmpty(directory) && !_fileSystem.DirectoryExists(directory))
            {
                _fileSystem.CreateDirectory(directory);
            }

            // The result is mapped to an output model first, so the JSON shape is that model's,
            // shaped by detailLocation, rather than ObjectExclusionResult itself.
            var output = ObjectExclusionOutputMapper.MapToOutput(result, detailLocation);

            // With JsonOptions, a property TempStagingObjects is written as temp_staging_objects,
            // an enum value TempStaging as "temp_staging", and null properties are left out.
            var json = JsonSerializer.Serialize(output, JsonOptions);
            _fileSystem.WriteAllText(jsonFilePath, json);

            _logger.LogInformation("Saved object exclusion analysis to: {FilePath}", jsonFilePath);
            return Result.Success();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to save object exclusion analysis to: {FilePath}", jsonFilePath);
            return Result.Failure("ASM0002", $"Failed to save to '{jsonFilePath}': {ex.Message}");
        }
    }

    /// <summary>
    /// Persists the per-object exclusion findings on the corresponding registry code units.
    /// </summary>
    public Result WriteFindingsToRegistry(ObjectExclusionResult result, string projectDirectory)
    {
        // When no object has any finding, the registry is not touched and the call succeeds.
        var findingsByObjectId = BuildFindingsByObjectId(result);
        if (findingsByObjectId.Count == 0)
        {
            return Result.Success();
        }

        // Each entry pairs one code unit id with a one-key dictionary holding all of its findings,
        // so an object in several categories gets a single update carrying every finding.
        var entries = findingsByObjectId
            .Select(kvp => (kvp.Key, (IDictionary<string, object>)new Dictionary<string, object>
            {
                [CodeStatusAssessmentExclusionKey] = kvp.Value,
            }))
            .ToList();

        var batchResult = _registryProvider.UpdateBatch(
            projectDirectory,
            entries,
            new CodeUnitRegistry.WriteOptions { ChecksumMode = CodeUnitRegistry.ChecksumMode.Force });

        // A failure of the batch call as a whole is reported with ASM0025 before per-entry results
        // are inspected.
        if (!batchResult.Ok)
        {
            _logger.LogError("Failed to write exclusion findings to registry: {Error}", batchResult.Error?.Message);
            return Result.Failure("ASM0025", $"Failed to write exclusion findings to registry: {batchResult.Error?.Message}");
        }

        // Per-entry failures still make the method fail even though other entries succeeded; with
        // 2 of 10 ids failing, the message reads "2 of 10 code unit(s)".
        var failed = batchResult.Data!.Failed;
        if (failed.Count > 0)
        {
            foreach (var failure in failed)
            {
                _logger.LogError("Registry write failed for {Id}: {Message}", failure.Id, failure.Error?.Message ?? string.Empty);
            }

            return Result.Failure("ASM0025", $"Failed to persist exclusion findings for {failed.Count} of {entries.Count} code unit(s).");
        }

        _logger.LogInformation(
            "Wrote exclusion findings to {ObjectCount} code unit(s) in the registry",
            batchResult.Data!.Succeeded.Count);

        return Result.Success();
    }

    /// <summary>
    /// Flattens the result into findings keyed by object id, in the order temp/staging,
    /// deprecated/legacy, testing, duplicate groups, version groups; an id found in a temp list and
    /// a version group ends up with two findings in that order. Keys compare ordinally, so ids
    /// differing only in case stay separate.
    /// </summary>
    private static Dictionary<string, List<CodeUnitRegistry.ExclusionFinding>> BuildFindingsByObjectId(
        ObjectExclusionResult result)
    {
        var findingsByObjectId = new Dictionary<string, List<CodeUnitRegistry.ExclusionFinding>>(StringComparer.Ordinal);

        foreach (var obj in result.TempStagingObjects)
        {
            var id = obj.Id;
            // Patterns are copied into a new list, so the finding does not share a list instance
            // with the result object.
            var matchedPatterns = new List<string>(obj.MatchedPatterns.Count);
            foreach (var pattern in obj.MatchedPatterns)
            {
                matchedPatterns.Add(pattern);
            }

            var finding = new CodeUnitRegistry.ExclusionFinding
            {
                Category = CodeUnitRegistry.ExclusionCategory.TempStaging,
                MatchedPatterns = matchedPatterns,
            };
            AddFinding(findingsByObjectId, id, finding);
        }

        foreach (var obj in result.DeprecatedLegacyObjects)
        {
            var id = obj.Id;
            var matchedPatterns = new List<string>(obj.MatchedPatterns.Count);
            foreach (var ddl in obj.MatchedPatterns)
            {
                matchedPatterns.Add(ddl);
            }

            var finding = new CodeUnitRegistry.ExclusionFinding
            {
                Category = CodeUnitRegistry.ExclusionCategory.DeprecatedLegacy,
                MatchedPatterns = matchedPatterns,
            };
            AddFinding(findingsByObjectId, id, finding);
        }

        foreach (var obj in result.TestingObjects)
        {
            var id = obj.Id;
            var matchedPatterns = new List<string>(obj.MatchedPatterns.Count);
            foreach (var pattern in obj.MatchedPatterns)
            {
                matchedPatterns.Add(pattern);
            }

            var finding = new CodeUnitRegistry.ExclusionFinding
            {
                Category = CodeUnitRegistry.ExclusionCategory.Testing,
                MatchedPatterns = matchedPatterns,
            };
            AddFinding(findingsByObjectId, id, finding);
        }

        foreach (var duplicateGroup in result.Duplicates)
        {
            // The primary and every duplicate get the same "duplicate_group: <FullName>" pattern;
            // only IsPrimary tells them apart.
            var primaryId = duplicateGroup.Primary.Id;
            var primaryFinding = new CodeUnitRegistry.ExclusionFinding
            {
                Category = CodeUnitRegistry.ExclusionCategory.DuplicateGroup,
                MatchedPatterns = new List<string> { $"duplicate_group: {duplicateGroup.FullName}" },
                IsPrimary = true,
            };
            AddFinding(findingsByObjectId, primaryId, primaryFinding);

            foreach (var duplicate in duplicateGroup.Duplicates)
            {
                var duplicateId = duplicate.Id;
                var duplicateFinding = new CodeUnitRegistry.ExclusionFinding
                {
                    Category = CodeUnitRegistry.ExclusionCategory.DuplicateGroup,
                    MatchedPatterns = new List<string> { $"duplicate_group: {duplicateGroup.FullName}" },
                    IsPrimary = false,
                };
                AddFinding(findingsByObjectId, duplicateId, duplicateFinding);
            }
        }

        // A null VersionAnalysis yields no version findings instead of throwing.
        foreach (var group in result.VersionAnalysis?.VersionGroups ?? [])
        {
            foreach (var member in group.AllVersions)
            {
                var memberId = member.Id;
                // IsRecommendedVersion is true only when the group's production version id equals
                // this member's id ordinally; a missing production version or a null id gives
                // false.
                var finding = new CodeUnitRegistry.ExclusionFinding
                {
                    Category = CodeUnitRegistry.ExclusionCategory.VersionGroup,
                    MatchedPatterns = new List<string> { $"version_group: {group.BaseName}" },
                    IsRecommendedVersion = group.ProductionVersion?.Id is not null
                        && member.Id is not null
                        && string.Equals(group.ProductionVersion.Id, member.Id, StringComparison.Ordinal),
                };
                AddFinding(findingsByObjectId, memberId, finding);
            }
        }

        return findingsByObjectId;
    }

    /// <summary>
    /// Code units with neither source nor target are skipped, and User objects are dropped after
    /// conversion; of five units where one has no source or target and one is a user, three objects
    /// are returned.
    /// </summary>
    private Result<IReadOnlyList<DatabaseObject>> LoadObjects(string projectRoot)
    {
        _logger.LogInformation("Loading objects from Registry: {ProjectRoot}", projectRoot);

        var result = _registryProvider.FindAll(projectRoot);
        if (!result.Ok)
        {
            _logger.LogError("Failed to load registry from {ProjectRoot}: {Error}", projectRoot, result.Error?.Message);
            return Result<IReadOnlyList<DatabaseObject>>.Failure("ASM0003", $"Failed to load registry from project directory: {result.Error?.Message}");
        }

        var objects = result.Data!
            .Where(cu => cu.Target is not null || cu.Source is not null)
            .Select(cu => cu.ToDatabaseObject())
            .Where(o => o.Type != Databases.Abstractions.Models.TopLevelObjectType.User)
            .ToList();

        _logger.LogInformation("Loaded {ObjectCount} objects from Registry", objects.Count);

        return Result<IReadOnlyList<DatabaseObject>>.Success(objects);
    }

    /// <summary>
    /// This second registry read requests dependencies; the node count logged is the number of keys
    /// in the graph built from those code units.
    /// </summary>
    private Result<IReadOnlyDictionary<string, DependencyInfo>> BuildDependencyGraph(
        string projectRoot)
    {
        _logger.LogInformation("Building dependency graph from Registry");

        var result = _registryProvider.FindAll(
            projectRoot,
            new CodeUnitRegistry.FindOptions { IncludeDependencies = true });
        if (!result.Ok)
        {
            _logger.LogError("Failed to load registry with dependencies: {Error}", result.Error?.Message);
            return Result<IReadOnlyDictionary<string, DependencyInfo>>.Failure("ASM0003", $"Failed to load registry with dependencies: {result.Error?.Message}");
        }

        var dependencies = _dependencyAnalysis.BuildDependencyGraphFromCodeUnits(result.Data!);

        _logger.LogInformation("Built dependency graph with {NodeCount} nodes", dependencies.Count);

        return Result<IReadOnlyDictionary<string, DependencyInfo>>.Success(dependencies);
    }

    /// <summary>
    /// Each object appears exactly once in AllExcludable with one primary category, but can also
    /// appear in several of the category lists. If a name matches both temp/staging and testing
    /// patterns, AllExcludable records it as TempStaging, while it is added to both the
    /// temp/staging and testing lists.
    /// </summary>
    private (
        IReadOnlyList<ExcludableDatabaseObject> AllExcludable,
        List<ExcludableDatabaseObject> TempStaging,
        List<ExcludableDatabaseObject> DeprecatedLegacy,
        List<ExcludableDatabaseObject> Testing
    ) CategorizeAndBuildLists(IReadOnlyList<DatabaseObject> objects)
    {
        var allExcludable = new List<ExcludableDatabaseObject>(objects.Count);
        var tempStaging = new List<ExcludableDatabaseObject>();
        var deprecatedLegacy = new List<ExcludableDatabaseObject>();
        var testing = new List<ExcludableDatabaseObject>();

        foreach (var obj in objects)
        {
            // Every list entry below is built with a with-expression from this base, so each list
            // gets its own copy with its own Category and MatchedPatterns.
            var excludable = ExcludableDatabaseObject.FromDatabaseObject(obj);

            // All five match checks are computed up front because the same flags drive both the
            // primary category and the independent list membership below.
            var schemaTemp = _classification.HasMatch(obj.Schema, ExclusionCategory.TempStaging);
            var schemaTest = _classification.HasMatch(obj.Schema, ExclusionCategory.Testing);
            var nameTemp = _classification.HasMatch(obj.Name, ExclusionCategory.TempStaging);
            var nameDeprecate = _classification.HasMatch(obj.Name, ExclusionCategory.DeprecatedLegacy);
            var nameTest = _classification.HasMatch(obj.Name, ExclusionCategory.Testing);

            var primaryCategory = ExclusionCategory.None;
            var matchedPatterns = new List<string>();

            // Name matches take precedence over schema matches, in the order temp, deprecated,
            // testing; schema-only matches set the category but add no patterns to the
            // AllExcludable entry.
            if (nameTemp)
            {
                primaryCategory = ExclusionCategory.TempStaging;
                matchedPatterns.AddRange(_classification.MatchPatterns(obj.Name, ExclusionCategory.TempStaging));
            }
            else if (nameDeprecate)
            {
                primaryCategory = ExclusionCategory.DeprecatedLegacy;
                matchedPatterns.AddRange(_classification.MatchPatterns(obj.Name, ExclusionCategory.DeprecatedLegacy));
            }
            else if (nameTest)
            {
                primaryCategory = ExclusionCategory.Testing;
                matchedPatterns.AddRange(_classification.MatchPatterns(obj.Name, ExclusionCategory.Testing));
            }
            else if (schemaTemp)
            {
                primaryCategory = ExclusionCategory.TempStaging;
            }
            else if (schemaTest)
            {
                primaryCategory = ExclusionCategory.Testing;
            }

            allExcludable.Add(excludable with
            {
                Category = primaryCategory,
                MatchedPatterns = matchedPatterns,
            });

            // Temp/staging membership uses either a schema or a name match, unlike the primary
            // category, which honours only the first matching branch.
            if (schemaTemp || nameTemp)
            {
                var tempPatterns = new List<string>();
                if (nameTemp)
                {
                    tempPatterns.AddRange(_classification.MatchPatterns(obj.Name, ExclusionCategory.TempStaging));
                }

                // The schema marker is added only when the name contributed no patterns; for a
                // schema named STAGE that matches a temp/staging pattern, the entry gets "schema:
                // stage".
                if (schemaTemp && !tempPatterns.Any())
                {
                    tempPatterns.Add($"schema: {obj.Schema.ToLowerInvariant()}");
                }

                tempStaging.Add(excludable with
                {
                    Category = ExclusionCategory.TempStaging,
                    MatchedPatterns = tempPatterns,
                });
            }

            // Deprecated/legacy is detected only from the object name; the schema is never checked
            // for this category.
            if (nameDeprecate)
            {
                deprecatedLegacy.Add(excludable with
                {
                    Category = ExclusionCategory.DeprecatedLegacy,
                    MatchedPatterns = _classification.MatchPatterns(obj.Name, ExclusionCategory.DeprecatedLegacy).ToList(),
                });
            }

            if (schemaTest || nameTest)
            {
                var testPatterns = new List<string>();
                if (nameTest)
                {
                    testPatterns.AddRange(_classification.MatchPatterns(obj.Name, ExclusionCategory.Testing));
                }

                // Same fallback as temp/staging: the lowercased schema marker is used only when
                // the name gave no testing patterns.
                if (schemaTest && !testPatterns.Any())
                {
                    testPatterns.Add($"schema: {obj.Schema.ToLowerInvariant()}");
                }

                testing.Add(excludable with
                {
                    Category = ExclusionCategory.Testing,
                    MatchedPatterns = testPatterns,
                });
            }
        }

        return (allExcludable, tempStaging, deprecatedLegacy, testing);
    }

    /// <summary>
    /// Shared, static serializer settings: indented snake_case output, enums written as snake_case
    /// strings, and nulls omitted.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.SnakeCaseLower) }
    };

    /// <summary>
    /// Appends to the id's list, creating it on first use; repeated findings for the same id
    /// accumulate rather than replace each other.
    /// </summary>
    private static void AddFinding(
        Dictionary<string, List<CodeUnitRegistry.ExclusionFinding>> findingsByObjectId,
        string id,
        CodeUnitRegistry.ExclusionFinding finding)
    {
        // Findings for blank or whitespace ids are silently dropped, since there is no code unit
        // to write them to.
        if (string.IsNullOrWhiteSpace(id))
        {
            return;
        }

        if (!findingsByObjectId.TryGetValue(id, out var existing))
        {
            existing = new List<CodeUnitRegistry.ExclusionFinding>();
            findingsByObjectId[id] = existing;
        }

        existing.Add(finding);
    }
}
