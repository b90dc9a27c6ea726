/*
 * Enriches the project's code-unit registry from a user-authored Power BI dependency manifest,
 * checked against the project's extraction artifact. Enrich runs in a fixed order: it validates
 * the project, resolves and reads the manifest, checks that the manifest's extraction reference
 * names the canonical artifact, reads that artifact and loads the existing registry units.
 * PowerBiEnrichmentPlanner then builds a plan, and WritePlan applies it to the registry. Every
 * check runs before the first registry write. A result artifact with Succeeded or Failed status is
 * then written at the project's enrichment result path. Past project validation, each failure goes
 * through Failed, which writes that artifact and logs a warning. The local registryMayBeModified
 * flag decides whether failure messages warn that some units may already be written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <inheritdoc cref="IPowerBiEnrichmentService"/>
public sealed class PowerBiEnrichmentService : IPowerBiEnrichmentService
{
    /// <summary>
    /// The largest manifest that is read.
    /// </summary>
    internal const long MaxManifestBytes = 16777216L;

    /// <summary>
    /// Used for every registry operation: the initialization check, FindAll, Create, UpsertBatch
    /// and Delete.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<PowerBiEnrichmentService> _logger;

    /// <summary>
    /// Initializes the enrichment service.
    /// </summary>
    /// <param name="registryProvider">The code-unit registry provider.</param>
    /// <param name="fileSystem">The file system service.</param>
    /// <param name="logger">The service logger.</param>
    /// <exception cref="ArgumentNullException">Thrown when any dependency is missing.</exception>
    public PowerBiEnrichmentService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<PowerBiEnrichmentService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);

        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<PowerBiEnrichmentOutput> Enrich(PowerBiEnrichmentInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        // These are declared outside the try so the catch block can still report them. They stay
        // null when the failure comes before the step that sets them.
        string? callerManifestPath = null;
        string? canonicalExtractionPath = null;
        // This becomes true only after WritePlan returns success. If WritePlan itself throws, it
        // is still false when the catch runs.
        bool registryMayBeModified = false;

        try
        {
            // Unlike every later failure, this one returns without writing a result artifact under
            // the project root.
            Result projectCheck = ValidateProject(input.ProjectRoot);
            if (!projectCheck.Ok)
            {
                return Result<PowerBiEnrichmentOutput>.Failure(projectCheck.Error!);
            }

            // A usage mistake that names an artifact the manifest must not overwrite is
            // rejected before either file is read.
            Result<string> resolvedManifestPath = ResolveManifestPath(input.ProjectRoot, input.ManifestPath);
            if (!resolvedManifestPath.TryRead(out string manifestAbsolutePath, out Error? manifestLocationError))
            {
                // Both paths are passed as null because neither has been resolved yet.
                return Failed(input, null, null, ToErrors(manifestLocationError!, "manifest"), manifestLocationError!);
            }
            // The result artifact stores this project-relative path with forward slashes, not the
            // absolute path.
            callerManifestPath = ProjectRelative(input.ProjectRoot, manifestAbsolutePath);

            Result<PowerBiEnrichmentManifest> manifestRead = ReadManifest(manifestAbsolutePath);
            if (!manifestRead.TryRead(out PowerBiEnrichmentManifest? manifest, out Error? manifestError))
            {
                return Failed(input, callerManifestPath, null, ToErrors(manifestError!, "manifest"), manifestError!);
            }

            // The artifact is always read from this fixed project location. The manifest's own
            // reference is only compared against it and is never used to open a file.
            string extractionAbsolutePath = ProjectPaths.GetPowerBiExtractionArtifactPath(input.ProjectRoot);
            canonicalExtractionPath = ProjectRelative(input.ProjectRoot, extractionAbsolutePath);

            // This gathers every problem with the reference instead of stopping at the first one,
            // so one run can report both a bad schema version and a bad path.
            IReadOnlyList<PowerBiEnrichmentError> referenceErrors = ValidateExtractionReference(
                input.ProjectRoot,
                manifest.Extraction,
                canonicalExtractionPath);
            if (referenceErrors.Count > 0)
            {
                // This overload builds the returned error's message from at most five of the
                // collected errors.
                return Failed(input, callerManifestPath, canonicalExtractionPath, referenceErrors, "ASM0042");
            }

            Result<PowerBiExtractionArtifact> artifactRead = ReadExtractionArtifact(extractionAbsolutePath);
            if (!artifactRead.TryRead(out PowerBiExtractionArtifact? artifact, out Error? artifactError))
            {
                return Failed(input, callerManifestPath, canonicalExtractionPath, ToErrors(artifactError!, "extraction"), artifactError!);
            }

            Result<IReadOnlyList<CodeUnit>> existingUnits = _registryProvider.FindAll(input.ProjectRoot);
            if (!existingUnits.Ok)
            {
                // A registry load failure is reported as ASM0041, with the provider's message or
                // "unknown error" when the provider gives none.
                Error readError = Result.CreateError(
                    "ASM0041",
                    $"Failed to load code unit registry: {existingUnits.Error?.Message ?? "unknown error"}");
                return Failed(input, callerManifestPath, canonicalExtractionPath, ToErrors(readError, "registry"), readError);
            }

            // A successful load that returns null data is treated as an empty registry.
            PowerBiEnrichmentPlanner planner = new(existingUnits.Data ?? [], artifact!);
            PowerBiEnrichmentPlan plan = planner.Plan(manifest!);
            if (plan.Errors.Count > 0)
            {
                // Validation completes before the first registry write.
                return Failed(input, callerManifestPath, canonicalExtractionPath, plan.Errors, "ASM0042");
            }

            Result<WrittenPowerBiPlan> written = WritePlan(input.ProjectRoot, plan);
            if (!written.Ok)
            {
                // Creates may already have succeeded before this failure, so the combined message
                // carries the rerun hint and Failed is told the registry may be modified.
                IReadOnlyList<PowerBiEnrichmentError> registryErrors = ToErrors(written.Error!, "registry");
                Error registryError = Result.CreateError(
                    "ASM0043",
                    string.Join(
                        " ",
                        registryErrors.Select(failure => $"{failure.Location}: {failure.Message}")) +
                        " Some units in the batch may already be written; rerunning the same manifest is idempotent and repairs a partial write.");
                return Failed(input, callerManifestPath, canonicalExtractionPath, registryErrors, registryError, registryMayBeModified: true);
            }

            // Every registry write has now succeeded. Any later exception, including one from
            // writing the result artifact, takes the "after units were written" branch of the
            // catch.
            registryMayBeModified = true;

            // Reports and MissingObjects come from WritePlan rather than the plan. They carry the
            // ids the registry assigned and the remapped dependency targets. The summary is the
            // planner's.
            PowerBiEnrichmentResult outcome = new()
            {
                GeneratedAtUtc = input.GeneratedAtUtc,
                Status = PowerBiEnrichmentStatus.Succeeded,
                ManifestPath = callerManifestPath,
                ExtractionArtifactPath = canonicalExtractionPath,
                Summary = plan.Summary,
                Reports = written.Data!.Reports,
                MissingObjects = written.Data.MissingObjects,
            };

            string outputPath = ProjectPaths.GetPowerBiEnrichmentResultPath(input.ProjectRoot);
            // The result artifact is written only after all registry changes.
            PowerBiArtifactWriter.Write(_fileSystem, outputPath, outcome);

            return Result<PowerBiEnrichmentOutput>.Success(new PowerBiEnrichmentOutput
            {
                OutputPath = outputPath,
                Result = outcome,
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Power BI registry enrichment failed.");
            // Only the sanitized exception message goes into the returned error. The full
            // exception goes to the log.
            string redacted = PowerBiDiagnosticText.Sanitize(ex.Message);
            Error unexpectedError = Result.CreateError(
                "ASM0044",
                registryMayBeModified
                    ? "Power BI registry enrichment failed after units were written: " + redacted +
                        ". Some units may already be written; rerunning the same manifest is idempotent and repairs a partial write."
                    : "Power BI registry enrichment failed: " + redacted);

            // A failed-status artifact is attempted only when units may already be written. Failed
            // writes a file and can itself throw, so that call is wrapped. If it throws, the code
            // falls through to a plain failure with the same error.
            if (registryMayBeModified)
            {
                try
                {
                    return Failed(input, callerManifestPath, canonicalExtractionPath, ToErrors(unexpectedError, "artifact"), unexpectedError, registryMayBeModified: true);
                }
                catch (Exception writeEx)
                {
                    _logger.LogError(writeEx, "Failed to write enrichment.json after the registry write succeeded.");
                }
            }

            return Result<PowerBiEnrichmentOutput>.Failure(unexpectedError);
        }
    }

    /// <summary>
    /// Applies the plan in four phases. Missing objects are created first and their new ids
    /// recorded. Reports come next, with their dependencies remapped and the reports themselves
    /// created where needed. Units keeping their ids are then upserted in one batch, and replaced
    /// legacy ids are deleted last. The first failure returns immediately, and nothing already
    /// written is undone.
    /// </summary>
    private Result<WrittenPowerBiPlan> WritePlan(string projectRoot, PowerBiEnrichmentPlan plan)
    {
        // Checksum handling is skipped for every create and upsert in this plan.
        WriteOptions options = new() { ChecksumMode = ChecksumMode.Skip };
        // A duplicate or null id in plan.Units makes ToDictionary throw. A report or missing
        // object whose id is absent here makes the lookups below throw KeyNotFoundException. Both
        // exceptions surface through Enrich's catch.
        Dictionary<string, CodeUnit> unitsById = plan.Units.ToDictionary(
            unit => unit.Id!,
            StringComparer.Ordinal);

        // Maps a planner-requested id to the id the registry created. Only missing objects are
        // recorded here, so only dependencies on missing objects get remapped.
        Dictionary<string, string> idMap = new(StringComparer.Ordinal);
        List<CodeUnit> batchWrites = [];

        // A set, so an id already listed by the plan and added again below is deleted once.
        HashSet<string> legacyIdsToDelete = [.. plan.LegacyIdsToDelete];

        List<PowerBiEnrichedMissingObject> normalizedMissing = [];
        foreach (PowerBiEnrichedMissingObject missing in plan.MissingObjects)
        {
            CodeUnit unit = unitsById[missing.CodeUnitId];

            // A unit is created afresh when it is new or still carries a legacy id. Otherwise it
            // keeps its id and waits for the batch upsert.
            if (missing.Action == PowerBiUnitAction.Created || PowerBiIdentity.IsLegacyMissingObjectCodeUnitId(missing.CodeUnitId))
            {
                string requestedId = missing.CodeUnitId;
                // Clearing Id changes the planner's CodeUnit object in place, so the registry
                // assigns the id on Create.
                unit.Id = null;
                Result<string> created = _registryProvider.Create(projectRoot, unit, options);
                if (!created.Ok)
                {
                    return Result<WrittenPowerBiPlan>.Failure(created.Error!);
                }

                idMap[requestedId] = created.Data!;
                // The result entry is copied with the created id. The planner's record is left
                // unchanged.
                normalizedMissing.Add(missing with { CodeUnitId = created.Data! });
                if (missing.Action == PowerBiUnitAction.Updated)
                {
                    // The replaced id is deleted once the freshly created unit exists.
                    legacyIdsToDelete.Add(requestedId);
                }
            }
            else
            {
                // The unit keeps its id, and the result entry is reported as planned.
                batchWrites.Add(unit);
                normalizedMissing.Add(missing);
            }
        }

        List<PowerBiEnrichedReport> normalizedReports = [];
        foreach (PowerBiEnrichedReport report in plan.Reports)
        {
            CodeUnit unit = unitsById[report.CodeUnitId];
            // Remaps the dependency list reported in the result. For example, if missing object
            // "X" was created as "Y", a report dependency targeting "X" is reported as targeting
            // "Y".
            PowerBiEnrichedDependency[] remappedDependencies = report.Dependencies
                .Select(dependency => idMap.TryGetValue(dependency.TargetCodeUnitId!, out string? mapped)
                    ? dependency with { TargetCodeUnitId = mapped }
                    : dependency)
                .ToArray();

            // The registry unit's own stored dependencies get the same remap in place. Without it,
            // the written report would point at the requested id instead of the one that exists.
            foreach (Dependency dependency in unit.Dependencies?.DependsOn ?? [])
            {
                if (dependency.Id is not null && idMap.TryGetValue(dependency.Id, out string? mapped))
                {
                    dependency.Id = mapped;
                }
            }

            // The same create-or-batch rule as for missing objects. It runs after dependencies are
            // remapped, so a created report is stored with the new target ids.
            if (report.Action == PowerBiUnitAction.Created || PowerBiIdentity.IsLegacyReportCodeUnitId(report.CodeUnitId))
            {
                string requestedId = report.CodeUnitId;
                unit.Id = null;
                Result<string> created = _registryProvider.Create(projectRoot, unit, options);
                if (!created.Ok)
                {
                    return Result<WrittenPowerBiPlan>.Failure(created.Error!);
                }

                normalizedReports.Add(report with { CodeUnitId = created.Data!, Dependencies = remappedDependencies });
                if (report.Action == PowerBiUnitAction.Updated)
                {
                    // The replaced id is deleted once the freshly created unit exists.
                    legacyIdsToDelete.Add(requestedId);
                }
            }
            else
            {
                batchWrites.Add(unit);
                normalizedReports.Add(report with { Dependencies = remappedDependencies });
            }
        }

        // The batch runs after every create, so batched reports also carry remapped dependency
        // ids.
        if (batchWrites.Count > 0)
        {
            Result<BatchResult> batch = _registryProvider.UpsertBatch(projectRoot, batchWrites, options);
            if (!batch.Ok)
            {
                return Result<WrittenPowerBiPlan>.Failure(batch.Error!);
            }

            // Only the first failed item is reported, with its id and message sanitized. Units
            // created earlier in this call remain in the registry.
            if (batch.Data!.Failed.Count > 0)
            {
                BatchFailure failure = batch.Data.Failed[0];
                return Result<WrittenPowerBiPlan>.Failure(
                    "ASM0043",
                    $"Code unit '{PowerBiDiagnosticText.Sanitize(failure.Id!)}' could not be updated: {PowerBiDiagnosticText.Sanitize(failure.Error.Message!)}");
            }
        }

        // Reports before missing objects, then by id.
        foreach (string legacyId in legacyIdsToDelete
            .OrderBy(id => PowerBiIdentity.IsLegacyReportCodeUnitId(id) ? 0 : 1)
            .ThenBy(id => id, StringComparer.Ordinal))
        {
            // Deletes run only after every replacement unit exists. A failed delete stops the
            // remaining deletes. The fixed ordering gives the same sequence for the same plan even
            // though the set itself has no defined order.
            Result deleted = _registryProvider.Delete(projectRoot, legacyId);
            if (!deleted.Ok)
            {
                return Result<WrittenPowerBiPlan>.Failure(deleted.Error!);
            }
        }

        // Returns the normalized result entries, reports first and then missing objects, each in
        // plan order.
        return Result<WrittenPowerBiPlan>.Success(new WrittenPowerBiPlan(normalizedReports, normalizedMissing));
    }

    /// <summary>The units an applied plan produced, with ids replaced by their registry-derived identity.</summary>
    private sealed record WrittenPowerBiPlan(
        IReadOnlyList<PowerBiEnrichedReport> Reports,
        IReadOnlyList<PowerBiEnrichedMissingObject> MissingObjects);

    private Result ValidateProject(string projectRoot)
    {
        // A null, blank or nonexistent root is rejected before the registry is consulted.
        if (string.IsNullOrWhiteSpace(projectRoot) || !_fileSystem.DirectoryExists(projectRoot))
        {
            return Result.Failure("ASM0041", "A valid project root is required.");
        }

        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result.Failure("ASM0041", $"Registry is not initialized under '{projectRoot}'.");
        }

        return Result.Success();
    }

    /// <summary>
    /// Resolves the manifest against the project root and rejects, in order: blank input, unusable
    /// paths, paths outside the project, the command's own generated artifacts, missing files and
    /// oversized files. Path.Combine keeps a rooted manifestPath as given, so an absolute path is
    /// accepted only if it is inside the project.
    /// </summary>
    private Result<string> ResolveManifestPath(string projectRoot, string manifestPath)
    {
        if (string.IsNullOrWhiteSpace(manifestPath))
        {
            return Result<string>.Failure("ASM0041", "A manifest path is required.");
        }

        string absolutePath;
        try
        {
            // Normalization resolves ".." segments before the containment check. With root "/p",
            // the manifest "../m.json" becomes "/m.json" and is then rejected as outside the
            // project.
            absolutePath = Path.GetFullPath(Path.Combine(projectRoot, manifestPath));
        }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or PathTooLongException)
        {
            return Result<string>.Failure(
                "ASM0041",
                $"Manifest path '{PowerBiDiagnosticText.Sanitize(manifestPath)}' is not a usable path.");
        }

        if (!IsInsideProject(projectRoot, absolutePath))
        {
            return Result<string>.Failure(
                "ASM0041",
                $"Manifest path '{PowerBiDiagnosticText.Sanitize(manifestPath)}' resolves outside the project.");
        }

        // Generated paths are rejected by value: naming one as the manifest
        // is a usage mistake that would silently turn the generated artifact into input.
        foreach (string protectedPath in new[]
        {
            ProjectPaths.GetPowerBiEnrichmentResultPath(projectRoot),
            ProjectPaths.GetPowerBiExtractionArtifactPath(projectRoot),
        })
        {
            // Both sides are full paths, so different spellings of the same generated file, such
            // as "x/../result.json", still match. Case sensitivity follows the platform
            // comparison.
            if (string.Equals(absolutePath, Path.GetFullPath(protectedPath), ProjectPathUtils.PlatformPathComparison))
            {
                return Result<string>.Failure(
                    "ASM0041",
                    $"'{ProjectRelative(projectRoot, absolutePath)}' is generated by this command, not a manifest. " +
                    "Pass the authored dependency manifest instead.");
            }
        }

        // Existence and size are checked here, so ReadManifest only opens and parses.
        if (!_fileSystem.FileExists(absolutePath))
        {
            return Result<string>.Failure(
                "ASM0041",
                $"Manifest '{PowerBiDiagnosticText.Sanitize(ProjectRelative(projectRoot, absolutePath))}' was not found.");
        }

        // The limit is 16 × 1024 × 1024 bytes, so a file of exactly that length is accepted.
        if (_fileSystem.GetFileLength(absolutePath) > MaxManifestBytes)
        {
            return Result<string>.Failure(
                "ASM0041",
                $"Manifest exceeds the {MaxManifestBytes} byte limit.");
        }

        return Result<string>.Success(absolutePath);
    }

    /// <summary>
    /// Content problems are reported as ASM0042 and read problems as ASM0041. Any other exception
    /// type propagates to Enrich's catch.
    /// </summary>
    private Result<PowerBiEnrichmentManifest> ReadManifest(string absolutePath)
    {
        try
        {
            using Stream stream = _fileSystem.OpenRead(absolutePath);
            PowerBiEnrichmentManifest? manifest = JsonSerializer.Deserialize<PowerBiEnrichmentManifest>(
                stream,
                PowerBiArtifactWriter.JsonOptions);

            // Deserialize returns null when the document is the JSON literal null. An empty file
            // throws JsonException instead and takes the invalid-JSON branch.
            return manifest is null
                ? Result<PowerBiEnrichmentManifest>.Failure("ASM0042", "Manifest is empty.")
                : Result<PowerBiEnrichmentManifest>.Success(manifest);
        }
        catch (Exception ex) when (ex is JsonException or NotSupportedException)
        {
            return Result<PowerBiEnrichmentManifest>.Failure(
                "ASM0042",
                $"Manifest is not valid JSON for schema version 1 ({PowerBiDiagnosticText.Sanitize(ex.Message)}).");
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Only the exception type name goes into the message, not the exception text.
            return Result<PowerBiEnrichmentManifest>.Failure(
                "ASM0041",
                $"Manifest could not be read ({ex.GetType().Name}).");
        }
    }

    /// <summary>
    /// Reads the canonical extraction artifact. Unlike the manifest, every failure here is ASM0041,
    /// and the declared schema version must be exactly 1. Non-I/O, non-JSON exceptions propagate to
    /// Enrich's catch.
    /// </summary>
    private Result<PowerBiExtractionArtifact> ReadExtractionArtifact(string absolutePath)
    {
        if (!_fileSystem.FileExists(absolutePath))
        {
            return Result<PowerBiExtractionArtifact>.Failure(
                "ASM0041",
                "No Power BI extraction artifact was found. Run 'scai assessment powerbi extract' first.");
        }

        try
        {
            using Stream stream = _fileSystem.OpenRead(absolutePath);
            PowerBiExtractionArtifact? artifact = JsonSerializer.Deserialize<PowerBiExtractionArtifact>(
                stream,
                PowerBiArtifactWriter.JsonOptions);

            if (artifact is null)
            {
                return Result<PowerBiExtractionArtifact>.Failure(
                    "ASM0041",
                    "The Power BI extraction artifact is empty.");
            }

            // Any other declared version, higher or lower, is rejected before the planner sees the
            // artifact.
            if (artifact.SchemaVersion != 1)
            {
                return Result<PowerBiExtractionArtifact>.Failure(
                    "ASM0041",
                    $"The Power BI extraction artifact declares schema version {artifact.SchemaVersion}; " +
                    "1 is required.");
            }

            return Result<PowerBiExtractionArtifact>.Success(artifact);
        }
        catch (Exception ex) when (ex is JsonException or NotSupportedException)
        {
            return Result<PowerBiExtractionArtifact>.Failure(
                "ASM0041",
                $"The Power BI extraction artifact is unreadable ({PowerBiDiagnosticText.Sanitize(ex.Message)}). Rerun 'scai assessment powerbi extract'.");
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<PowerBiExtractionArtifact>.Failure(
                "ASM0041",
                $"The Power BI extraction artifact could not be read ({ex.GetType().Name}).");
        }
    }

    /// <summary>
    /// Returns an empty list when the reference is acceptable. A missing reference yields one
    /// error. Otherwise up to two errors are returned: one for the schema version and one for the
    /// artifact path.
    /// </summary>
    private static IReadOnlyList<PowerBiEnrichmentError> ValidateExtractionReference(
        string projectRoot,
        PowerBiManifestExtractionReference? reference,
        string canonicalRelativePath)
    {
        if (reference is null)
        {
            return
            [
                new PowerBiEnrichmentError
                {
                    Code = "ASM0042",
                    Location = "extraction",
                    Message = "The manifest must reference the extraction artifact it was authored from.",
                },
            ];
        }

        List<PowerBiEnrichmentError> errors = [];
        if (reference.SchemaVersion != 1)
        {
            errors.Add(new PowerBiEnrichmentError
            {
                Code = "ASM0042",
                Location = "extraction.schemaVersion",
                Message = $"Expected extraction schema version 1 but found '{reference.SchemaVersion?.ToString() ?? "null"}'.",
            });
        }

        if (string.IsNullOrWhiteSpace(reference.ArtifactPath))
        {
            errors.Add(new PowerBiEnrichmentError
            {
                Code = "ASM0042",
                Location = "extraction.artifactPath",
                Message = $"Expected the extraction artifact path '{canonicalRelativePath}'.",
            });
        }
        else
        {
            // Returns null for a path that cannot be resolved, and that counts as a mismatch
            // below. Normalization lets equivalent spellings pass, for example "sub/../" followed
            // by the canonical path.
            string? referencedAbsolute = SafeFullPath(projectRoot, reference.ArtifactPath);
            string? referencedRelative = referencedAbsolute is null
                ? null
                : ProjectRelative(projectRoot, referencedAbsolute);
            // A path outside the project would come out relative as "../..." and never equal the
            // canonical path anyway. The explicit containment check rejects it regardless.
            if (referencedAbsolute is null
                || !IsInsideProject(projectRoot, referencedAbsolute)
                || !string.Equals(referencedRelative, canonicalRelativePath, ProjectPathUtils.PlatformPathComparison))
            {
                errors.Add(new PowerBiEnrichmentError
                {
                    Code = "ASM0042",
                    Location = "extraction.artifactPath",
                    Message = $"'{PowerBiDiagnosticText.Sanitize(reference.ArtifactPath!)}' is not the project's extraction " +
                              $"artifact '{canonicalRelativePath}'.",
                });
            }
        }

        return errors;
    }

    /// <summary>
    /// Builds the returned error from the collected errors under the given code. For example,
    /// ASM0042 with the planner's errors as its summary.
    /// </summary>
    private Result<PowerBiEnrichmentOutput> Failed(
        PowerBiEnrichmentInput input,
        string? manifestPath,
        string? extractionPath,
        IReadOnlyList<PowerBiEnrichmentError> errors,
        string errorCode)
        => Failed(input, manifestPath, extractionPath, errors, Result.CreateError(errorCode, Summarize(errors)));

    /// <summary>
    /// Writes a Failed-status result artifact without summary or reports, logs a warning with the
    /// error count, and returns a failure. The failure's message is the error's details, or its
    /// message when there are none, followed by the project-relative artifact path.
    /// </summary>
    private Result<PowerBiEnrichmentOutput> Failed(
        PowerBiEnrichmentInput input,
        string? manifestPath,
        string? extractionPath,
        IReadOnlyList<PowerBiEnrichmentError> errors,
        Error error,
        bool registryMayBeModified = false)
    {
        PowerBiEnrichmentResult outcome = new()
        {
            GeneratedAtUtc = input.GeneratedAtUtc,
            Status = PowerBiEnrichmentStatus.Failed,
            ManifestPath = manifestPath,
            ExtractionArtifactPath = extractionPath,
            Errors = errors,
        };

        string outputPath = ProjectPaths.GetPowerBiEnrichmentResultPath(input.ProjectRoot);
        PowerBiArtifactWriter.Write(_fileSystem, outputPath, outcome);

        _logger.LogWarning(
            registryMayBeModified
                ? "Power BI enrichment failed during registry writes with {ErrorCount} error(s); some units may already be written. Full details: {OutputPath}"
                : "Power BI enrichment rejected the manifest with {ErrorCount} error(s); the registry was not modified. Full details: {OutputPath}",
            errors.Count,
            outputPath);

        // The original error code is kept. Only the message gains the pointer to the artifact.
        return Result<PowerBiEnrichmentOutput>.Failure(Result.CreateError(
            error.Code,
            (error.Details ?? error.Message) + " Full details: " + ProjectRelative(input.ProjectRoot, outputPath)));
    }

    /// <summary>
    /// Lists at most five errors as "location: message". Seven errors give the first five, then "
    /// (+2 more)".
    /// </summary>
    private static string Summarize(IReadOnlyList<PowerBiEnrichmentError> errors)
    {
        string summary = string.Join(
            " ",
            errors.Take(5).Select(error => $"{error.Location}: {error.Message}"));

        return errors.Count <= 5 ? summary : $"{summary} (+{errors.Count - 5} more)";
    }

    /// <summary>
    /// Wraps a single Error as a one-entry list under the given location, preferring Details over
    /// Message.
    /// </summary>
    private static IReadOnlyList<PowerBiEnrichmentError> ToErrors(Error error, string location)
        => [new PowerBiEnrichmentError { Code = error.Code, Location = location, Message = error.Details ?? error.Message }];

    /// <summary>
    /// Same resolution as ResolveManifestPath, but it signals an unusable path with null instead of
    /// a Result.
    /// </summary>
    private static string? SafeFullPath(string projectRoot, string path)
    {
        try
        {
            return Path.GetFullPath(Path.Combine(projectRoot, path));
        }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or PathTooLongException)
        {
            return null;
        }
    }

    private static bool IsInsideProject(string projectRoot, string absolutePath)
        => IsInsideProject(projectRoot, absolutePath, ProjectPathUtils.PlatformPathComparison);

    /// <remarks>The comparison is injected so the case-insensitive arm is testable on Linux.</remarks>
    internal static bool IsInsideProject(string projectRoot, string absolutePath, StringComparison comparison)
    {
        // The root is normalized to end in exactly one separator. With root "/p", the prefix is
        // "/p/", so "/p2/a.json" fails, and so does "/p" itself. The candidate path is expected to
        // be full already, since only the root is normalized here.
        string root = Path.GetFullPath(projectRoot).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

        return absolutePath.StartsWith(root, comparison);
    }

    /// <summary>
    /// Backslashes become forward slashes, so "a\\b.json" is stored as "a/b.json". A path outside
    /// the root comes out starting with "..".
    /// </summary>
    private static string ProjectRelative(string projectRoot, string path)
        => Path.GetRelativePath(projectRoot, path).Replace('\\', '/');
}
