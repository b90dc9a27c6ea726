using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.AgentJob;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Pipeline step that emits <b>non-AST lineage</b> for a decorated SSIS package — lineage
/// derived from XML/EF rules rather than from a parsed ASG — into the same
/// <c>YAML_LINEAGE_OUTPUT</c> dump the AST finalizer feeds. Independent of any statement parsing,
/// so it keeps emitting even for packages with no SQL to parse.
///
/// Two categories so far:
/// <list type="bullet">
///   <item><description><b>File references</b> — <see cref="SsisExternalReferenceLineageEmitter"/>
///     over Connection / Dataflow / PkgCfg rows.</description></item>
///   <item><description><b>Child-package edges</b> — an <c>Execute Package Task</c> is part of
///     the parent decorated package's <c>ObjectData</c>; this task walks that parent DOM to
///     emit the referenced child package as a sibling relation. The child package's own
///     lineage is produced independently from its own row.</description></item>
/// </list>
/// </summary>
public class SsisNonAstLineageEmissionTask : WorkspaceTask
{
    // Resolved in the synchronous EnsureDependencies() (the same thread that runs
    // UpdateItemAsync).
    private SsisExternalReferenceLineageEmitter? externalReferenceEmitter = null;
    private IObjectReferenceCalculator? referenceCalculator = null;
    private IMigrationDataService? migrationData = null;
    private string etlReplatformPath = null!;
    private bool dependenciesResolved = false;
    private ILogger? logger = null;
    private bool loggerResolved = false;

    protected override Task<bool> BeforeProcessingAsync()
    {
        // Resume: the lineage checkpoint already covers these packages. Nothing
        // to re-emit.
        if (Container.GetExportedValueOrDefault<bool>("LineageCheckpointLoaded"))
        {
            // Returning the failed task stops the whole step before any item is processed, so
            // nothing is emitted twice on top of the restored checkpoint.
            return EFCustomTask.FailedTask;
        }

        return base.BeforeProcessingAsync();
    }

    protected override Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item)
    {
        if (item is not DtsxSource dtsxSource)
        {
            // Not a DtsxSource (e.g. a sibling SQL file): untouched.
            return Task.FromResult<RepositoryItemBuilder>(((AstSource)item).ToBuilder());
        }

        // Requires a decorated executable whose Executables is present; a package without it is
        // passed through unchanged and no lineage is emitted for it.
        if (dtsxSource.Root is not DtsxExecutable { Executables.HasValue: true } mainExecutable)
        {
            // No decorated package tree (e.g. the source choked during decoration and
            // fell back to the artificial Root).
            return Task.FromResult<RepositoryItemBuilder>(((AstSource)item).ToBuilder());
        }

        // Runs only after both guards, so items that are not decorated packages never trigger
        // container lookups.
        EnsureDependencies();
        var sourceFileName = dtsxSource.GetItemName();

        // File references are emitted before child-package edges; a failure in the first is caught
        // and logged, so the second still runs.
        EmitFileReferences(mainExecutable, sourceFileName);
        EmitChildPackageReferences(dtsxSource, mainExecutable, sourceFileName);

        return Task.FromResult<RepositoryItemBuilder>(((AstSource)item).ToBuilder());
    }

    private void EmitFileReferences(DtsxExecutable mainExecutable, string sourceFileName)
    {
        // Without the emitter or a sources path there is nothing to resolve file references
        // against, so this category is skipped silently.
        if (externalReferenceEmitter == null || string.IsNullOrEmpty(etlReplatformPath))
        {
            return;
        }

        try
        {
            externalReferenceEmitter.Emit(mainExecutable, sourceFileName, etlReplatformPath);
        }
        catch (Exception ex)
        {
            Logger?.LogWarning(ex,
                "[SSIS Non-AST Lineage] File-reference emission failed for {File}; skipping.", sourceFileName);
        }
    }

    private void EmitChildPackageReferences(DtsxSource dtsxSource, DtsxExecutable mainExecutable, string sourceFileName)
    {
        // Both services are needed, the calculator to receive edges and migration data for the
        // partition key and relative file name; missing either disables only this category.
        if (referenceCalculator == null || migrationData == null)
        {
            return;
        }

        // The decorated package's own lineage FileName, computed via
        // LineageFileNameUtils.GetRelativeFileName so the dump's relation
        // joins back to the package's other lineage rows.
        var fileNameForLineage = LineageFileNameUtils.GetRelativeFileName(sourceFileName, migrationData);

        foreach (var reference in EnumerateChildPackageReferences(
                     dtsxSource, mainExecutable, sourceFileName, migrationData.PartitionKey, fileNameForLineage))
        {
            try
            {
                // Each edge is added on its own, so one failing AddDirect loses only that edge and
                // the remaining children of the same package still emit.
                referenceCalculator.AddDirect(reference);
            }
            catch (Exception ex)
            {
                Logger?.LogWarning(ex,
                    "[SSIS Non-AST Lineage] Child-package edge emission failed for {Package}; skipping.",
                    reference.ReferencedElementName);
            }
        }
    }

    /// <summary>
    /// Pure DOM walk over a decorated package's <c>Executables</c> tree, yielding one
    /// sibling <see cref="Reference"/> per <c>Execute Package</c> task (descending through
    /// containers to arbitrary depth).
    /// </summary>
    internal static IEnumerable<Reference> EnumerateChildPackageReferences(
        DtsxSource decoratedSource,
        DtsxExecutable mainExecutable,
        string sourceFileName,
        string partitionKey,
        string fileNameForLineage)
    {
        // The iterator checks again so it stays usable on its own as an internal static method.
        if (!mainExecutable.Executables.HasValue)
        {
            yield break;
        }

        // The walk already descends into containers, so nested Execute Package tasks are found at
        // any depth.
        foreach (var child in DtsxExecutableWalker.WalkAll(mainExecutable.Executables.Value.Executables))
        {
            // Matched by exact creation name; a task type string differing in case or form is not
            // treated as Execute Package.
            if (child.ExecutableType.Value?.AsString() != "Microsoft.ExecutePackageTask")
            {
                continue;
            }

            // Only the first ObjectData entry is inspected; tasks whose first entry is not Execute
            // Package data are skipped rather than searched further.
            if (child.ObjectData.Count == 0 ||
                child.ObjectData[0] is not DtsxExecutePackageTaskObjectData epData)
            {
                continue;
            }

            var childPackageName = ResolveChildPackageName(epData, mainExecutable);
            // A task that resolves to no name yields no edge at all, so an unresolvable reference
            // never lands in the dump as a blank referenced id.
            if (string.IsNullOrWhiteSpace(childPackageName))
            {
                continue;
            }

            // Tasks without a RefId still get an edge; they share this fixed placeholder, so their
            // lineage ids can coincide within one package.
            var childRefId = child.RefId.Value.AsString() ?? "UnknownExecutePackageTask";
            var lineageId = SsisNameUtilities.FormatLineageIdForSourceAndId(decoratedSource, sourceFileName, childRefId);

            // A sibling parent("ETL PROCESS")→child("SSIS PACKAGE") edge under the parent
            // executable's id. The child package's own lineage is emitted
            // independently from its own row.
            yield return new Reference(
                partitionKey: partitionKey,
                fileName: fileNameForLineage,
                callerCodeUnit: "ETL PROCESS", callerCodeUnitSchema: "N/A", callerCodeUnitDatabase: "N/A",
                callerCodeUnitName: lineageId, callerCodeUnitFullName: lineageId,
                referencedElementType: "SSIS PACKAGE", referencedElementSchema: "N/A", referencedElementDatabase: "N/A",
                referencedElementName: childPackageName, referencedElementFullName: childPackageName,
                line: "0", relationType: "EXECUTE");
        }
    }

    // Prefer the child's PackageName literal (the authoritative package reference).
    // Only when PackageName is not available, fall back to a sibling package whose
    // filename stem matches the connection string's leaf segment.
    private static string? ResolveChildPackageName(DtsxExecutePackageTaskObjectData epData, DtsxExecutable package)
    {
        var fromPackageName = epData.PackageName.Value?.Value.AsString();
        if (!string.IsNullOrWhiteSpace(fromPackageName))
        {
            return fromPackageName;
        }

        // No PackageName literal: derive a package name from a related .dtsx artifact
        // the connection points to.
        var fromConnection = epData.Connection.Value?.Value.AsString();
        // Yields null when no matching sibling artifact is found or the connection value is
        // missing, which the caller treats as "skip".
        return SsisExecutePackageFileReference.TryGetPackageStem(
                   SsisExecutePackageFileReference.FindOnPackage(package, fromConnection));
    }

    /// <summary>
    /// Resolved in the synchronous <see cref="EnsureDependencies"/> (the same thread that
    /// runs <see cref="UpdateItemAsync"/>).
    /// </summary>
    private void EnsureDependencies()
    {
        // Lookups run once per task instance; a null result stays cached, so a later export will
        // not be picked up.
        if (dependenciesResolved)
        {
            return;
        }

        // Optional: null just disables file-reference emission; the child-package edges still emit.
        externalReferenceEmitter = Container.GetExportedValueOrDefault<SsisExternalReferenceLineageEmitter>();
        referenceCalculator = Container.GetExportedValueOrDefault<IObjectReferenceCalculator>();
        migrationData = Container.GetExportedValueOrDefault<IMigrationDataService>();
        // EtlReplatformSourcesPath may be empty when Source path isn't set.
        etlReplatformPath = Container.GetExportedValueOrDefault<string>("EtlReplatformSourcesPath")!;
        // Set last so every field is assigned before later calls skip this method.
        dependenciesResolved = true;
    }

    private ILogger? Logger
    {
        get
        {
            // A separate flag lets a missing logger be cached as null instead of being looked up
            // again on every warning.
            if (!loggerResolved)
            {
                logger = Container.GetExportedValueOrDefault<ILogger>();
                loggerResolved = true;
            }

            return logger;
        }
    }
}
