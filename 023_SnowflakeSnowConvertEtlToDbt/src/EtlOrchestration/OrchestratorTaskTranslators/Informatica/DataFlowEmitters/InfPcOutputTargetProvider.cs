/*
 * Derives the active output target from the migration settings and exports it for the emitter
 * factory to import. The target is Snowflake Scripting when InformaticaToSnowflakeScripting is
 * set, and dbt otherwise.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>
/// Supplies the active output target from IMigrationDataService
/// (InformaticaToSnowflakeScripting flag).
/// </summary>
public class InfPcOutputTargetProvider
{
    [ImportingConstructor]
    public InfPcOutputTargetProvider(IMigrationDataService migrationDataService)
    {
        ActiveOutputTarget = migrationDataService.InformaticaToSnowflakeScripting
            ? EtlOutputTarget.SnowflakeScripting
            : EtlOutputTarget.Dbt;
    }

    [Export]
    public EtlOutputTarget ActiveOutputTarget { get; }
}
