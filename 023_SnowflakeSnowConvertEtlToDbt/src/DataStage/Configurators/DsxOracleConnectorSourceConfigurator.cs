/*
 * Exports an MEF configurator that recognises Oracle connector stages used as sources. It forwards
 * optional ODBC dialect mapping data and a logger to the shared source-connector base, and adds
 * only its own applicability test.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators
{
    [Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
    public class DsxOracleConnectorSourceConfigurator : DsxConnectorSourceConfiguratorBase
    {
        /// <summary>
        /// Both imports allow defaults, so composition still succeeds when neither is exported, and
        /// the base then receives null for it.
        /// </summary>
        [ImportingConstructor]
        public DsxOracleConnectorSourceConfigurator([Import("OdbcDialectMappingData", AllowDefault = true)] OdbcDialectMappingData odbcMapping = null, [Import(AllowDefault = true)] ILogger? logger = null)
            : base(odbcMapping, logger)
        {
        }

        protected override string StageTypeName => "OracleConnectorPX";

        public override bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
        {
            var type = pipelineElement.Definition.Property("StageType");
            // Accepts either the OracleConnectorPX or the OracleConnector stage type, which is
            // wider than StageTypeName alone. A matching type is not enough, because the
            // definition must also pass IsSourceContextStage.
            return (type == "OracleConnectorPX" || type == "OracleConnector") && IsSourceContextStage(pipelineElement.Definition);
        }
    }
}
