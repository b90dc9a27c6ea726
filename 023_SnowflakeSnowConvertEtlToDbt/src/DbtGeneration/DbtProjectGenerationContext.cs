using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Central holder for all transformations in the current execution's context
/// SSIS packages have several transformations such as <code> Data Flow tasks </code>, <code> Execute SQL Tasks </code>,
/// another <code> Package Transformations </code>, so we encapsulate that concept here for easier modeling
/// </summary>
/// <param name="service">The service responsible for handling <code>EWIs</code>.</param>
/// <param name="logger">The logger instance used for logging information.</param>
/// <param name="udfManager">The manager responsible for handling user-defined functions.</param>
/// <param name="udfProcessorContext">The context used for processing user-defined functions.</param>
public class DbtProjectGenerationContext(
    IEtlEwiService service,
    ILogger logger,
    UdfManager? udfManager = null,
    IUdfProcessorContext? udfProcessorContext = null)
{
    public IEtlEwiService EwiService { get; } = service;
    public ILogger Logger { get; } = logger;

    public UdfManager? UdfManager { get; } = udfManager;

    public IUdfProcessorContext? UdfProcessorContext { get; } = udfProcessorContext;

    /// <summary>
    /// Available dbt models for this execution indexed by table name
    /// </summary>
    private HashSet<string> generatedTargets = new(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Accumulated target models indexed by table name
    /// Used to merge SSIS component metadata (from Destination) with model definitions (from SELECT)
    /// </summary>
    private Dictionary<string, InfPcAccumulatedTargetModel> accumulatedTargetModels = new(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Tracks models whose names appear in hook code (Execute SQL Tasks, event handlers).
    /// These models get an ALIAS in dbt_project.yml so that forwardModelName and ref() are consistent.
    /// </summary>
    private HashSet<string> hookReferencedModels = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Clears per-package state between consecutive package generations
    /// Preserves UdfManager and UdfProcessorContext which are reusable across packages
    /// </summary>
    public void ClearTargetState()
    {
        // Only the per-package collections are reset here; the UDF manager, UDF context, EWI
        // service and logger keep their state for the next package. A name generated in one
        // package no longer counts as generated after this call.
        generatedTargets.Clear();
        accumulatedTargetModels.Clear();
        hookReferencedModels.Clear();
    }

    /// <summary>
    /// Checks if a target table was already generated
    /// </summary>
    public bool TargetTableWasGenerated(string tableName)
    {
        // Lookups ignore case under the invariant culture, so "Orders" and "ORDERS" count as the
        // same target. An earlier AddGeneratedTarget call with either spelling makes this return
        // true.
        return generatedTargets.Contains(tableName);
    }

    /// <summary>
    /// Adds a target table to the generated targets set
    /// </summary>
    public void AddGeneratedTarget(string tableName)
    {
        // Adding a name that is already present, in any casing, does nothing. The first spelling
        // stored is the one kept.
        generatedTargets.Add(tableName);
    }

    /// <summary>
    /// Gets or retrieves the accumulated target model for a table
    /// Returns null if no target model exists yet for this table
    /// </summary>
    public InfPcAccumulatedTargetModel? GetAccumulatedTargetModel(string tableName)
    {
        // Returns null both when the table was never set and after ClearTargetState, so callers
        // have to handle a first sighting of a table per package.
        return accumulatedTargetModels.TryGetValue(tableName, out var model) ? model : null;
    }

    /// <summary>
    /// Sets or updates the accumulated target model for a table
    /// </summary>
    public void SetAccumulatedTargetModel(string tableName, InfPcAccumulatedTargetModel model)
    {
        // An existing entry is replaced outright rather than merged. Any merging of Destination
        // metadata with the SELECT definition has to happen before this call.
        accumulatedTargetModels[tableName] = model;
    }

    /// <summary>
    /// Marks a model name as referenced in hook code (Execute SQL Task, event handler, etc.)
    /// Hook-referenced models get an ALIAS in dbt_project.yml so that forwardModelName generates
    /// ref('target_model')  actual_table_name, making hook SQL valid after dbt renames the model
    /// </summary>
    public void MarkModelAsHookReferenced(string modelName)
    {
        // This set compares ordinally ignoring case, unlike the target sets, which use
        // invariant-culture casing. Names that differ only in culture-specific casing may match
        // there and not here.
        hookReferencedModels.Add(modelName);
    }

    /// <summary>
    /// Returns whether the given model name is referenced in hook code
    /// </summary>
    public bool IsModelHookReferenced(string modelName)
    {
        return hookReferencedModels.Contains(modelName);
    }
}
