using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator for DataStage DB2 connector source stages (DB2ConnectorPX and
/// DB2Connector) — the SQL selector, table-name parameter embedding, and outgoing
/// link. The ODBCConnectorPX family has its own configurator.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxDb2ConnectorSourceConfigurator : DsxConnectorSourceConfiguratorBase
{
    [ImportingConstructor]
    public DsxDb2ConnectorSourceConfigurator(
        [Import("OdbcDialectMappingData", AllowDefault = true)] OdbcDialectMappingData? odbcMapping = null,
        [Import(AllowDefault = true)] ILogger? logger = null)
        : base(odbcMapping, logger)
    {
    }

    /// <inheritdoc />
    protected override string StageTypeName => "DB2ConnectorPX";

    /// <inheritdoc />
    public override bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        var stageType = pipelineElement.Definition.Property("StageType");
        // Both DB2ConnectorPX and DB2Connector stage types are accepted here; the base check would
        // match only StageTypeName.
        return stageType is "DB2ConnectorPX" or "DB2Connector"
               && IsSourceContextStage(pipelineElement.Definition);
    }
}
