using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Fallback configurator for any DataStage stage that no other configurator claims. Returns the
/// unsupported fallback transformation so the converter still reports the stage and produces
/// partial output rather than failing.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxUnsupportedStageConfigurator : BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    /// <summary>
    /// Every unclaimed stage is reported with the same not-yet-implemented issue.
    /// </summary>
    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
        => CreateUnsupportedFallback(source, context, IssueName.DsxStageNotYetImplemented);

    /// <summary>
    /// Claims every stage, so it must remain the lowest-priority Default kind or it would shadow
    /// specific configurators.
    /// </summary>
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context) => true;
    public ConfiguratorKind Kind => ConfiguratorKind.Default;
}
