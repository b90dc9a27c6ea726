using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Provides the configuration for a DataStage DataSet stage in WRITE mode: a sink writing a
/// dataset file. Matched on the DataSet stage type together with a single input
/// (write) pin and no output pins (pipeline element <i>and</i> condition); read-mode dataset
/// stages are left to the source configurator. A stage whose write pin is not convertible
/// is declined.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxDataSetTargetConfigurator : BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // Evaluated for every pipeline element (Kind is PipelineElementAndCondition): the
        // cheap stage-type gate first, then the structural conditions and the decline.
        if (!DsxDataSetPinProperties.IsDataSetStage(pipelineElement.Definition))
        {
            return false;
        }

        // Exactly one input (write) pin and no output pins.
        if (pipelineElement.InputPins.Count != 1 || pipelineElement.OutputPins.Any())
        {
            return false;
        }

        // Decline when the write pin is not convertible.
        var recordIndex = context.JobRecordIndex;
        // The pin has already been shown to be the only input pin.
        return DsxDataSetPinProperties.IsConvertibleWritePin(pipelineElement.InputPins.First(), recordIndex);
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxDataSetTargetTransformation();

        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        var pin = source.InputPins.First();
        var recordIndex = context.JobRecordIndex;
        var rawPath = DsxDataSetPinProperties.ReadDataSetPath(pin);
        // An empty identity means the path could not be resolved; ownership then defaults to true.
        var identity = DsxDataSetPath.BuildIdentity(rawPath, context.Job, context.ParameterSets);

        transformation.DatasetPath = rawPath;
        transformation.PathIdentity = identity;
        transformation.Mode = DsxDataSetPinProperties.ReadMode(pin);
        transformation.PropagatesColumnsAtRuntime = DsxDataSetPinProperties.HasRuntimeColumnPropagation(pin);
        transformation.DeclaredColumns = DsxDataSetPinProperties.ReadColumns(pin, recordIndex);
        // Dedup keys come from the pin's sort-key settings.
        transformation.DedupKeys = DsxDataSetSortKeyReader.ReadDedupKeys(pin);
        transformation.LinkName = pin.Property("Name") ?? string.Empty;
        // Computed last, from the same identity stored in PathIdentity.
        transformation.OwnsRelation = OwnsRelation(identity, source.Definition, context);

        return transformation;
    }

    /// <summary>
    /// Whether this stage owns the dataset relation; always true when the path has no identity.
    /// </summary>
    static bool OwnsRelation(string identity, DsxRecord stage, DsxProjectorContext context)
    {
        // With no resolved identity there is no registry entry to share, so this stage is treated
        // as the sole owner.
        if (identity.Length == 0)
        {
            return true;
        }

        var currentJob = context.Job.Property("Identifier") ?? "NO_NAME";
        var currentStage = stage.Property("Identifier") ?? "NO_NAME";
        // Ownership is decided by the registry from the job and stage identifiers; "NO_NAME" is
        // passed when either identifier is absent.
        return context.DataSetRegistry.OwnsRelation(identity, currentJob, currentStage);
    }
}
