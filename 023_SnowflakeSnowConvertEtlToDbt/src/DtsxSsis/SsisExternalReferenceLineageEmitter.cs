/*
 * Turns the file paths used by an SSIS package into direct lineage references. Emit walks every
 * executable in the package tree. For data-flow pipelines it maps each component's class ID to a
 * file type and a relation, then resolves the component's first connection manager to a connection
 * string. For BulkInsertTask executables it resolves the SourceConnection manager instead. Each
 * non-blank path becomes a Reference added to the reference calculator, and Emit returns the
 * number of entries it attempted. Connection managers come from the injected service, which is
 * asked first for a key scoped by the task's DTSID and then for the bare id.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.AgentJob;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    /// <summary>
    /// Emits external-file references for the SSIS package-level lineage. CSV columns:
    ///   RELATIVEFILENAME     = the package file name relative to the ETL replatform path.
    ///   CALLEREXECUTABLENAME = "&lt;PackageBaseName&gt;.&lt;TaskRefId&gt;\&lt;ComponentName&gt;" for data-flow components,
    ///                          "&lt;PackageBaseName&gt;.&lt;TaskRefId&gt;" for control-flow tasks.
    ///   REFERENCEDELEMENTTYPE: "FLAT FILE", "RAW FILE", "XML FILE", "EXCEL FILE" or "CACHE FILE" within data-flow components;
    ///       "FLAT FILE" for the BulkInsertTask source file.
    ///   RELATION:            "READ" for sources and the BulkInsertTask source file, "WRITE" for destinations/sinks.
    ///   REFERENCEDELEMENT:   the connection string of the resolved connection manager.
    /// </summary>
    [Export]
    public class SsisExternalReferenceLineageEmitter
    {
        /// <summary>
        /// These constants fill the element type and relation fields of each emitted reference.
        /// </summary>
        private const string FlatFileType = "FLAT FILE";
        private const string RawFileType = "RAW FILE";
        private const string XmlFileType = "XML FILE";
        private const string ExcelFileType = "EXCEL FILE";
        private const string CacheFileType = "CACHE FILE";
        private const string ReadRelation = "READ";
        private const string WriteRelation = "WRITE";

        private readonly IObjectReferenceCalculator? referenceCalculator;
        private readonly IMigrationDataService? migrationData;
        private readonly ISsisConnectionManagerService connectionManagerService;
        private readonly ILogger? logger;

        /// <summary>
        /// AllowDefault lets MEF build the emitter without a calculator, migration data or logger.
        /// Emit then returns 0 when either of the first two is missing, and without a logger
        /// nothing is logged.
        /// </summary>
        [ImportingConstructor]
        public SsisExternalReferenceLineageEmitter(
            ISsisConnectionManagerService connectionManagerService,
            [Import(AllowDefault = true)] IObjectReferenceCalculator? referenceCalculator = null,
            [Import(AllowDefault = true)] IMigrationDataService? migrationData = null,
            [Import(AllowDefault = true)] ILogger? logger = null)
        {
            this.connectionManagerService = connectionManagerService;
            this.referenceCalculator = referenceCalculator;
            this.migrationData = migrationData;
            this.logger = logger;
        }

        public int Emit(
            DtsxExecutable mainExecutable,
            string sourceFileName,
            string etlReplatformPath)
        {
            if (referenceCalculator is null || migrationData is null)
            {
                return 0;
            }
            if (!mainExecutable.Executables.HasValue)
            {
                return 0;
            }

            var emitted = 0;
            // The source file name without its extension becomes the prefix of every caller name.
            var packageBase = Path.GetFileNameWithoutExtension(sourceFileName);
            var relativeFileName = LineageFileNameUtils.GetRelativeFileName(sourceFileName, etlReplatformPath);

            // Each executable is checked both for pipeline components and for a bulk-insert source
            // file. A pipeline passes the second check but yields nothing there, because it is not
            // a BulkInsertTask.
            foreach (var executable in DtsxExecutableWalker.WalkAll(mainExecutable.Executables.Value.Executables))
            {
                // Data-flow tasks
                if (executable.ExecutableType.Value.AsString() == "Microsoft.Pipeline"
                    && executable.ObjectData.Count > 0
                    && executable.ObjectData[0] is DtsxPipeline pipeline)
                {
                    // A missing DTSID becomes an empty string, so the scoped key starts with a
                    // bare colon before the unscoped id is tried.
                    var executableDtsid = executable.DTSID.HasValue
                        ? executable.DTSID.Value?.Value.AsString() ?? string.Empty : string.Empty;
                    var taskRefId = executable.RefId.Value.AsString() ?? "UnknownTask";

                    foreach (var component in pipeline.Components.Components)
                    {
                        var classId = component.ComponentClassID?.Value.AsString();
                        foreach (var emittedRef in ExtractFromComponent(component, executableDtsid, classId))
                        {
                            var componentName = component.Name.Value?.Value.AsString() ?? "Component";
                            // For example, package file Load.dtsx, RefId Package\DFT and component
                            // Src give the caller name Load.Package\DFT\Src.
                            var callerName = $"{packageBase}.{taskRefId}\\{componentName}";
                            EmitReference(callerName, relativeFileName, emittedRef);
                            // The count grows even when EmitReference catches an exception and
                            // only logs it.
                            emitted++;
                        }
                    }
                }

                // Control-flow tasks: BulkInsertTask source file
                foreach (var emittedRef in ExtractFromControlFlowTask(executable))
                {
                    var taskRefId = executable.RefId.Value.AsString() ?? "UnknownTask";
                    // Control-flow caller names have no component suffix, for example
                    // Load.Package\Bulk.
                    var callerName = packageBase + "." + taskRefId;
                    EmitReference(callerName, relativeFileName, emittedRef);
                    emitted++;
                }
            }
            if (emitted > 0)
            {
                logger?.LogInformation("[SSIS] Lineage: emitted {Count} external-reference (file/folder) entries for {Package}", emitted, packageBase);
            }

            return emitted;
        }

        private IEnumerable<EmittedRef> ExtractFromComponent(
            DtsxComponent component,
            string executableDtsid,
            string? classId)
        {
            // Unknown or null class IDs produce no references. The cache component is recorded as
            // a WRITE, not a READ.
            return classId switch
            {
                "Microsoft.FlatFileSource"       => ExtractSingleConnectionFile(component, executableDtsid, FlatFileType, ReadRelation),
                "Microsoft.FlatFileDestination"   => ExtractSingleConnectionFile(component, executableDtsid, FlatFileType, WriteRelation),
                "Microsoft.RawSource"             => ExtractSingleConnectionFile(component, executableDtsid, RawFileType, ReadRelation),
                "Microsoft.RawDestination"        => ExtractSingleConnectionFile(component, executableDtsid, RawFileType, WriteRelation),
                "Microsoft.XmlSource"             => ExtractSingleConnectionFile(component, executableDtsid, XmlFileType, ReadRelation),
                "Microsoft.ExcelSource"           => ExtractSingleConnectionFile(component, executableDtsid, ExcelFileType, ReadRelation),
                "Microsoft.ExcelDestination"      => ExtractSingleConnectionFile(component, executableDtsid, ExcelFileType, WriteRelation),
                "Microsoft.Cache"                 => ExtractSingleConnectionFile(component, executableDtsid, CacheFileType, WriteRelation),
                _                                => Enumerable.Empty<EmittedRef>()
            };
        }

        private IEnumerable<EmittedRef> ExtractFromControlFlowTask(DtsxControlFlowExecutable executable)
        {
            if (executable.ExecutableType.Value.AsString() != "Microsoft.BulkInsertTask")
            {
                yield break;
            }

            foreach (var emittedRef in ExtractBulkInsertSourceFile(executable))
            {
                yield return emittedRef;
            }
        }

        /// <summary>
        /// Emits a READ reference for BulkInsertTask's source data file.
        /// The SourceConnection property names the Flat File connection manager that holds the file path;
        /// no Pipeline component is involved, so this handler covers the control-flow gap.
        /// </summary>
        private IEnumerable<EmittedRef> ExtractBulkInsertSourceFile(DtsxControlFlowExecutable executable)
        {
            // Only bulk-insert object data is read here. Any other data, or a missing or blank
            // SourceConnection, yields nothing.
            if (executable.ObjectData.IsEmpty || executable.ObjectData.First is not DtsxBulkInsertTaskObjectData objectData)
            {
                yield break;
            }

            if (!objectData.SourceConnection.HasValue)
            {
                yield break;
            }

            var sourceConnectionRef = objectData.SourceConnection.Value.Value.AsString();
            if (string.IsNullOrWhiteSpace(sourceConnectionRef))
            {
                yield break;
            }

            var executableDtsid = executable.DTSID.HasValue ? executable.DTSID.Value?.Value.AsString() ?? string.Empty : string.Empty;
            // The key scoped by the task's DTSID is tried before the bare reference. Unlike
            // component connection ids, this reference is not cut at a colon.
            var connectionManager = connectionManagerService.GetConnectionManager(executableDtsid + ":" + sourceConnectionRef)
                ?? connectionManagerService.GetConnectionManager(sourceConnectionRef);

            if (connectionManager is null || !connectionManager.ObjectData.ConnectionManager.HasValue)
            {
                yield break;
            }

            // The raw connection string is used as the file path, and a blank string yields no
            // reference.
            var path = connectionManager.ObjectData.ConnectionManager.Value.ConnectionString.Value?.AsString();
            if (!string.IsNullOrWhiteSpace(path))
            {
                yield return new EmittedRef(FlatFileType, ReadRelation, path!);
            }
        }

        private IEnumerable<EmittedRef> ExtractSingleConnectionFile(
            DtsxComponent component,
            string executableDtsid,
            string referencedElementType,
            string relation)
        {
            var path = ResolveConnectionString(component, executableDtsid);
            if (string.IsNullOrWhiteSpace(path))
            {
                yield break;
            }

            yield return new EmittedRef(referencedElementType, relation, path!);
        }

        private string? ResolveConnectionString(DtsxComponent component, string executableDtsid)
        {
            // Only a component's first connection is resolved. A component with no connections, or
            // with a blank manager id, yields null.
            if (component.Connections.Count == 0)
            {
                return null;
            }

            var connectionManagerRefId = component.Connections.First().ConnectionManagerID.Value?.Value.AsString();
            if (string.IsNullOrWhiteSpace(connectionManagerRefId))
            {
                return null;
            }

            // Keeps the part before the first colon. For example, abc:xyz becomes abc; with task
            // DTSID T the scoped key T:abc is tried first, then plain abc.
            var connectionManagerId = connectionManagerRefId.Split(':')[0];
            var scopedId = executableDtsid + ":" + connectionManagerId;
            var connectionManager = connectionManagerService.GetConnectionManager(scopedId)
                ?? connectionManagerService.GetConnectionManager(connectionManagerId);

            // A manager without inner connection-manager data gives null, and so does its absence
            // from both lookups.
            if (connectionManager is null || !connectionManager.ObjectData.ConnectionManager.HasValue)
            {
                return null;
            }

            return connectionManager.ObjectData.ConnectionManager.Value.ConnectionString.Value?.AsString();
        }

        private void EmitReference(string callerName, string relativeFileName, EmittedRef emittedRef)
        {
            try
            {
                // Path.GetFileName returns empty for a path ending in a separator, and then the
                // whole path is used as the element name.
                var fileName = Path.GetFileName(emittedRef.Path);
                // migrationData is non-null here because Emit returns before walking the tree when
                // it is missing.
                var reference = new Reference(
                    migrationData!.PartitionKey,
                    relativeFileName,
                    "ETL PROCESS",
                    "N/A",
                    "N/A",
                    callerName,
                    callerName,
                    emittedRef.ReferencedElementType,
                    "N/A",
                    "N/A",
                    string.IsNullOrEmpty(fileName) ? emittedRef.Path : fileName,
                    emittedRef.Path,
                    "0",
                    emittedRef.Relation);
                // Each reference is added on its own as soon as it is built; nothing is batched.
                referenceCalculator?.AddDirect(reference);
            }
            catch (Exception ex)
            {
                // Catching each reference separately lets the walk go on after one entry fails.
                logger?.LogWarning(ex, "Failed to emit SSIS external reference lineage for {Caller} → {Path}", callerName, emittedRef.Path);
            }
        }

        /// <summary>
        /// Carries the element type, relation and path from the extract methods to EmitReference.
        /// </summary>
        private readonly record struct EmittedRef(
            string ReferencedElementType,
            string Relation,
            string Path);
    }
}
