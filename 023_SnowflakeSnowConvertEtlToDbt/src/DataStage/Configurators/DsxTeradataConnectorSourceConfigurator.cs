using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Converts teradata connector PX stages that act as sources into
/// <see cref="Models.DataStageSpecific.DsxTeradataConnectorSource"/>
/// transformations. Shares extraction logic with the ODBC connector source configurator
/// via <see cref="DsxConnectorSourceConfiguratorBase"/>.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxTeradataConnectorSourceConfigurator : DsxConnectorSourceConfiguratorBase
{
    /// <summary>
    /// Both imports may be absent, in which case the base class receives null mapping data and a
    /// null logger.
    /// </summary>
    [ImportingConstructor]
    public DsxTeradataConnectorSourceConfigurator(
        [Import("OdbcDialectMappingData", AllowDefault = true)] OdbcDialectMappingData odbcMapping = null,
        [Import(AllowDefault = true)] ILogger logger = null)
        : base(odbcMapping, logger)
    {
    }

    protected override string StageTypeName => "TeradataConnectorPX";

    public override bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        string stageType = pipelineElement.Definition.Property("StageType");
        // Both the PX and non-PX Teradata stage types are accepted, and only when the stage is in
        // source context.
        return (stageType == "TeradataConnectorPX" || stageType == "TeradataConnector")
               && IsSourceContextStage(pipelineElement.Definition);
    }
}
