/*
 * Registers parallel DataStage shared containers into the same code-unit inventory as jobs, tagged
 * with the SharedContainer kind. For each DsxSharedContainer, the MEF-exported delegate resolves
 * an identifier and a name that fall back on each other. It computes the input-relative path and
 * passes the container's records to the stage reader. Shared containers are registered with an
 * empty job-activity list.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.DataStage;

/// <summary>
/// Collects parallel shared containers from parsed DSX files during the PRE
/// assessment phase.
/// </summary>
[Export("DataStagePreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class DataStageSharedContainerCollector : EtlPreConversionAssessmentDelegate<DsxSharedContainer, DataStagePreConversionAssessmentContext>
{
    /// <summary>
    /// Receives containers through RegisterJob, alongside the jobs.
    /// </summary>
    private readonly IDataStageCodeUnitInventory inventory;
    private readonly IMigrationDataService migrationDataService;

    /// <summary>
    /// MEF import constructor.
    /// </summary>
    [ImportingConstructor]
    public DataStageSharedContainerCollector(IDataStageCodeUnitInventory inventory, IMigrationDataService migrationDataService)
    {
        this.inventory = inventory;
        this.migrationDataService = migrationDataService;
    }

    protected override void Visit(DsxSharedContainer node, DataStagePreConversionAssessmentContext ctx)
    {
        // Containers that are not parallel are skipped before any property is read.
        if (!DsxSharedContainerKindResolver.IsParallel(node)) return;

        var identifier = node.Property("Identifier");
        var fqn = DsxRootRecordFinder.Find(node)?.Property("Name");

        // Here the identifier is filled first, unlike in the job collector: a blank Identifier
        // with root Name "SC1" uses "SC1" for both.
        if (string.IsNullOrWhiteSpace(identifier))
            identifier = fqn;

        // Without either value there is no key to register under.
        if (string.IsNullOrWhiteSpace(identifier))
            return;

        if (string.IsNullOrWhiteSpace(fqn))
            fqn = identifier;

        // Same root choice as the job collector: EtlInputPath, else InputPath.
        var inputRoot = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
        var etlRelativePath = Path.GetRelativePath(inputRoot, ctx.ParentFilePath);

        // All records are passed unfiltered; ReadStages applies the stage filter itself, while
        // ReadCalledContainers only checks OLEType.
        var realStageRecords = node.Records.ToList();

        // Argument order is fqn then identifier, as in the job collector.
        inventory.RegisterJob(new DataStageJobMetadata(
            ctx.ProjectId,
            fqn,
            identifier,
            DataStageJobKind.SharedContainer,
            etlRelativePath,
            DataStageStageReader.ReadStages(realStageRecords),
            [])
        {
            CalledContainers = DataStageStageReader.ReadCalledContainers(realStageRecords),
        });
    }
}
