/*
 * Gathers every exported DataStage stage configurator through MEF and passes the whole set to the
 * shared registry base.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

[Export(typeof(ITransformationConfiguratorRegistry<StageInfo, DsxProjectorContext>))]
public class DsxStageConfiguratorRegistry : TransformationConfiguratorRegistry<StageInfo, DsxProjectorContext>
{
    /// <summary>
    /// MEF calls this constructor and fills the list with each configurator export, such as the
    /// PxSort, sequential file and Teradata ones.
    /// </summary>
    [ImportingConstructor]
    public DsxStageConfiguratorRegistry([ImportMany] IEnumerable<ITransformationConfigurator<StageInfo, DsxProjectorContext>> configurators)
        : base(configurators)
    {
    }
}
