/*
 * Workspace task that passes each parsed PowerCenter repository file to a non-AST lineage worker.
 * The worker is taken from the composition container on first use and cached. The task does no
 * work when the container exports true for "LineageCheckpointLoaded". Each item's builder is
 * returned unchanged, whether or not it was dispatched.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Workspace task that hands each PowerCenter repository file to the non-AST lineage
/// emission worker. Skipped when a lineage checkpoint has already been loaded.
/// </summary>
public class InfPcNonAstLineageEmissionTask : WorkspaceTask
{
    /// <summary>Mapping entity kind used for the Session→Mapping pseudo-edge.</summary>
    internal const string InfPcMappingType = "INFA MAPPING";
    internal const string ExecuteRelation = "EXECUTE";

    /// <summary>
    /// Stays null until the first Dispatch, then is reused for every later item.
    /// </summary>
    private IInfPcNonAstLineageEmissionWorker? worker;

    /// <inheritdoc />
    protected override Task<bool> BeforeProcessingAsync()
    {
        // GetExportedValueOrDefault yields false when nothing is exported, so the task proceeds
        // normally unless a checkpoint was explicitly marked loaded.
        if (Container.GetExportedValueOrDefault<bool>("LineageCheckpointLoaded"))
        {
            // The base preparation is not run in this case.
            return EFCustomTask.FailedTask;
        }
        return base.BeforeProcessingAsync();
    }

    /// <summary>
    /// Forwards its arguments unchanged to the emitter.
    /// </summary>
    internal static Reference BuildSessionToMappingReference(
        string folderName,
        string sessionShortName,
        string sessionFullName,
        string mappingShortName,
        string fileName,
        string? partitionKey)
        => InfPcNonAstLineageEmitter.BuildSessionToMappingReference(
            folderName,
            sessionShortName,
            sessionFullName,
            mappingShortName,
            fileName,
            partitionKey);

    /// <inheritdoc />
    protected override Task<RepositoryItemBuilder> UpdateItemAsync(
        ContainerTask.Row itemRow,
        IAstSource item)
    {
        // Items that are not InfPcSource, or whose Unit is null, pass through without dispatch.
        if (item is not InfPcSource infSource || infSource.Unit is not { } powrmart)
        {
            return Task.FromResult<RepositoryItemBuilder>(((AstSource)item).ToBuilder());
        }

        Dispatch(powrmart, infSource.GetItemName(), Container);
        return Task.FromResult<RepositoryItemBuilder>(((AstSource)item).ToBuilder());
    }

    internal void Dispatch(InfPcPowrmart powrmart, string sourceFileName, CompositionContainer container)
    {
        if (worker == null)
        {
            // Resolving once here keeps later items from querying the container again.
            worker = container.GetExportedValue<IInfPcNonAstLineageEmissionWorker>();
        }

        worker.Process(powrmart, sourceFileName);
    }
}
