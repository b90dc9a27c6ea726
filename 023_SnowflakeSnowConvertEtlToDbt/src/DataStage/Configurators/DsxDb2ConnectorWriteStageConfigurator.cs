using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator for DataStage DB2 connector write stages (DB2ConnectorPX).
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxDb2ConnectorWriteStageConfigurator
    : DsxWriteConnectorStageConfiguratorBase<DsxDb2ConnectorTargetTransformation>
{
    /// <inheritdoc />
    protected override string StageTypeName => "DB2ConnectorPX";

    /// <summary>
    /// Maps the table action: enum 0 (Append) is an INSERT pass-through and becomes an
    /// incremental model; every other value, and an absent one, becomes a table model.
    /// </summary>
    protected override DbtModelMaterialization MapTableAction(int? tableAction)
    {
        // A null table action, meaning the value is absent, falls to the default and becomes a
        // table model.
        return tableAction switch
        {
            // Enum 0 (Append): INSERT pass-through.
            0 => DbtModelMaterialization.Incremental,
            _ => DbtModelMaterialization.Table,
        };
    }
}
