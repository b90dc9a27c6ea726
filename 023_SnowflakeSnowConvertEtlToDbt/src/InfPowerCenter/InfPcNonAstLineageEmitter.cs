/*
 * Walks a parsed PowerCenter export and registers two kinds of direct lineage references with the
 * reference calculator. The first kind is sessions executing mappings, found by descending through
 * folders, workflows and nested worklets. The second kind is stored-procedure instances inside
 * mappings calling database procedures, with the procedure name parsed from the effective call
 * text. Emit pulls each lazily built Reference from the two enumerations and hands it to
 * AddDirectReference. Elements with empty names are skipped throughout, and every reference
 * carries line "0" and "N/A" for the caller's schema and database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Exported as a MEF part under the emitter interface; the three dependencies are supplied through
/// the importing constructor.
/// </summary>
[Export(typeof(IInfPcNonAstLineageEmitter))]
public class InfPcNonAstLineageEmitter : IInfPcNonAstLineageEmitter
{
    /// <summary>
    /// Element type written into every session-to-mapping reference.
    /// </summary>
    internal const string InfPcMappingType = "INFA MAPPING";
    /// <summary>
    /// Relation type for session-to-mapping references; stored-procedure references use "CALL"
    /// instead.
    /// </summary>
    internal const string ExecuteRelation = "EXECUTE";

    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IMigrationDataService migrationData;
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcNonAstLineageEmitter(
        IObjectReferenceCalculator referenceCalculator,
        IMigrationDataService migrationData,
        ILogger logger)
    {
        this.referenceCalculator = referenceCalculator;
        this.migrationData = migrationData;
        this.logger = logger;
    }

    /// <summary>
    /// Registers all session-to-mapping references before any stored-procedure reference. Both
    /// sequences are lazy, so walking the model is interleaved with the AddDirect calls. Only
    /// AddDirect is wrapped in a try, so an exception raised while enumerating the model propagates
    /// out of Emit.
    /// </summary>
    public void Emit(InfPcPowrmart powrmart, string sourceFileName)
    {
        foreach (Reference sessionToMapping in EnumerateSessionToMappingReferences(
                     powrmart,
                     sourceFileName,
                     migrationData.PartitionKey))
        {
            AddDirectReference(
                sessionToMapping,
                "[InfPc Non-AST Lineage] Failed to emit Session→Mapping EXECUTE reference for {Caller} → {Mapping}");
        }

        foreach (Reference spReference in EnumerateStoredProcedureReferences(
                     powrmart,
                     sourceFileName,
                     migrationData.PartitionKey))
        {
            AddDirectReference(
                spReference,
                "[InfPc Non-AST Lineage] Failed to emit SP CALL reference for {Caller} → {Sp}");
        }
    }

    /// <summary>
    /// Logs a failed registration as a warning and continues with the next reference. The
    /// template's two placeholders are filled, in order, with the caller full name and the
    /// referenced full name.
    /// </summary>
    private void AddDirectReference(Reference reference, string warningTemplate)
    {
        try
        {
            referenceCalculator.AddDirect(reference);
        }
        catch (Exception exception)
        {
            logger.LogWarning(
                exception,
                warningTemplate,
                reference.CallerCodeUnitFullName,
                reference.ReferencedElementFullName);
        }
    }

    /// <summary>
    /// The referenced full name is the folder and mapping joined by a dot, e.g. folder "F1" and
    /// mapping "m_load" give "F1.m_load". The caller full name is taken as given.
    /// </summary>
    internal static Reference BuildSessionToMappingReference(
        string folderName,
        string sessionShortName,
        string sessionFullName,
        string mappingShortName,
        string fileName,
        string partitionKey)
    {
        return new Reference(
            partitionKey: partitionKey,
            fileName: fileName,
            callerCodeUnit: "ETL PROCESS",
            callerCodeUnitSchema: "N/A",
            callerCodeUnitDatabase: "N/A",
            callerCodeUnitName: sessionShortName,
            callerCodeUnitFullName: sessionFullName,
            referencedElementType: InfPcMappingType,
            referencedElementDatabase: "N/A",
            referencedElementSchema: "N/A",
            referencedElementName: mappingShortName,
            referencedElementFullName: folderName + "." + mappingShortName,
            line: "0",
            relationType: ExecuteRelation);
    }

    /// <summary>
    /// Yields one reference per session that has both a name and a mapping name. Folders and
    /// workflows with empty names are skipped together with everything inside them.
    /// </summary>
    internal static IEnumerable<Reference> EnumerateSessionToMappingReferences(
        InfPcPowrmart powrmart,
        string sourceFileName,
        string partitionKey)
    {
        foreach (InfPcRepository repository in powrmart.Repositories)
        foreach (InfPcFolder folder in repository.Folders)
        {
            string folderName = folder.Name.Value.AsString();
            if (string.IsNullOrEmpty(folderName))
            {
                continue;
            }

            foreach (InfPcWorkflow workflow in folder.Workflows)
            {
                string workflowName = workflow.Name.Value.AsString();
                if (string.IsNullOrEmpty(workflowName))
                {
                    continue;
                }

                // The workflow name seeds the dotted path that worklet names are appended to.
                foreach ((InfPcSession session, string workflowRelativePath) in
                         EnumerateSessionsRecursive(workflow.Sessions, workflow.Worklets, workflowName))
                {
                    Reference? reference = TryBuildReference(
                        session,
                        folderName,
                        workflowRelativePath,
                        sourceFileName,
                        partitionKey);
                    if (reference is not null)
                    {
                        yield return reference;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yields the direct sessions with the current prefix first, then recurses depth-first into
    /// each worklet with its name appended. For example, workflow "wf_A" containing worklet "wl_B",
    /// which contains worklet "wl_C" with a session, gives the path "wf_A.wl_B.wl_C". A worklet
    /// with an empty name is skipped along with all of its nested sessions.
    /// </summary>
    internal static IEnumerable<(InfPcSession Session, string WorkflowRelativePath)> EnumerateSessionsRecursive(
        IEnumerable<InfPcSession> directSessions,
        IEnumerable<InfPcWorklet> worklets,
        string pathPrefix)
    {
        foreach (InfPcSession direct in directSessions)
        {
            yield return (direct, pathPrefix);
        }

        foreach (InfPcWorklet worklet in worklets)
        {
            string worketName = worklet.Name.Value.AsString();
            if (string.IsNullOrEmpty(worketName))
            {
                continue;
            }

            foreach ((InfPcSession Session, string WorkflowRelativePath) result in
                     EnumerateSessionsRecursive(worklet.Sessions, worklet.Worklets, pathPrefix + "." + worketName))
            {
                yield return result;
            }
        }
    }

    internal static IEnumerable<Reference> EnumerateStoredProcedureReferences(
        InfPcPowrmart powrmart,
        string sourceFileName,
        string partitionKey)
    {
        foreach (InfPcRepository repository in powrmart.Repositories)
        foreach (InfPcFolder folder in repository.Folders)
        {
            string folderName = folder.Name.Value.AsString();
            if (string.IsNullOrEmpty(folderName))
            {
                continue;
            }

            // Folder-level definitions keyed case-insensitively by name. When names collide, only
            // the first definition is kept, and a null name becomes the empty key.
            Dictionary<string, InfPcTransformation> standaloneTransformations =
                folder.Transformations
                    .GroupBy(
                        transformation => transformation.Name.Value.AsString() ?? string.Empty,
                        StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(
                        group => group.Key,
                        group => group.First(),
                        StringComparer.OrdinalIgnoreCase);

            foreach (InfPcMapping mapping in folder.Mappings)
            {
                // Unlike folders and workflows, a mapping's name comes from GetName, and a null
                // Name object also leads to a skip.
                string? mappingName = mapping.Name?.GetName();
                if (string.IsNullOrEmpty(mappingName))
                {
                    continue;
                }

                // Mapping-level definitions are built the same way and are looked up before the
                // folder-level ones, so an inline definition shadows a folder definition with the
                // same name.
                Dictionary<string, InfPcTransformation> inlineTransformations =
                    mapping.Transformations
                        .GroupBy(
                            transformation => transformation.Name.Value.AsString() ?? string.Empty,
                            StringComparer.OrdinalIgnoreCase)
                        .ToDictionary(
                            group => group.Key,
                            group => group.First(),
                            StringComparer.OrdinalIgnoreCase);

                foreach (InfPcInstanceElement instance in mapping.Instances)
                {
                    // Only instances whose transformation type is "Stored Procedure", compared
                    // case-insensitively, produce references; a missing type fails the comparison.
                    if (!string.Equals(
                            instance.TransformationType.Value?.Value.AsString(),
                            "Stored Procedure",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    string instanceName = instance.Name.Value.AsString();
                    // This is computed before the empty-name check. An instance without a
                    // TransformationName falls back to its own Name, which must then be non-empty
                    // to continue.
                    string resolvedName = instance.TransformationName.Value?.Value.AsString() ?? instanceName;
                    if (string.IsNullOrEmpty(instanceName))
                    {
                        continue;
                    }

                    // TransformationName on the instance resolves the definition; without it the instance Name
                    // is used. An instance whose definition is declared neither in the mapping nor in the
                    // folder is skipped.
                    if (!inlineTransformations.TryGetValue(resolvedName ?? string.Empty, out InfPcTransformation sp) &&
                        !standaloneTransformations.TryGetValue(resolvedName ?? string.Empty, out sp))
                    {
                        continue;
                    }

                    // The call text is resolved from both the instance's attributes and the
                    // definition's attributes. A null or whitespace result skips the instance,
                    // since no procedure name can be extracted from it.
                    string? callText = InfPcTransformationCollector.ResolveEffectiveCallText(
                        instance.TableAttributes,
                        sp.TableAttributes);
                    if (string.IsNullOrWhiteSpace(callText))
                    {
                        continue;
                    }

                    (string? schemaName, string? procedureName, string? procedureFullName, string? databaseName) =
                        InfPcStoredProcedureNameUtils.ExtractProcedureNameParts(callText);

                    // The caller identity is the mapping instance itself, identified by folder,
                    // mapping, instance name and type. The procedure's database, schema, name and
                    // full name come straight from the parsed call text.
                    string referencedFullName = InfPcNameUtilities.FormatTransformationId(
                        folderName,
                        mappingName,
                        instanceName,
                        "Stored Procedure");

                    // One CALL reference per resolved instance, so two instances calling the same
                    // procedure yield two references.
                    yield return new Reference(
                        partitionKey: partitionKey,
                        fileName: sourceFileName,
                        callerCodeUnit: "ETL PROCESS",
                        callerCodeUnitSchema: "N/A",
                        callerCodeUnitDatabase: "N/A",
                        callerCodeUnitName: instanceName,
                        callerCodeUnitFullName: referencedFullName,
                        referencedElementType: "STORED PROCEDURE",
                        referencedElementDatabase: databaseName,
                        referencedElementSchema: schemaName,
                        referencedElementName: procedureName,
                        referencedElementFullName: procedureFullName,
                        line: "0",
                        relationType: "CALL");
                }
            }
        }
    }

    /// <summary>
    /// Returns null when either the session name or its mapping name is empty, so the caller drops
    /// that session. The caller full name joins the folder, the workflow-relative path and the
    /// session, e.g. "F1", "wf_A.wl_B" and "s_load" give "F1.wf_A.wl_B.s_load".
    /// </summary>
    private static Reference? TryBuildReference(
        InfPcSession session,
        string folderName,
        string workflowRelativePath,
        string sourceFileName,
        string partitionKey)
    {
        string? sessionName = session.Name.Value.AsString();
        string? mappingName = session.MappingName.Value.AsString();
        if (string.IsNullOrEmpty(sessionName) || string.IsNullOrEmpty(mappingName))
        {
            return null;
        }
        return BuildSessionToMappingReference(
            folderName,
            sessionName,
            $"{folderName}.{workflowRelativePath}.{sessionName}",
            mappingName,
            sourceFileName,
            partitionKey);
    }
}
