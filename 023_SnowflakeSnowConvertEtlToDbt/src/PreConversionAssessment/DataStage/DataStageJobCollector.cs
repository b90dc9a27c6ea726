/*
 * Registers DataStage jobs into the code-unit inventory during the PRE assessment walk, but only
 * jobs whose kind resolves. The MEF-exported delegate receives each DsxJob together with the
 * DataStage context. It derives a name and an identifier that fall back on each other, and for
 * Sequence jobs it gathers the distinct job-activity targets. It then hands the stages, the called
 * containers and the file's input-relative path to the inventory in one metadata record.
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
/// Collects root-level DataStage jobs from parsed DSX files during the PRE
/// assessment phase.
/// </summary>
[Export("DataStagePreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class DataStageJobCollector : EtlPreConversionAssessmentDelegate<DsxJob, DataStagePreConversionAssessmentContext>
{
    /// <summary>
    /// Destination of every job that passes the checks in Visit, one metadata record per job.
    /// </summary>
    private readonly IDataStageCodeUnitInventory inventory;
    /// <summary>
    /// Supplies the input roots against which the file's relative path is computed.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;

    /// <summary>
    /// MEF import constructor.
    /// </summary>
    [ImportingConstructor]
    public DataStageJobCollector(IDataStageCodeUnitInventory inventory, IMigrationDataService migrationDataService)
    {
        this.inventory = inventory;
        this.migrationDataService = migrationDataService;
    }

    protected override void Visit(DsxJob node, DataStagePreConversionAssessmentContext ctx)
    {
        // Jobs without a resolvable kind carry no code unit and must not reach the handoff.
        if (DsxJobKindResolver.Resolve(node) is not { } jobKind) return;

        // Read before the name fallback so that a root record without a Name can borrow it as the
        // fqn.
        var identifier = node.Property("Identifier");
        var stageRecords = node.Content.OfType<DsxRecord>().ToList();
        // The root record's Name wins over the identifier: with Name blank and Identifier "J1",
        // fqn becomes "J1".
        var fqn = DsxRootRecordFinder.Find(node)?.Property("Name");

        if (string.IsNullOrWhiteSpace(fqn))
            fqn = identifier;

        // With neither a name nor an identifier the job has no key, so nothing is registered.
        if (string.IsNullOrWhiteSpace(fqn))
            return;

        // Only records that pass the stage filter feed activities, stages and called containers.
        var realStageRecords = stageRecords.Where(DsxStageRecordFilter.IsStage).ToList();

        var jobActivities = new List<string>();

        // Job activities are gathered only for Sequence jobs; every other kind registers an empty
        // list.
        if (jobKind is DataStageJobKind.Sequence)
        {
            foreach (var activityRecord in realStageRecords.Where(IsJobActivity))
            {
                var jobname = activityRecord.Property("Jobname");
                // Duplicates compare case-insensitively and the first spelling is kept: Jobnames
                // "LoadA" then "loada" register only "LoadA".
                if (string.IsNullOrWhiteSpace(jobname) || jobActivities.Contains(jobname, StringComparer.OrdinalIgnoreCase))
                    continue;

                jobActivities.Add(jobname);
            }
        }

        // EtlInputPath is used when set; otherwise the general input root is used.
        var inputRoot = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
        // For input root "/in" and file "/in/proj/a.dsx" this yields "proj/a.dsx".
        var etlRelativePath = Path.GetRelativePath(inputRoot, ctx.ParentFilePath);

        // By this point fqn is non-blank, so the identifier also ends up non-blank.
        if (string.IsNullOrWhiteSpace(identifier))
            identifier = fqn;

        inventory.RegisterJob(new DataStageJobMetadata(
            ctx.ProjectId,
            fqn,
            identifier,
            jobKind,
            etlRelativePath,
            DataStageStageReader.ReadStages(realStageRecords),
            jobActivities)
        {
            CalledContainers = DataStageStageReader.ReadCalledContainers(realStageRecords),
        });
    }

    /// <summary>
    /// Exact, case-sensitive match on the OLEType property.
    /// </summary>
    private static bool IsJobActivity(DsxRecord record) =>
        record.Property("OLEType") == "CJSJobActivity";
}
