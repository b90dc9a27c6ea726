using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator for DataStage ODBC connector source stages. Mirrors the DB2
/// variant: same SQL selector, parameterized table name, and outgoing link. The
/// dialect is resolved from the connection <c>DataSource</c> string against the
/// ODBC dialect mapping data.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxOdbcConnectorSourceConfigurator : DsxConnectorSourceConfiguratorBase
{
    [ImportingConstructor]
    public DsxOdbcConnectorSourceConfigurator(
        [Import("OdbcDialectMappingData", AllowDefault = true)] OdbcDialectMappingData? odbcMapping = null,
        [Import(AllowDefault = true)] ILogger? logger = null)
        : base(odbcMapping, logger)
    {
    }

    /// <inheritdoc />
    protected override string StageTypeName => "ODBCConnectorPX";

    /// <inheritdoc />
    public override bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        var stageType = pipelineElement.Definition.Property("StageType");
        // ODBCConnector is accepted alongside ODBCConnectorPX, and both still have to be
        // classified as source-context stages.
        return stageType is "ODBCConnectorPX" or "ODBCConnector"
               && IsSourceContextStage(pipelineElement.Definition);
    }
}
