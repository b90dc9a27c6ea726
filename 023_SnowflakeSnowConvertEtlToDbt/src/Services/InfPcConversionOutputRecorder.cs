/*
 * Records in the shared output tracker where the workflow tasks and mappings of one PowerCenter
 * folder land after conversion, and where each mapplet macro lands. Record first gives every task
 * of each workflow in the folder the orchestrator SQL path built from that workflow's file, then
 * records each mapping. A mapping's target depends on mode. In inline SQL mode it is a procedure
 * file named after the mapping. A direct-copy mapping points at its owning workflow's orchestrator
 * file. Otherwise the path comes from the first dbt model of the mapping's dbt project. If the
 * tracker or the inventory is null, nothing is recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using InfPcObjects = Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IInfPcConversionOutputRecorder))]
public class InfPcConversionOutputRecorder : IInfPcConversionOutputRecorder
{
    private readonly IInfPcExecutableOutputTracker outputTracker;
    private readonly IInfPcCodeUnitInventory codeUnitInventory;
    /// <summary>
    /// Comes from InformaticaToSnowflakeScripting in the MEF constructor, and when true it
    /// overrides both the direct-copy path and the dbt path.
    /// </summary>
    private readonly bool inlineSqlModeEnabled;
    /// <summary>
    /// When true, RecordMapping puts a per-mapping folder prefix between "models" and the model's
    /// own path parts.
    /// </summary>
    private readonly bool consolidateDbtProjects;

    /// <summary>
    /// Testing constructor with optional dependencies.
    /// </summary>
    public InfPcConversionOutputRecorder(
        IInfPcExecutableOutputTracker tracker,
        IInfPcCodeUnitInventory inventory,
        bool inlineSqlModeEnabled,
        bool consolidateDbtProjects = false)
    {
        outputTracker = tracker;
        codeUnitInventory = inventory;
        this.inlineSqlModeEnabled = inlineSqlModeEnabled;
        this.consolidateDbtProjects = consolidateDbtProjects;
    }

    /// <summary>
    /// MEF builds the recorder through this constructor, and reads both mode flags once from the
    /// migration data service.
    /// </summary>
    [ImportingConstructor]
    public InfPcConversionOutputRecorder(
        IInfPcExecutableOutputTracker tracker,
        IInfPcCodeUnitInventory inventory,
        IMigrationDataService migrationDataService)
        : this(tracker, inventory, migrationDataService.InformaticaToSnowflakeScripting, migrationDataService.ConsolidateDbtProjects)
    {
    }

    public void Record(
        Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
        IReadOnlyDictionary<string, EtlDbtProjectContents> dbtArtifactsByMapping)
    {
        // A null set means no mapping is treated as a direct copy.
        Record(folder, dbtArtifactsByMapping, null);
    }

    public void Record(
        Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
        IReadOnlyDictionary<string, EtlDbtProjectContents> dbtArtifactsByMapping,
        IReadOnlySet<string> directCopyMappings)
    {
        // The testing constructor allows null dependencies, and either one being null makes Record
        // a no-op.
        if (outputTracker == null || codeUnitInventory == null)
        {
            return;
        }

        var folderName = folder.Name.GetName();

        // Folder names match ignoring case, and the Where filter is lazy, so it runs again over
        // the same workflow collection at each enumeration, including each direct-copy lookup.
        var workflows = codeUnitInventory.GetAllWorkflows().Values
            .Where(w => StringComparer.OrdinalIgnoreCase.Equals(w.FolderName, folderName));

        foreach (var workflow in workflows)
        {
            var targetPath = EtlOrchestratorTargetPath.FromSourceFile(workflow.RelativeFilePath);
            foreach (var task in workflow.Tasks)
            {
                // Every task in a workflow gets the same record: SQL format, the workflow's
                // orchestrator path, no model name, no issues, and object type "task".
                outputTracker.RecordTask(
                    workflow.RelativeFilePath,
                    task.Name,
                    new InfPcExecutableConversionRecord(
                        TargetFormat.Sql, targetPath, null, Array.Empty<InfPcExecutableIssue>(), "task"));
            }
        }

        foreach (var mapping in folder.Mappings)
        {
            // A folder-qualified key, which RecordMapping later splits at its first dot to get the
            // bare mapping name.
            var mappingKey = InfPcNameUtilities.BuildMappingSourceName(folderName, mapping.Name.GetName());

            string directCopyTargetPath = null;
            // Membership is tested with the sanitized mapping name, not with mappingKey.
            if (directCopyMappings != null
                && directCopyMappings.Contains(mapping.Name.SanitizeElementName()))
            {
                // The first workflow whose MappingRefs contain the key, ignoring case, is used; if
                // none matches, the path stays null and the mapping falls through to the dbt path.
                var workflow = workflows.FirstOrDefault(w =>
                    w.MappingRefs.Contains(mappingKey, StringComparer.OrdinalIgnoreCase));
                directCopyTargetPath = workflow?.RelativeFilePath;
                if (directCopyTargetPath != null)
                {
                    directCopyTargetPath = EtlOrchestratorTargetPath.FromSourceFile(directCopyTargetPath);
                }
            }

            RecordMapping(mappingKey, dbtArtifactsByMapping, directCopyTargetPath);
        }
    }

    public void RecordMapplet(
        string partName,
        Snowflake.SnowConvert.EtlToDbt.Dbt.DbtMacro macro,
        string prefix,
        string packageName)
    {
        // An empty part name cannot be looked up later, so nothing is stored.
        if (outputTracker == null || string.IsNullOrEmpty(partName))
        {
            return;
        }

        // Backslashes are turned into forward slashes so the package part fits the slash-separated
        // registry path.
        var slashedPackageName = packageName?.Replace('\\', '/');
        var path = RegistryPath.Combine(
            prefix,
            slashedPackageName,
            "shared_projects",
            "macros",
            macro.Subfolder,
            macro.Name + ".sql");

        outputTracker.RecordMapplet(
            partName,
            new InfPcExecutableConversionRecord(
                TargetFormat.Dbt, path, macro.Name, Array.Empty<InfPcExecutableIssue>(), "macro"));
    }

    private void RecordMapping(
        string mappingKey,
        IReadOnlyDictionary<string, EtlDbtProjectContents> dbtArtifactsByMapping,
        string directCopyTargetPath = null)
    {
        // Example: "FOLDER.m_load" gives "m_load", and a key with no dot is used whole.
        var dotIndex = mappingKey.IndexOf('.');
        var mappingName = dotIndex >= 0 ? mappingKey.Substring(dotIndex + 1) : mappingKey;

        // Checked first, so inline SQL mode wins even for direct-copy mappings.
        if (inlineSqlModeEnabled)
        {
            var procPath = mappingName + ".sql";
            outputTracker.RecordMapping(
                mappingKey,
                new InfPcExecutableConversionRecord(
                    TargetFormat.Sql, procPath, null, Array.Empty<InfPcExecutableIssue>(), "procedure"));
            return;
        }

        if (directCopyTargetPath != null)
        {
            outputTracker.RecordMapping(
                mappingKey,
                new InfPcExecutableConversionRecord(
                    TargetFormat.Sql, directCopyTargetPath, null, Array.Empty<InfPcExecutableIssue>(), "task"));
            // Direct-copy mappings get no dbt path, even when a dbt project exists for them.
            return;
        }

        // Trimmed before the lookup, and a mapping with no dbt project gets no record at all.
        if (!dbtArtifactsByMapping.TryGetValue(mappingName.Trim(), out var dbtProject))
        {
            return;
        }

        // Only the first IDbtModel is used; a project with no model records nothing.
        var dbtModel = dbtProject.DbtArtifacts.OfType<Snowflake.SnowConvert.EtlToDbt.Dbt.IDbtModel>().FirstOrDefault();
        if (dbtModel is null)
        {
            return;
        }

        var pathParts = new List<string> { "models" };
        if (consolidateDbtProjects)
        {
            pathParts.AddRange(Snowflake.SnowConvert.EtlToDbt.Dbt.ConsolidatedDbtProjectNaming.ModelFolderPrefix(mappingName));
        }
        pathParts.AddRange(dbtModel.GetModelPathParts());
        pathParts.Add(dbtModel.Name + ".sql");

        // Example: the model path parts ["staging"] and model "stg_orders" give
        // "models/staging/stg_orders.sql"; in consolidated mode the prefix parts sit right after
        // "models".
        var dbtPath = string.Join(
            '/',
            pathParts);
        // No TargetObjectType is passed, so it keeps its null default.
        outputTracker.RecordMapping(
            mappingKey,
            new InfPcExecutableConversionRecord(
                TargetFormat.Dbt, dbtPath, dbtModel.Name, Array.Empty<InfPcExecutableIssue>()));
    }
}
