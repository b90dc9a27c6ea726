using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// MEF export providing the <see cref="EtlOutputTarget"/> for DataStage conversions.
///
/// Selects the output target from the <c>DataStageToSnowflakeScripting</c> configuration
/// flag, routing conversions to either Snowflake Scripting or dbt. The strategy factory
/// maps that target to its registered strategy.
/// </summary>
public class DsxOutputTargetProvider
{
    [ImportingConstructor]
    public DsxOutputTargetProvider(IMigrationDataService migrationDataService)
    {
        // The flag is read once at construction, so the target is fixed for the lifetime of this
        // export.
        ActiveOutputTarget = migrationDataService.DataStageToSnowflakeScripting
            ? EtlOutputTarget.SnowflakeScripting
            : EtlOutputTarget.Dbt;
    }

    /// <summary>
    /// The export name must equal the Import name used by DsxDataFlowStrategyFactory, or the
    /// factory cannot compose.
    /// </summary>
    [Export("DataStageOutputTarget")]
    public EtlOutputTarget ActiveOutputTarget { get; }
}
