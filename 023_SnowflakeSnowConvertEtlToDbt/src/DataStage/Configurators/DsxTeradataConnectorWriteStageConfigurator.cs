using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Converts <c>TeradataConnectorPX</c> stages in the target context into
/// <see cref="DsxTeradataConnectorTargetTransformation"/> instances, building on
/// <see cref="DsxWriteConnectorStageConfiguratorBase{T}"/>.
/// <para>
/// Teradata-only additions: DataStage <c>AccessMethod = 2</c> (bulk load) and <c>AccessMethod = 3</c>
/// (TPT) have no literal Snowflake equivalent. The transformation is flagged and keeps a display
/// value of the DataStage <c>Usage.AccessMethod</c>, so the value is not silently lost from the output.
/// </para>
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxTeradataConnectorWriteStageConfigurator : DsxWriteConnectorStageConfiguratorBase<DsxTeradataConnectorTargetTransformation>
{
    private const string TeradataConnectorPX = "TeradataConnectorPX";
    private const int AccessMethodBulkLoad = 2;
    private const int AccessMethodTpt = 3;

    protected override string StageTypeName => TeradataConnectorPX;

    protected override DbtModelMaterialization MapTableAction(int? tableAction)
    {
        // TableAction = 3 maps to an incremental model; everything else becomes a table.
        return tableAction switch
        {
            3 => DbtModelMaterialization.Incremental,
            _ => DbtModelMaterialization.Table
        };
    }

    protected override void ConfigureConnectorSpecifics(
        DsxTeradataConnectorTargetTransformation transformation,
        DsxStageXmlProperties xmlProperties)
    {
        int? accessMethod = xmlProperties.GetInt("Usage.AccessMethod");
        // Only access methods 2 and 3 are flagged; other values, or a missing one, leave the
        // transformation's flags untouched.
        if (accessMethod.HasValue && accessMethod is AccessMethodBulkLoad or AccessMethodTpt)
        {
            transformation.AccessMethodHasNoSnowflakeEquivalent = true;
            transformation.AccessMethodDisplayValue = accessMethod == AccessMethodTpt
                ? "3 (TPT)"
                : "2 (bulk load)";
        }
    }
}
