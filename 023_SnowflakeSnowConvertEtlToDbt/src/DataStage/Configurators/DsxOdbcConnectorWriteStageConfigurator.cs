/*
 * Exports an MEF configurator for ODBC connector write stages. It reuses the generic
 * write-connector base with the ODBC target transformation and supplies only the stage type name
 * and the table-action mapping.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators
{
    [Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
    public class DsxOdbcConnectorWriteStageConfigurator : DsxWriteConnectorStageConfiguratorBase<DsxOdbcConnectorTargetTransformation>
    {
        protected override string StageTypeName => "ODBCConnectorPX";

        /// <summary>
        /// Only a table action of 4 yields an incremental model. Null or any other value, such as
        /// 3, falls back to a table.
        /// </summary>
        protected override DbtModelMaterialization MapTableAction(int? tableAction)
            => tableAction == 4
                ? DbtModelMaterialization.Incremental
                : DbtModelMaterialization.Table;
    }
}
