/*
 * Collects workflow and mapping metadata in memory, keyed by relative file path without regard to
 * case, so code that walks exported files can register code units and attach their parts.
 * RegisterWorkflow, AddTask and AddWorkflowMappingRef each create the workflow entry when it is
 * missing, so these calls can come in any order. Mapping parts behave differently: mapplet and
 * transformation parts are dropped unless RegisterMapping already ran for the same path. Every
 * method returns without effect when any argument it checks is null or whitespace. Readers receive
 * copies rather than the live dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IInfPcCodeUnitInventory))]
public class InfPcCodeUnitInventory : IInfPcCodeUnitInventory
{
    /// <summary>
    /// Keyed by relative file path, ignoring case, so a file holds at most one workflow, and
    /// "a/b.xml" and "A/B.XML" share an entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, InfPcWorkflowMetadata> workflows =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly ConcurrentDictionary<string, InfPcMappingMetadata> mappings =
        new(StringComparer.OrdinalIgnoreCase);

    public void RegisterWorkflow(string folderName, string workflowName, string relativeFilePath)
    {
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(workflowName) ||
            string.IsNullOrWhiteSpace(relativeFilePath))
        {
            return;
        }

        // GetOrAdd keeps the first entry for a path, so a later call for the same path with
        // another folder or workflow name leaves the stored names unchanged.
        workflows.GetOrAdd(relativeFilePath, _ => new InfPcWorkflowMetadata(folderName, workflowName, relativeFilePath));
    }

    public void AddTask(string folderName, string workflowName, string taskName, string taskType,
        string relativeFilePath)
    {
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(workflowName) ||
            string.IsNullOrWhiteSpace(taskName) || string.IsNullOrWhiteSpace(relativeFilePath))
        {
            return;
        }

        // Creates the workflow when no RegisterWorkflow call came first, so tasks may arrive
        // before their workflow is registered.
        var metadata = workflows.GetOrAdd(relativeFilePath, _ => new InfPcWorkflowMetadata(folderName, workflowName, relativeFilePath));
        metadata.AddTask(new InfPcCodeUnitPart(taskName, taskType));
    }

    /// <summary>
    /// Copies into a new dictionary with the same comparer, giving callers a snapshot that later
    /// registrations do not change.
    /// </summary>
    public IReadOnlyDictionary<string, InfPcWorkflowMetadata> GetAllWorkflows() =>
        new Dictionary<string, InfPcWorkflowMetadata>(workflows, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Entries are keyed by path, so this yields at most one workflow, or an empty list when the
    /// folder or path does not match.
    /// </summary>
    public IReadOnlyList<InfPcWorkflowMetadata> GetWorkflowsInFolder(string folderName, string relativeFilePath) =>
        workflows.Values.Where(w => StringComparer.OrdinalIgnoreCase.Equals(w.FolderName, folderName) && StringComparer.OrdinalIgnoreCase.Equals(w.RelativeFilePath, relativeFilePath)).ToList();

    public void RegisterMapping(string originFolder, string mappingName, string relativeFilePath)
    {
        if (string.IsNullOrWhiteSpace(originFolder) || string.IsNullOrWhiteSpace(mappingName) ||
            string.IsNullOrWhiteSpace(relativeFilePath))
        {
            return;
        }

        mappings.GetOrAdd(relativeFilePath, _ => new InfPcMappingMetadata(originFolder, mappingName, relativeFilePath));
    }

    public void AddWorkflowMappingRef(string folderName, string workflowName, string relativeFilePath,
        string mappingFullName)
    {
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(workflowName) ||
            string.IsNullOrWhiteSpace(relativeFilePath) || string.IsNullOrWhiteSpace(mappingFullName))
        {
            return;
        }

        var metadata = workflows.GetOrAdd(relativeFilePath, _ => new InfPcWorkflowMetadata(folderName, workflowName, relativeFilePath));
        metadata.AddMappingRef(mappingFullName);
    }

    public void AddMappingMappletRef(string relativeFilePath, string mappletName, string mappletFolder)
    {
        if (string.IsNullOrWhiteSpace(relativeFilePath) || string.IsNullOrWhiteSpace(mappletName) ||
            string.IsNullOrWhiteSpace(mappletFolder))
        {
            return;
        }

        // Mappings are never created here: a part for a path that was never passed to
        // RegisterMapping is discarded without notice.
        if (mappings.TryGetValue(relativeFilePath, out var metadata))
        {
            metadata.AddMappletPart(mappletName, mappletFolder);
        }
    }

    public void AddMappingTransformationPart(string relativeFilePath, string partName, string partType)
    {
        if (string.IsNullOrWhiteSpace(relativeFilePath) || string.IsNullOrWhiteSpace(partName) ||
            string.IsNullOrWhiteSpace(partType))
        {
            return;
        }

        if (mappings.TryGetValue(relativeFilePath, out var metadata))
        {
            metadata.AddTransformationPart(partName, partType);
        }
    }

    public IReadOnlyDictionary<string, InfPcMappingMetadata> GetAllMappings() =>
        new Dictionary<string, InfPcMappingMetadata>(mappings, StringComparer.OrdinalIgnoreCase);
}

/// <summary>
/// Name and type of one task, stored on a workflow through AddTask.
/// </summary>
public sealed record InfPcCodeUnitPart(string Name, string TaskType);
