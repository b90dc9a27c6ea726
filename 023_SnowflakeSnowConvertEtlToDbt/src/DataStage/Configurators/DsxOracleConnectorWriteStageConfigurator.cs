/*
 * Exports an MEF configurator for Oracle connector write stages. It builds on the generic
 * write-connector base with the Oracle target transformation, and differs from the ODBC writer
 * only in its stage type name and table-action mapping.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators
{
    [Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
    public class DsxOracleConnectorWriteStageConfigurator : DsxWriteConnectorStageConfiguratorBase<DsxOracleConnectorTargetTransformation>
    {
        protected override string StageTypeName => "OracleConnectorPX";

        /// <summary>
        /// Unlike the ODBC writer, which checks for 4, here a table action of 3 gives an
        /// incremental model. Null, 4 or any other value gives a table.
        /// </summary>
        protected override Snowflake.SnowConvert.EtlToDbt.Dbt.DbtModelMaterialization MapTableAction(int? tableAction)
            => tableAction == 3
                ? Snowflake.SnowConvert.EtlToDbt.Dbt.DbtModelMaterialization.Incremental
                : Snowflake.SnowConvert.EtlToDbt.Dbt.DbtModelMaterialization.Table;
    }
}
